using UnityEngine;
using System;

public class _EventManager : MonoBehaviour {
	public static event Action<eInputControlType> OnInputControlDropdownValueChangedEvent;

	/// <summary>
	/// The control-type dropdown's handler: value is the chosen option's index.
	/// </summary>
	public void OnInputControlDropdownValueChanged (int value) {
		if (OnInputControlDropdownValueChangedEvent != null) {
			OnInputControlDropdownValueChangedEvent ((eInputControlType)value);
		}
	}
}
