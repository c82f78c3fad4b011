/*
 * Drives whole scenes through the test engine and checks what the menu, the flight level and the
 * splash leave in PlayerPrefs and in the scene. Each test starts from Play.Fresh, either directly
 * or through Play.Level, so prefs and objects from an earlier test do not carry over. Engine.Frame
 * advances one update, so the scripts' start and update work runs before the asserts.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void MenuSeedsMissingSettingsAndShowsTheMoney()
	{
		Play.Fresh();
		PlayerPrefs.SetInt("MyScore", 250);
		PlayerPrefs.SetInt("isSelectTiltControll", 0);
		// Only MyScore and the tilt setting exist before the menu loads. The asserts below check
		// that the other settings get seeded while these two keep their values, and that two
		// processors give the Simple quality level.
		SystemInfo.processorCount = 2;
		Engine.Load(1);
		Engine.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("Tips_Enabl"));
		Assert.Equal(1, PlayerPrefs.GetInt("MotorBuy0"));
		Assert.Equal(0, PlayerPrefs.GetInt("isSelectTiltControll"));
		Assert.Equal(1, PlayerPrefs.GetInt("isEnablePlants"));
		Assert.Equal(QualityLevel.Simple, QualitySettings.currentLevel);
		Assert.Equal("250 $", GameObject.Find("Money").GetComponent<GUIText>().text);
		Assert.True(GameObject.Find("Camera1").camera.enabled);
		Assert.False(GameObject.Find("Camera2").camera.enabled);

		// Keys added to Input.held stay held in later frames until they are removed, so this m
		// press turns the score into 7500.
		Input.held.Add("m");
		Engine.Frame();
		Assert.Equal(7500, PlayerPrefs.GetInt("MyScore"));
		// The r key stays held from here on. It removes the saved keys only once isDebugBuild is
		// true, as the next two frames show.
		Debug.isDebugBuild = false;
		Input.held.Add("r");
		Engine.Frame();
		Assert.True(PlayerPrefs.HasKey("MotorBuy0"));
		Debug.isDebugBuild = true;
		Engine.Frame();
		Assert.False(PlayerPrefs.HasKey("MotorBuy0"));
	}

	[Fact]
	public void LevelPlacesTheDroneAndDropsWhatIsNotBought()
	{
		GameObject drone = Play.Level(("CurrentSelectLevel", 2), ("MotorSelectCurrent", 2), ("isEnablePlants", 1), ("WeaponMarker", 1));
		Assert.Equal(50, drone.transform.position.x, 1);
		Assert.Equal(50, drone.transform.position.z, 1);
		Drone_controle1 control = drone.GetComponent<Drone_controle1>();
		Assert.Equal(4, control.pPowerSpeed);
		Assert.Equal(4, control.pStartPowerSpeed);
		Assert.True(control.pMotori03.active);
		Assert.False(control.pMotori01.active);
		Engine.Frame();
		Assert.Null(GameObject.Find("Plants"));
		Assert.Equal(1, GameObject.Find("Terrain").GetComponent<Terrain>().lightmapIndex);
		Assert.NotNull(GameObject.Find("PickUps_Bullets"));
		Assert.Null(GameObject.Find("PickUps_Rockets"));
		Assert.NotNull(GameObject.Find("Finish"));

		// Play.Level resets CurrentSelectLevel to 1 before it applies the settings. This second
		// run is therefore the first level with plants on: the drone is turned 90 degrees at
		// height 3, the plants are kept, and the lightmap index is 2.
		drone = Play.Level(("isEnablePlants", 0));
		Assert.Equal(90, drone.transform.localEulerAngles.y, 1);
		Assert.Equal(3, drone.transform.position.y, 0);
		Engine.Frame();
		Assert.NotNull(GameObject.Find("Plants"));
		Assert.Equal(2, GameObject.Find("Terrain").GetComponent<Terrain>().lightmapIndex);
	}

	[Fact]
	public void FreeFlightKeepsThePlacementAndDropsTheCourse()
	{
		// With free flight, the level-2 placement at x 50 does not happen, and the finish, targets
		// and score pickups are removed.
		GameObject drone = Play.Level(("FreeFLy", 1), ("CurrentSelectLevel", 2));
		Engine.Frame();
		Assert.Equal(0, drone.transform.position.x, 1);
		Assert.Null(GameObject.Find("Finish"));
		Assert.Null(GameObject.Find("Targets"));
		Assert.Null(GameObject.Find("PickUps_Score"));
	}

	[Fact]
	public void SplashFadesIntoTheMenuAndIsGone()
	{
		Play.Fresh();
		Engine.Load(0);
		Engine.Run(3.5f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(GameObject.Find("AutoFade").GetComponent<GUITexture>().color.a > 0.4f);
		AutoFade.LoadLevel(2, 1, 1, Color.black);
		Engine.Run(0.6f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Null(GameObject.Find("Splash"));
		Assert.NotNull(GameObject.Find("Menu"));
		Engine.Run(1.1f);
		Assert.Null(GameObject.Find("AutoFade"));
		Assert.Equal(1, Application.loadedLevel);
	}
}
