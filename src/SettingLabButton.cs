using UnityEngine;

public class SettingLabButton : MonoBehaviour {
	public float time = 1000;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Hides the object this script sits on, closing that panel.
	/// </summary>
	public void Button() {
		gameObject.SetActive (false);
	}

}
