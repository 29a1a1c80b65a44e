using UnityEngine;

public class GamePlay : MonoBehaviour {
	/// <summary>
	/// Read by TimerPerLevel; the level's clock runs while it is on.
	/// </summary>
	public static bool timer;

	void Start () {
		timer = true;
	}
}
