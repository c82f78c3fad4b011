/*
 * Flies a rigidbody quadcopter from keyboard keys, on-screen joysticks and device tilt, and drives
 * its sound, particles, camera zoom and damage. FixedUpdate is the hub: every 61st physics step
 * while active it runs SpeedFX and OnRay, each step it rebuilds both camera FOVs, spins the four
 * propellers and, while active, reads the pads, picks the engine sound, adds lift and applies
 * self-levelling torque; it then always runs KeyControll. The levelling step writes the tilt
 * fields (pTempNaklonX/Y, pNaklon_X/Y) that the input handlers read on the next step to size and
 * gate horizontal pushes. The coroutines SetSuperSpeed and PickUp_Bumper apply timed power-ups,
 * and collisions and triggers send "ApplyDamage" or "Detonate" messages.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

public class Drone_controle1 : MonoBehaviour
{
	public GUITexture OverlayCamFx;
	
	public GameObject Root_Obj;
	
	public AudioClip SlowMo;
	public AudioClip HighScore;
	public AudioClip GotScore;
	
	//Мотор
	public GameObject prop_FL;
	public GameObject prop_FR;
	public GameObject prop_RL;
	public GameObject prop_RR;


	public GameObject pObject;
	
	//камра Control_Main
	public GameObject pMainCam;
	public GameObject pWeaponCam;

	
	//Mechanix
	public float pPowerAngel = 0.05f;
	/// <summary>
	/// Multiplies the W/S lift force (times 3) and every tilt-driven horizontal push; ChangeMotor
	/// and SetSuperSpeed overwrite it.
	/// </summary>
	public float pPowerSpeed;
	public bool pPowerSuperSpeed;
	public float pPowerStabil = 0.05f;
	/// <summary>
	/// Set only by ChangeMotor. Joystick yaw divides by it while the A/D keys multiply by it, so a
	/// smaller value gives stronger stick yaw but weaker key yaw.
	/// </summary>
	float pPowerRotate;
	/// <summary>
	/// Lift multiplier for the move joystick; set only by ChangeMotor.
	/// </summary>
	float pSpeedVisota;
	/// <summary>
	/// Degrees each propeller turns per physics step; inputs set it between 25 and 45, and while
	/// inactive it drops by 1 per step to zero.
	/// </summary>
	public float pRotateLopast;
	float pTtime = 2f;
	
	//Control PC
	public Joystick rotateJoystick;
	public Joystick moveJoystick;
	public Joystick accelerJoystick;
	
	public Transform thisTransform;
	
	/// <summary>
	/// Per-axis speed threshold for collision damage, rewritten from the collider name on every
	/// OnCollisionEnter.
	/// </summary>
	public float pVelocityMax = 0.2f;
	
	public bool pActive;
	/// <summary>
	/// Number of physics steps spent inside the scoring "zone" trigger; OnTriggerExit resets it to
	/// zero.
	/// </summary>
	public int pRecState;
	public float pCurrentVisota;
	public float pTemp;
	/// <summary>
	/// Multiplier for the damage the drone deals itself on impact; the bumper power-up zeroes the
	/// effect.
	/// </summary>
	public float pDemageCoeficient;
	/// <summary>
	/// These three flags record vertical, yaw and tilt input; FixedUpdate turns their combination
	/// into the engine sound.
	/// </summary>
	public bool pUpDown;
	public bool pRotate;
	public bool pNaklon;
	public bool pActiveAcceler;
	/// <summary>
	/// Consecutive steps the tilt button has been held; while it is below 5 the neutral tilt is
	/// re-captured, so the reading on the fourth held step becomes the baseline.
	/// </summary>
	public int pTempPos;
	/// <summary>
	/// Accelerometer reading treated as level for tilt control.
	/// </summary>
	public Vector2 pTempPosStart;
	public float pPitcSlow;
	/// <summary>
	/// Counts scoring steps so GotScore plays on every third one.
	/// </summary>
	private int pStep;
	public bool ifCamrecScen;
	
	public ParticleSystem pParticleFx_Collision;
	public ParticleSystem pParticleFx_Collision_Water;
	public ParticleSystem pParticleFx_OverLand;
	public ParticleSystem pParticleFx_OverTerraine;
	
	/// <summary>
	/// Extra degrees added to the base FOV of the main and weapon cameras; FixedUpdate grows them
	/// during super speed and decays them otherwise.
	/// </summary>
	private float pFloatFielDOfView = 0f;
	private float pFloatFielDOfView2 = 0f;
	private float pFielDOfViewBase = 60f;

	private float pX;
	private float pY;
	/// <summary>
	/// Current tilt in degrees away from level on the local x and z axes, written by FixedUpdate's
	/// levelling step and used to size horizontal pushes.
	/// </summary>
	private float pTempNaklonX;
	private float pTempNaklonY;
	
	public Transform Instant;
	
	public GameObject ModelBamper;
	
	public GameObject Obj_SuperSpeed_Prtcl;
	public AudioClip sound_SuperSpeed;
	
	public bool ifSelectSimpleControl;
	
	public float pStartPowerSpeed;
	
	public GameObject pMotori01;
	public GameObject pMotori02;
	public GameObject pMotori03;
		
	private int pTime;
	
	public ParticleSystem ParticlSpeedFX;
	public GameObject obj_vector_x;
	public GameObject obj_vector_y;

	public bool ifStabil;
	
	public AudioSource Audio_Chanel_01;
	public AudioSource Audio_Chanel_02;
	public AudioClip SoundEngine_Def;
	public AudioClip SoundEngine_Air;
	public AudioClip SoundEngine_Up;
	public AudioClip SoundEngine_Forw;
	public AudioClip SoundEngine_Rot;
	
	public GameObject Podlojka;
	public GameObject PodlojkaL;
	public GameObject JoystickRight;
	public GameObject JoystickLeft;
	public GameObject AccelerRight;
	public GameObject AdvadnceRotate;
	
	public GameObject objProjector;
	public GameObject objProjectorBumper;
	
	/// <summary>
	/// Which side each axis leans to; true when the Euler angle is in 3–177, false when it is in
	/// 177–357.
	/// </summary>
	public bool pNaklon_X;
	public bool pNaklon_Y;
	
	/// <summary>
	/// Divisor for the levelling torque; a larger value levels the drone more slowly.
	/// </summary>
	public int pStabilize;
	public GameObject terraine_Obj;
	public TrailRenderer Sled_Obj;
	
	/// <summary>
	/// Starts in the no-bumper state with the default engine loop playing. Saving pPowerSpeed here
	/// gives SetSuperSpeed a base even before ChangeMotor runs.
	/// </summary>
	public void Start()
	{
		objProjector.SetActiveRecursively(true);
		objProjectorBumper.SetActiveRecursively(false);
		
		Audio_Chanel_01.clip = SoundEngine_Def;
		Audio_Chanel_01.Play();
		
		Audio_Chanel_02.volume = .4f;
		
		pTime = 0;
		
		pStartPowerSpeed = pPowerSpeed;
		
		Obj_SuperSpeed_Prtcl.SetActiveRecursively(false);
		pParticleFx_Collision.Pause();
		pParticleFx_Collision_Water.Stop();
		OverlayCamFx.enabled = false;
		OverlayCamFx.animation.Stop();
		pRecState = 0;
		
		ModelBamper.active = false;
		ModelBamper.animation.Stop();
	}
	
	/// <summary>
	/// Runs only every 61st physics step, from FixedUpdate, so the trail and particles lag speed
	/// changes by up to about a second.
	/// </summary>
	public  void SpeedFX (){
		
		Vector3 pVeloc = rigidbody.velocity;
		
		// Sum of the absolute velocity components, truncated to an integer. For example, velocity
		// (3, 1, 2.5) sums to 6.5 and becomes 6.
		int pDeltaVeloc = (int)(Mathf.Abs(pVeloc.x)+Mathf.Abs(pVeloc.y)+Mathf.Abs(pVeloc.z));
		
		// With 6 the trail lasts 0.1 × 6 × 1.5 = 0.9 s, but the speed particles stay off because 6
		// is not above 6.
		if(pDeltaVeloc > 4) {Sled_Obj.time =  0.1f * (pDeltaVeloc * 1.5f);}else{Sled_Obj.time = 0;}
		if(pDeltaVeloc > 6) {ParticlSpeedFX.Play();}else{ParticlSpeedFX.Stop();}
	}
	
	
	/// <summary>
	/// Three presets: a higher index gives more lift and speed, stronger stick yaw and louder
	/// engines. Any other value changes nothing.
	/// </summary>
	public  void ChangeMotor (int selectmotor){
		if(selectmotor == 0){
			pPowerSpeed = pStartPowerSpeed = 1.75f;
			pPowerRotate = 2.75f;
			pSpeedVisota = 4;
			pMotori01.active = true;
			pMotori02.active = false;
			pMotori03.active = false;
			Audio_Chanel_01.volume = 0.5f;
		}else if (selectmotor == 1){
			pPowerSpeed = pStartPowerSpeed = 3;
			pPowerRotate = 2.25f;
			pSpeedVisota = 7;
			pMotori01.active = false;
			pMotori02.active = true;
			pMotori03.active = false;
			Audio_Chanel_01.volume = 0.9f;
		}else if (selectmotor == 2){
			pPowerSpeed = pStartPowerSpeed = 4;
			pPowerRotate = 2.0f;
			pSpeedVisota = 10;
			pMotori01.active = false;
			pMotori02.active = false;
			pMotori03.active = true;
			Audio_Chanel_01.volume = 1;
		}
	}
	
	/// <summary>
	/// Takes a boxed value through the Boo runtime and unboxes it to a float. Storing it in
	/// pFielDOfViewBase keeps it through FixedUpdate, which rebuilds each FOV from that base on
	/// every step.
	/// </summary>
	public void camFieldViewCange(object View){
		pFielDOfViewBase = RuntimeServices.UnboxSingle(View);
		pMainCam.camera.fieldOfView = RuntimeServices.UnboxSingle(View);
		pWeaponCam.camera.fieldOfView = RuntimeServices.UnboxSingle(View);
	}
	
	/// <summary>
	/// A second pickup while the bumper is showing is ignored rather than extended. While the
	/// bumper is active, OnCollisionEnter multiplies self-damage by zero.
	/// </summary>
	public IEnumerator PickUp_Bumper(int sec)
	{
		if(!ModelBamper.active){
			ModelBamper.active = true;
			objProjector.SetActiveRecursively(false);
			objProjectorBumper.SetActiveRecursively(true);
			// Waits all but the last 3 seconds, then plays the bumper animation during those final
			// 3 seconds before removing it.
			yield return new WaitForSeconds(sec - (3));
			ModelBamper.animation.Play();
			yield return new WaitForSeconds(3);
			ModelBamper.active = false;
			objProjector.SetActiveRecursively(true);
			objProjectorBumper.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Raises pPowerSpeed by half for the given time and shows the overlay and particles;
	/// FixedUpdate widens both camera FOVs while pPowerSuperSpeed is set.
	/// </summary>
	public IEnumerator SetSuperSpeed(float time)
	{
		OverlayCamFx.enabled = true;
		OverlayCamFx.animation.Play();
		pPowerSuperSpeed = true;
		// Scales from the motor's speed, saved at Start and by ChangeMotor, so repeated pickups do
		// not compound.
		pPowerSpeed = pStartPowerSpeed * 1.5f;
		Obj_SuperSpeed_Prtcl.SetActiveRecursively(true);
		audio.PlayOneShot (sound_SuperSpeed, 1);
		yield return new WaitForSeconds(time);
		
		Obj_SuperSpeed_Prtcl.SetActiveRecursively(false);
		OverlayCamFx.animation.Stop();
		OverlayCamFx.enabled = false;
		pPowerSuperSpeed = false;
		pPowerSpeed = pStartPowerSpeed;
	}
	
	/// <summary>
	/// Lays out the touch controls: the 800-pixel-wide case first shifts six controls inward and
	/// upward, and then joy chooses the two-stick or the tilt scheme.
	/// </summary>
	public void SelectTiltControll(object joy)
	{
			// Left-side controls move right and right-side controls move left, and all of them
			// move up by the same amount.
			if(Screen.width == 800){
				Vector3 pPos = JoystickLeft.transform.position;
				pPos.x = pPos.x + 0.040f;
				JoystickLeft.transform.position = pPos;
				pPos = JoystickLeft.transform.position;
				pPos.y = pPos.y + 0.020f;
				JoystickLeft.transform.position = pPos;
				
				pPos = PodlojkaL.transform.position;
				pPos.x = pPos.x + 0.040f;
				PodlojkaL.transform.position = pPos;
				pPos = PodlojkaL.transform.position;
				pPos.y = pPos.y + 0.020f;
				PodlojkaL.transform.position = pPos;
				
				pPos = JoystickRight.transform.position;
				pPos.x = pPos.x - 0.040f;
				JoystickRight.transform.position = pPos;
				pPos = JoystickRight.transform.position;
				pPos.y = pPos.y + 0.020f;
				JoystickRight.transform.position = pPos;
				
				
				pPos = Podlojka.transform.position;
				pPos.x = pPos.x - 0.040f;
				Podlojka.transform.position = pPos;
				pPos = Podlojka.transform.position;
				pPos.y = pPos.y + 0.020f;
				Podlojka.transform.position = pPos;
				
				
				pPos = AccelerRight.transform.position;
				pPos.x = pPos.x - 0.040f;
				AccelerRight.transform.position = pPos;
				pPos = AccelerRight.transform.position;
				pPos.y = pPos.y + 0.020f;
				AccelerRight.transform.position = pPos;
			
				pPos = AdvadnceRotate.transform.position;
				pPos.x = pPos.x - 0.040f;
				AdvadnceRotate.transform.position = pPos;
				pPos = AdvadnceRotate.transform.position;
				pPos.y = pPos.y + 0.020f;
				AdvadnceRotate.transform.position = pPos;
			}
			
			// True keeps both sticks and hides the tilt button. False destroys Podlojka, hides the
			// right stick and shows AccelerRight, which OnControlPad uses as the hold-to-tilt
			// button.
			if(RuntimeServices.ToBool(joy)){
				JoystickLeft.SetActiveRecursively(true);
				JoystickRight.SetActiveRecursively(true);
				AccelerRight.SetActiveRecursively(false);
			}else{
				Destroy(Podlojka);
				JoystickLeft.SetActiveRecursively(true);
				JoystickRight.SetActiveRecursively(false);
				AccelerRight.SetActiveRecursively(true);
			}
	}
	
	/// <summary>
	/// Simple control adds yaw whenever the drone rolls. Choosing advanced control destroys
	/// AdvadnceRotate.
	/// </summary>
	public void SetSimpleControll(object select)
	{
		ifSelectSimpleControl = RuntimeServices.UnboxBoolean(select);
		if(RuntimeServices.ToBool(select)){return;}
		Destroy(AdvadnceRotate);
	}
	
	
	/// <summary>
	/// Runs on every physics step while the drone overlaps a trigger, so water damage and the zone
	/// score both build up per step.
	/// </summary>
	public void OnTriggerStay(Collider other)
	{	
		// Touching either water trigger sends 100 damage down Root_Obj's hierarchy on each step
		// and plays the splash at the drone.
		if(other.collider.name == "Daylight Water" || other.collider.name == "bassein_water"){
			pParticleFx_Collision_Water.transform.position = transform.position;
			pParticleFx_Collision_Water.Play();
			Root_Obj.BroadcastMessage("ApplyDamage", 100);
		}
		
		// Scoring only counts when ifCamrecScen is set; the first 30 steps in the zone earn
		// nothing visible.
		if(ifCamrecScen){
			if(other.collider.name == "zone"){
				pRecState = pRecState + 1;
				if(pRecState > 30){
					FPSPlayerDrone GUI_Drone = (FPSPlayerDrone)this.GetComponent(typeof(FPSPlayerDrone));
					GUI_Drone.RecStateGUI.text = pRecState.ToString();
					GUI_Drone.GUI_HighSCore.enabled = true;
					// Plays GotScore on every third step past 30 and then restarts the count.
					pStep = pStep+1;
					if(pStep > 2){
						AudioSource.PlayClipAtPoint(GotScore, transform.position);
						pStep = 0;
					}
					// Slows time by 0.01 per step and stops once the scale is at or below 0.5,
					// which takes about 50 steps from a scale of 1.
					if(Time.timeScale > 0.5f){Time.timeScale = Time.timeScale - 0.01f;}
					pPitcSlow = 0.4f;
					// Equality checks make each cue fire once. The SlowMo cue plays on the first
					// scoring step, and after 300 the "300" text stays on screen until 500,
					// because the "need 300" branch no longer runs.
					if(pRecState == 31){
						AudioSource.PlayClipAtPoint(SlowMo, transform.position);
					}
					if(pRecState < 300) GUI_Drone.GUI_HighSCore.text = "You Need 300 score";
					if(pRecState == 300){
						GUI_Drone.GUI_HighSCore.text = "You dot a HIGH SCORE! - 300";
						AudioSource.PlayClipAtPoint(HighScore, transform.position);
					}
					if(pRecState == 500){
						GUI_Drone.GUI_HighSCore.text = "You dot a HIGH SCORE! - 500";
						AudioSource.PlayClipAtPoint(HighScore, transform.position);
					}
				}
			}	
		}
	}
	
	/// <summary>
	/// Leaving the zone resets the score and the slow-pitch value. It does not touch
	/// Time.timeScale.
	/// </summary>
	public void OnTriggerExit(Collider other)
	{
		if(ifCamrecScen){
			if(other.collider.name == "zone")
			{
				pRecState = 0;
				pPitcSlow = 0;
			}
		}
	}
	
	/// <summary>
	/// Picks a speed limit from the name of the thing hit and checks the axes in the order x, y, z.
	/// Only the first axis over the limit deals damage.
	/// </summary>
	public void OnCollisionEnter( Collision collision )
	{
		if (collision.collider)
		{
            Vector3 pV3V = rigidbody.velocity;
			pParticleFx_Collision.transform.position = collision.contacts[0].point;
			pParticleFx_Collision.Play();

			// Terrain allows 3.2, a collider named Bot_Drone allows 10, and anything else allows
			// 0.5.
			if(collision.collider.name == "Terrain")pVelocityMax = 3.200f;
			else if(collision.collider.name == "Bot_Drone") pVelocityMax = 10f;
			else pVelocityMax = 0.5f;
		
			int bumper;
			// The bumper power-up sets the multiplier to 0, so the drone takes no damage itself.
			if(ModelBamper.active){bumper = 0;}else{bumper=1;}
			
			
			// Example: velocity (0.3, −4, 1) against a wall (limit 0.5) skips x, so y deals 40 to
			// the other object and 4 × pDemageCoeficient × bumper to this drone. The other object
			// may lack a receiver; this drone's own broadcast does not use that option.
			if(Mathf.Abs(pV3V.x) > pVelocityMax){
				collision.collider.BroadcastMessage("ApplyDamage", Mathf.Abs(pV3V.x) * 10, SendMessageOptions.DontRequireReceiver);
				BroadcastMessage("ApplyDamage", Mathf.Abs(pV3V.x) * pDemageCoeficient * bumper);
			}else if(Mathf.Abs(pV3V.y) > pVelocityMax){
				collision.collider.BroadcastMessage("ApplyDamage", Mathf.Abs(pV3V.y) * 10, SendMessageOptions.DontRequireReceiver);
				BroadcastMessage("ApplyDamage", Mathf.Abs(pV3V.y) * pDemageCoeficient * bumper);
			}else if(Mathf.Abs(pV3V.z) > pVelocityMax){
				collision.collider.BroadcastMessage("ApplyDamage", Mathf.Abs(pV3V.z) * 10, SendMessageOptions.DontRequireReceiver);
				BroadcastMessage("ApplyDamage", Mathf.Abs(pV3V.z) * pDemageCoeficient * bumper);
			}
			
		}
	}
	
	/// <summary>
	/// Called every 61st physics step to set draw distance, fog and altitude and boundary limits,
	/// and to drive ground and water particles from a downward raycast.
	/// </summary>
	public void OnRay()
	{
		// Example: at a height of 20 the value is 26.5, so the far clip is 100 + 79.5 = 179.5 and
		// fog density is 0.001 + 26.5 / 25000 ≈ 0.00206.
		float pRayBots = transform.position.y + 6.5f;
		if(pMainCam){
			pMainCam.camera.farClipPlane = 100 + (pRayBots * 3);
		}
		
		if(pWeaponCam){
			pWeaponCam.camera.farClipPlane = 100 + (pRayBots * 3);
		}
		
		// Fog comes on at a height of 18.5 and above.
		if(pRayBots >= 25)
		{
			RenderSettings.fog = true;
			RenderSettings.fogDensity = 0.001f+ pRayBots/25000;
		} else{RenderSettings.fog = false;} 
		
		// Detonates above a height of 143.5, or when x leaves [−150, 600] or z leaves [−300, 400].
		if(pRayBots > 150)
		{
			BroadcastMessage("Detonate");
		}
		
		if(transform.position.x < -150 || transform.position.x > 600)
		{
			BroadcastMessage("Detonate");
		}
		
		if(transform.position.z < -300 || transform.position.z > 400)
		{
			BroadcastMessage("Detonate");
		}
		
			RaycastHit hit= new RaycastHit();
			Ray ray = new Ray(transform.position, -Vector3.up);
		// If the ray hits nothing, both particle systems keep whatever state they had last.
		if (Physics.Raycast(ray,out hit))
		{	
            // Within 10 units of terrain, dust is placed 0.5 above the hit point, and emission
            // rises as the drone gets lower: 2 / 0.5 = 4 at half a unit, 0.2 at 10.
            if(hit.distance <= 10 &&hit.collider.name == "Terrain")
			{
				pParticleFx_OverTerraine.transform.position = hit.point;

				float dHeigt = pParticleFx_OverTerraine.transform.position.y + 0.5f;
				
				Vector3 pV3P = pParticleFx_OverTerraine.transform.position;
				pV3P.y = dHeigt;
				pParticleFx_OverTerraine.transform.position = pV3P;
				
				// The water spray below uses 6 / distance, so it is three times denser than the
				// dust at the same height.
				pParticleFx_OverTerraine.emissionRate = ((2/hit.distance));
				if(!pParticleFx_OverTerraine.isPlaying){pParticleFx_OverTerraine.Play();}
			}else{pParticleFx_OverTerraine.Stop();}
			
			if(hit.distance <= 10 && hit.collider.name== "Daylight Water")
			{
				pParticleFx_OverLand.transform.position = hit.point;

				float dHeigt = pParticleFx_OverLand.transform.position.y + 0.1f;
				
				Vector3 pV3P = pParticleFx_OverLand.transform.position;
				pV3P.y = dHeigt;
				pParticleFx_OverLand.transform.position = pV3P;
				
				
				pParticleFx_OverLand.emissionRate = ((6/hit.distance));
				if(!pParticleFx_OverLand.isPlaying){pParticleFx_OverLand.Play();}
			}else{pParticleFx_OverLand.Stop();}

			// Below 0.8 units of any surface it adds a 30.8 upward acceleration. Because OnRay
			// runs every 61st step, this is a single kick, not a steady cushion.
			if(hit.distance <= 0.8f){
				rigidbody.AddForce(Vector3.up * 30.8f, ForceMode.Acceleration);
			}
		}
			
		
	}
	
	public void ToRotationDrone(Quaternion rotate)
	{
		transform.localRotation = rotate;
	}
	
	/// <summary>
	/// Puts the rigidbody to sleep before moving it to the new position.
	/// </summary>
	public void ToStartposition(Vector3 position)
	{
		rigidbody.Sleep();
		transform.position = position;
	}
	
	/// <summary>
	/// Turning off also zeroes the propeller speed, so the props stop at once instead of winding
	/// down in FixedUpdate.
	/// </summary>
	public void ChangeActive(bool ifactive)
	{
		pActive = ifactive;
		if(pActive){
			Audio_Chanel_01.Play();
			Audio_Chanel_02.Play();
		}else{
			Audio_Chanel_01.Stop();
			Audio_Chanel_02.Stop();
			pRotateLopast = 0;
		}
	}
	
	/// <summary>
	/// Only applies when a tilt button exists; OnControlPad overwrites the flag from tapCount on
	/// each step anyway.
	/// </summary>
	public void ifPressAcceler(bool switchactive)
	{
		if(accelerJoystick) {pActiveAcceler = switchactive;}
	}
	
	/// <summary>
	/// Turns tilt, move-stick and rotate-stick input into forces and torques, and sets the three
	/// input flags for the sound choice.
	/// </summary>
	public void OnControlPad()
	{
		
		if(accelerJoystick)
		{
			// Holding the tilt button counts up pTempPos; releasing it stops tilt control and
			// resets the baseline capture.
			if(accelerJoystick.tapCount > 0){
				pActiveAcceler = true;
				pTempPos = pTempPos + 1;
			}else{pActiveAcceler = false;pTempPos = 0;}
			if(pTempPos < 5){pTempPosStart = new Vector2(Input.acceleration.x,Input.acceleration.y);}
			
			// Tilt relative to the baseline; each axis has a 0.1 dead zone in the branches below.
			Vector2 pAccelerometr = new Vector2(Input.acceleration.x - pTempPosStart.x, Input.acceleration.y - pTempPosStart.y);
			
			// Strength per axis, scaled by 5 for x and 4 for y and capped at 1. For example, an x
			// difference of 0.15 gives 0.75, and a y difference of 0.3 gives 1.2, capped to 1.
			Vector2 pAccelSpeed = new Vector2(Mathf.Abs(Input.acceleration.x - pTempPosStart.x) * 5, Mathf.Abs(Input.acceleration.y - pTempPosStart.y) * 4);
			
			if(pAccelSpeed.x > 1){pAccelSpeed.x = 1;}
			if(pAccelSpeed.y > 1){pAccelSpeed.y = 1;}
			
			// The break makes this run at most once, so it works as an if.
			while(pAccelSpeed.y > 0 || pAccelSpeed.x > 0)
			{
				if(pActiveAcceler == true){
					
					if(pAccelerometr.y > 0)
					{
						if(pAccelerometr.y > 0.1f){
							
							// Forward push runs along the line between the drone and its reference
							// object, with a size of tilt / 7 × pPowerSpeed. For example, 14° of
							// tilt at power 3 gives 6, and a drone within 3° of level reuses its
							// last tilt value.
							rigidbody.AddForce((rigidbody.transform.position - obj_vector_x.transform.position).normalized * (pTempNaklonY/7f*pPowerSpeed));
							rigidbody.AddRelativeTorque(Vector3.forward * -pAccelSpeed.y/17);
							
							pNaklon = true;
						}
					}else if(pAccelerometr.y < 0)
					{
						if(pAccelerometr.y < -0.1f){
							
							rigidbody.AddForce((obj_vector_x.transform.position - rigidbody.transform.position).normalized * (pTempNaklonY/7f*pPowerSpeed));
							rigidbody.AddRelativeTorque(Vector3.forward * pAccelSpeed.y/17);
							
							pNaklon = true;
						}
					} 
						
					if(pAccelerometr.x > 0) 
					{
						if(pAccelerometr.x > 0.1f){
							
							rigidbody.AddForce((obj_vector_y.transform.position - rigidbody.transform.position).normalized * (pTempNaklonX/7f*pPowerSpeed));
							rigidbody.AddRelativeTorque(Vector3.right * -pAccelSpeed.x/13);
						
							if(ifSelectSimpleControl)rigidbody.AddRelativeTorque(Vector3.up * pAccelSpeed.x/9);
							pNaklon = true;
						}
					}else if(pAccelerometr.x < 0) 
					{
						if(pAccelerometr.x < -0.1f){
							
							rigidbody.AddForce((rigidbody.transform.position - obj_vector_y.transform.position).normalized * (pTempNaklonX/7f*pPowerSpeed));
							rigidbody.AddRelativeTorque(Vector3.right * pAccelSpeed.x/13);
							
							if(ifSelectSimpleControl)rigidbody.AddRelativeTorque(Vector3.up * -pAccelSpeed.x/9);
							pNaklon = true;
						} 
					}
				}else{pNaklon = false;}
				break;
			}
		}
		
		// Works on absolute stick values, so the stick must be off-centre on both axes before
		// anything here runs.
		Vector2 pPositionMove = new Vector2(Mathf.Abs(moveJoystick.position.x),Mathf.Abs(moveJoystick.position.y));
			
		if(pPositionMove.y > 0 && pPositionMove.x > 0)
		{		
			
			// Lift needs the stick more than halfway up or down; smaller vertical movement only
			// yaws.
			if(moveJoystick.position.y > 0.01f){
				if(moveJoystick.position.y > 0.5f){
					rigidbody.AddForce(Vector3.up * pPositionMove.y * pSpeedVisota);
					pUpDown = true;
					pRotateLopast = 40;
				}
			}else if(moveJoystick.position.y < -0.5f){
				rigidbody.AddForce(Vector3.up * -pPositionMove.y * pSpeedVisota);
				pUpDown = true;
				pRotateLopast = 25;
			}
			
			// Yaw torque is stick x / pPowerRotate. Any value not above 0.01 is treated as the
			// opposite direction.
			if(moveJoystick.position.x > 0.01f)
			{	
				rigidbody.AddRelativeTorque(Vector3.up * pPositionMove.x/pPowerRotate);
				pRotate = true;
				pRotateLopast = 40;
			}else
			{
				pRotateLopast = 40;
				pRotate = true;
				rigidbody.AddRelativeTorque(Vector3.up * -pPositionMove.x/pPowerRotate);
			}
		}else
		{ 
			pUpDown = false;
			pRotate = false;
		}
		
		// Pitch follows the sign of y, and roll needs |x| above 0.5. With no rotate stick, pNaklon
		// is cleared.
		if(rotateJoystick)
		{
			Vector2 pPositionRotate = new Vector2(Mathf.Abs(rotateJoystick.position.x),Mathf.Abs(rotateJoystick.position.y));
			
			if(pPositionRotate.y > 0 && pPositionRotate.x > 0)
			{	
				if(rotateJoystick.position.y > 0.01f){
					
					// The horizontal push only comes when the drone already leans the way the
					// input asks (pNaklon_Y false means an angle of 177–357). Otherwise only the
					// torque applies.
					if(pNaklon_Y == false){rigidbody.AddForce((rigidbody.transform.position - obj_vector_x.transform.position).normalized * (pTempNaklonY/7f*pPowerSpeed));}
					rigidbody.AddRelativeTorque(Vector3.forward * -pPositionRotate.y/17);
					pNaklon = true;
				}else{
					
					if(pNaklon_Y == true){rigidbody.AddForce((obj_vector_x.transform.position - rigidbody.transform.position).normalized * (pTempNaklonY/7f*pPowerSpeed));}
					rigidbody.AddRelativeTorque(Vector3.forward * pPositionRotate.y/17);
					pNaklon = true;
				}
				
				if(rotateJoystick.position.x > 0.1f)
				{
					if(rotateJoystick.position.x > 0.5f){
						
						if(pNaklon_X == false){rigidbody.AddForce((obj_vector_y.transform.position - rigidbody.transform.position).normalized * (pTempNaklonX/7f*pPowerSpeed));}
						rigidbody.AddRelativeTorque(Vector3.right * -pPositionRotate.x/16);
						if(ifSelectSimpleControl)rigidbody.AddRelativeTorque(Vector3.up * pPositionRotate.x/9);
						pNaklon = true;
					}
				}else if(rotateJoystick.position.x < -0.5f)
				{
					
					if(pNaklon_X == true){rigidbody.AddForce((rigidbody.transform.position - obj_vector_y.transform.position).normalized * (pTempNaklonX/7f*pPowerSpeed));}
					rigidbody.AddRelativeTorque(Vector3.right * pPositionRotate.x/16);
					if(ifSelectSimpleControl)rigidbody.AddRelativeTorque(Vector3.up * -pPositionRotate.x/9);
					pNaklon = true;
				} 
			
			}
		}else{pNaklon = false;}
	}
	
	/// <summary>
	/// Order matters here: OnControlPad sets the flags before the sound is chosen, and KeyControll
	/// runs last, so its flags last only until OnControlPad rewrites them on the next step.
	/// </summary>
	public void FixedUpdate()
	{
			pTime = pTime + 1; // - вряд ли прибавит производительности 
			
			// pTime reaches 61 on the 61st step, so the heavier checks run about once per 61
			// steps.
			if(pTime > 60 && pActive == true)
			{
				SpeedFX();
				OnRay();
				pTime = 0;
			}
			
			// Each step the offset grows by a tenth of the remaining gap to 90° (main camera,
			// factor 0.8) or 75° (weapon camera).
			if(pPowerSuperSpeed)
			{
				if(pMainCam.camera.fieldOfView < 90f) {pFloatFielDOfView = pFloatFielDOfView + 0.8f * ((90-pMainCam.camera.fieldOfView)/10);}
				if(pWeaponCam.camera.fieldOfView < 75f) {pFloatFielDOfView2 = pFloatFielDOfView2 + 1f * ((75-pWeaponCam.camera.fieldOfView)/10);}
			}else
			{
				// Without super speed the offset shrinks by 1/60 of itself each step. It decays
				// toward zero but never reaches it exactly, so the FOV settles just above the base.
				if(pMainCam.camera.fieldOfView > pFielDOfViewBase) {pFloatFielDOfView = pFloatFielDOfView - 0.5f * (pFloatFielDOfView/30); }
				if(pWeaponCam.camera.fieldOfView > pFielDOfViewBase) {pFloatFielDOfView2 = pFloatFielDOfView2 - 0.5f * (pFloatFielDOfView2/30); }
			}
				// The FOV is rebuilt each step from the base, 60° until camFieldViewCange sets
				// another, so the offset fields hold all the zoom state.
				pMainCam.camera.fieldOfView = pFielDOfViewBase + pFloatFielDOfView;
				pWeaponCam.camera.fieldOfView = pFielDOfViewBase + pFloatFielDOfView2;
			
			// Neighbouring propellers spin in opposite directions at the same rate.
			prop_FL.transform.Rotate (Vector3.forward, pRotateLopast,Space.Self);
			prop_FR.transform.Rotate (Vector3.forward, -pRotateLopast,Space.Self);
			prop_RL.transform.Rotate (Vector3.forward, -pRotateLopast,Space.Self);
			prop_RR.transform.Rotate (Vector3.forward, pRotateLopast,Space.Self);
			
			
		if(pActive == true)
		{
			// The sound table follows, read from the three flags: any vertical input gives the Up
			// clip (pitch 1.3, volume 0.7); otherwise yaw gives Rot (1.2, 0.4); otherwise tilt
			// gives Forw (1.1, 0.5); no input gives Air and sets ifStabil.
			OnControlPad();
			
			
				
			// engine soundfx
			
			if(pUpDown == true && pNaklon == true && pRotate == true) // idet vverh po diagonali pered+vpravo
			{
				Audio_Chanel_02.clip = SoundEngine_Up;
				
				Audio_Chanel_01.pitch = 1.3f;
				
				Audio_Chanel_02.volume = .7f;
				ifStabil = false;
			}else if (pUpDown == false && pNaklon == true && pRotate == true) // idet v storony vipolnyaet povorot
			{
				Audio_Chanel_02.clip = SoundEngine_Rot;
				
				Audio_Chanel_01.pitch = 1.2f;
				
				Audio_Chanel_02.volume = .4f;
				ifStabil = false;
			}else if (pUpDown == true && pNaklon == false && pRotate == true) // idet vverh vipolnyaet povorot
			{
				Audio_Chanel_02.clip = SoundEngine_Up;
				
				Audio_Chanel_01.pitch = 1.3f;
				
				Audio_Chanel_02.volume = .7f;
				ifStabil = false;
			}else if (pUpDown == true && pNaklon == true && pRotate == false) // idet vverh po diagonali pered
			{
				Audio_Chanel_02.clip = SoundEngine_Up;
				
				Audio_Chanel_01.pitch = 1.3f;
				
				Audio_Chanel_02.volume = .7f;
				ifStabil = false;
			}else if (pUpDown == true && pNaklon == false && pRotate == false) // idet vverh
			{
				Audio_Chanel_02.clip = SoundEngine_Up;
				
				Audio_Chanel_01.pitch = 1.3f;
				
				Audio_Chanel_02.volume = .7f;
				ifStabil = false;
			}else if (pUpDown == false && pNaklon == false && pRotate == true) // katitsa vverh vipolnyaet povorot
			{
				Audio_Chanel_02.clip = SoundEngine_Rot;
				
				Audio_Chanel_01.pitch = 1.2f;
				
				Audio_Chanel_02.volume = .4f;
				ifStabil = false;
			}else if (pUpDown == false && pNaklon == true && pRotate == false) // katitsa po diagonali vpered
			{
				Audio_Chanel_02.clip = SoundEngine_Forw;
				
				Audio_Chanel_01.pitch = 1.1f;
				
				Audio_Chanel_02.volume = .5f;
				ifStabil = false;
			}else if (pUpDown == false && pNaklon == false && pRotate == false) // zavis
			{
				Audio_Chanel_02.clip = SoundEngine_Air;
				
				Audio_Chanel_02.volume = .4f;
				
				Audio_Chanel_01.pitch = 1f;
				
				ifStabil = true;
			}
			
			// Switching clips can leave channel 2 stopped, so this restarts it looping.
			if(!Audio_Chanel_02.isPlaying){
				Audio_Chanel_02.Play();
				Audio_Chanel_02.loop = true;
			}
			
			// For a body of mass 1, this almost cancels Unity's default gravity of 9.81.
			rigidbody.AddForce(Vector3.up * 9.8f);
			
			// Local Euler angles run from 0 to 360, so a tilt to the negative side reads as a
			// value near 360.
			pX = transform.localEulerAngles.x;
			pY = transform.localEulerAngles.z;
			
			// Detonates inside narrow bands: 80–90° one way, or 290–300 (60–70° the other way) on
			// either axis.
			if(pX < 300 && pX > 290){BroadcastMessage("Detonate");}else
			if(pX < 90 && pX > 80) {BroadcastMessage("Detonate");}
			
			if(pY < 300 && pY > 290){BroadcastMessage("Detonate");}else
			if(pY < 90 && pY > 80) {BroadcastMessage("Detonate");}
			

				
				
			// Levelling torque is tilt / pStabilize, pushing back toward level. For example, an x
			// angle of 350 gives a tilt of 10 and positive torque. Within 3° of level no torque
			// applies, and the tilt fields keep their old values.
			if(pX >= 3 && pX <= 177)
			{	
				pTempNaklonX = pX;

				rigidbody.AddRelativeTorque(Vector3.right * -pTempNaklonX/pStabilize);
				pNaklon_X = true;
			}

			// An angle of exactly 177 matches both ranges; this later branch wins, giving a tilt
			// of 183 and pNaklon_X false.
			if(pX <= 357 && pX >= 177)
			{
				pTempNaklonX = Mathf.Abs(pX-360);

				rigidbody.AddRelativeTorque(Vector3.right * pTempNaklonX/pStabilize);
				pNaklon_X = false;
			}
			
			if(pY >= 3 && pY <= 177)
			{	
				pTempNaklonY = pY;

				rigidbody.AddRelativeTorque(Vector3.forward * -pTempNaklonY/pStabilize);
				pNaklon_Y = true;
			}

			if(pY <= 357 && pY >= 177)
			{
				pTempNaklonY = Mathf.Abs(pY-360);

				rigidbody.AddRelativeTorque(Vector3.forward * pTempNaklonY/pStabilize);
				pNaklon_Y = false;
			}
		}else{
		// Inactive propellers slow by 1° per step, so a speed of 40 winds down over 40 steps.
		if(pRotateLopast > 0) pRotateLopast = pRotateLopast -  1;}
		
		// Keyboard control runs whether or not pActive is set.
		KeyControll();
		
		// These keys play or stop this object's own AudioSource directly; they do not go through
		// ChangeActive, so the two engine channels are left alone.
		if(Input.GetKeyDown("i")) {pActive = true;this.audio.Play();}
		if(Input.GetKeyDown("o")) {pActive = false;this.audio.Stop();}
		
	}
	
	/// <summary>
	/// Each held key adds force or torque and raises its flag. Releasing a key clears the shared
	/// flag for one step even while its opposite key is still held.
	/// </summary>
	public void KeyControll()
	{
		if(Input.GetKey("w")) // комбинированая комманда газ+подьем
		{
			// Lift is pPowerSpeed × 3: 9 with the second motor preset, 13.5 during super speed.
			rigidbody.AddForce(Vector3.up * pPowerSpeed * 3);
			pRotateLopast = 40;
			
			pUpDown = true;
			pRotateLopast = 40;
		}
		
		// Releasing a movement key drops the propellers to a cruising 30.
		if(Input.GetKeyUp("w"))
		{
			pRotateLopast = 30;
			pUpDown = false;
		}
		
		if(Input.GetKey("s")) // комбинированая комманда минус газ+спуск
		{
			rigidbody.AddForce(Vector3.up * -pPowerSpeed * 3);
			pUpDown = true;
			pRotateLopast = 25;
		}	
		
		if(Input.GetKeyUp("s"))
		{
			pUpDown = false;
			pRotateLopast = 30;
		}
		
		if(Input.GetKey("d")) // Rotate // vpravo
		{
			// Key yaw grows with pPowerRotate, the opposite of the joystick, which divides by it.
			rigidbody.AddRelativeTorque(Vector3.up * pPowerRotate/4);
			pRotate = true;
			pRotateLopast = 35;
		}
		
		if(Input.GetKeyUp("d"))
		{
			pRotate = false;
			pRotateLopast = 30;
		}
		
		if(Input.GetKey("a")) // влево
		{
			rigidbody.AddRelativeTorque(Vector3.up * -pPowerRotate/4);
			pRotate = true;
			pRotateLopast = 35;
		}
		
		if(Input.GetKeyUp("a"))
		{
			pRotate = false;
			pRotateLopast = 30;
		}
		
		if(Input.GetKey(KeyCode.RightArrow))
		{
			// Arrow keys add the horizontal push only when the drone already leans the way the key
			// asks, sized by tilt / 7 for roll.
			if(pNaklon_X == false){rigidbody.AddForce((obj_vector_y.transform.position - rigidbody.transform.position).normalized * (pTempNaklonX/7f*pPowerSpeed));}
			rigidbody.AddRelativeTorque(Vector3.right * -pPowerAngel * 1.5f);
			
			pNaklon = true;
			pRotateLopast = 45;
		}

		if(Input.GetKeyUp(KeyCode.RightArrow))
		{
			pNaklon = false;
			pRotateLopast = 30;
		}
		
		if(Input.GetKey(KeyCode.LeftArrow))
		{
			
			pNaklon = true;
			if(pNaklon_X == true){rigidbody.AddForce((rigidbody.transform.position - obj_vector_y.transform.position).normalized * (pTempNaklonX/7f*pPowerSpeed));}
			rigidbody.AddRelativeTorque(Vector3.right * pPowerAngel * 1.5f);
			pRotateLopast = 45;
		}
		

		if(Input.GetKeyUp(KeyCode.LeftArrow))
		{
			pNaklon = false;
			pRotateLopast = 30;
		}
		
		if(Input.GetKey(KeyCode.UpArrow))
		{
			rigidbody.AddRelativeTorque(Vector3.forward * -pPowerAngel * 1.3f);
			// Pitch pushes use tilt / 6, so they are slightly stronger than roll pushes at the
			// same tilt.
			if(pNaklon_Y == false){rigidbody.AddForce((rigidbody.transform.position - obj_vector_x.transform.position).normalized * (pTempNaklonY/6f*pPowerSpeed));}
			pNaklon = true;
			pRotateLopast = 45;
		}

		if(Input.GetKeyUp(KeyCode.UpArrow))
		{
			pTemp = 0;
			pNaklon = false;
			pRotateLopast = 30;
		}
		
		if(Input.GetKey(KeyCode.DownArrow))
		{
			if(pNaklon_Y == true){rigidbody.AddForce((obj_vector_x.transform.position - rigidbody.transform.position).normalized * (pTempNaklonY/6f*pPowerSpeed));}
			rigidbody.AddRelativeTorque(Vector3.forward * pPowerAngel * 1.3f);
			
			pNaklon = true;
			pRotateLopast = 45;
		}

		if(Input.GetKeyUp(KeyCode.DownArrow))
		{
			pNaklon = false;
			pRotateLopast = 30;
		}

	}
}
