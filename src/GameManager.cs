/*
 * Runs a timed work-then-rest cycle and the garden UI around it. While b_start is set, Update
 * calls Working, which counts timer down from 1500 seconds and drives two progress bars and a
 * minutes label. Once timer reaches zero, the clock hides and ShowEnd pays 25 money. After
 * FinishWorking sets b_runing, Update fades the background while Resting counts restTimer down,
 * then refills timer and calls ShowStart. Create places a Resources prefab at settingObj.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	public GameObject settingObj;
	public float money;

	public delegate void moveBlock();
	
	public event moveBlock MoveBlock;

	public bool b_runing;

	public static GameManager instance;

	public float restTimer;
	public float timer = 1500.0f;
	public bool b_start;
	public bool b_selected;

	public bool b_startButton = true;
	public bool b_endButton = true;

	public GameObject UIbackground;

	public GameObject UIslidera;
	public GameObject UIsliderb;

	public GameObject timerLabel;

	public GameObject clock;

	public GameObject endButton;
	public GameObject startButton;

	public GameObject moneyLabel;

	public GameObject shopUI;

	public GameObject screenShotUI;

	public GameObject settingLab;

	public GameObject informationLab;

	public GameObject whiteNoisePlayer;

	public GameObject hintPlayer;

	public GameObject backgroundPlayer;

	public GameObject adLab;
	private float startMoveTimer = 3.0f;
	// Use this for initialization
	void Start () {
		// Stored as a static so button scripts can call GameManager.instance; it stays null until
		// this Start runs.
		instance = this;

		ShowStart ();

		Application.runInBackground = true;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void StartTimer() {
		b_start = true;
		timer = 1500.0f;
	}

	void EndTimer() {
		b_start = false;
	}

	// Update is called once per frame
	void Update () {
		if (startMoveTimer >= 0) {
			startMoveTimer -= Time.deltaTime;
		} else {
		}

		if (b_start) {
			Working();
		} else {
			// Working clears b_start when timer reaches zero, which leads here; ShowEnd is called
			// on every such frame, but its b_endButton flag lets the reward run only once.
			if (timer <= 0) {
				clock.SetActive(false);
				ShowEnd();
			}

			if (b_runing) {
				UnWorking();
				Resting();
			}
		}
	}

	public void StartWorking() {
		timer = 1500.0f;
		clock.SetActive (true);
		clock.GetComponent<TweenScale>().Play();
	}

	public void FinishWorking() {
		b_start = false;
		endButton.SetActive (true);
		restTimer = 300.0f;
		b_runing = true;
		b_startButton = true;
	}

	void Working() {
		// Fades the background in at one alpha unit per second and stops once the alpha passes
		// 0.9.
		if (UIbackground.GetComponent<UIProgressBar>().alpha <= 0.9) {
			UIbackground.GetComponent<UIProgressBar>().alpha += Time.deltaTime;
		}

		if (timer > 0) {
			timer -= Time.deltaTime;
			UIslidera.GetComponent<UIProgressBar>().value = timer / 1500.0f;
			// The second bar trails the first by 10 seconds: at timer 760 the bars read about
			// 0.507 and 0.5.
			UIsliderb.GetComponent<UIProgressBar>().value = (timer - 10.0f) / 1500.0f;
			
			// Shows whole minutes left, truncated: timer 1499.5 gives 24, and anything under 60
			// gives 0.
			timerLabel.GetComponent<UILabel>().text = ((int)(timer / 60.0f)).ToString ();
		} else {
			b_start = false;
		}
	}

	void UnWorking() {
		if (UIbackground.GetComponent<UIProgressBar>().alpha > 0) {
			UIbackground.GetComponent<UIProgressBar>().alpha -= Time.deltaTime*0.1f;
		} else {
		
		}
	}

	void Resting() {
		if (restTimer > 0.0f) {
			restTimer -= Time.deltaTime;
		} else {
			// Refilling timer stops Update's timer<=0 branch from firing again once the 300-second
			// rest is over.
			timer = 1500.0f;
			ShowStart();
		}
	}

	void ShowStart() {
		// Resting keeps calling this every frame, so b_startButton stops the prompt, vibration and
		// sound from repeating; FinishWorking re-arms it.
		if (b_startButton) {
			startButton.SetActive (true);
			startButton.GetComponent<TweenScale>().Play();

			HideShop();

			b_startButton = false;

			Handheld.Vibrate ();
			hintPlayer.GetComponent<AudioSource>().Play ();
			backgroundPlayer.GetComponent<AudioSource>().Stop();
		}
	}

	void ShowEnd() {
		if (b_endButton) {
			endButton.SetActive(true);
			endButton.GetComponent<TweenScale>().Play();

			b_endButton = false;

			money += 25.0f;

			moneyLabel.GetComponent<UILabel>().text = money.ToString ();
			whiteNoisePlayer.GetComponent<AudioSource>().Stop();

			Handheld.Vibrate ();
			hintPlayer.GetComponent<AudioSource>().Play ();
		}
	}

	public void ShowShop() {
		shopUI.SetActive(true);
		shopUI.GetComponent<TweenScale>().Play();
	}

	public void HideShop() {
		shopUI.SetActive (false);
		b_selected = false;
	}

	public void Create(string prefabName) {
		GameObject prefab = Resources.Load(prefabName) as GameObject;
		float height;

		if (prefabName != "plant5") {
			// Lifts the spawn by half the first child's local Y scale, so a child with scale.y 2
			// spawns 1 unit above settingObj; plant5 uses a fixed 1.0 offset instead.
			height = settingObj.transform.position.y + prefab.transform.GetChild (0).localScale.y / 2;
		} else {
			height = settingObj.transform.position.y + 1.0f;
		}

		GameObject.Instantiate (prefab, new Vector3 (settingObj.transform.position.x, height, settingObj.transform.position.z), settingObj.transform.rotation);

		settingObj.GetComponent<BlockTrigger> ().b_ready = false;
		moneyLabel.GetComponent<UILabel>().text = money.ToString ();
		GetComponent<AudioSource>().Play ();
		b_selected = false;
	}


	public void HideScreenShot() {
		screenShotUI.SetActive (false);
	}

	public void ShowScreenShot() {
		screenShotUI.SetActive (true);
	}

	public void ShowInformationLab() {
		informationLab.SetActive (true);
		informationLab.GetComponent<TweenScale> ().Play ();
	}

	public void ShowSettingLab() {
		settingLab.SetActive (true);
		settingLab.GetComponent<TweenScale> ().Play ();
	}

	public void ShowAdLab() {
		adLab.SetActive (true);
		adLab.GetComponent<TweenScale> ().Play ();
	}

	public void HideAdLab() {
		adLab.SetActive (false);
	}
}
