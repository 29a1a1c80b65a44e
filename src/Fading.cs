using UnityEngine;

public class Fading : MonoBehaviour {
	public static Fading Instance;
	public float fadeSpeed = 1;
	/// <summary>
	/// The screen's darkness, from 0 (clear) to 1 (black); drawing it is the renderer's.
	/// </summary>
	public float alpha;
	private int fadeDir;

	void Awake () {
		Instance = this;
	}

	void Update () {
		alpha = Mathf.Clamp01 (alpha + fadeDir * fadeSpeed * Time.deltaTime);
	}

	/// <summary>
	/// 1 darkens the screen, -1 clears it.
	/// </summary>
	public void BeginFade (int direction) {
		fadeDir = direction;
	}
}
