/*
 * Holds an objective title and text; Init overwrites the title with a placeholder.
 */
using UnityEngine;

public class ObjectivesManager : MonoBehaviour {

	public string title;
	public string objectiveText="Objective";

	public void Init(){
		title = "Title";
	}
}
