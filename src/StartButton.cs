/*
 * Handles the start button: a click reverses the button's scale tween, puts the game manager into
 * its started state and plays the white noise, and Update hides the button about one second later.
 */
using UnityEngine;

public class StartButton : MonoBehaviour 
{
	private float timer;
	private bool b_restart;
	
	//=========================================================================
	//    ■コンストラクタ
	//=========================================================================
	public StartButton (){}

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
		if (timer > 0)
		{
			timer -= Time.deltaTime;
			return;
		}
		// This is reached only after the timer has run out, so the object deactivates once, after
		// the reverse tween has had about one second to play.
		if (b_restart)
		{
			b_restart = false;
			gameObject.SetActive (false);
		}
	}
	
	/// <summary>
	/// ボタンクリック
	/// </summary>
	public void Button()
	{
		GetComponent <TweenScale> ().PlayReverse ();
		GameManager.instance.StartWorking ();
		GameManager.instance.b_start = true;
		GameManager.instance.b_endButton = true;
		GameManager.instance.b_runing = false;
		b_restart = true;
		GameManager.instance.whiteNoisePlayer.GetComponent<AudioSource> ().Play ();
		GameManager.instance.HideScreenShot ();
		timer = 1.0f;
	}
}
