/*
 * Applies the garage stats in GarageConstants to whichever supported vehicle controller is on this
 * object. Awake takes the first of four controller types it finds, then calls, through reflection,
 * methods named after eVehiclePropertySetterType values, passing one float each. Failures, such as
 * a missing method or no controller at all, are logged instead of thrown.
 */
using UnityEngine;
using System.Reflection;
public class VehicleDataInitializer : MonoBehaviour {

	public object o_VehicleController;

	void Awake(){
		// The order sets priority: when several controllers are present, only the first match is
		// used.
		if(GetComponent<EVP.VehicleController>()){
			o_VehicleController = GetComponent<EVP.VehicleController>();
		}
		else if(GetComponent<UnityStandardAssets.Vehicles.Car.CarController>()){
			o_VehicleController = GetComponent<UnityStandardAssets.Vehicles.Car.CarController>();
		}
		else if(GetComponent<VehicleControl>()){
			o_VehicleController = GetComponent<VehicleControl>();
		}
		else if(GetComponent<CarController>()){
			o_VehicleController = GetComponent<CarController>();
		}

		Initialize();
	}

	void Initialize(){
		SetVehicleControllerProperty(eVehiclePropertySetterType.SetAcceleration.ToString(), GarageConstants.currentAcceleration);
		SetVehicleControllerProperty(eVehiclePropertySetterType.SetMaxSpeed.ToString(), GarageConstants.currentMaxSpeed);
		SetVehicleControllerProperty(eVehiclePropertySetterType.SetHandling.ToString(), GarageConstants.currentHandling);
		SetVehicleControllerProperty(eVehiclePropertySetterType.SetBraking.ToString(), GarageConstants.currentBraking);

	}

	public void SetVehicleControllerProperty(string l_methodName, float l_value){
		try{
			// GetMethod finds a public method by name. If none exists, it returns null and the
			// call throws, which the catch below logs.
			o_VehicleController.GetType().GetMethod(l_methodName).Invoke(o_VehicleController, new object[]{l_value});
		}
		catch(System.Exception l_e){
			Debug.LogException(l_e);
		}
	}



	public float GetVehicleControllerProperty(string l_methodName){
		float l_toReturn = 0;
		try{
			// The result is unboxed as float, so a method returning another type throws; the value
			// returned then stays 0.
			l_toReturn = (float)o_VehicleController.GetType().GetMethod(l_methodName).Invoke(o_VehicleController, null);
		}
		catch(System.Exception l_e){
			Debug.LogException(l_e);
		}
		return l_toReturn;
	}
}
