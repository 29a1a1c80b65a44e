/*
 * Keeps the most recently awakened instance and its current game state.
 */
using UnityEngine;

public class _GameManager : MonoBehaviour {
	public static _GameManager Instance;
	public eGameState currentGameState;

	void Awake () {
		Instance = this;
	}
}
