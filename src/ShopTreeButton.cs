using UnityEngine;

public class ShopTreeButton : MonoBehaviour {
	public GameObject shopTree;
	public GameObject shopBuilding;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Mirror of ShopBuildingButton: tree list shown and animated, buildings hidden.
	/// </summary>
	public void Button() {
		shopTree.SetActive (true);
		shopBuilding.SetActive (false);
		shopTree.GetComponent<TweenScale>().Play();
	}
}
