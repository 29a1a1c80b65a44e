using UnityEngine;
using System;
using System.Collections.Generic;

public class _VehicleControlUIController : MonoBehaviour {

	public GameObject m_Steering;
	public GameObject m_Buttons;
	public List<Transform> cameraSwitchView;
	public int switchs;

	void Awake(){
		m_Buttons.SetActive(true);
		m_Steering.SetActive(false);
	}

	// Use this for initialization
	public void Start(){
	}

	public void Update(){
		if(Input.GetKeyDown(KeyCode.C))
		{
			switchs++;
			// switchs runs from 0 to Count inclusive, so it has Count+1 values.
			if(switchs > cameraSwitchView.Count){
				switchs = 0;
			}
		}
	}
	

	void OnEnable(){
		_EventManager.OnInputControlDropdownValueChangedEvent += ChangeTurningControls;
	}

	void OnDisable(){
		_EventManager.OnInputControlDropdownValueChangedEvent -= ChangeTurningControls;
	}

	/// <summary>
	/// Changes the control types
	/// </summary>
	/// <param name="obj">
	/// Controls type Object
	/// </param>
	void ChangeTurningControls (eInputControlType obj) {
		// Both control objects must exist before one is chosen.
		if(!m_Buttons.IsNull() && !m_Steering.IsNull()){
			switch(obj){
			case eInputControlType.Buttons :{
				m_Steering.SetActive(false);
				m_Buttons.SetActive(true);
				break;}
			case eInputControlType.SteeringWheel : {
				m_Steering.SetActive(true);
				m_Buttons.SetActive(false);
				break;}
				
			// Accelerometer mode hides both on-screen control sets.
			case eInputControlType.Accelerometer : {
				m_Buttons.SetActive(false);
				m_Steering.SetActive(false);
				break;}
			}
		}
	}// end of ChangeTurningControls

	/// <summary>
	/// switches the camera
	/// </summary>
	public void CameraSwitch(){
		switchs++;
		if(switchs > cameraSwitchView.Count){
			switchs = 0;
		}
	}// end of CameraSwitch
}// end of Class
