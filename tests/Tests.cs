/*
 * Drives the game's scripts through the example's scenes and commands, with one fresh player per
 * test. The constructor destroys every object, wipes PlayerPrefs, resets timeScale, captures
 * console output and registers the scene builders. Each test then loads scenes, sends commands
 * through Program.Do, and asserts on objects found by name, on PlayerPrefs, and on how often a
 * phrase was printed. Parallel runs are disabled because scenes, PlayerPrefs, Time and Console
 * output are static and shared by every test.
 */
using System;
using System.IO;
using AppodealAds.Unity.Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// the game's scripts in the example's scenes, driven by its commands; each test starts from a clean player
public class GameTests {
	/// <summary>
	/// Collects everything printed, including Debug.Log lines and "Sound click", for Count.
	/// </summary>
	readonly StringWriter output = new StringWriter ();

	public GameTests () {
		// Unload also destroys objects marked with DontDestroyOnLoad, which LoadScene alone would
		// keep.
		Application.Unload ();
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1f;
		Console.SetOut (output);
		Program.Register ();
	}

	/// <summary>
	/// The frame after loading runs each Start before the test looks at the scene.
	/// </summary>
	static void Load (int scene) {
		SceneManager.LoadScene (scene);
		SceneManager.Frame ();
	}
	static void Run (params string[] lines) {
		foreach (var line in lines) Program.Do (line);
	}
	static GameObject Go (string name) { return Program.Find (name); }
	static T Find<T> () where T : Object { return Object.FindObjectOfType<T> (); }
	static string Text (string name) { return Go (name).GetComponent<Text> ().text; }
	/// <summary>
	/// n occurrences split the text into n + 1 pieces: two "Sound click" lines give three pieces,
	/// so the count is 2.
	/// </summary>
	int Count (string said) { return output.ToString ().Split (said).Length - 1; }

	[Fact]
	public void LaunchCount () {
		// The first launch expects zapusk 0 and Blood 0, and a second launch turns Blood to 1.
		// With Blood reset to 0, a third launch expects zapusk 2 and Blood still 0.
		Load (0);
		Assert.True (PlayerPrefs.HasKey ("zapusk") && PlayerPrefs.HasKey ("Blood"));
		Assert.Equal ((0, 0), (PlayerPrefs.GetInt ("zapusk"), PlayerPrefs.GetInt ("Blood")));
		Load (0);
		Assert.Equal (1, PlayerPrefs.GetInt ("Blood"));
		PlayerPrefs.SetInt ("Blood", 0);
		Load (0);
		Assert.Equal ((2, 0), (PlayerPrefs.GetInt ("zapusk"), PlayerPrefs.GetInt ("Blood")));
	}

	[Fact]
	public void IdentifierCheckUnloadsThePlayer () {
		// Adding the Analytics script to the camera is expected to unload the player exactly once,
		// leaving neither GameController nor Camera.
		Load (1);
		Run ("add Camera Analytics");
		Assert.True (Find<GameController> () == null && Go ("Camera") == null);
		Assert.Equal (1, Count ("Unload"));
	}

	[Fact]
	public void OneAdsObject () {
		// A second Ads object is expected to be removed, leaving one that is still the first
		// instance. After Unload, Instance must yield a different live object.
		Load (0);
		var ads = Ads.Instance;
		Load (1);
		new GameObject ("Ads").AddComponent<Ads> ();
		Assert.Single (Object.FindObjectsOfType (typeof (Ads)));
		Assert.True (Ads.Instance == ads && ads != null);
		Application.Unload ();
		Assert.True (Ads.Instance != null && Ads.Instance != ads);
	}

	[Fact]
	public void Interstitial () {
		// The interstitial counts as loaded only from the frame after LoadAd, so the Frame in the
		// middle separates calls that find no ready ad from calls that show one.
		Load (0);
		var ads = Ads.Instance;
		ads.ShowIntersitial ();
		ads.ShowInterstitial ();
		SceneManager.Frame ();
		ads.ShowInterstitial ();
		ads.SetAdmobGoogle ();
		ads.ShowIntersitial ();
		Assert.Equal ((6, 2, 2), (Count ("Interstitial requested"), Count ("Interstitial shown"), Count ("not ready yet")));
	}

	[Fact]
	public void IdleInterstitial () {
		// By the expectations, the idle ad comes more than 700 and at most 760 frames after the
		// last touch. Frames spent paused don't bring it on, since 800 of them show nothing.
		Load (0);
		Load (2);
		Run ("frames 700", "touch", "frames 700");
		Assert.Equal (0, Count ("Interstitial shown"));
		Run ("frames 60");
		Assert.Equal (1, Count ("Interstitial shown"));
		Run ("click Pause", "frames 800");
		Assert.Equal (1, Count ("Interstitial shown"));
		Run ("click Resume", "frames 760");
		Assert.Equal (2, Count ("Interstitial shown"));
	}

	[Fact]
	public void Links () {
		// Each button opens its own URL once, and OpenURL prints it.
		Load (1);
		Run ("click Like", "click MoreGames");
		Assert.Equal (1, Count ("Open URL https://www.facebook.com/stickmandestruction"));
		Assert.Equal (1, Count ("Open URL market://details?id=com.stickman.destruction.annihilation4"));
	}

	[Fact]
	public void BloodToggle () {
		// A stored Blood of 1 shows "on"; one click shows "off", clears onBlood and stores 0.
		PlayerPrefs.SetInt ("Blood", 1);
		Load (1);
		Assert.Equal ("on", Text ("BloodState"));
		Assert.True (Find<GameController> ().onBlood);
		Run ("click Blood");
		Assert.Equal ("off", Text ("BloodState"));
		Assert.False (Find<GameController> ().onBlood);
		Assert.Equal (0, PlayerPrefs.GetInt ("Blood"));
	}

	[Fact]
	public void PressEffect () {
		// onPointerDown shrinks the button to 0.95 and onPointerUp restores 1.
		Load (1);
		Run ("send Style onPointerDown");
		Assert.Equal (0.95f, Go ("Style").transform.localScale.x);
		Run ("send Style onPointerUp");
		Assert.Equal (1f, Go ("Style").transform.localScale.x);
	}

	[Fact]
	public void BuyingALevel () {
		// With 1500 points, level3 at 2000 stays locked and dull, and calling Buy directly stores
		// nothing; level2 at 1000 shines. No hides the panel, and Ok spends 1000 to leave 500,
		// unlocks level2 and removes its lock.
		PlayerPrefs.SetInt ("totalScore", 1500);
		Load (1);
		Assert.Equal ("2000", Text ("level3Price"));
		Assert.False (Go ("level3Lock").GetComponent<Button> ().interactable || Go ("level3Shine").GetComponent<Animator> ().enabled);
		Go ("level3Lock").GetComponent<ButtonLevel> ().Buy ();
		Assert.False (PlayerPrefs.HasKey ("level3"));
		Assert.True (Go ("level2Shine").GetComponent<Animator> ().enabled);
		Run ("click level2Lock", "click No");
		Assert.True (Go ("Panel") == null);
		Run ("click level2Lock", "click Ok");
		Assert.Equal ((500, 1), (PlayerPrefs.GetInt ("totalScore"), PlayerPrefs.GetInt ("level2")));
		Assert.True (Go ("level2").GetComponent<Button> ().interactable);
		Assert.True (Go ("level2Lock") == null && Go ("Panel") == null);
		Assert.Equal (2, Count ("Sound click"));
	}

	[Fact]
	public void BuyingAVehicleRefreshesItsBadge_Level9GivesVehicle8 () {
		// Level9 costs 8000, exactly the total set here, and buying it is expected to also give
		// vehicle8 and make it the current player. Then 1000 points buy vehicle2, and clicking it
		// makes Vehicle2 live.
		PlayerPrefs.SetInt ("totalScore", 8000);
		Load (1);
		Run ("click level9Lock", "click Ok");
		Assert.Equal ((1, 8), (PlayerPrefs.GetInt ("vehicle8"), PlayerPrefs.GetInt ("curPlayer")));
		PlayerPrefs.SetInt ("totalScore", 1000);
		Load (2);
		Assert.Equal ("2", Text ("VehicleBadge"));
		Run ("click vehicle2Lock", "click Ok", "click vehicle2");
		Assert.Equal ("1", Text ("VehicleBadge"));
		Assert.True (Go ("Vehicle2") != null);
	}

	[Fact]
	public void GameMenu () {
		// Restart shows one interstitial and loads scene 2 a second time. Menu ends in scene 1,
		// and the five clicks each play a sound.
		Load (0);
		Load (2);
		Run ("click Pause");
		Assert.Equal (0f, Time.timeScale);
		Run ("click Resume");
		Assert.Equal (1f, Time.timeScale);
		Run ("click Restart");
		Assert.Equal (1, Count ("Interstitial shown"));
		Assert.Equal (2, Count ("Scene 2 loaded"));
		Run ("click Exit", "click Menu");
		Assert.Equal (1, Count ("Quit"));
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (5, Count ("Sound click"));
	}

	[Fact]
	public void Level () {
		// curLevel is 0-based, so 2 makes Level3 live; AddLevel(4) swaps it for Level5 and stores
		// 4.
		PlayerPrefs.SetInt ("curLevel", 2);
		Load (2);
		Assert.True (Go ("Level3") != null);
		Find<LevelManager> ().AddLevel (4);
		Assert.True (Go ("Level3") == null && Go ("Level5") != null);
		Assert.Equal (4, PlayerPrefs.GetInt ("curLevel"));
	}

	[Fact]
	public void LocalizedLabel () {
		// The key "play" is expected to resolve to "Play" through the Localization resource.
		Load (1);
		Assert.Equal ("Play", Text ("playLabel"));
	}

	[Fact]
	public void MainMenu () {
		// With level3 owned, clicking it calls NewGame(2), which loads scene 2 and stores curLevel
		// 2. ClearSave must remove totalScore.
		PlayerPrefs.SetInt ("totalScore", 1234);
		PlayerPrefs.SetInt ("level3", 1);
		Load (0);
		Run ("click Continue");
		Assert.Equal ("Score: 1234", Text ("Score"));
		Run ("click Style", "click Exit");
		Assert.Equal (1, PlayerPrefs.GetInt ("style"));
		Assert.Equal (1, Count ("Quit"));
		Run ("click ClearSave");
		Assert.False (PlayerPrefs.HasKey ("totalScore"));
		Run ("click level3");
		Assert.Equal ((2, 2), (Application.loadedLevel, PlayerPrefs.GetInt ("curLevel")));
		Assert.Equal (3, Count ("Sound click"));
	}

	[Fact]
	public void ShopBadges () {
		// With 2000 points and level2 owned, the level badge reads "2". With 0 points and vehicle1
		// owned, the vehicle badge is inactive or gone, so Find gives null.
		PlayerPrefs.SetInt ("totalScore", 2000);
		PlayerPrefs.SetInt ("level2", 1);
		Load (1);
		Assert.Equal ("2", Text ("LevelBadge"));
		PlayerPrefs.SetInt ("totalScore", 0);
		PlayerPrefs.SetInt ("vehicle1", 1);
		Load (2);
		Assert.True (Go ("VehicleBadge") == null);
	}

	[Fact]
	public void RewardedVideo () {
		// The rewarded video reports 500 coins, so 500 becomes 1000, an analytics event is logged
		// and the badge reads "1". Once play is true, a single frame removes the Rewarded button.
		PlayerPrefs.SetInt ("totalScore", 500);
		PlayerPrefs.SetInt ("vehicle1", 1);
		Load (2);
		Run ("click Rewarded");
		Assert.Equal (1000, PlayerPrefs.GetInt ("totalScore"));
		Assert.Equal (1, Count ("Analytics: event Ads / Rewarded video"));
		Assert.Equal ("1", Text ("VehicleBadge"));
		Run ("click RewardText");
		Assert.True (Go ("RewardText") == null);
		Find<RewardedBtn> ().ShowTxtRewarded (true);
		Assert.True (Go ("RewardText") != null);
		Find<GameController> ().play = true;
		Run ("frames 1");
		Assert.True (Go ("Rewarded") == null);
	}

	[Fact]
	public void ScoreDisplay () {
		// Digits are grouped in threes with spaces, so 1234567 becomes "1 234 567"; the current
		// score shows plainly.
		PlayerPrefs.SetInt ("totalScore", 1234567);
		Load (2);
		Find<GameController> ().currentScore = 250;
		Run ("frames 1");
		Assert.Equal ("1 234 567", Text ("Total"));
		Assert.Equal ("250", Text ("Current"));
		Assert.Equal ("100 000", Find<ScoreTotal> ().SpaceString ("100000"));
	}

	[Fact]
	public void SoundToggle () {
		// A stored sound of 1 means muted, with the off sprite and volume 0; one click restores
		// volume 1 and stores 0.
		PlayerPrefs.SetInt ("sound", 1);
		Load (1);
		Assert.Equal ("sound-off", Go ("Sound").GetComponent<Image> ().sprite.name);
		Assert.Equal (0f, AudioListener.volume);
		Run ("click Sound");
		Assert.Equal ("sound-on", Go ("Sound").GetComponent<Image> ().sprite.name);
		Assert.Equal ((1f, 0), (AudioListener.volume, PlayerPrefs.GetInt ("sound")));
	}

	[Fact]
	public void TractorFlip () {
		// While Body and Wheel1 touch layer 11, rampOffset stays 0. After Wheel1 leaves, it is
		// still 0 after 46 frames (the leave command plus 45) and below -0.5 after 16 more. It
		// then settles within 0.2 of zero and stops changing.
		Load (1);
		var gray = Find<Grayscale> ();
		Run ("collide Body 11", "collide Wheel1 11", "frames 100");
		Assert.Equal (0f, gray.rampOffset);
		Run ("leave Wheel1 11", "frames 45");
		Assert.Equal (0f, gray.rampOffset);
		Run ("frames 16");
		Assert.True (gray.rampOffset < -0.5f);
		Run ("frames 100");
		var end = gray.rampOffset;
		Run ("frames 100");
		Assert.True (Mathf.Abs (end) < 0.2f && gray.rampOffset == end);
	}

	[Fact]
	public void Vehicle () {
		// curPlayer 3 makes Vehicle4 live. AddCarPose(1) swaps in Vehicle2 and stores curPlayer 1
		// with pose 7 kept, while the field still reads 3; AddCar(5) swaps in Vehicle6, stores 5
		// everywhere and resets the pose to 0.
		PlayerPrefs.SetInt ("curPlayer", 3);
		Load (2);
		Assert.True (Go ("Vehicle4") != null);
		var cars = Find<TransportManager> ();
		PlayerPrefs.SetInt ("curPose", 7);
		cars.AddCarPose (1);
		Assert.True (Go ("Vehicle4") == null && Go ("Vehicle2") != null);
		Assert.Equal ((1, 7, 3), (PlayerPrefs.GetInt ("curPlayer"), PlayerPrefs.GetInt ("curPose"), cars.curPlayer));
		cars.AddCar (5);
		Assert.True (Go ("Vehicle2") == null && Go ("Vehicle6") != null);
		Assert.Equal ((5, 0, 5), (PlayerPrefs.GetInt ("curPlayer"), PlayerPrefs.GetInt ("curPose"), cars.curPlayer));
	}

	[Fact]
	public void EnemyTrigger () {
		// curLevel 1 makes Level2 live, whose trigger has _is_instantiate false. A layer-8 object
		// doesn't reveal its Target but a layer-9 one does. On Level1 two layer-9 triggers leave
		// exactly one Enemy and no active Target.
		PlayerPrefs.SetInt ("curLevel", 1);
		Load (2);
		Assert.True (Go ("Target") == null);
		Run ("trigger Level2 8");
		Assert.True (Go ("Target") == null);
		Run ("trigger Level2 9");
		Assert.True (Go ("Target") != null);
		Find<LevelManager> ().AddLevel (0);
		Run ("trigger Level1 9", "trigger Level1 9");
		Assert.True (Go ("Target") == null);
		Assert.Single (Object.FindObjectsOfType (typeof (Transform)), t => ((Transform)t).gameObject.name == "Enemy");
	}

	[Fact]
	public void BackToMenu () {
		// sceneIndex 1 returns to the menu; setting it to 2 reloads the game scene instead.
		Load (2);
		Run ("click lvlButton");
		Assert.Equal (1, Application.loadedLevel);
		Load (2);
		Find<lvlButton> ().sceneIndex = 2;
		Run ("click lvlButton");
		Assert.Equal (2, Application.loadedLevel);
	}
}
