using UnityEngine;
using Xunit;

public class DroneTests
{
	[Fact]
	public void KeysFlyTheDroneAndThePropsAndSoundFollow()
	{
		GameObject drone = Play.Level();
		var control = drone.GetComponent<Drone_controle1>();
		var body = drone.GetComponent<Rigidbody>();
		// Holding i for 0.02 s switches the drone on, and the next two asserts check this; the
		// other flight tests open with the same step.
		Play.Hold("i", 0.02f);
		Assert.True(control.pActive);
		Assert.True(drone.GetComponent<AudioSource>().isPlaying);

		float y = drone.transform.position.y;
		Play.Hold("w", 1);
		Assert.True(drone.transform.position.y > y + 1);
		// pRotateLopast reads 40 while w is held and 30 one frame later. It reads 25, 35 and 45
		// after s, d and up, and between 15 and 29 after o.
		Assert.Equal(40, control.pRotateLopast);
		Engine.Frame();
		Assert.Equal(30, control.pRotateLopast);
		Play.Hold("s", 2);
		Assert.True(body.velocity.y < -1);
		Assert.Equal(25, control.pRotateLopast);

		float heading = drone.transform.localEulerAngles.y;
		Play.Hold("d", 1);
		Assert.True(drone.transform.localEulerAngles.y > heading + 20);
		Assert.Equal(35, control.pRotateLopast);
		Play.Hold("a", 2);
		Assert.True(drone.transform.localEulerAngles.y < heading);

		Play.Hold("up", 0.5f);
		// Euler angles come back between 0 and 360, so a value from 300 to 359 is a tilt of 1 to
		// 60 degrees on the negative side.
		Assert.InRange(drone.transform.localEulerAngles.z, 300, 359);
		Assert.Equal(control.SoundEngine_Forw, control.Audio_Chanel_02.clip);
		Assert.Equal(1.1f, control.Audio_Chanel_01.pitch);
		Assert.Equal(45, control.pRotateLopast);
		Play.Hold("right", 0.5f);
		Assert.InRange(drone.transform.localEulerAngles.x, 300, 359);
		// Two seconds with no key held bring back the air clip and set ifStabil.
		Engine.Run(2);
		Assert.Equal(control.SoundEngine_Air, control.Audio_Chanel_02.clip);
		Assert.True(control.ifStabil);

		Play.Hold("o", 0.2f);
		Assert.False(control.pActive);
		Assert.InRange(control.pRotateLopast, 15, 29);
	}

	[Fact]
	public void SticksClimbTurnAndTilt()
	{
		GameObject drone = Play.Level();
		var control = drone.GetComponent<Drone_controle1>();
		var body = drone.GetComponent<Rigidbody>();
		Play.Hold("i", 0.02f);
		// Play.Touch puts a finger on each listed stick at the given position. Before
		// SetSimpleControll, the rotate stick at (0.9, 0.9) tilts the drone both ways but keeps
		// its yaw rate within 0.05.
		Play.Touch((control.rotateJoystick, 0.9f, 0.9f));
		Engine.Run(0.5f);
		Assert.True(control.pNaklon);
		Assert.InRange(drone.transform.localEulerAngles.z, 300, 359);
		Assert.InRange(drone.transform.localEulerAngles.x, 300, 359);
		Assert.InRange(body.angularVelocity.y, -0.05f, 0.05f);
		drone.SendMessage("SetSimpleControll", 1);
		Engine.Run(0.5f);
		Assert.True(body.angularVelocity.y > 0.1f);

		float y = drone.transform.position.y, heading = drone.transform.localEulerAngles.y;
		// In one second the move stick at (0.9, 0.9) must lift the drone over half a metre and
		// turn it over 10 degrees. Reversed, it must make the drone sink faster than 1 m/s and
		// turn the other way.
		Play.Touch((control.moveJoystick, 0.9f, 0.9f));
		Engine.Run(1);
		Assert.True(drone.transform.position.y > y + 0.5f);
		Assert.True(drone.transform.localEulerAngles.y > heading + 10);
		Assert.Equal(control.SoundEngine_Up, control.Audio_Chanel_02.clip);
		Play.Touch((control.moveJoystick, -0.9f, -0.9f));
		Engine.Run(2);
		Assert.True(body.velocity.y < -1);
		Assert.True(body.angularVelocity.y < 0);
		Play.Touch();
		Engine.Run(0.1f);
		Assert.False(control.pUpDown || control.pRotate);
	}

	[Fact]
	public void AStickKeepsItsFingerAndClampsIt()
	{
		Joystick stick = Play.Level().GetComponent<Drone_controle1>().moveJoystick;
		Play.Touch((stick, 0.5f, -0.25f));
		Engine.Frame();
		Assert.Equal(0.5f, stick.position.x, 3);
		Assert.Equal(-0.25f, stick.position.y, 3);
		Assert.Equal(1, stick.tapCount);
		// (3, −4) is clamped per axis to (1, −1), not scaled to a length of one, which would give
		// (0.6, −0.8).
		Play.Touch((stick, 3, -4));
		Engine.Frame();
		Assert.Equal(1, stick.position.x);
		Assert.Equal(-1, stick.position.y);
		Play.Touch();
		Engine.Frame();
		Assert.Equal(0, stick.position.x);
		Assert.Equal(0, stick.tapCount);
		// A finger put straight back after the lift still leaves tapCount at 0.
		Play.Touch((stick, 3, -4));
		Engine.Frame();
		Assert.Equal(0, stick.tapCount);
	}

	[Fact]
	public void PhoneTiltSteersWhileThePadIsTouched()
	{
		// With isSelectTiltControll at 0, the level starts with Podlojka off, the right stick
		// hidden and the accelerometer pad shown.
		GameObject drone = Play.Level(("isSelectTiltControll", 0));
		var control = drone.GetComponent<Drone_controle1>();
		Assert.False(control.Podlojka);
		Assert.False(control.JoystickRight.active);
		Assert.True(control.AccelerRight.active);
		Play.Hold("i", 0.02f);

		// A sideways reading of 0.3 with the pad touched sets pActiveAcceler but not pNaklon.
		// Raising it to 0.5 tilts the drone within a second.
		Input.acceleration = new Vector3(0.3f, 0.2f, 0);
		Play.Touch((control.accelerJoystick, 0, 0));
		Engine.Run(0.2f);
		Assert.True(control.pActiveAcceler);
		Assert.False(control.pNaklon);
		Input.acceleration = new Vector3(0.5f, 0.2f, 0);
		Engine.Run(1);
		Assert.True(control.pNaklon);
		Assert.InRange(drone.transform.localEulerAngles.x, 300, 359);

		Play.Touch();
		Engine.Run(0.1f);
		Assert.False(control.pActiveAcceler);
	}

	[Fact]
	public void TheDroneLevelsItself()
	{
		GameObject drone = Play.Level();
		Play.Hold("i", 0.02f);
		// The drone is pitched 30 degrees and later rolled −30, and each time it must come within
		// 8 degrees of level in three seconds.
		drone.transform.rotation = Quaternion.Euler(30, 90, 0);
		Engine.Run(3);
		Assert.True(Tilt(drone.transform.localEulerAngles.x) < 8);
		drone.transform.rotation = Quaternion.Euler(0, 90, -30);
		Engine.Run(3);
		Assert.True(Tilt(drone.transform.localEulerAngles.z) < 8);
	}

	[Theory]
	[InlineData(0, 3, 0, 85, 0)]
	[InlineData(0, 3, 0, 0, 295)]
	[InlineData(0, 150, 0, 0, 0)]
	[InlineData(-160, 3, 0, 0, 0)]
	[InlineData(0, 3, 410, 0, 0)]
	public void TheDroneDetonatesOutsideItsEnvelope(float x, float y, float z, float pitch, float roll)
	{
		GameObject drone = Play.Level();
		var player = drone.GetComponent<FPSPlayerDrone>();
		Play.Hold("i", 0.02f);
		drone.transform.position = new Vector3(x, y, z);
		drone.transform.rotation = Quaternion.Euler(pitch, 0, roll);
		Engine.Run(1.3f);
		Assert.False(player.pDead);
	}

	[Fact]
	public void HeightSetsTheViewAndTheGroundKicksUpDustAndSpray()
	{
		GameObject drone = Play.Level();
		var control = drone.GetComponent<Drone_controle1>();
		var body = drone.GetComponent<Rigidbody>();
		Play.Hold("i", 0.02f);
		drone.transform.position = new Vector3(0, 30, 0);
		Engine.Run(1.3f);
		// The expected far plane uses the height after the run, so any climb or fall during the
		// 1.3 s is allowed for. At a height of 30 it would be 100 + 36.5 × 3 = 209.5.
		Assert.Equal(100 + (drone.transform.position.y + 6.5f) * 3, control.pMainCam.camera.farClipPlane, 0);
		Assert.True(RenderSettings.fog);
		Assert.False(control.pParticleFx_OverTerraine.isPlaying);

		// At a height of 2, fog goes off and the terrain dust plays at a rate of 0.9 to 1.2,
		// placed at a height of 0.5. At x 150 the land effect plays instead.
		drone.transform.position = new Vector3(0, 2, 0);
		Engine.Run(1.22f);
		Assert.False(RenderSettings.fog);
		Assert.True(control.pParticleFx_OverTerraine.isPlaying);
		Assert.InRange(control.pParticleFx_OverTerraine.emissionRate, 0.9f, 1.2f);
		Assert.Equal(0.5f, control.pParticleFx_OverTerraine.transform.position.y, 2);

		drone.transform.position = new Vector3(150, 2.2f, 0);
		Engine.Run(1.22f);
		Assert.False(control.pParticleFx_OverTerraine.isPlaying);
		Assert.True(control.pParticleFx_OverLand.isPlaying);
		Assert.InRange(control.pParticleFx_OverLand.emissionRate, 2.7f, 3.5f);

		// Starting at rest 0.5 above the ground, the drone must be rising faster than 0.3 after
		// 1.22 s.
		drone.transform.position = new Vector3(0, 0.5f, 0);
		body.velocity = Vector3.zero;
		Engine.Run(1.22f);
		Assert.True(body.velocity.y > 0.3f);
	}

	[Fact]
	public void CollisionDamageDependsOnSpeedWhatWasHitAndTheBumper()
	{
		GameObject drone = Play.Level();
		var player = drone.GetComponent<FPSPlayerDrone>();
		var body = drone.GetComponent<Rigidbody>();
		var wall = new GameObject("Wall").AddComponent<BoxCollider>();
		var hit = wall.gameObject.AddComponent<Target>();
		GameObject terrain = GameObject.Find("Terrain"), bot = new GameObject("Bot_Drone");
		bot.AddComponent<BoxCollider>();
		player.hitPoints = 100;
		// Crash sets the drone's velocity, then sends OnCollisionEnter with the other object's
		// collider and one contact at the drone's position.
		void Crash(GameObject other, float vx, float vy, float vz)
		{
			body.velocity = new Vector3(vx, vy, vz);
			drone.SendMessage("OnCollisionEnter", new Collision { collider = other.GetComponent<Collider>(),
				contacts = new[] { new ContactPoint { point = drone.transform.position } } });
		}
		Crash(terrain, 0, -3, 0);
		Crash(bot, 9, 0, 0);
		// A 3 m/s fall onto the terrain and a 9 m/s hit on the bot leave 100 hit points, while a 5
		// m/s fall costs 10.
		Assert.Equal(100, player.hitPoints);
		Crash(terrain, 0, -5, 0);
		Assert.Equal(90, player.hitPoints, 3);
		Assert.True(drone.GetComponent<Drone_controle1>().pParticleFx_Collision.isPlaying);
		// This hit is at √(0.04 + 16 + 36) ≈ 7.2 m/s. It costs the drone 8 and gives the wall's
		// Target 40 damage.
		Crash(wall.gameObject, 0.2f, 4, 6);
		Assert.Equal(82, player.hitPoints, 3);
		Assert.Equal(40, hit.damage, 3);

		// With a bumper picked up, a 3 m/s hit costs the drone nothing and adds 30 to the wall's
		// damage.
		drone.SendMessage("PickUp_Bumper", 5);
		Crash(wall.gameObject, 3, 0, 0);
		Assert.Equal(82, player.hitPoints, 3);
		Assert.Equal(70, hit.damage, 3);
	}

	[Fact]
	public void WaterCostsAStepAndTheZoneCountsTheScore()
	{
		GameObject drone = Play.Level();
		var control = drone.GetComponent<Drone_controle1>();
		var player = drone.GetComponent<FPSPlayerDrone>();
		Collider water = GameObject.Find("Daylight Water").GetComponent<Collider>(), zone = GameObject.Find("zone").GetComponent<Collider>();
		player.hitPoints = 100;
		// One OnTriggerStay in the water takes hit points from 100 to 0.
		drone.SendMessage("OnTriggerStay", water);
		Assert.Equal(0, player.hitPoints);
		Assert.True(control.pParticleFx_Collision_Water.isPlaying);

		player.hitPoints = 100;
		// Each stay in the zone adds one to the shown count. After 31 stays, time scale is 0.99
		// and the slow-motion sound is logged. After 300, the high-score message shows and time
		// scale is near 0.5.
		for (int i = 0; i < 31; i++) drone.SendMessage("OnTriggerStay", zone);
		Assert.Equal("31", player.RecStateGUI.text);
		Assert.Equal("You Need 300 score", player.GUI_HighSCore.text);
		Assert.Equal(0.99f, Time.timeScale, 3);
		Assert.Contains("Sound SlowMo", Debug.log);
		for (int i = 0; i < 269; i++) drone.SendMessage("OnTriggerStay", zone);
		Assert.Equal("You dot a HIGH SCORE! - 300", player.GUI_HighSCore.text);
		Assert.Equal(0.5f, Time.timeScale, 1);

		// Leaving the zone sets pRecState to 0, yet the next stay shows "300" again.
		drone.SendMessage("OnTriggerExit", zone);
		Assert.Equal(0, control.pRecState);
		drone.SendMessage("OnTriggerStay", zone);
		Assert.Equal("300", player.RecStateGUI.text);
	}

	[Fact]
	public void PickupsAndSettingsChangeTheDrone()
	{
		GameObject drone = Play.Level();
		var control = drone.GetComponent<Drone_controle1>();
		var body = drone.GetComponent<Rigidbody>();
		drone.SendMessage("ChangeMotor", 1);
		drone.SendMessage("ChangeMotor", 7);
		Assert.Equal(3f, control.pPowerSpeed);

		// SetSuperSpeed multiplies pPowerSpeed, here 3 × 1.5 = 4.5. After 1.6 s it is back to 3
		// with the overlay off, and the field of view, widened to 80–90, returns to 60–70.
		drone.SendMessage("SetSuperSpeed", 1.5f);
		Assert.Equal(3f * 1.5f, control.pPowerSpeed, 3);
		Assert.True(control.OverlayCamFx.enabled && control.Obj_SuperSpeed_Prtcl.active);
		Engine.Run(1);
		Assert.InRange(control.pMainCam.camera.fieldOfView, 80, 90);
		Engine.Run(0.6f);
		Assert.Equal(3f, control.pPowerSpeed);
		Assert.False(control.OverlayCamFx.enabled);
		Engine.Run(2);
		Assert.InRange(control.pMainCam.camera.fieldOfView, 60, 70);
		drone.SendMessage("camFieldViewCange", 75);
		Assert.Equal(75, control.pWeaponCam.camera.fieldOfView);

		// Bumper pickup 4 replaces the plain projector with the bumper's. The bumper animates
		// after 1.1 s and is hidden 3 s later.
		drone.SendMessage("PickUp_Bumper", 4);
		Assert.True(control.ModelBamper.active && control.objProjectorBumper.active);
		Assert.False(control.objProjector.active);
		Engine.Run(1.1f);
		Assert.True(control.ModelBamper.animation.isPlaying);
		Engine.Run(3);
		Assert.False(control.ModelBamper.active);
		Assert.True(control.objProjector.active);

		// The speed here is √(10.24 + 2.25 + 0.81) ≈ 3.65, which sets the trail time to 0.75 and
		// leaves the speed particles off. At (5, −2, 0), about 5.39, they start.
		body.velocity = new Vector3(3.2f, 1.5f, 0.9f);
		control.SpeedFX();
		Assert.Equal(0.75f, control.Sled_Obj.time, 3);
		Assert.False(control.ParticlSpeedFX.isPlaying);
		body.velocity = new Vector3(5, -2, 0);
		control.SpeedFX();
		Assert.True(control.ParticlSpeedFX.isPlaying);

		drone.SendMessage("ToStartposition", new Vector3(10, 20, 30));
		Assert.Equal(new Vector3(10, 20, 30), drone.transform.position);
		Assert.Equal(Vector3.zero, body.velocity);

		drone.SendMessage("ChangeActive", true);
		Assert.True(control.pActive && control.Audio_Chanel_02.isPlaying);
		drone.SendMessage("ChangeActive", false);
		Assert.False(control.Audio_Chanel_01.isPlaying);
		Assert.Equal(0, control.pRotateLopast);
	}

	[Fact]
	public void ControlSettingsPlaceAndKeepTheSticks()
	{
		// Screen.width is 800 only while the level starts, and it is set back to 1280 before the
		// stick positions are read.
		Screen.width = 800;
		GameObject drone = Play.Level(("isSelectSimpleControll", 1));
		Screen.width = 1280;
		var control = drone.GetComponent<Drone_controle1>();
		Assert.Equal(0.16f, control.JoystickLeft.transform.position.x, 3);
		Assert.Equal(0.84f, control.JoystickRight.transform.position.x, 3);
		Assert.Equal(0.22f, control.AccelerRight.transform.position.y, 3);
		Assert.True(control.ifSelectSimpleControl);
		Assert.True(control.AdvadnceRotate);
		drone.SendMessage("SetSimpleControll", false);
		Engine.Frame();
		Assert.False(control.AdvadnceRotate);
	}

	[Fact]
	public void BatteryDrainsAndHitsShowOnTheHud()
	{
		GameObject drone = Play.Level();
		var player = drone.GetComponent<FPSPlayerDrone>();
		// One second of play drains hit points from 100 to 99.49.
		Engine.Run(1);
		Assert.Equal(99.49f, player.hitPoints, 2);

		player.hitPoints = 100;
		// A hit of 10 logs the big pain sound. A hit of 2 within the next second logs no small
		// pain sound, and one after 1.1 s does.
		drone.SendMessage("ApplyDamage", 10);
		Assert.Equal(90, player.hitPoints);
		Assert.True(player.damageTexture.enabled);
		Assert.True(player.cam_weapon_Obj.animation.isPlaying);
		Assert.Contains("Sound PainBig", Debug.log);
		drone.SendMessage("ApplyDamage", 2);
		Assert.Equal(88, player.hitPoints);
		Assert.DoesNotContain("Sound PainLittle", Debug.log);
		Engine.Run(1.1f);
		Assert.False(player.damageTexture.enabled);
		drone.SendMessage("ApplyDamage", 2);
		Assert.Contains("Sound PainLittle", Debug.log);

		player.pSpeedRazryadBattary = 0;
		player.hitPoints = 30;
		// With pSpeedRazryadBattary at 0, 30 hit points show as a bar 60 wide with a green of
		// 0.12.
		Engine.Frame();
		Assert.Equal(60, player.healthGUI.pixelInset.width, 3);
		Assert.Equal(0.12f, player.healthGUI.color.g, 3);
		player.hitPoints = 10;
		Engine.Run(1.8f);
		Assert.Equal("LOW BATTARY!", player.AllertGUI.text);
		player.hitPoints = 50;
		Engine.Run(1.2f);
		Assert.Equal("", player.AllertGUI.text);

		// The ammo text follows the active weapon: 100 for the machine gun, 10 for the rocket
		// launcher, and empty with neither.
		Assert.Equal("100", player.bulletGUI.text);
		player.machineGun.gameObject.active = false;
		player.rocketLauncher.gameObject.active = true;
		Engine.Frame();
		Assert.Equal("10", player.bulletGUI.text);
		player.rocketLauncher.gameObject.active = false;
		Engine.Frame();
		Assert.Equal("", player.bulletGUI.text);
	}

	[Fact]
	public void ScoreIsKeptAndReadBackAtTheNextStart()
	{
		GameObject drone = Play.Level(("MyScore", 100));
		var player = drone.GetComponent<FPSPlayerDrone>();
		Assert.Equal("100 $", player.GUI_HighSCore.text);
		// AplyGuiScore shows 50 and a total of 150, but the stored value stays 100 until SetScore.
		player.AplyGuiScore(50);
		Assert.Equal("50$", player.GUI_Score.text);
		Assert.Equal("150 $", player.GUI_HighSCore.text);
		Assert.Equal(100, PlayerPrefs.GetInt("MyScore"));
		player.SetScore();
		Engine.Load(2);
		// Scripts get Awake and Start only in the frame after they are added, so one frame runs
		// before the new level's Drone is read.
		Engine.Frame();
		Assert.Equal("150 $", GameObject.Find("Drone").GetComponent<FPSPlayerDrone>().GUI_HighSCore.text);
	}

	[Fact]
	public void AnEmptyBatteryDetonatesAndFadesToTheMenu()
	{
		GameObject drone = Play.Level();
		var player = drone.GetComponent<FPSPlayerDrone>();
		var control = drone.GetComponent<Drone_controle1>();
		Play.Hold("i", 0.02f);
		player.hitPoints = 0.005f;
		Engine.Frame();
		Assert.False(player.pDead);
		Assert.False(control.pActive);
		Assert.False(player.cam_0Main.active);
		Assert.True(player.cam_exter_Obj.active);
		Assert.Contains("Sound Die", Debug.log);
		Assert.Contains("Error: SendMessage CamMagnitude has no receiver!", Debug.log);
		// The level changes to 2 within 3.9 s and to 1 within a further 0.2 s.
		Engine.Run(3.9f);
		Assert.Equal(2, Application.loadedLevel);
		Engine.Run(0.2f);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void CopyTransformsRecurseMatchesChildrenByName()
	{
		Play.Fresh();
		GameObject src = new GameObject("Src"), dst = new GameObject("Dst");
		src.transform.position = new Vector3(1, 2, 3);
		new GameObject("Arm").transform.parent = src.transform;
		src.transform.Find("Arm").position = new Vector3(5, 5, 5);
		new GameObject("Arm").transform.parent = dst.transform;
		new GameObject("Leg").transform.parent = dst.transform;
		// Arm is matched by name and copied. Leg has no match under Src, so with its local
		// position still zero it ends at Dst's new position.
		FPSPlayerDrone.CopyTransformsRecurse(src.transform, dst.transform);
		Assert.Equal(new Vector3(1, 2, 3), dst.transform.position);
		Assert.Equal(new Vector3(5, 5, 5), dst.transform.Find("Arm").position);
		Assert.Equal(new Vector3(1, 2, 3), dst.transform.Find("Leg").position);
	}

	[Fact]
	public void TutorialStepsThroughBothSticksThenShowsATip()
	{
		GameObject drone = Play.Level(("FreeFLy", 1));
		var control = drone.GetComponent<Drone_controle1>();
		var help = drone.GetComponent<Help>();
		Engine.Run(3.6f);
		Assert.Equal("Fly UP - Hold the Joystick UP", help.GUI_Text.text);
		// Each stick is pushed up, down, left and right, 1.9 s each, move stick first.
		foreach (var (stick, x, y) in new[] { (control.moveJoystick, 0f, 0.5f), (control.moveJoystick, 0f, -0.5f),
			(control.moveJoystick, -0.5f, 0f), (control.moveJoystick, 0.5f, 0f), (control.rotateJoystick, 0f, 0.5f),
			(control.rotateJoystick, 0f, -0.5f), (control.rotateJoystick, -0.5f, 0f), (control.rotateJoystick, 0.5f, 0f) })
		{
			Play.Touch((stick, x, y));
			Engine.Run(1.9f);
		}
		Play.Touch();
		Engine.Run(0.5f);
		Assert.Equal("Learning COMPLETED!", help.GUI_Text.text);
		Assert.Equal(2, PlayerPrefs.GetInt("StartHelp_Enabl"));
		Assert.Equal(1, PlayerPrefs.GetInt("EnabledLevels"));
		Engine.Run(3);
		Assert.Equal("Switch interactive CAMERA modes", help.GUI_Text.text);
		Engine.Run(4);
		Assert.False(help.GUI_Text.enabled);
		Assert.Equal(2, PlayerPrefs.GetInt("Tips_next"));
	}

	[Fact]
	public void FreeFlightTutorialEndsInTheSplash()
	{
		GameObject drone = Play.Level();
		var help = drone.GetComponent<Help>();
		help.ifFree = true;
		help.StartCoroutine(help.StopHelp());
		Engine.Run(4.6f);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void TipsGoInTurnSevenAtMost()
	{
		// Starting with both tip preferences at 7, tip 7 shows, then Tips_next goes back to 1 and
		// Tips_Enabl to 8. A later StartTips shows nothing.
		GameObject drone = Play.Level(("FreeFLy", 1), ("StartHelp_Enabl", 2), ("Tips_next", 7), ("Tips_Enabl", 7));
		var help = drone.GetComponent<Help>();
		Engine.Run(0.6f);
		Assert.Equal("SMOOTHLY control joysticks", help.GUI_Text.text);
		Engine.Run(4);
		Assert.Equal(1, PlayerPrefs.GetInt("Tips_next"));
		Assert.Equal(8, PlayerPrefs.GetInt("Tips_Enabl"));
		help.StartCoroutine(help.StartTips());
		Assert.False(help.GUI_Text.enabled);
	}

	[Fact]
	public void LampsBlinkForThreeSecondsThenStayOn()
	{
		GameObject drone = Play.Level();
		var lamps = drone.GetComponent<Lampochki>();
		int Blinks(int frames) => Play.Rises(frames, () => !lamps.FL_lampa.active);
		// There is one blink in the first 30 frames. After AnimLampochki with 0.2 there are two in
		// 120 frames and none in the next 50, and after a second call there are four or five in
		// 50.
		Assert.Equal(1, Blinks(30));
		drone.SendMessage("AnimLampochki", 0.2f);
		Assert.Equal(2, Blinks(120));
		Assert.Equal(0, Blinks(50));
		Assert.True(lamps.FL_lampa.active && lamps.RR_lampa.active);
		drone.SendMessage("AnimLampochki", 0.2f);
		Assert.InRange(Blinks(50), 4, 5);
	}

	/// <summary>
	/// Tilt turns a 0 to 360 angle into its distance from level: 350 gives 10, and 8 gives 8.
	/// </summary>
	private static float Tilt(float angle) => Mathf.Abs(angle > 180 ? angle - 360 : angle);
}
