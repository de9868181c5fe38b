// The start: does Unity's part for the game's scripts and no more. It builds the three scenes as their scene files
// would hold the objects, loads scene 0, then reads commands, one a line, from standard input (see README.md).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using AppodealAds.Unity.Common;
using Object = UnityEngine.Object;

public static class Program {

	static void Main () {
		Register ();
		SceneManager.LoadScene (0);
		// Runs one frame right after loading, so every Start has run before the first command is
		// read.
		SceneManager.Frame ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			try {
				Do (line);
			} catch (Exception e) {
				// Commands reach scripts through reflection (SendMessage and Invoke), which wraps
				// a script's exception in a TargetInvocationException, so the inner exception
				// holds the script's own message.
				Console.WriteLine ("Error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	public static void Register () {
		// The array index is the scene number that LoadScene passes in: 0 builds Preloader, 1
		// builds Menu and 2 builds Game. It is static, so it must be set before any LoadScene,
		// which is why the tests call Register too.
		SceneManager.builders = new Action[] { Preloader, Menu, Game };
	}

	static void Preloader () {
		Add<PreLoader> ("PreLoader");
		Add<Ads> ("Ads");
		var menu = Add<MainMenu> ("MainMenu");
		// Continue passes 1, the menu scene built by Menu; the MainMenu test clicks it and then
		// reads that scene's Score text.
		Btn ("Continue", () => menu.LoadLevel (1));
	}

	static void Menu () {
		Add<GameController> ("GameController");
		var menu = Add<MainMenu> ("MainMenu");
		// Sound puts an AudioSource on the menu's object and returns a clip named "click", so each
		// played click prints "Sound click", which the tests count.
		menu._sfxClick = Sound (menu);
		menu._txtScore = Add<Text> ("Score");
		var push = Add<PushLevel> ("PushLevel");
		push._push = Add<Text> ("LevelBadge").gameObject;
		// Shop hands its callback the 0-based index, so the level3 button calls NewGame(2); the
		// MainMenu test expects curLevel 2 after clicking level3.
		push.price = Shop ("level", i => menu.NewGame (i));
		var sound = Add<SoundOptions> ("Sound");
		sound.img = sound.gameObject.AddComponent<Image> ();
		sound._spOn = new Sprite { name = "sound-on" };
		sound._spOff = new Sprite { name = "sound-off" };
		// Listeners run in the order given, so the click sound plays before the setting changes;
		// every menu button below follows that order.
		Click (sound.gameObject, menu.PlayClickSound, sound.ChangeSound);
		var blood = Add<BloodBtn> ("Blood");
		Add<Text> ("BloodState", blood.gameObject);
		Click (blood.gameObject, menu.PlayClickSound, blood.ChangeSlowMo);
		// ButtonEffect takes no click; the PressEffect test reaches it with "send Style
		// onPointerDown" and "onPointerUp".
		Btn ("Style", menu.PlayClickSound, () => menu.ChangeStyle (1)).gameObject.AddComponent<ButtonEffect> ();
		Btn ("ClearSave", menu.PlayClickSound, menu.ClearSave);
		Btn ("Exit", menu.PlayClickSound, menu.ExitGame);
		var link = Add<LinkButton> ("Like");
		link.URL = "https://www.facebook.com/stickmandestruction";
		Click (link.gameObject, link.OnClick);
		var more = Add<AdsBtn> ("MoreGames");
		Click (more.gameObject, more.OprnUrl);
		// Builds playLabel, levelsLabel and soundLabel, each with a LocaleString whose Key is the
		// bare word.
		foreach (var key in new[] { "play", "levels", "sound" }) {
			Add<Text> (key + "Label").gameObject.AddComponent<LocaleString> ().Key = key;
		}
		// Body and both wheels are children of Tractor, so destroying the root on a scene change
		// takes them along; TractorFlip collides them with objects on layer 11.
		var tractor = Obj ("Tractor");
		Add<TracktorMenu> ("Body", tractor);
		Add<ChassisConnect> ("Wheel1", tractor);
		Add<ChassisConnect> ("Wheel2", tractor);
		Add<CamEffect> ("Camera").gameObject.AddComponent<Grayscale> ();
	}

	static void Game () {
		Add<GameController> ("GameController");
		Add<GoogleAnalyticsV3> ("GoogleAnalytics");
		var levels = Add<LevelManager> ("LevelManager");
		var cars = Add<TransportManager> ("TransportManager");
		// Nine slots each for levels and vehicles, matching the nine shop items Shop builds.
		levels.levels = new GameObject[9];
		cars.transport = new GameObject[9];
		var enemy = Prefab ("Enemy");
		for (int i = 0; i < 9; i++) {
			// Level prefabs are inactive, so their TriggerAddEnemy gets no Awake, Start or Update
			// until Instantiate makes an active copy. The Target child goes along with each copy.
			var trigger = (levels.levels [i] = Prefab ("Level" + (i + 1))).AddComponent<TriggerAddEnemy> ();
			trigger._target = Obj ("Target", trigger.gameObject);
			// Even indices give true: Level1, Level3, Level5, Level7 and Level9; Level2 (i = 1)
			// gives false.
			trigger._is_instantiate = i % 2 == 0;
			// _enemy is non-public, so it is set through reflection; all nine triggers share one
			// Enemy prefab.
			typeof (TriggerAddEnemy).GetField ("_enemy", BindingFlags.Instance | BindingFlags.NonPublic).SetValue (trigger, enemy);
			cars.transport [i] = Prefab ("Vehicle" + (i + 1));
		}
		var menu = Add<GameMenu> ("GameMenu");
		menu._sfxClick = Sound (menu);
		Btn ("Pause", menu.PlayClickSound, () => menu.ResumeGame (true));
		Btn ("Resume", menu.PlayClickSound, () => menu.ResumeGame (false));
		Btn ("Restart", menu.PlayClickSound, menu.RestartGame);
		Btn ("Menu", menu.PlayClickSound, menu.BackMenu);
		Btn ("Exit", menu.PlayClickSound, menu.ExitGame);
		Add<Text> ("Total").gameObject.AddComponent<ScoreTotal> ();
		Add<Text> ("Current").gameObject.AddComponent<ScoreTotal> ().isCurrentScore = true;
		var push = Add<PushVehicle> ("PushVehicle");
		push._push = Add<Text> ("VehicleBadge").gameObject;
		// Here the callback gets the vehicle index, so vehicle2 calls AddCar(1).
		push.price = Shop ("vehicle", i => cars.AddCar (i));
		var rewarded = Add<RewardedBtn> ("Rewarded");
		var text = Add<TextRewVideo> ("RewardText");
		text.gameObject.AddComponent<Text> ().text = "+500";
		Click (text.gameObject, text.HideGO);
		// Deactivated after the Button is added: Find skips inactive objects, so "click
		// RewardText" fails until something shows it again.
		text.gameObject.SetActive (false);
		rewarded._txt_rewarded = text.gameObject;
		Click (rewarded.gameObject, rewarded.ShowRewarded_video);
		var back = Add<lvlButton> ("lvlButton");
		// Index 1 sends this button back to the menu scene; BackToMenu also sets it to 2 to reload
		// the game.
		back.sceneIndex = 1;
		Click (back.gameObject, back.LoadLevel);
	}

	// the shop: buttons name1…name9, each under a lock (ButtonLevel) with its price text and animator; the purchase panel
	static int[] Shop (string name, Action<int> open) {
		// Price is the index times 1000: item 1 costs 0, item 3 costs 2000 and item 9 costs 8000.
		var prices = new int[9];
		for (int i = 0; i < 9; i++) {
			// A for loop's variable is shared by all its iterations, so without this copy every
			// button's lambda would see 9 and call open(9).
			int n = i;
			prices [i] = i * 1000;
			var item = Btn (name + (i + 1), () => open (n)).gameObject;
			// The lock is a child of its item and is named after it, for example level3Lock under
			// level3. Its Price text and Shine animator are in turn children of the lock.
			var lck = Add<ButtonLevel> (item.name + "Lock", item);
			lck.Name = item.name;
			lck.price = prices [i];
			Click (lck.gameObject, lck.ConfirmBuy);
			Add<Text> (item.name + "Price", lck.gameObject);
			Add<Animator> (item.name + "Shine", lck.gameObject);
		}
		var buy = Add<BuyLevel> ("BuyLevel");
		buy._clip = Sound (buy);
		buy._panelBuy = Obj ("Panel");
		// Ok gets a Button with no listeners; the panel's Ok and No are reached only through
		// BuyLevel's fields.
		buy._okBuy = Click (Obj ("Ok", buy._panelBuy));
		buy._noBuy = Click (Obj ("No", buy._panelBuy), buy.PlayClickSound, buy.ButtonNo);
		// The panel starts hidden, so Ok and No cannot be found until something activates Panel.
		buy._panelBuy.SetActive (false);
		return prices;
	}

	/// <summary>
	/// The RectTransform replaces the Transform that the GameObject constructor added. With no
	/// parent the object is a root, and LoadScene destroys roots together with their children.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null) {
		var o = new GameObject (name);
		o.AddComponent<RectTransform> ();
		o.transform.parent = parent?.transform;
		return o;
	}
	/// <summary>
	/// An inactive object gets no Awake, Start or Update; it only serves as a source for
	/// Instantiate.
	/// </summary>
	static GameObject Prefab (string name) {
		var o = Obj (name);
		o.SetActive (false);
		return o;
	}
	static T Add<T> (string name, GameObject parent = null) where T : Component {
		return Obj (name, parent).AddComponent<T> ();
	}
	/// <summary>
	/// Each call returns a new clip; the AudioSource goes on the object of the component that was
	/// passed in.
	/// </summary>
	static AudioClip Sound (Component c) {
		c.gameObject.AddComponent<AudioSource> ();
		return new AudioClip { name = "click" };
	}
	/// <summary>
	/// With no calls given, the Button still exists and clicks do nothing; a locked button is one
	/// whose interactable is false.
	/// </summary>
	static Button Click (GameObject o, params UnityAction[] calls) {
		var b = o.AddComponent<Button> ();
		foreach (var call in calls) {
			b.onClick.AddListener (call);
		}
		return b;
	}
	static Button Btn (string name, params UnityAction[] calls) {
		return Click (Obj (name), calls);
	}

	/// <summary>
	/// Searches through Transforms so each object is seen once. Only active objects count, the
	/// first in creation order wins, and the result is null when none match.
	/// </summary>
	public static GameObject Find (string name) {
		return Object.FindObjectsOfType (typeof (Transform)).Cast<Transform> ().Select (t => t.gameObject).FirstOrDefault (g => g.name == name);
	}

	// one command: click, send, frames, touch, collide, leave, trigger, add, show
	public static void Do (string line) {
		// w[0] is the command and w[1] the object name; w[2] is a layer for collide, leave and
		// trigger, a method for send, and a script name for add.
		var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		if (w [0] == "show") {
			Show ();
			return;
		}
		if (w [0] == "frames") {
			// Returns without the trailing Frame, so "frames 700" steps exactly 700 frames. A
			// missing or non-numeric count throws, and Main prints the message.
			for (int i = int.Parse (w [1]); i > 0; i--) SceneManager.Frame ();
			return;
		}
		if (w [0] == "touch") {
			// The touch lasts one frame: it is cleared right after the Frame at the end of Do.
			Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
		} else {
			// Every other command needs an active object named in w[1]; a missing name and an
			// unknown command both stop here.
			var o = w.Length > 1 ? Find (w [1]) : null;
			if (o == null) {
				Console.WriteLine (w.Length > 1 ? "No active object " + w [1] : "Unknown command " + w [0]);
				return;
			}
			int layer;
			// "collide Body 11" makes a temporary object named Other on layer 11. A non-numeric
			// w[2], such as send's method or add's script, leaves other null.
			var other = w.Length > 2 && int.TryParse (w [2], out layer) ? new GameObject ("Other") { layer = layer } : null;
			switch (w [0]) {
			case "click":
				var b = o.GetComponent<Button> ();
				// A button whose interactable is false is reported as locked and its listeners are
				// not run.
				if (b != null && b.interactable) b.onClick.Invoke ();
				else Console.WriteLine (w [1] + " is locked");
				break;
			case "send": o.SendMessage (w [2]); break;
			case "collide": o.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = other }); break;
			case "leave": o.SendMessage ("OnCollisionExit2D", new Collision2D { gameObject = other }); break;
			case "trigger": o.SendMessage ("OnTriggerEnter2D", other.AddComponent<BoxCollider2D> ()); break;
			case "add":
				// Looks the script up by simple type name in the assembly that holds
				// GameController, so "add Analytics" finds a class named Analytics.
				var t = typeof (GameController).Assembly.GetTypes ().FirstOrDefault (s => s.Name == w [2]);
				if (t != null) o.AddComponent (t);
				else Console.WriteLine ("No script " + w [2]);
				break;
			default:
				Console.WriteLine ("Unknown command " + w [0]);
				break;
			}
			// Other is destroyed once the message is handled, so it never shows up in show or
			// Find; when it is null, Destroy returns at once.
			Object.Destroy (other);
		}
		// Every command except show, frames and the early returns advances one frame, so effects
		// applied in Update are visible right after the command.
		SceneManager.Frame ();
		Input.touches = new Touch[0];
	}

	// each active object by name, with its text, button state, sprite, rampOffset and press scale
	static void Show () {
		foreach (Transform t in Object.FindObjectsOfType (typeof (Transform))) {
			var g = t.gameObject;
			var s = g.name;
			var text = g.GetComponent<Text> ();
			if (text != null) s += " \"" + text.text + "\"";
			var b = g.GetComponent<Button> ();
			if (b != null) s += b.interactable ? " [button]" : " [locked]";
			var img = g.GetComponent<Image> ();
			if (img != null) s += " sprite " + img.sprite?.name;
			var gray = g.GetComponent<Grayscale> ();
			if (gray != null) s += " rampOffset " + gray.rampOffset.ToString ("0.00");
			// Scale is printed only when x differs from 1, for example 0.95 while ButtonEffect
			// holds a press.
			if (t.localScale.x != 1f) s += " scale " + t.localScale.x;
			Console.WriteLine (s);
		}
	}
}
