/*
 * Drives each scene through Host the same way the command-line example does. A test opens a level,
 * feeds it tap, wait, enter and load commands, and then checks PlayerPrefs, engine statics, the ad
 * counter and the scene script's fields. Host.script and the UnityEngine state are shared statics,
 * so the constructor resets them and parallel test runs are turned off.
 */
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test and keeps saved
	/// prefs, a zero time scale or a quit flag from leaking into the next one.
	/// </summary>
	public SceneTests () {
		PlayerPrefs.values.Clear();
		Time.timeScale = 1;
		AudioListener.volume = 1;
		QualitySettings.currentLevel = QualityLevel.Fastest;
		Application.quitCalled = false;
		AdmobAd.Instance().shown = 0;
	}

	/// <summary>
	/// The cast throws if the level builds a different script, for example
	/// Open&lt;mainMenuScript&gt;("track1") gets a mainSceneScript.
	/// </summary>
	static T Open<T> (string level, int width = 480, int height = 320) where T : MonoBehaviour {
		Host.Open(level, width, height);
		return (T)Host.script;
	}

	static void Run (params string[] commands) {
		foreach (string c in commands) Host.Run(c);
	}

	[Fact]
	public void MenuQuickRaceScalesTheLayoutAndOpensTheGarage () {
		mainMenuScript menu = Open<mainMenuScript>("mainMenu", 960, 640);
		Run("tap 640 460");
		Assert.Equal(0, PlayerPrefs.GetInt("isFreeRide"));
		Assert.True(menu.loadingEffect.activeSelf);
		// Host.Run rebuilds only mainMenu and options, so after garage loads, the menu is still
		// Host.script and its loadingEffect can still be read.
		Assert.Equal("garage", Application.loadedLevelName);
	}

	[Fact]
	public void MenuOptionsButtonOpensOptions () {
		Open<mainMenuScript>("mainMenu");
		Run("tap 320 270");
		// Loading options makes Host.Run reopen the scene within the same command, so Host.script
		// is already an optionsScript here.
		Assert.IsType<optionsScript>(Host.script);
	}

	[Fact]
	public void MenuExitShowsAnAdAndQuits () {
		Open<mainMenuScript>("mainMenu");
		Run("tap 460 30");
		Assert.Equal(1, AdmobAd.Instance().shown);
		Assert.True(Application.quitCalled);
	}

	[Fact]
	public void OptionsReadSavedViewDistanceAndTiltAtStart () {
		// The prefs are set before Open, so Awake and Start see them when the scene is built.
		PlayerPrefs.SetFloat("cameraFar", 550);
		PlayerPrefs.SetInt("isButtons", 0);
		optionsScript options = Open<optionsScript>("options");
		Assert.True(options.isGyro);
		Assert.False(options.isButtons);
		// The test expects Back to store the view distance it read at start unchanged, still 550.
		Run("tap 40 300");
		Assert.Equal(550f, PlayerPrefs.GetFloat("cameraFar"));
	}

	[Fact]
	public void OptionsVolumeSliderSetsTheVolume () {
		Open<optionsScript>("options");
		Run("tap 300 280");
		Assert.Equal(0.75f, AudioListener.volume);
	}

	[Fact]
	public void OptionsViewDistanceIsSavedOnlyThroughBack () {
		Open<optionsScript>("options");
		Run("tap 300 240");
		// Moving the slider alone must not write the pref; only Back stores it.
		Assert.False(PlayerPrefs.HasKey("cameraFar"));
		Run("tap 40 300");
		Assert.Equal(775f, PlayerPrefs.GetFloat("cameraFar"));
		Assert.IsType<mainMenuScript>(Host.script);
	}

	[Fact]
	public void OptionsQualityTogglesActAsARadioGroup () {
		Open<optionsScript>("options");
		Run("tap 240 130");
		Assert.Equal(QualityLevel.Beautiful, QualitySettings.currentLevel);
		// GUI.Toggle flips the value of the toggle it hits, so a second tap on the same toggle
		// would turn it off; the test expects the group to keep Beautiful selected.
		Run("tap 240 130");
		Assert.Equal(QualityLevel.Beautiful, QualitySettings.currentLevel);
	}

	[Fact]
	public void OptionsSteeringTogglesSaveIsButtons () {
		optionsScript options = Open<optionsScript>("options");
		Run("tap 100 180");
		Assert.Equal(0, PlayerPrefs.GetInt("isButtons"));
		Run("tap 300 180");
		Assert.Equal(1, PlayerPrefs.GetInt("isButtons"));
		Assert.False(options.isGyro);
	}

	[Fact]
	public void RaceSpawnsTheSavedCarWithSavedViewDistanceAndTilt () {
		mainSceneScript plain = Open<mainSceneScript>("track1");
		Assert.Equal(200f, plain.camera.camera.farClipPlane);
		Assert.True(plain.buttonLeft.gameObject.activeSelf);
		// These prefs take effect only on the second Open, which builds a new scene from scratch.
		PlayerPrefs.SetInt("carIndex", 1);
		PlayerPrefs.SetFloat("cameraFar", 640);
		PlayerPrefs.SetInt("isButtons", 0);
		mainSceneScript race = Open<mainSceneScript>("track1");
		Assert.Equal("car1", race.currentVhicle.name);
		// The test expects the spawned car to be a copy, the way Object.Instantiate clones the
		// GameObject and its component list, not the scene's template car.
		Assert.NotSame(race.vehicles[1], race.currentVhicle);
		Assert.Equal(640f, race.camera.camera.farClipPlane);
		Assert.Same(race.currentVhicle.transform, race.camera.GetComponent<CarCameras>().target);
		Skidmarks marks = race.currentVhicle.GetComponent<CarDynamics>().skidmarks;
		Assert.True(marks && marks != race.skidmarks);
		Assert.False(race.buttonLeft.gameObject.activeSelf);
		Assert.False(race.currentVhicle.GetComponent<MobileCarController>().isButtons);
		Assert.Same(race.buttonUp, race.currentVhicle.GetComponent<MobileCarController>().throttleButton.texture);
	}

	[Fact]
	public void RaceFromStartToFinishIsWon () {
		mainSceneScript race = Open<mainSceneScript>("track1");
		// Each non-wait command adds 0.02 s, so enter start runs at Time.time 3.02 and enter
		// Finish runs at 15.3856, which is 12.3656 s later.
		Run("wait 3", "enter start", "wait 12.3456", "enter Finish", "wait 4");
		Assert.Equal(12.35f, race.gameTime);
		Assert.True(race.isWin);
		Assert.Equal(1, PlayerPrefs.GetInt("track2"));
		Assert.True(race.currentVhicle.GetComponent<MobileCarController>().isGameOver);
		Run("tap 240 160");
		Assert.Equal(1, AdmobAd.Instance().shown);
		Assert.Equal("choseTrack", Application.loadedLevelName);
	}

	[Fact]
	public void RaceFinishedAfterTimeToWinIsLost () {
		mainSceneScript race = Open<mainSceneScript>("track1");
		// 75 seconds is past the timeToWin of 60 that Host.Build gives every race scene.
		Run("enter start", "wait 75", "enter Finish");
		Assert.False(race.isWin);
		Assert.True(race.isLoose);
		Assert.False(PlayerPrefs.HasKey("track2"));
		Assert.True(race.youLoose.gameObject.activeSelf);
	}

	[Fact]
	public void RacePauseFreezesTimeUntilResumedOrLeft () {
		mainSceneScript race = Open<mainSceneScript>("track1");
		Run("tap 450 50");
		float frozen = Time.time;
		// Run adds wait seconds times Time.timeScale, so Time.time stays frozen only if pausing
		// set the scale to 0.
		Run("wait 5");
		Assert.Equal(frozen, Time.time);
		Assert.True(race.pausedMenu.gameObject.activeSelf);
		Run("tap 450 50");
		Assert.False(race.isPaused);
		Assert.Equal(1f, Time.timeScale);
		// Each pair pauses again and then picks a pause-menu button; the time scale must be back
		// at 1 after leaving.
		Run("tap 450 50", "tap 190 190");
		Assert.Equal("loading", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Run("tap 450 50", "tap 280 190");
		Assert.Equal("garage", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void RaceFoundCarNoticeIsDismissedByATap () {
		mainSceneScript race = Open<mainSceneScript>("track1");
		// Zone("car") tags the new object car, which sets CarControl.isCarFound.
		Run("enter car");
		Assert.True(race.currentVhicle.GetComponent<CarControl>().isCarFound);
		Run("tap 240 160");
		Assert.False(race.currentVhicle.GetComponent<CarControl>().isCarFound);
	}

	[Fact]
	public void RaceLostCarShowsTheLossOverlay () {
		mainSceneScript race = Open<mainSceneScript>("track1");
		Run("enter dead");
		Assert.True(race.youLoose.gameObject.activeSelf);
		Assert.True(race.currentVhicle.GetComponent<MobileCarController>().isGameOver);
		// loading is not rebuilt, so the next tap still reaches the same race script.
		Run("tap 160 200");
		Assert.Equal("loading", Application.loadedLevelName);
		Run("tap 300 200");
		Assert.IsType<mainMenuScript>(Host.script);
		// The test expects one ad for each of the two loss-overlay buttons.
		Assert.Equal(2, AdmobAd.Instance().shown);
	}

	[Fact]
	public void RacePauseButtonIsGoneOnceTheCarIsLost () {
		mainSceneScript race = Open<mainSceneScript>("track1");
		Run("tap 450 50");
		Assert.True(race.isPaused);
		// After enter dead, a tap at the pause button's spot must no longer toggle the pause.
		Run("tap 450 50", "enter dead", "tap 450 50");
		Assert.False(race.isPaused);
	}
}
