/*
 * Toggles the white noise on each click, muting or restoring the player's volume and tinting the
 * button sprite white when muted and blue when playing.
 */
using UnityEngine;

public class WhiteNoiseButton : MonoBehaviour 
{
	public GameObject whiteNoisePlayer;
	private string blue = "00ABFFFF";
	private bool b_ok = true;
	
	//=========================================================================
	//    ■コンストラクタ
	//=========================================================================
	
	//=========================================================================
	//    ■関数
	//=========================================================================
    /// <summary>
	/// スタート
	/// </summary>
	private void Start() 
	{
	}
		
	/// <summary>
	/// アップデート
	/// </summary>
	private void Update () 
	{	
	}
	
	/// <summary>
	/// ボタンクリック
	/// </summary>
	public void Button()
	{
		// b_ok starts true, so the first click mutes; it tracks whether the noise is audible and
		// flips with every click.
		if (b_ok)
		{
			b_ok = false;
			GetComponent <UISprite> ().color = UnityEngine.Color.white;
			whiteNoisePlayer.GetComponent<AudioSource> ().volume = 0f;
		}
		else
		{
			b_ok = true;
			GetComponent <UISprite> ().color = UnityEngine.Color.blue;
			whiteNoisePlayer.GetComponent<AudioSource> ().volume = 1f;
		}
	}
}
