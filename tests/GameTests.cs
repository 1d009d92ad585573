/*
 * Drives the game through Host, one typed line at a time ("tap", "wait", "key", "drag", "slide",
 * "point"), then checks the status line Host returns, game objects found in the scene, and text
 * the game wrote to the console. Each test builds its scene from scratch with Host.Start, either
 * directly or through Battle, and then plays its lines. State that outlives a scene is static,
 * such as GlobalInfo, PlayerPrefs, GameManager.childcount and Time.timeScale. This is why the
 * assembly attribute below turns off parallel runs, and why the constructor puts sound, music and
 * progress back before each test.
 */
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using GlobalScripts;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads a scene through the example's builders and plays typed lines as the player would.
public class GameTests {
	/// <summary>
	/// The console is redirected here, so logged lines such as "sequence 0 asked for" or "OpenURL"
	/// can be searched for. The text builds up over a whole test, so a Contains check passes if the
	/// line appeared at any earlier step.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// xUnit makes a new instance for every test, so this runs before each one. It resets only the
	/// statics set here, so a test that changes others, such as Screen.orientation or
	/// GlobalInfo.levelnumber, sets them itself.
	/// </summary>
	public GameTests () {
		System.Console.SetOut(output);
		GlobalInfo.isSound = true;
		GlobalInfo.isMusic = true;
		PlayerPrefs.SetInt("SubmarineLevel", 0);
	}

	/// <summary>
	/// Runs the lines in order and keeps only the last status. With no lines it returns null.
	/// </summary>
	static string Play (params string[] lines) {
		string status = null;
		foreach (string line in lines) status = Host.Run(line);
		return status;
	}

	/// <summary>
	/// The level number is set before the scene starts. The returned GameManager belongs to this
	/// scene, so after Replay or another Battle it has to be fetched again.
	/// </summary>
	static GameManager Battle (int level) {
		GlobalInfo.levelnumber = level;
		Host.Start("BattleField");
		return Host.controller.GetComponent<GameManager>();
	}

	static ShipController Submarine (GameManager gm) { return gm.mysubmarine.GetComponent<ShipController>(); }

	// Runs until a flame shows that a bunker has fired, for at most the seconds given.
	static bool BunkerFires (int seconds) {
		// Five steps of 0.2 s per second: for example, 8 seconds gives 40 steps. The flame is
		// looked for after each step.
		for (int i = 0; i < seconds * 5; i++) {
			Play("wait 0.2");
			if (GameObject.Find("flame(Clone)") != null) return true;
		}
		return false;
	}

	// Runs until a bunker shell hits the submarine, for at most 15 seconds, and tells the health lost.
	static float Hit (GameManager gm) {
		float health = Submarine(gm).myhealthbar;
		// 450 steps of 0.03 s cap this at 13.5 s of game time. If no hit lands by then, the health
		// is unchanged and the result is 0.
		for (int i = 0; i < 450 && Submarine(gm).myhealthbar == health; i++) Play("wait 0.03");
		return health - Submarine(gm).myhealthbar;
	}

	[Fact]
	public void MenuShowsSoundAndMusicAsSet () {
		GlobalInfo.isSound = false;
		GlobalInfo.isMusic = false;
		Host.Start("MainMenu");
		// The status ends with sound, music and volume. Volume reads 0 here because sound is off.
		Assert.EndsWith("sound off music off volume 0", Host.Status());
	}

	[Fact]
	public void ClickSoundSwitchesSound () {
		Host.Start("MainMenu");
		// Each tap flips the setting. The second tap brings sound and volume 1 back.
		Assert.EndsWith("sound off music on volume 0", Play("tap ClickSound"));
		Assert.False(GlobalInfo.isSound);
		Assert.EndsWith("sound on music on volume 1", Play("tap ClickSound"));
	}

	[Fact]
	public void ClickMusicSwitchesMusic () {
		Host.Start("MainMenu");
		Assert.EndsWith("music off volume 1", Play("tap ClickMusic"));
		Assert.False(GlobalInfo.isMusic);
	}

	[Fact]
	public void ClickPlayShowsTheLevelSelectAfterLoading () {
		Host.Start("MainMenu");
		// At 4.9 s the loading panel is still shown, and 0.2 s later level select is. So the
		// switch falls between 4.9 and 5.1 s, and ad sequence 0 is asked for on the way.
		Assert.StartsWith("MainMenu [loading]", Play("tap ClickPlay", "wait 4.9"));
		Assert.Contains("sequence 0 asked for", output.ToString());
		Assert.StartsWith("MainMenu [LevelSelect]", Play("wait 0.2"));
	}

	[Fact]
	public void LevelSelectLocksLevelsAboveProgressPlusOne () {
		PlayerPrefs.SetInt("SubmarineLevel", 2);
		Host.Start("MainMenu");
		// Progress 2 unlocks levels 1 to 3 (progress plus one). The trailing space shows the
		// locked list stops at 5.
		Assert.Contains("locked 4,5 ", Host.Status());
	}

	[Fact]
	public void ClickLevelLoadsOnlyAnUnlockedLevel () {
		PlayerPrefs.SetInt("SubmarineLevel", 2);
		Host.Start("MainMenu");
		// Tapping level 4 is ignored and level select stays. Tapping level 3 then starts its
		// briefing.
		Assert.StartsWith("MainMenu [LevelSelect]", Play("tap ClickPlay", "wait 5", "tap 4"));
		Assert.StartsWith("BattleField [briefing] level 3", Play("tap 3"));
	}

	[Fact]
	public void ClickBackReturnsToTheMenu () {
		Host.Start("MainMenu");
		Assert.StartsWith("MainMenu [MainMenu]", Play("tap ClickPlay", "wait 5", "tap ClickBack"));
		Assert.Contains("sequence 1 asked for", output.ToString());
	}

	[Fact]
	public void ExitPromptOpensFromAnyPanelAndAnswers () {
		Host.Start("MainMenu");
		// Escape on level select opens the prompt. No goes to the main menu, not back to level
		// select.
		Assert.StartsWith("MainMenu [ExitMenu]", Play("tap ClickPlay", "wait 5", "key escape"));
		Assert.StartsWith("MainMenu [MainMenu]", Play("tap ClickNo"));
		Assert.StartsWith("MainMenu [ExitMenu]", Play("tap ClickExit"));
		Play("tap ClickYes");
		Assert.True(Player.ended);
	}

	[Fact]
	public void MoreAndRateOpenTheStore () {
		Host.Start("MainMenu");
		Play("tap ClickMore", "tap ClickRate");
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=", output.ToString());
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", output.ToString());
	}

	[Fact]
	public void AdFollowsTheDeviceAndLogsEachEventOnceWhenTheMenuIsLoadedAgain () {
		// Orientation starts as Unknown so that the next check shows the menu itself sets
		// AutoRotation.
		Screen.orientation = ScreenOrientation.Unknown;
		Host.Start("MainMenu");
		Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
		Play("tap ClickPlay", "wait 5", "tap 1", "tap Skip", "tap Pause", "tap returnHome", "tap ClickPlay");
		// The path loads the menu a second time. Two matches, one per ClickPlay tap, show the
		// reloaded menu logged its failure once and not twice.
		Assert.Equal(2, Regex.Matches(output.ToString(), "onModuleFailed:sequence0:no ad network:False").Count);
	}

	[Fact]
	public void EachLevelSetsItsMissionClockAndMissileButton () {
		// Mission clocks in seconds: 90, 120, 150, 180 and 240. Level n uses entry n-1, as do
		// MissionNumber, Mission, briefingLabel and myshippos.
		string[] clocks = { "01:30", "02:00", "02:30", "03:00", "04:00" };
		GameManager gm = null;
		for (int level = 1; level <= 5; level++) {
			gm = Battle(level);
			Assert.Contains("level " + level + " clock " + clocks[level - 1] + " health 1 enemies " + gm.MissionNumber[level - 1], Host.Status());
			Assert.True(gm.Mission[level - 1].activeSelf && gm.briefingLabel[level - 1].activeSelf);
			Assert.Equal(gm.myshippos[level - 1].position, gm.mysubmarine.transform.position);
			Assert.Equal(level == 2 || level == 3 || level == 5, gm.missile.activeSelf);
		}
		// gm is the level 5 battle left by the loop. Its briefing voice is still off 0.2 s in and
		// on by 0.3 s.
		AudioSource voice = gm.briefingLabel[4].GetComponent<AudioSource>();
		Play("wait 0.2");
		Assert.False(voice.enabled);
		Play("wait 0.1");
		Assert.True(voice.enabled);
	}

	[Fact]
	public void BriefingEndsAfterFifteenSeconds () {
		GameManager gm = Battle(1);
		// The clock holds at 01:30 through the 15 s briefing. Play starts between 14.9 and 15.0 s.
		Assert.StartsWith("BattleField [briefing] level 1 clock 01:30", Play("wait 14.9"));
		Assert.StartsWith("BattleField [ingame]", Play("wait 0.1"));
		Assert.True(GameObject.Find("Controller") != null && gm.mysubmarine.GetComponent<RadarSystem>().enabled);
		Assert.Contains("clock 01:28", Play("wait 1"));
	}

	[Fact]
	public void BackKeySkipsTheBriefingPausesPlayAndLeavesTheEnd () {
		Battle(1);
		// The first escape skips the briefing and the second pauses. After Resume, setting
		// childcount to 0 wins the level, and escape on the end panel goes to the main menu.
		Assert.Contains("[ingame]", Play("key escape"));
		Assert.Contains("[pauseMenu]", Play("key escape"));
		Play("tap Resume");
		GameManager.childcount = 0;
		Assert.StartsWith("MainMenu [MainMenu]", Play("wait 4", "key escape"));
	}

	[Fact]
	public void ClockShowsMinutesAndSecondsWithTwoDigits () {
		GameManager gm = Battle(1);
		// secTime is private, so it is set by reflection. After 0.1 s of play the values give 9.4,
		// 605.4 and 630.4. These show as 00:09, 10:05 and 10:30, so whole seconds are dropped and
		// minutes above 9 show as-is.
		FieldInfo secTime = typeof(GameManager).GetField("secTime", BindingFlags.NonPublic | BindingFlags.Instance);
		Play("tap Skip");
		secTime.SetValue(gm, 9.5f);
		Assert.Contains("clock 00:09", Play("wait 0.1"));
		secTime.SetValue(gm, 605.5f);
		Assert.Contains("clock 10:05", Play("wait 0.1"));
		secTime.SetValue(gm, 630.5f);
		Assert.Contains("clock 10:30", Play("wait 0.1"));
	}

	[Fact]
	public void TankShootFiresAShellThatDamagesWhatItHits () {
		Battle(2);
		// The tap right after Skip fires nothing. After 2.5 s a shell comes out, and 3 s later the
		// big ship's pd is 45.
		Play("tap Skip", "tap TankShoot");
		Assert.Null(GameObject.Find("shell(Clone)"));
		Play("wait 2.5", "tap TankShoot");
		Assert.NotNull(GameObject.Find("shell(Clone)"));
		Play("wait 3");
		Assert.Equal(45, GameObject.FindGameObjectWithTag("bigEnemy").GetComponent<MoveAiTank>().pd);
	}

	[Fact]
	public void MissileShootSinksASmallShipWithOneMissile () {
		Battle(5);
		// Level 5: one missile takes the small ship's pd to 0, and the enemy count ends at 2.
		Play("tap Skip", "wait 3.4", "tap MissileShoot", "wait 3");
		Assert.Equal(0, GameObject.FindGameObjectWithTag("smallEnemy").GetComponent<MoveAiTank>().pd);
		Assert.Equal(2, GameManager.childcount);
	}

	[Fact]
	public void ASecondShotBeforeTheCooldownHasDrainedFiresNothing () {
		Battle(2);
		MoveAiTank ship = GameObject.FindGameObjectWithTag("bigEnemy").GetComponent<MoveAiTank>();
		// pd is set high so the ship survives both rounds. 1000 - 890 = 110 is the damage of a
		// single tank shell plus a single missile, so the second pair, 2 s later, fired nothing.
		ship.pd = 1000;
		Play("tap Skip", "wait 3.4", "tap TankShoot", "tap MissileShoot", "wait 2", "tap TankShoot", "tap MissileShoot", "wait 3");
		Assert.Equal(890, ship.pd);
	}

	[Fact]
	public void UpAndDownMoveTheSubmarineWhileHeld () {
		Transform sub = Battle(1).mysubmarine.transform;
		// Holding up for 1 s lifts the submarine above -0.1. It stays put once released, and
		// holding down for 1 s drops it by more than 1.9.
		Play("tap Skip", "tap UpPress", "wait 1", "tap UpRelease");
		float y = sub.position.y;
		Assert.True(y > -0.1f);
		Play("wait 1");
		Assert.Equal(y, sub.position.y);
		Play("tap DownPress", "wait 1", "tap DownRelease");
		Assert.True(sub.position.y < y - 1.9f);
	}

	[Fact]
	public void SightPutsTheCameraOnTheMountZoomsAndResets () {
		GameManager gm = Battle(1);
		Transform mount = gm.specialCameraPos.transform;
		// "slight" marks the sight view. Slider 0.5 gives fov 35 and lifts the mount above its
		// rest height of 0.17.
		Assert.Contains("[ingame slight]", Play("tap Skip", "tap sight"));
		Assert.Equal(mount, Camera.main.transform.parent);
		Assert.Contains("fov 35", Play("slide 0.5"));
		Assert.True(mount.localPosition.y > 0.17f);
		// Leaving the sight restores fov 60, the mount's rest position and a slider value of 1.
		Assert.Matches("\\[ingame\\].* fov 60 .* camera free", Play("tap sight"));
		Assert.Equal(new Vector3(0, 0.17f, 0.032f), mount.localPosition);
		Assert.Equal(1, gm.slider.value);
	}

	[Fact]
	public void SightMountNeverGoesBelowItsRestHeight () {
		GameManager gm = Battle(1);
		// The slider goes 0.7, then 0.1, then 1, and the mount ends at exactly 0.17, its rest
		// height.
		Play("tap Skip", "tap sight", "slide 0.7", "slide 0.1", "slide 1");
		Assert.Equal(0.17f, gm.specialCameraPos.transform.localPosition.y);
	}

	[Fact]
	public void DragInTheSightTurnsTheTurretButNotOnTheSlider () {
		GameManager gm = Battle(1);
		Transform turret = gm.mysubmarine.GetComponent<TurretController>().turret;
		// Outside the sight a drag leaves the turret alone. Inside it, a drag from the slider at
		// (650, 240) is also ignored, while one from (100, 100) turns the turret right. The later
		// vertical drag tilts it, and the check is on the quaternion's x component, not on
		// degrees.
		gm.slider.value = 0.2f;
		Assert.Contains("fov 60", Play("tap Skip", "drag 100 0"));
		Assert.Equal(Vector3.forward, turret.forward);
		Play("tap sight", "point 650 240", "drag 30 0");
		Assert.Equal(Vector3.forward, turret.forward);
		Play("point 100 100", "drag 100 0");
		Assert.True(turret.forward.x > 0.5f);
		Play("drag 0 100");
		Assert.InRange(turret.localRotation.x, -0.2f, -0.09f);
	}

	[Fact]
	public void CameraTransPutsTheCameraBehindTheSubmarineAndBack () {
		GameManager gm = Battle(1);
		// The first tap parents the camera to the submarine at the small-ship offset, and the
		// second frees it with SmoothFollow on. The level number is changed without reloading, and
		// the third tap then uses the big-ship offset, so the offset is chosen at tap time.
		Play("tap Skip", "tap CameraTrans");
		Assert.Equal(gm.mysubmarine.transform, Camera.main.transform.parent);
		Assert.Equal(gm.smallShipCamerapos, Camera.main.transform.localPosition);
		Assert.Contains("camera free", Play("tap CameraTrans"));
		Assert.True(Camera.main.GetComponent<SmoothFollow>().enabled);
		GlobalInfo.levelnumber = 3;
		Play("tap CameraTrans");
		Assert.Equal(gm.bigShipCamerapos, Camera.main.transform.localPosition);
	}

	[Fact]
	public void PauseStopsTimeAndResumeUndoesIt () {
		RadarSystem radar = Battle(1).mysubmarine.GetComponent<RadarSystem>();
		// With time scale 0, two seconds of waiting leave the clock at 01:29. The pause asks for
		// ad sequence 2 and turns the radar off, and Resume turns it back on.
		Assert.Matches("\\[pauseMenu\\].* clock 01:29 .* timescale 0 ", Play("tap Skip", "tap Pause", "wait 2"));
		Assert.Contains("sequence 2 asked for", output.ToString());
		Assert.False(radar.enabled);
		Assert.Matches("\\[ingame\\].* timescale 1 ", Play("tap Resume"));
		Assert.True(radar.enabled);
	}

	[Fact]
	public void SinkingEveryEnemyWinsAndSavesProgress () {
		Battle(1);
		Play("tap Skip");
		GameManager.childcount = 0;
		// Setting childcount to 0 wins. At 2.9 s the panel list is still empty, and by 3.1 s
		// missionCom shows level 2 and progress is saved as 1.
		Assert.Contains("[] level 1", Play("wait 2.9"));
		Assert.Contains("[missionCom] level 2", Play("wait 0.2"));
		Assert.Equal(1, PlayerPrefs.GetInt("SubmarineLevel"));
		Assert.Contains("sequence 1 asked for", output.ToString());
		Assert.StartsWith("BattleField [briefing] level 2", Play("tap NextLevel"));
		Battle(5);
		Play("tap Skip");
		GameManager.childcount = 0;
		// The last level shows complete rather than missionCom and saves 4. Replay stays on level
		// 5.
		Assert.Contains("[complete] level 5", Play("wait 3.1"));
		Assert.Equal(4, PlayerPrefs.GetInt("SubmarineLevel"));
		Assert.StartsWith("BattleField [briefing] level 5", Play("tap Replay"));
	}

	[Fact]
	public void WinIsCheckedBeforeLossInTheSameFrame () {
		GameManager gm = Battle(1);
		Play("tap Skip");
		GameManager.childcount = 0;
		// Both the win and the loss hold at once. The result is missionCom, and the submarine
		// stays active.
		Submarine(gm).myhealthbar = 0;
		Assert.Contains("[missionCom]", Play("wait 4"));
		Assert.True(gm.mysubmarine.activeSelf);
	}

	[Fact]
	public void ReplayAfterAWinPlaysTheSameLevelAndKeepsProgress () {
		PlayerPrefs.SetInt("SubmarineLevel", 3);
		// Saved progress is 3 and winning level 1 leaves it at 3, so winning never lowers
		// progress.
		Battle(1);
		Play("tap Skip");
		GameManager.childcount = 0;
		Assert.StartsWith("BattleField [briefing] level 1", Play("wait 4", "tap Replay"));
		Assert.Equal(3, PlayerPrefs.GetInt("SubmarineLevel"));
	}

	[Fact]
	public void HealthReachingZeroUnderFireLoses () {
		GameManager gm = Battle(3);
		Play("tap Skip", "wait 3", "tap TankShoot");
		// At level 3 a hit costs 0.025 (see BunkerShellDamageDependsOnTheLevel), so 0.02 health
		// means the next hit sinks the submarine.
		Submarine(gm).myhealthbar = 0.02f;
		Hit(gm);
		Play("wait 0.1");
		Assert.NotNull(GameObject.Find("SubmarineWreck(Clone)"));
		Assert.False(gm.mysubmarine.activeSelf);
		Assert.Matches("\\[missionFail\\].* health 0 .* timescale 0 ", Play("wait 4"));
		Assert.Contains("sequence 2 asked for", output.ToString());
	}

	[Fact]
	public void ClockReachingZeroLoses () {
		Battle(1);
		// 90 s of play runs the level 1 clock to 00:00. The loss asks for ad sequence 1, not the 2
		// of a sinking.
		Assert.Contains("clock 00:00", Play("tap Skip", "wait 90"));
		Assert.Matches("\\[missionFail\\].* timescale 0 ", Play("wait 4"));
		Assert.Contains("sequence 1 asked for", output.ToString());
	}

	[Fact]
	public void ReplayAndReturnHomeLeaveTheEndWithTimeRunning () {
		GameManager gm = Battle(2);
		Play("tap Skip");
		Submarine(gm).myhealthbar = 0;
		// A new GameManager is fetched after Replay because the scene was built again.
		Assert.Matches("^BattleField \\[briefing\\] level 2 .* timescale 1 ", Play("wait 4", "tap Replay"));
		gm = Host.controller.GetComponent<GameManager>();
		Play("tap Skip");
		Submarine(gm).myhealthbar = 0;
		Assert.StartsWith("MainMenu [MainMenu]", Play("wait 4", "tap returnHome"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void BackKeyAfterALossGoesHomeWithTimeRunning () {
		GameManager gm = Battle(1);
		Play("tap Skip");
		Submarine(gm).myhealthbar = 0;
		Assert.Contains("[missionFail]", Play("wait 4"));
		Assert.Contains("MainMenu [MainMenu]", Play("key escape"));
		// Reaching level select 5 s after ClickPlay shows time runs again after leaving the loss.
		Assert.Contains("[LevelSelect]", Play("tap ClickPlay", "wait 5"));
	}

	[Fact]
	public void DisableSoundSilencesTheBriefingVoice () {
		GameManager gm = Battle(1);
		Play("wait 0.5", "tap disableSound");
		Assert.False(gm.briefingLabel[0].GetComponent<AudioSource>().enabled);
	}

	[Fact]
	public void BunkersOpenFireOnceThePlayerHasFired () {
		Battle(3);
		Play("tap Skip", "wait 3");
		// Eight seconds pass without a flame until the player fires. After the player fires, one
		// shows within 8 s.
		Assert.False(BunkerFires(8));
		Play("tap TankShoot");
		Assert.True(BunkerFires(8));
	}

	[Fact]
	public void BunkerHoldsFireOutOfRangeAndOutsideItsCone () {
		Transform sub = Battle(3).mysubmarine.transform;
		// The first spot is out of range and the second is outside the cone. Only the origin draws
		// fire.
		sub.position = new Vector3(0, -2, -160);
		Play("tap Skip", "wait 3", "tap TankShoot");
		Assert.False(BunkerFires(8));
		sub.position = new Vector3(150, -2, 100);
		Assert.False(BunkerFires(8));
		sub.position = new Vector3(0, -2, 0);
		Assert.True(BunkerFires(8));
	}

	[Fact]
	public void BunkerAimsTakesHitsHidesItsBarWhenPausedAndFallsAtZero () {
		GameManager gm = Battle(3);
		BunkerScripts bunker = GameObject.FindGameObjectWithTag("Bunker").GetComponent<BunkerScripts>();
		gm.mysubmarine.transform.position = new Vector3(40, -2, 0);
		Play("tap Skip", "wait 3");
		Vector3 toSub = gm.mysubmarine.transform.position - bunker.carrons[0].position;
		// Zeroing y compares headings only. The barrel must point within 5 degrees of the
		// submarine's bearing.
		toSub.y = 0;
		Assert.True(Vector3.Angle(bunker.carrons[0].forward, toSub) < 5);
		gm.mysubmarine.transform.position = new Vector3(0, -2, 0);
		Play("tap TankShoot", "wait 4");
		// One shell leaves the bunker at 45, and the second sinks it. That takes the last enemy,
		// so childcount reaches 0.
		Assert.Equal(45, bunker.pd);
		Play("tap Pause");
		Assert.False(bunker.myHealthbar.activeSelf);
		Play("tap Resume");
		Assert.True(bunker.myHealthbar.activeSelf);
		Play("tap TankShoot", "wait 4");
		Assert.Equal(0, GameManager.childcount);
		Assert.False(bunker.gameObject.activeSelf);
	}

	[Fact]
	public void BunkerShellDamageDependsOnTheLevel () {
		GameManager gm = Battle(3);
		Play("tap Skip", "wait 3", "tap TankShoot");
		// Damage per hit, checked to three decimals: level 3 gives 0.025, level 2 gives 0.05 and
		// level 5 gives 0.033. The level is changed mid-battle, so damage follows the level number
		// at the moment of the hit.
		Assert.Equal(0.025f, Hit(gm), 3);
		Assert.NotNull(GameObject.Find("shellHit(Clone)"));
		GlobalInfo.levelnumber = 2;
		Assert.Equal(0.05f, Hit(gm), 3);
		GlobalInfo.levelnumber = 5;
		Assert.Equal(0.033f, Hit(gm), 3);
	}

	[Fact]
	public void BunkerShellIsGoneAfterThreeSecondsAndSplashesOnOtherThings () {
		GameManager gm = Battle(4);
		Transform sub = gm.mysubmarine.transform;
		sub.position = new Vector3(0, -2, -130);
		Play("tap Skip", "wait 3", "tap TankShoot");
		GameObject shell = null;
		// 300 steps of 0.03 s give up to 9 s to find the shell.
		for (int i = 0; i < 300 && shell == null; i++) {
			Play("wait 0.03");
			shell = GameObject.Find("bunkerShell(Clone)");
		}
		Play("wait 2.8");
		// A destroyed object converts to false. The shell still exists 2.8 s after it was found
		// and is gone 0.4 s later.
		Assert.True(shell);
		Play("wait 0.4");
		Assert.False(shell);
		sub.position = new Vector3(0, -2, 0);
		// A small ship placed in the shell's path takes the shot: a splash appears and the
		// submarine keeps its full health of 1.
		GameObject.FindGameObjectWithTag("smallEnemy").transform.position = new Vector3(0, -1, 60);
		Play("wait 4");
		Assert.NotNull(GameObject.Find("splash(Clone)"));
		Assert.Equal(1, Submarine(gm).myhealthbar);
	}

	[Fact]
	public void EnemyShipMovesAheadTakesHitsAndSinksAtZero () {
		Battle(2);
		GameObject ship = GameObject.FindGameObjectWithTag("bigEnemy");
		Play("tap Skip", "wait 3.4");
		// The level 2 ship moves past z 103 within 3.4 s. Sinking it turns MoveAiTank off and
		// DestroyShip on.
		Assert.True(ship.transform.position.z > 103);
		Play("tap TankShoot", "tap MissileShoot", "wait 3");
		Assert.Equal(0, GameManager.childcount);
		Assert.True(ship.GetComponent<DestroyShip>().enabled);
		Assert.False(ship.GetComponent<MoveAiTank>().enabled);
	}

	[Fact]
	public void ASunkShipIsCountedDownOnce () {
		Battle(5);
		Play("tap Skip", "wait 2.5", "tap TankShoot", "wait 2.5", "tap TankShoot", "wait 2");
		// A second shell hits the already-sunk ship, but the count still ends at 2, as after one
		// missile in MissileShootSinksASmallShipWithOneMissile.
		Assert.Equal(2, GameManager.childcount);
	}

	[Fact]
	public void WrecksPitchDriftAndSinkAndOnlyThePlayersKeepsItsBar () {
		GameManager gm = Battle(1);
		GameObject ship = GameObject.FindGameObjectWithTag("smallEnemy");
		Play("tap Skip", "wait 2.5", "tap TankShoot", "wait 2");
		Vector3 at = ship.transform.position;
		Play("wait 2");
		// Over 2 s the wreck moves lower and further along z, with a positive x rotation. Its bar
		// is hidden, while the submarine's wreck keeps its own.
		Assert.True(ship.transform.position.y < at.y && ship.transform.position.z > at.z && ship.transform.rotation.x > 0);
		Assert.False(ship.GetComponent<DestroyShip>().Health.activeSelf);
		gm = Battle(1);
		Play("tap Skip");
		Submarine(gm).myhealthbar = 0;
		Play("wait 0.5");
		Assert.True(GameObject.Find("SubmarineWreck(Clone)").GetComponent<DestroyShip>().Health.activeSelf);
	}

	[Fact]
	public void EffectsRemoveThemselvesAfterTheirLifeCycle () {
		Battle(1);
		Play("tap Skip", "wait 2.5", "tap TankShoot", "wait 2");
		GameObject explosion = GameObject.Find("explosion(Clone)");
		Assert.NotNull(explosion);
		Play("wait 3");
		// The explosion object converts to false within 3 s, which shows it has been destroyed.
		Assert.False(explosion);
	}

	[Fact]
	public void RadarViewportFitsBetweenItsCorners () {
		Battle(1);
		Camera radar = GameObject.Find("RadarCamera").GetComponent<Camera>();
		// Expected viewport, checked to three decimals. The orthographic size must equal the rect
		// height.
		Assert.Equal(0.0323f, radar.rect.x, 3);
		Assert.Equal(0.6732f, radar.rect.y, 3);
		Assert.Equal(0.1559f, radar.rect.width, 3);
		Assert.Equal(0.2598f, radar.rect.height, 3);
		Assert.Equal(radar.rect.height, radar.orthographicSize);
	}

	[Fact]
	public void ClampAngleWrapsOneTurnAndClamps () {
		// The angle is wrapped by one turn, then clamped. -400 + 360 gives -40, and 390 - 360
		// gives 30. -800 + 360 gives -440, which clamps to -90. 200 is clamped to 90.
		Assert.Equal(-40f, CameraController.ClampAngle(-400, -90, 90));
		Assert.Equal(30f, CameraController.ClampAngle(390, -90, 90));
		Assert.Equal(-90f, CameraController.ClampAngle(-800, -90, 90));
		Assert.Equal(90f, CameraController.ClampAngle(200, -90, 90));
	}
}
