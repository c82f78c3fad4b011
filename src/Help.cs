/*
 * Runs a joystick tutorial and a rotating tip banner on the shared GUI texture and texts.
 * StartHelp shows an intro for 3 seconds and then sets pHelpCompl to 1, which hands control to
 * FixedUpdate: eight steps, each advanced when the required stick axis is held past 0.2 long
 * enough. The last step starts StopHelp, which records the completion in PlayerPrefs and then
 * either loads scene 0 through AutoFade or runs StartTips. StartTips shows one saved tip for 4
 * seconds and advances the tip cursor.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Help : MonoBehaviour
{
	public GUITexture GUI_Beckgr;
	public GUIText GUI_Title;
	public GUIText GUI_Text;
	public AudioClip NextStepHelp;
	public AudioClip ComlpeteHelp;
	public GameObject UnderJoyLeft;
	public GameObject UnderJoyRight;
	/// <summary>
	/// Tutorial step: 0 means idle, and 1 to 8 select the prompt and the stick test in FixedUpdate.
	/// </summary>
	private int pHelpCompl;
	/// <summary>
	/// Counts fixed steps with the stick past the threshold; it is cleared only when a step
	/// completes, so releasing the stick keeps the progress.
	/// </summary>
	private int pTimerHelp;
	public bool ifFree;
	
	/// <summary>
	/// Hides the panel and stops the hint animations until a tutorial or tip shows them.
	/// </summary>
	public void Start(){
		UnderJoyLeft.animation.Stop();
		UnderJoyRight.animation.Stop();

		GUI_Beckgr.enabled = false;
		GUI_Title.enabled = false;
		GUI_Text.enabled = false;
	}
	
	public IEnumerator StartTips(){
		int pSwitch = PlayerPrefs.GetInt("Tips_next");
		int pTips_Enabl = PlayerPrefs.GetInt("Tips_Enabl");
		
		// Tips_Enabl counts tips already shown; with the default of 1 seeded by LevelOptionLoad,
		// seven tips appear in total, after which this block is skipped.
		if(pTips_Enabl <=7){

			GUI_Beckgr.enabled = true;
			GUI_Title.enabled = true;
			GUI_Title.text = "Tips";
			GUI_Text.enabled = true;
	
			// Tips_next chooses the message; a value outside 1 to 7 leaves the previous text in
			// place.
			if(pSwitch==1) GUI_Text.text = "Switch interactive CAMERA modes";
			if(pSwitch==2) GUI_Text.text = "Watch the BATTERY level"; 
			if(pSwitch==3) GUI_Text.text = "Need powerful ENGINES? Go to GARAGE";
			if(pSwitch==4) GUI_Text.text = "Attach a WEAPON in the GARAGE";
			if(pSwitch==5) GUI_Text.text = "Go to OPTIONS to CUSTOMIZE game";
			if(pSwitch==6) GUI_Text.text = "Collect MONEY and BONUSES on the fly";
			if(pSwitch==7) GUI_Text.text = "SMOOTHLY control joysticks";
			
			GUI_Text.animation.Play();

			yield return new WaitForSeconds (4);
			
			GUI_Text.animation.Play();
			audio.PlayOneShot(NextStepHelp,1.0f);
			
			GUI_Beckgr.enabled = false;
			GUI_Title.enabled = false;
			GUI_Text.enabled = false;
			
			pSwitch++;
			pTips_Enabl++;
			
			PlayerPrefs.SetInt("Tips_Enabl",pTips_Enabl);
			// The cursor wraps: after tip 7, pSwitch becomes 8 and Tips_next is reset to 1.
			if(pSwitch>7) PlayerPrefs.SetInt("Tips_next",1);
			else PlayerPrefs.SetInt("Tips_next",pSwitch);
		}
	
	}
	
	public IEnumerator StartHelp(){
		GUI_Beckgr.enabled = true;
		GUI_Title.enabled = true;
		GUI_Title.text = "Learning to control Quadcopter";
		GUI_Text.enabled = true;
		GUI_Text.text = "For control, move the Joysticks";
		
		
		GUI_Text.animation.Play();
		yield return new WaitForSeconds (3);
		
		// Step 1 is set only after the wait, so FixedUpdate does not replace the intro text too
		// soon.
		pHelpCompl = 1;
		GUI_Text.animation.Play();
		audio.PlayOneShot(NextStepHelp,1.0f);
		
	}
	
	
	public void FixedUpdate () {
	
	// The drone controller is looked up only while a step is active, since pDrone is used only
	// inside the step branches.
	Drone_controle1 pDrone = null;
	if(pHelpCompl >0) pDrone = GetComponent<Drone_controle1>();

	if(pHelpCompl == 1){
		GUI_Text.text = "Fly UP - Hold the Joystick UP";
		if(!UnderJoyLeft.animation.isPlaying) UnderJoyLeft.animation.Play();
		// The stick must be held up beyond 0.2; after 61 qualifying fixed steps the tutorial moves
		// to step 2 with a sound, a camera shake and an effect broadcast.
		if(pDrone.moveJoystick.position.y > 0.2f){
			pTimerHelp++;
			if(pTimerHelp>60){
				pTimerHelp = 0;
				pHelpCompl = 2;
				audio.PlayOneShot(NextStepHelp,1.0f);
				pDrone.BroadcastMessage("ShakeCam");
				pDrone.BroadcastMessage("ApplyCameraFX2");
				GUI_Text.animation.Play();
			}
		}
	}else if(pHelpCompl ==2){
		GUI_Text.text = "Fly DOWN - Hold the Joystick DOWN";
		if(!UnderJoyLeft.animation.isPlaying) UnderJoyLeft.animation.Play();
		if(pDrone.moveJoystick.position.y < -0.2f){
			pTimerHelp++;
			if(pTimerHelp>60){
				pTimerHelp = 0;
				pHelpCompl = 3;
				audio.PlayOneShot(NextStepHelp,1.0f);
				pDrone.BroadcastMessage("ShakeCam");
				pDrone.BroadcastMessage("ApplyCameraFX2");
				GUI_Text.animation.Play();
			}
		}
	}else if(pHelpCompl == 3){
		GUI_Text.text = "Turn LEFT - Hold the Joystick LEFT";
		if(!UnderJoyLeft.animation.isPlaying) UnderJoyLeft.animation.Play();
		if(pDrone.moveJoystick.position.x < -0.2f){
			pTimerHelp++;
			if(pTimerHelp>60){
				pTimerHelp = 0;
				pHelpCompl = 4;
				audio.PlayOneShot(NextStepHelp,1.0f);
				pDrone.BroadcastMessage("ShakeCam");
				pDrone.BroadcastMessage("ApplyCameraFX2");
				GUI_Text.animation.Play();
			}
		}
	}else if(pHelpCompl == 4){
		GUI_Text.text = "Turn RIGHT - Hold the Joystick RIGHT";
		if(!UnderJoyLeft.animation.isPlaying) UnderJoyLeft.animation.Play();
		if(pDrone.moveJoystick.position.x > 0.2f){
			pTimerHelp++;
			if(pTimerHelp>60){
				pTimerHelp = 0;
				pHelpCompl = 5;
				audio.PlayOneShot(NextStepHelp,1.0f);
				pDrone.BroadcastMessage("ShakeCam");
				pDrone.BroadcastMessage("ApplyCameraFX2");
				GUI_Text.animation.Play();
			}
		}
	}else if(pHelpCompl == 5){
		// Steps 5 to 8 test rotateJoystick and animate the right hint, and they need 91 qualifying
		// steps instead of 61.
		GUI_Text.text = "Fly FORWARD - Hold the Joystick FORWARD";
		if(!UnderJoyRight.animation.isPlaying) UnderJoyRight.animation.Play();
		if(pDrone.rotateJoystick.position.y > 0.2f){
			pTimerHelp++;
			if(pTimerHelp>90){
				pTimerHelp = 0;
				pHelpCompl = 6;
				audio.PlayOneShot(NextStepHelp,1.0f);
				pDrone.BroadcastMessage("ShakeCam");
				pDrone.BroadcastMessage("ApplyCameraFX2");
				GUI_Text.animation.Play();
			}
		}
	}else if(pHelpCompl == 6){
		GUI_Text.text = "Fly BECK - Hold the Joystick BECK";
		if(!UnderJoyRight.animation.isPlaying) UnderJoyRight.animation.Play();
		if(pDrone.rotateJoystick.position.y < -0.2f){
			pTimerHelp++;
			if(pTimerHelp>90){
				pTimerHelp = 0;
				pHelpCompl = 7;
				audio.PlayOneShot(NextStepHelp,1.0f);
				pDrone.BroadcastMessage("ShakeCam");
				pDrone.BroadcastMessage("ApplyCameraFX2");
				GUI_Text.animation.Play();
			}
		}
	}else if(pHelpCompl == 7){
		GUI_Text.text = "Fly LEFT - Hold the Joystick LEFT";
		if(!UnderJoyRight.animation.isPlaying) UnderJoyRight.animation.Play();
		if(pDrone.rotateJoystick.position.x < -0.2f){
			pTimerHelp++;
			if(pTimerHelp>90){
				pTimerHelp = 0;
				pHelpCompl = 8;
				audio.PlayOneShot(NextStepHelp,1.0f);
				pDrone.BroadcastMessage("ShakeCam");
				pDrone.BroadcastMessage("ApplyCameraFX2");
				GUI_Text.animation.Play();
			}
		}
	}else if(pHelpCompl == 8){
		GUI_Text.text = "Fly RIGHT - Hold the Joystick RIGHT";
		if(!UnderJoyRight.animation.isPlaying) UnderJoyRight.animation.Play();
		if(pDrone.rotateJoystick.position.x > 0.2f){
			pTimerHelp++;
			if(pTimerHelp>90){
				pTimerHelp = 0;
				// Step 8 returns to idle and hands the rest to StopHelp, which plays its own text
				// animation.
				pHelpCompl = 0;
				StartCoroutine(StopHelp());
				audio.PlayOneShot(NextStepHelp,1.0f);
				pDrone.BroadcastMessage("ShakeCam");
				pDrone.BroadcastMessage("ApplyCameraFX2");
			}
		}
	}
	// Pressing h restarts the tutorial coroutine once per press.
	if(Input.GetKeyDown("h")) StartCoroutine(StartHelp());
}
	
	public IEnumerator StopHelp(){
		yield return new WaitForSeconds (0.5f);
		// StartHelp_Enabl above 1 makes LevelOptionLoad start tips rather than the tutorial on
		// later free-flight loads.
		PlayerPrefs.SetInt("StartHelp_Enabl",PlayerPrefs.GetInt("StartHelp_Enabl")+1);
		PlayerPrefs.SetInt("EnabledLevels",1);
		GUI_Text.text = "Learning COMPLETED!";
		GUI_Text.animation.Play();
		audio.PlayOneShot(ComlpeteHelp,1.0f);
		
		yield return new WaitForSeconds (3.0f);
		
		GUI_Beckgr.enabled = false;
		GUI_Title.enabled = false;
		GUI_Text.enabled = false;
		
		// ifFree decides the exit: scene 0 through AutoFade, or straight into one tip.
		if(ifFree){
			AutoFade.LoadLevel(0,1,1,Color.black);
		}
		else StartCoroutine(StartTips());
	}

}
