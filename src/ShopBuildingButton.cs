using UnityEngine;

public class ShopBuildingButton : MonoBehaviour {
	public GameObject shopTree;
	public GameObject shopBuilding;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Switches shop tabs: tree list hidden, building list shown and animated in.
	/// </summary>
	public void Button() {
		shopTree.SetActive (false);
		shopBuilding.SetActive (true);
		shopBuilding.GetComponent<TweenScale> ().Play ();
	}
}
