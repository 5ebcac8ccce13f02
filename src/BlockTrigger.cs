using UnityEngine;

/// <summary>
/// Sits on a garden block; GameManager.Create clears b_ready once an item stands on it.
/// </summary>
public class BlockTrigger : MonoBehaviour {
	public bool b_ready = true;
}
