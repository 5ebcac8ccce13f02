// The host's part of the game's scene, as the engine's scene file holds it: the objects, GameManager's fields
// and each button's wiring. The example and the tests build the same scene through it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GardenScene {
	/// <summary>
	/// The panels that Status reports as shown when active in the hierarchy; each name must be a
	/// key of objects, or Status throws KeyNotFoundException.
	/// </summary>
	static readonly string[] panels = { "startButton", "endButton", "clock", "shop", "treeList", "buildingList", "screenShotUI", "settingLab", "informationLab", "adLab" };
	/// <summary>
	/// Keyed by name; Make overwrites an existing key, so a later object of the same name wins.
	/// </summary>
	public readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
	/// <summary>
	/// Input word to click action; Do looks the first word up here and Words lists the keys.
	/// </summary>
	public readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>();
	public GameManager manager;

	/// <summary>
	/// The GameObject constructor adds the object to PlayerLoop.scene. An inactive object, or one
	/// under an inactive parent, gets no Start or Update until it becomes active in the hierarchy.
	/// </summary>
	GameObject Make(string name, GameObject parent = null, bool active = true) {
		GameObject o = new GameObject(name);
		o.SetActive(active);
		if (parent != null) o.transform.parent = parent.transform;
		objects[name] = o;
		return o;
	}

	// A panel or button that starts hidden, with a scale tween that waits to be played.
	GameObject Panel(string name, GameObject parent = null) {
		GameObject o = Make(name, parent, false);
		// Disabled, so PlayerLoop skips its Update until Play or PlayReverse enables it, with
		// tweenFactor still 0.
		o.AddComponent<TweenScale>().enabled = false;
		return o;
	}

	GameObject Bar(string name, float alpha) {
		GameObject o = Make(name);
		// UIProgressBar clamps alpha to 0..1; value keeps its default of 1.
		o.AddComponent<UIProgressBar>().alpha = alpha;
		return o;
	}

	GameObject Label(string name, string text) {
		GameObject o = Make(name);
		o.AddComponent<UILabel>().text = text;
		return o;
	}

	GameObject Sound(string name) {
		GameObject o = Make(name);
		// Silent until something calls Play.
		o.AddComponent<AudioSource>();
		return o;
	}

	public static GardenScene Build() {
		// Empties the scene and resets the clock, runInBackground and sleepTimeout, so a second
		// Build starts like a new run. Build runs no frame, so GameManager.Start waits for the
		// first Frame.
		PlayerLoop.Clear();
		GardenScene s = new GardenScene();
		// The manager's own object carries an AudioSource, which plays when an item is placed.
		GameManager gm = s.manager = s.Sound("GameManager").AddComponent<GameManager>();
		gm.settingObj = s.Make("block");
		gm.settingObj.AddComponent<BlockTrigger>();
		// Placed items take their x and z from this position and stand above its y of 0.5.
		gm.settingObj.transform.position = new Vector3(2f, 0.5f, 3f);
		gm.settingObj.transform.rotation = new Quaternion(0f, 0.3826834f, 0f, 0.9238795f);
		gm.UIbackground = s.Bar("background", 0f);
		gm.UIslidera = s.Bar("barA", 1f);
		gm.UIsliderb = s.Bar("barB", 1f);
		gm.timerLabel = s.Label("timerLabel", "25");
		gm.moneyLabel = s.Label("coinLabel", "0");
		gm.clock = s.Panel("clock");
		gm.endButton = s.Panel("endButton");
		gm.startButton = s.Panel("startButton");
		gm.shopUI = s.Panel("shop");
		GameObject treeList = s.Panel("treeList", gm.shopUI);
		// Active, but it stays hidden in the hierarchy until the shop is shown; the building list
		// starts inactive.
		treeList.SetActive(true);
		GameObject buildingList = s.Panel("buildingList", gm.shopUI);
		ShopTreeButton treeTab = s.Make("treesTab", gm.shopUI).AddComponent<ShopTreeButton>();
		treeTab.shopTree = treeList;
		treeTab.shopBuilding = buildingList;
		ShopBuildingButton buildingTab = s.Make("buildingsTab", gm.shopUI).AddComponent<ShopBuildingButton>();
		buildingTab.shopTree = treeList;
		buildingTab.shopBuilding = buildingList;
		// Hidden, but with no tween, unlike the panels.
		gm.screenShotUI = s.Make("screenShotUI", null, false);
		ScreenShot shot = s.Sound("shotButton").AddComponent<ScreenShot>();
		// Under screenShotUI, the shot button's scripts run only while that UI is shown.
		shot.transform.parent = gm.screenShotUI.transform;
		shot.flash = s.Bar("flash", 0f);
		gm.settingLab = s.Panel("settingLab");
		gm.informationLab = s.Panel("informationLab");
		gm.adLab = s.Panel("adLab");
		gm.whiteNoisePlayer = s.Sound("whiteNoise");
		gm.hintPlayer = s.Sound("hint");
		gm.backgroundPlayer = s.Sound("music");
		// Music is playing before the first frame; the launch test expects it stopped after that
		// frame.
		gm.backgroundPlayer.GetComponent<AudioSource>().Play();
		GameObject noise = s.Make("noiseButton");
		noise.AddComponent<UISprite>().color = Color.blue;
		WhiteNoiseButton noiseButton = noise.AddComponent<WhiteNoiseButton>();
		noiseButton.whiteNoisePlayer = gm.whiteNoisePlayer;
		GameObject mainCamera = s.Make("Main Camera");
		// The tag lets Camera.main find this camera; size 1 makes the view 2 units high.
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>().orthographicSize = 1f;
		mainCamera.transform.position = new Vector3(0f, 0f, -10f);
		GameObject viewCamera = s.Make("viewCamera");
		viewCamera.AddComponent<Camera>();
		UIViewport viewport = viewCamera.AddComponent<UIViewport>();
		// Each corner is at 0.5 from the origin, and the main camera has 1920/2 = 960 pixels per
		// unit. The corners land at x 60 and 1020 and y 1440 and 480 on the 1080x1920 screen.
		viewport.topLeft = s.Make("topLeft").transform;
		viewport.topLeft.position = new Vector3(-0.5f, 0.5f, 0f);
		viewport.bottomRight = s.Make("bottomRight").transform;
		viewport.bottomRight.position = new Vector3(0.5f, -0.5f, 0f);

		// Each action is bound to its own component or to the manager, so a click runs that
		// instance's method at once, outside any frame.
		s.buttons["start"] = gm.startButton.AddComponent<StartButton>().Button;
		s.buttons["end"] = gm.FinishWorking;
		s.buttons["shop"] = gm.ShowShop;
		s.buttons["trees"] = treeTab.Button;
		s.buttons["buildings"] = buildingTab.Button;
		s.buttons["exit"] = s.Make("exit", gm.shopUI).AddComponent<ShopExitButton>().Button;
		s.buttons["shots"] = gm.ShowScreenShot;
		s.buttons["shot"] = shot.Button;
		s.buttons["noise"] = noiseButton.Button;
		s.buttons["settings"] = s.Make("settingsButton").AddComponent<SettingButton>().Button;
		// The setting and information panels close through the same component type, each on its
		// own panel.
		s.buttons["settingsclose"] = gm.settingLab.AddComponent<SettingLabButton>().Button;
		s.buttons["info"] = gm.ShowInformationLab;
		s.buttons["infoclose"] = gm.informationLab.AddComponent<SettingLabButton>().Button;
		s.buttons["ad"] = gm.ShowAdLab;
		s.buttons["adclose"] = gm.HideAdLab;
		return s;
	}

	/// <summary>
	/// Does what one line of input names: "wait N" runs N seconds of frames of a tenth of a second, "place NAME"
	/// is a shop item, and the other words click a button. False for an unknown word.
	/// </summary>
	public bool Do(string line) {
		// The limit of 2 keeps the rest of the line as one word. A blank line gives the single
		// word "", which matches no button, so Do returns false.
		string[] words = line.Trim().Split(' ', 2);
		if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out float seconds)) {
			// The frame count is rounded: "wait 0.9" runs 9 frames, and "wait 0.25" gives 2.5,
			// which rounds to even as 2. A negative or tiny wait runs none.
			for (int i = 0; i < Math.Round(seconds * 10f); i++) PlayerLoop.Frame(0.1f);
		} else if (words.Length == 2 && words[0] == "place") {
			// "place" with no name has one word and falls to the button lookup, which returns
			// false.
			manager.Create(words[1]);
		} else if (buttons.TryGetValue(words[0], out Action click)) {
			click();
		} else {
			return false;
		}
		return true;
	}

	// The items placed: Instantiate's clones.
	public IEnumerable<GameObject> Items => PlayerLoop.scene.Where(o => o.name.EndsWith("(Clone)"));

	/// <summary>
	/// Printed by the example after an unknown word.
	/// </summary>
	public string Words => string.Join(" ", buttons.Keys) + " place NAME wait N";

	public string Status() {
		AudioSource noise = manager.whiteNoisePlayer.GetComponent<AudioSource>();
		Camera view = objects["viewCamera"].GetComponent<Camera>();
		// "off" when the viewport camera is disabled; otherwise its rect and size, to two
		// decimals.
		string viewport = view.enabled ? $"{view.rect.x:0.00} {view.rect.y:0.00} {view.rect.width:0.00} {view.rect.height:0.00} size {view.orthographicSize:0.00}" : "off";
		// Vector3 prints each coordinate to one decimal.
		IEnumerable<string> items = Items.Select(o => o.name + " " + o.transform.position);
		return $"timer {Text(manager.timerLabel)} | coins {Text(manager.moneyLabel)} | bars {Bar(manager.UIslidera).value:0.000} {Bar(manager.UIsliderb).value:0.000}"
			+ $" | background {Bar(manager.UIbackground).alpha:0.00} | noise {(noise.isPlaying ? "playing" : "stopped")} volume {noise.volume}"
			+ $" | flash {Bar(objects["flash"]).alpha:0.00} | view {viewport} | shown: {string.Join(" ", panels.Where(n => objects[n].activeInHierarchy))}"
			+ $" | items: {string.Join(", ", items)}";
	}

	/// <summary>
	/// Both throw NullReferenceException when the object lacks the component.
	/// </summary>
	static string Text(GameObject o) => o.GetComponent<UILabel>().text;
	static UIProgressBar Bar(GameObject o) => o.GetComponent<UIProgressBar>();
}
