// The game's scenes, built in code as the scene files would build them: scene 0 the splash,
// scene 1 the menu, scene 2 a flight level with the drone. The start and the tests use them.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Fills Engine.scenes by level number. Engine.Load runs the builder for a level and logs an
	/// error for any number not registered here, so this must run before the first Load.
	/// </summary>
	public static void Register()
	{
		Engine.scenes[0] = Splash;
		Engine.scenes[1] = Menu;
		Engine.scenes[2] = Level;
	}

	/// <summary>
	/// The splash is a single object carrying a Load_lev script.
	/// </summary>
	private static void Splash() => Make("Splash").AddComponent<Load_lev>();

	private static void Menu()
	{
		// Both the menu and the level build a LevelOptionLoad. Only the menu sets ifMenu, here and
		// on its camera overlay, and only the menu gets the four cameras.
		LevelOptionLoad menu = Make("Menu").AddComponent<LevelOptionLoad>();
		menu.ifMenu = true;
		menu.camera1 = Make("Camera1").AddComponent<Camera>();
		menu.camera2 = Make("Camera2").AddComponent<Camera>();
		menu.camera3 = Make("Camera3").AddComponent<Camera>();
		menu.camera4 = Make("Camera4").AddComponent<Camera>();
		menu.GUI_HighSCore = Text("Money");
		CamOver().ifMenu = true;
	}

	private static void Level()
	{
		// The level's options come first, so that the motor they set is the one the drone saves at its Start.
		LevelOptionLoad level = Make("Level").AddComponent<LevelOptionLoad>();
		// Taken as centred on its position, the solid box's top lies at y = 0 (−5 + 10 / 2). The
		// drone starting at y = 3 is clear of it, and Program's contact pass stops the drone when
		// it touches it.
		GameObject terrain = Box("Terrain", null, 225, -5, 50, 1000, 10, 1000, false);
		level.pterraine = terrain.AddComponent<Terrain>();
		// This trigger spans y −1 to 0.2 over x 100 to 200 and z −50 to 50. In the contact pass,
		// triggers only get messages and never stop the drone.
		Box("Daylight Water", null, 150, -0.4f, 0, 100, 1.2f, 100, true);
		// This box spans y 7 to 17 over x and z −5 to 5. With the half-unit contact ball, the
		// drone must climb above y 6.5 over its start to enter it.
		Box("zone", null, 0, 12, 0, 10, 10, 10, true);
		level.objPlants = Make("Plants");
		// childCount is read before each new box is added, so the four plants sit at z = 0, 10, 20
		// and 30 along x = −20.
		foreach (string plant in new[] { "Cat_palm2", "ground_cover2", "kust_box1", "Palm_listya" })
			Box(plant, level.objPlants, -20, 1, level.objPlants.transform.childCount * 10, 2, 2, 2, true);
		level.objCheckAllFinish = Make("Finish");
		// Start1 is at the drone's spawn point and turned 90 degrees about y; Start2 keeps no
		// rotation.
		Make("Start1", level.objCheckAllFinish, 0, 3, 0).transform.rotation = Quaternion.Euler(0, 90, 0);
		Make("Start2", level.objCheckAllFinish, 50, 3, 50);
		level.objCheckAllMishen = Make("Targets");
		level.objPickUps_Score = Make("PickUps_Score");
		level.objPickUps_Puli = Make("PickUps_Bullets");
		level.objPickUps_Rocket = Make("PickUps_Rockets");
		// The level's overlay leaves ifMenu untouched, unlike the menu's.
		CamOver();

		// With no parent these are world coordinates, the same point as Start1.
		GameObject drone = Make("Drone", null, 0, 3, 0);
		drone.tag = "Player";
		Rigidbody body = drone.AddComponent<Rigidbody>();
		body.drag = 0.5f;
		body.angularDrag = 3;
		// Program's contact pass leaves this collider out of the overlaps it finds around the
		// drone.
		drone.AddComponent<BoxCollider>().size = new Vector3(1, 0.3f, 1);
		drone.AddComponent<AudioSource>();

		Drone_controle1 control = drone.AddComponent<Drone_controle1>();
		control.Root_Obj = drone;
		control.thisTransform = drone.transform;
		control.terraine_Obj = terrain;
		control.pPowerSpeed = 1.75f;
		control.pDemageCoeficient = 2;
		control.pStabilize = 100;
		control.ifCamrecScen = true;
		control.SlowMo = Clip("SlowMo");
		control.HighScore = Clip("HighScore");
		control.GotScore = Clip("GotScore");
		control.sound_SuperSpeed = Clip("SuperSpeed");
		control.SoundEngine_Def = Clip("Engine_Def");
		control.SoundEngine_Air = Clip("Engine_Air");
		control.SoundEngine_Up = Clip("Engine_Up");
		control.SoundEngine_Forw = Clip("Engine_Forw");
		control.SoundEngine_Rot = Clip("Engine_Rot");
		// The four props sit at the corners, 0.4 out on x and z and 0.1 up.
		control.prop_FL = Make("prop_FL", drone, -0.4f, 0.1f, 0.4f);
		control.prop_FR = Make("prop_FR", drone, 0.4f, 0.1f, 0.4f);
		control.prop_RL = Make("prop_RL", drone, -0.4f, 0.1f, -0.4f);
		control.prop_RR = Make("prop_RR", drone, 0.4f, 0.1f, -0.4f);
		control.pMotori01 = Make("Motor1", drone);
		control.pMotori02 = Make("Motor2", drone);
		control.pMotori03 = Make("Motor3", drone);
		control.obj_vector_x = Make("vector_x", drone, 1, 0, 0);
		control.obj_vector_y = Make("vector_y", drone, 0, 0, 1);
		// The camera sits one unit above and four behind the drone, and moves with it as its
		// child.
		control.pMainCam = Make("Camera_Main", drone, 0, 1, -4);
		control.pMainCam.AddComponent<Camera>();
		// Animated gives the object an Animation holding one clip under the object's own name.
		control.pWeaponCam = Animated("Camera_Weapon", drone);
		control.pWeaponCam.AddComponent<Camera>();
		control.ModelBamper = Animated("Bumper", drone);
		control.Obj_SuperSpeed_Prtcl = Make("SuperSpeed", drone);
		control.objProjector = Make("Shadow", drone);
		control.objProjectorBumper = Make("Shadow_Bumper", drone);
		control.Sled_Obj = Make("Trail", drone).AddComponent<TrailRenderer>();
		control.ParticlSpeedFX = Particles("Fx_Speed", drone);
		// These effects have no parent, so they stay where they are placed instead of following
		// the drone. As root objects, they are removed by Engine.Load with the scene.
		control.pParticleFx_Collision = Particles("Fx_Collision", null);
		control.pParticleFx_Collision_Water = Particles("Fx_Water", null);
		control.pParticleFx_OverLand = Particles("Fx_Spray", null);
		control.pParticleFx_OverTerraine = Particles("Fx_Dust", null);
		control.Audio_Chanel_01 = Make("Engine", drone).AddComponent<AudioSource>();
		control.Audio_Chanel_02 = Make("Engine_Fx", drone).AddComponent<AudioSource>();
		// A size of 0 gives an empty screen rectangle at the centre of the screen.
		control.OverlayCamFx = Texture("SpeedOverlay", 0.5f, 0.5f, 0);
		// On the 1280 by 720 screen this stick covers x 89.6 to 217.6 and y 80 to 208. A touch at
		// its centre, (153.6, 144), gives position (0, 0).
		control.moveJoystick = Stick("JoystickLeft", 0.12f);
		// The right stick and the accelerator share one rectangle. Each Joystick picks touches on
		// its own, so one touch there drives both.
		control.rotateJoystick = Stick("JoystickRight", 0.88f);
		control.accelerJoystick = Stick("AccelerRight", 0.88f);
		control.JoystickLeft = control.moveJoystick.gameObject;
		control.JoystickRight = control.rotateJoystick.gameObject;
		control.AccelerRight = control.accelerJoystick.gameObject;
		control.PodlojkaL = Texture("PodlojkaL", 0.12f, 0.2f, 160).gameObject;
		control.Podlojka = Texture("Podlojka", 0.88f, 0.2f, 160).gameObject;
		control.AdvadnceRotate = Texture("AdvanceRotate", 0.75f, 0.1f, 64).gameObject;

		FPSPlayerDrone player = drone.AddComponent<FPSPlayerDrone>();
		player.pSpeedRazryadBattary = 0.01f;
		player.AllertGUI = Text("Alert");
		player.GUI_HighSCore = Text("Money");
		player.GUI_Score = Text("Score");
		player.RecStateGUI = Text("RecState");
		player.bulletGUI = Text("Bullets");
		player.healthGUI = Texture("Battery", 0.05f, 0.9f, 0);
		// Replacing the centred inset anchors the bar by its lower-left corner at pixel (64, 648),
		// 200 wide and 20 high.
		player.healthGUI.pixelInset = new Rect(0, 0, 200, 20);
		player.painLittle = Clip("PainLittle");
		player.painBig = Clip("PainBig");
		player.die = Clip("Die");
		player.pSounAlert = Clip("Alert");
		player.damageTexture = Texture("Damage", 0.5f, 0.5f, 0);
		player.damageObjAnimate = player.damageTexture.gameObject;
		player.damageTexture2 = Texture("Damage2", 0.5f, 0.5f, 0);
		player.damageObjAnimate2 = player.damageTexture2.gameObject;
		player.cam_0Main = control.pMainCam;
		player.cam_weapon_Obj = control.pWeaponCam;
		player.cam_exter_Obj = Make("Camera_External", drone, 0, 5, -10);
		player.cam_exter_Obj.AddComponent<Camera>();
		// This camera starts switched off. Engine skips inactive objects when it calls scripts and
		// gathers components.
		player.cam_exter_Obj.active = false;
		player.BtnGuiChangeWeapon = Texture("ChangeWeapon", 0.95f, 0.5f, 64).gameObject;
		Make("MachineGun", drone).AddComponent<MachineGun>().bulletsLeft = 100;
		GameObject rockets = Make("RocketLauncher", drone);
		rockets.AddComponent<RocketLauncher>().ammoCount = 10;
		// This launcher is inactive, so of the two weapons only the machine gun is live at the
		// start.
		rockets.active = false;

		Help help = drone.AddComponent<Help>();
		help.GUI_Beckgr = Texture("Help_Back", 0.5f, 0.7f, 0);
		help.GUI_Title = Text("Help_Title");
		help.GUI_Text = Text("Help_Text");
		help.NextStepHelp = Clip("NextStep");
		help.ComlpeteHelp = Clip("Complete");
		// These have no parent, so they sit at the world origin, apart from the drone.
		help.UnderJoyLeft = Animated("UnderJoyLeft", null);
		help.UnderJoyRight = Animated("UnderJoyRight", null);

		Lampochki lamps = drone.AddComponent<Lampochki>();
		// The lamps sit at the corners, half a unit out on x and z and level with the drone's
		// centre.
		lamps.FL_lampa = Make("Lamp_FL", drone, -0.5f, 0, 0.5f);
		lamps.FR_lampa = Make("Lamp_FR", drone, 0.5f, 0, 0.5f);
		lamps.RL_lampa = Make("Lamp_RL", drone, -0.5f, 0, -0.5f);
		lamps.RR_lampa = Make("Lamp_RR", drone, 0.5f, 0, -0.5f);

		Prop_fx_contact contact = drone.AddComponent<Prop_fx_contact>();
		contact.Root_Obj = drone;
		contact.pParticleFx_Collision_Plants = Particles("Fx_Plants", drone);
		contact.Audio_plants = Clip("Plants");
	}

	/// <summary>
	/// The position is set after the parent, so x, y and z are offsets from the parent, or world
	/// coordinates when there is none.
	/// </summary>
	private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var o = new GameObject(name);
		if (parent) o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	/// <summary>An object whose animation holds one clip, named after it.</summary>
	private static GameObject Animated(string name, GameObject parent)
	{
		GameObject o = Make(name, parent);
		// The clip and the state share the name, so playing or cross-fading by the object's name
		// finds this state.
		o.AddComponent<Animation>().AddClip(new AnimationClip { name = name }, name);
		return o;
	}

	private static GameObject Box(string name, GameObject parent, float x, float y, float z, float width, float height, float depth, bool trigger)
	{
		GameObject o = Make(name, parent, x, y, z);
		BoxCollider box = o.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, depth);
		box.isTrigger = trigger;
		return o;
	}

	/// <summary>
	/// These are half-second clips with no sound data; the audio code only logs their names.
	/// </summary>
	private static AudioClip Clip(string name) => new AudioClip { name = name, length = 0.5f };
	private static ParticleSystem Particles(string name, GameObject parent) => Make(name, parent).AddComponent<ParticleSystem>();
	/// <summary>
	/// Texts sit at the world origin, each with its own one-clip Animation.
	/// </summary>
	private static GUIText Text(string name) => Animated(name, null).AddComponent<GUIText>();

	/// <summary>A texture at x and y in screen fractions, size pixels square around that point.</summary>
	private static GUITexture Texture(string name, float x, float y, float size)
	{
		GUITexture texture = Animated(name, null).AddComponent<GUITexture>();
		// GetScreenRect scales these fractions by the screen size: (0.5, 0.5) becomes pixel (640,
		// 360) on 1280 by 720.
		texture.transform.position = new Vector3(x, y, 0);
		// This centres the square on that point: a size of 160 gives (−80, −80, 160, 160), and a
		// size of 0 leaves an empty rectangle.
		texture.pixelInset = new Rect(-size / 2, -size / 2, size, size);
		return texture;
	}

	/// <summary>
	/// Every stick is 128 pixels square at y = 0.2, and its Joystick reads the GUITexture on the
	/// same object.
	/// </summary>
	private static Joystick Stick(string name, float x) => Texture(name, x, 0.2f, 128).gameObject.AddComponent<Joystick>();

	/// <summary>The static burst over the camera, with its sound.</summary>
	private static FX_CamOver CamOver()
	{
		// Centred with a size of 0, the overlay covers no screen area. Its object also holds an
		// AudioSource beside the FX_CamOver script.
		GameObject overlay = Texture("CamOver", 0.5f, 0.5f, 0).gameObject;
		overlay.AddComponent<AudioSource>();
		return overlay.AddComponent<FX_CamOver>();
	}
}
