using System.IO;
using System.Text.RegularExpressions;
using GlobalScripts;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads a scene through the example's builders and plays typed lines as the player would.
public class GameTests {
	readonly StringWriter output = new StringWriter();

	public GameTests () {
		System.Console.SetOut(output);
		GlobalInfo.isSound = true;
		GlobalInfo.isMusic = true;
		PlayerPrefs.SetInt("SubmarineLevel", 0);
	}

	static string Play (params string[] lines) {
		string status = null;
		foreach (string line in lines) status = Host.Run(line);
		return status;
	}

	static GameManager Battle (int level) {
		GlobalInfo.levelnumber = level;
		Host.Start("BattleField");
		return Host.controller.GetComponent<GameManager>();
	}

	static ShipController Submarine (GameManager gm) { return gm.mysubmarine.GetComponent<ShipController>(); }

	// Runs until a flame shows that a bunker has fired, for at most the seconds given.
	static bool BunkerFires (int seconds) {
		for (int i = 0; i < seconds * 5; i++) {
			Play("wait 0.2");
			if (GameObject.Find("flame(Clone)") != null) return true;
		}
		return false;
	}

	[Fact]
	public void ClampAngleWrapsOneTurnAndClamps () {
		Assert.Equal(-40f, CameraController.ClampAngle(-400, -90, 90));
		Assert.Equal(30f, CameraController.ClampAngle(390, -90, 90));
		Assert.Equal(-90f, CameraController.ClampAngle(-800, -90, 90));
		Assert.Equal(90f, CameraController.ClampAngle(200, -90, 90));
	}

	[Fact]
	public void AdFollowsTheDeviceAndLogsEachEventOnceWhenTheMenuIsLoadedAgain () {
		Screen.orientation = ScreenOrientation.Unknown;
		Host.Start("MainMenu");
		Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
		Play("tap ClickPlay", "wait 5", "tap 1", "tap Skip", "tap Pause", "tap returnHome", "tap ClickPlay");
		Assert.Equal(2, Regex.Matches(output.ToString(), "onModuleFailed:sequence0:no ad network:False").Count);
	}

	[Fact]
	public void CameraTransPutsTheCameraBehindTheSubmarineAndBack () {
		GameManager gm = Battle(1);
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
	public void BunkersOpenFireOnceThePlayerHasFired () {
		Battle(3);
		Play("tap Skip", "wait 3");
		Assert.False(BunkerFires(8));
		Play("tap TankShoot");
		Assert.True(BunkerFires(8));
	}

	[Fact]
	public void BackKeyAfterALossGoesHomeWithTimeRunning () {
		GameManager gm = Battle(1);
		Play("tap Skip");
		Submarine(gm).myhealthbar = 0;
		Assert.Contains("[missionFail]", Play("wait 4"));
		Assert.Contains("MainMenu [MainMenu]", Play("key escape"));
		Assert.Contains("[LevelSelect]", Play("tap ClickPlay", "wait 5"));
	}
}
