/*
 * Runs each job of the game through the example's scene and checks the resulting GameManager
 * fields, components and console lines. xUnit makes a new JobTests for each test, so the field
 * initializers build a fresh scene and a fresh console capture every time. A test feeds input
 * lines to scene.Do, the same way the example does. It then asserts on state, and on how many
 * times a line such as "vibrate" or "hint: play" was printed. GameManager.instance,
 * PlayerLoop.scene and Time are static and shared, so the tests must run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using AnimationOrTween;
using UnityEngine;
using Xunit;

// The tests share GameManager.instance, the scene and Time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the game, each through the example's scene, clicking as the example clicks.
public class JobTests {
	/// <summary>
	/// Collects what AudioSource.Play and Stop, Handheld.Vibrate and CaptureScreenshot print, so
	/// Printed can count those lines.
	/// </summary>
	readonly StringWriter console = new StringWriter();
	/// <summary>
	/// Build clears PlayerLoop, so objects from an earlier test's scene get no frames here.
	/// </summary>
	readonly GardenScene scene = GardenScene.Build();

	// The first frame of each test runs GameManager.Start.
	public JobTests() {
		// Field initializers run before this body, so the "music: play" that Build prints goes to
		// the previous output and is never counted.
		Console.SetOut(console);
	}

	void Do(params string[] lines) {
		// Passes the line as the message, so a word that Do rejects names itself in the failure.
		foreach (string line in lines) Assert.True(scene.Do(line), line);
	}

	/// <summary>
	/// Trim also drops a trailing '\r', so counts are the same with either line ending; only whole,
	/// exact lines count.
	/// </summary>
	int Printed(string line) => console.ToString().Split('\n').Count(l => l.Trim() == line);
	T Get<T>(string name) => scene.objects[name].GetComponent<T>();
	AudioSource Sound(GameObject o) => o.GetComponent<AudioSource>();

	/// <summary>
	/// Passes while the tween is still playing forward or has finished at factor 1; a reverse play
	/// or an unplayed tween fails.
	/// </summary>
	static void ShownWithTween(GameObject o) {
		Assert.True(o.activeSelf, o.name);
		TweenScale tween = o.GetComponent<TweenScale>();
		Assert.True(tween.direction == Direction.Forward && (tween.enabled || tween.tweenFactor == 1f), o.name);
	}

	[Fact]
	public void LaunchShowsTheStartButtonAndWakesTheDevice() {
		GameManager gm = scene.manager;
		// The shop is shown before the first frame, so the test can check that Start hides it.
		gm.shopUI.SetActive(true);
		Do("wait 0.1");
		Assert.Same(gm, GameManager.instance);
		ShownWithTween(gm.startButton);
		Assert.False(gm.shopUI.activeSelf);
		Assert.Equal(1, Printed("vibrate"));
		Assert.True(Sound(gm.hintPlayer).isPlaying);
		Assert.False(Sound(gm.backgroundPlayer).isPlaying);
		Assert.True(Application.runInBackground);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	[Fact]
	public void StartBeginsASessionAndHidesTheButtonASecondLater() {
		GameManager gm = scene.manager;
		// Opening the screenshot UI and setting the timer to 12 let the test see that start hides
		// the UI and resets the timer to 1500.
		Do("wait 0.1", "shots");
		gm.timer = 12f;
		Do("start");
		ShownWithTween(gm.clock);
		Assert.Equal(1500f, gm.timer);
		Assert.True(Sound(gm.whiteNoisePlayer).isPlaying);
		Assert.False(gm.screenShotUI.activeSelf);
		Assert.Equal(Direction.Reverse, gm.startButton.GetComponent<TweenScale>().direction);
		// At 0.9 s after start the button is still up and at 1.1 s it is gone, so the button hides
		// within that window.
		Do("wait 0.9");
		Assert.True(gm.startButton.activeSelf);
		Do("wait 0.2");
		Assert.False(gm.startButton.activeSelf);
	}

	[Fact]
	public void CountdownFillsTheBarsAndLabel() {
		GameManager gm = scene.manager;
		Do("wait 0.1", "start", "wait 41");
		// Bar A tracks timer/1500 and bar B the timer minus 10 s, both compared to 5 decimals
		// because frames add floats.
		Assert.Equal(gm.timer / 1500f, gm.UIslidera.GetComponent<UIProgressBar>().value, 5);
		Assert.Equal((gm.timer - 10f) / 1500f, gm.UIsliderb.GetComponent<UIProgressBar>().value, 5);
		Assert.Equal("24", gm.timerLabel.GetComponent<UILabel>().text);
		Assert.InRange(gm.UIbackground.GetComponent<UIProgressBar>().alpha, 0.9f, 1f);
	}

	[Fact]
	public void SessionEndPaysTwentyFiveCoinsOnce() {
		GameManager gm = scene.manager;
		// The extra 20 s after the session ends checks that the 25 coins are paid once, not on
		// every later frame.
		Do("wait 0.1", "start", "wait 1501", "wait 20");
		Assert.False(gm.clock.activeSelf);
		ShownWithTween(gm.endButton);
		Assert.Equal(25f, gm.money);
		Assert.Equal("25", gm.moneyLabel.GetComponent<UILabel>().text);
		Assert.False(Sound(gm.whiteNoisePlayer).isPlaying);
		// Two vibrations and two hints: one at launch and one at the session's end.
		Assert.Equal(2, Printed("vibrate"));
		Assert.Equal(2, Printed("hint: play"));
	}

	[Fact]
	public void RestBringsTheStartButtonBackForASecondSession() {
		GameManager gm = scene.manager;
		// After "end", the start button is still hidden at 299 s and shown at 301 s; the third
		// vibrate and hint come with it.
		Do("wait 0.1", "start", "wait 1501", "end", "wait 299");
		Assert.False(gm.startButton.activeSelf);
		Assert.Equal(0f, gm.UIbackground.GetComponent<UIProgressBar>().alpha);
		Do("wait 2");
		ShownWithTween(gm.startButton);
		Assert.Equal(3, Printed("vibrate"));
		Assert.Equal(3, Printed("hint: play"));
		// A second full session pays another 25, giving 50.
		Do("start", "wait 1501");
		Assert.Equal("50", gm.moneyLabel.GetComponent<UILabel>().text);
	}

	[Fact]
	public void ShopTabsSwitchListsAndExitClearsTheSelection() {
		GameManager gm = scene.manager;
		GameObject trees = scene.objects["treeList"], buildings = scene.objects["buildingList"];
		Do("wait 0.1", "shop");
		ShownWithTween(gm.shopUI);
		Do("buildings");
		ShownWithTween(buildings);
		Assert.False(trees.activeSelf);
		Do("trees");
		ShownWithTween(trees);
		Assert.False(buildings.activeSelf);
		// Set directly, so exit can be seen clearing the selection.
		gm.b_selected = true;
		Do("exit");
		Assert.False(gm.shopUI.activeSelf);
		Assert.False(gm.b_selected);
	}

	[Fact]
	public void PlacedItemsStandOnTheBlock() {
		GameManager gm = scene.manager;
		// The coin label is expected to read this directly set value after placing.
		gm.money = 7f;
		Do("wait 0.1", "place plant1", "place plant5");
		GameObject[] items = scene.Items.ToArray();
		Assert.Equal(new[] { "plant1(Clone)", "plant5(Clone)" }, items.Select(o => o.name));
		// Half the placeholder child's unit height for plant1; plant5 is lifted by 1.0.
		Assert.Equal(new Vector3(2f, 1f, 3f), items[0].transform.position);
		Assert.Equal(new Vector3(2f, 1.5f, 3f), items[1].transform.position);
		// Each clone takes the block's rotation.
		Assert.Equal(gm.settingObj.transform.rotation, items[0].transform.rotation);
		Assert.False(gm.settingObj.GetComponent<BlockTrigger>().b_ready);
		Assert.Equal("7", gm.moneyLabel.GetComponent<UILabel>().text);
		// One "GameManager: play" per placement.
		Assert.Equal(2, Printed("GameManager: play"));
	}

	[Fact]
	public void ScreenShotCapturesAndFlashes() {
		Do("wait 0.1", "shots");
		Assert.True(scene.manager.screenShotUI.activeSelf);
		// The file name is expected to end with the clock's value at the click; the files are
		// deleted before the assertion, so a failure leaves none behind.
		string suffix = Time.realtimeSinceStartup + ".png";
		Do("shot");
		string[] files = Directory.GetFiles(".", "*" + suffix);
		Array.ForEach(files, File.Delete);
		Assert.Single(files);
		UIProgressBar flash = Get<UIProgressBar>("flash");
		Do("wait 0.1");
		Assert.Equal(1f, flash.alpha);
		Do("wait 0.5");
		// Three decimals, since 0.1 s frames sum with float error.
		Assert.Equal(0.5f, flash.alpha, 3);
		Assert.Equal(1, Printed("shotButton: play"));
	}

	[Fact]
	public void WhiteNoiseButtonMutesThenUnmutes() {
		AudioSource noise = Sound(scene.manager.whiteNoisePlayer);
		UISprite sprite = Get<UISprite>("noiseButton");
		// The first click mutes and whitens the sprite; each later click toggles back.
		Do("wait 0.1", "noise");
		Assert.Equal(0f, noise.volume);
		Assert.Equal(Color.white, sprite.color);
		Do("noise");
		Assert.Equal(1f, noise.volume);
		Assert.Equal(Color.blue, sprite.color);
		Do("noise");
		Assert.Equal(0f, noise.volume);
	}

	[Fact]
	public void PanelsOpenWithTheirTweenAndClose() {
		GameManager gm = scene.manager;
		Do("wait 0.1");
		// Each panel is opened, checked for its forward tween, then closed with its own word.
		foreach (var (open, close, panel) in new[] { ("settings", "settingsclose", gm.settingLab), ("info", "infoclose", gm.informationLab), ("ad", "adclose", gm.adLab) }) {
			Do(open);
			ShownWithTween(panel);
			Do(close);
			Assert.False(panel.activeSelf, close);
		}
	}

	[Fact]
	public void ViewportCameraFollowsItsCorners() {
		Camera view = Get<Camera>("viewCamera");
		Do("wait 0.1");
		// The corners stand at x -0.5..0.5 and y -0.5..0.5 before a main camera 2 units high on a 1080x1920 screen.
		Assert.Equal(new Rect(60f / 1080f, 0.25f, 960f / 1080f, 0.5f), view.rect);
		Assert.Equal(0.5f, view.orthographicSize);
		Assert.True(view.enabled);
		// Hiding one corner turns the viewport camera off on the next frame.
		scene.objects["topLeft"].SetActive(false);
		Do("wait 0.1");
		Assert.False(view.enabled);
	}
}
