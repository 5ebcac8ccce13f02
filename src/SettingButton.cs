using UnityEngine;

public class SettingButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Needs GameManager.instance, which is assigned in GameManager.Start.
	/// </summary>
	public void Button() {
		GameManager.instance.ShowSettingLab ();
	}
}
