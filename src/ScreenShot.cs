/*
 * Saves a screenshot named with the time since startup, plays a sound and flashes an overlay: the
 * alpha is held at 1 for 0.1 seconds, then fades out at one unit per second.
 */
using UnityEngine;

public class ScreenShot : MonoBehaviour {
	float flashTimer;

	public GameObject flash;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		if (flashTimer > 0.0f) {
			flash.GetComponent<UIProgressBar>().alpha = 1.0f;
			flashTimer -= Time.deltaTime;
		} else {
			if (flash.GetComponent<UIProgressBar>().alpha > 0.0f) {
				flash.GetComponent<UIProgressBar>().alpha -= Time.deltaTime;
			}
		}
	}

	public void Button() {
		Application.CaptureScreenshot ("EffectiveGarden" + Time.realtimeSinceStartup + ".png");

		flashTimer = 0.1f;

		GetComponent<AudioSource>().Play ();
	}
}
