using UnityEngine;

public class ShopExitButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// HideShop also clears b_selected, dropping any pending shop selection.
	/// </summary>
	public void Button() {
		GameManager.instance.HideShop ();
	}
}
