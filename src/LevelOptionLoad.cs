/*
 * Prepares either the menu or a flight level from PlayerPrefs, and sets the quality level in both.
 * In the menu, Awake seeds a default for each missing key, and Start enables camera1 and shows the
 * saved money. In a level, Awake passes the control settings to the Drone object. Start then
 * places the drone at the chosen finish point and removes content that the settings or purchases
 * exclude. Half a second later it asks the drone to start the tutorial or a tip.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LevelOptionLoad : MonoBehaviour
{
	public Terrain pterraine;
	public bool ifMenu;
	public int pMyScore;
	public GUIText GUI_HighSCore;
	public GameObject objPlants;
	public GameObject objCheckAllFinish;
	public GameObject objCheckAllMishen;
	public GameObject objPickUps_Score;
	public GameObject objPickUps_Puli;
	public GameObject objPickUps_Rocket;
	private GameObject PlayerObj;
	private int pCurrentSelect;
	private Vector3 endPosition;
	private Quaternion endRotation;
	public Camera camera1;
	public Camera camera2;
	public Camera camera3;
	public Camera camera4;
	
	public void Awake(){
		PlayerObj = GameObject.Find("Drone");
		pCurrentSelect = PlayerPrefs.GetInt("CurrentSelectLevel");

		if(ifMenu == true){
			if(!PlayerPrefs.HasKey("isEnablePlants")){
				// Plants default to hidden (1) on devices with fewer than 4 processor cores.
				if(SystemInfo.processorCount < 4) PlayerPrefs.SetInt("isEnablePlants",1);
				else PlayerPrefs.SetInt("isEnablePlants",0);
			}
			if(!PlayerPrefs.HasKey("QualityImg")) PlayerPrefs.SetInt("QualityImg",2);
			if(!PlayerPrefs.HasKey("isSelectTiltControll")) PlayerPrefs.SetInt("isSelectTiltControll",1);
			if(!PlayerPrefs.HasKey("isSelectSimpleControll")) PlayerPrefs.SetInt("isSelectSimpleControll",0);
			if(!PlayerPrefs.HasKey("MotorSelectCurrent")) PlayerPrefs.SetInt("MotorSelectCurrent",0);
			if(!PlayerPrefs.HasKey("WeaponMarker")) PlayerPrefs.SetInt("WeaponMarker",0);
			if(!PlayerPrefs.HasKey("WeaponPitard")) PlayerPrefs.SetInt("WeaponPitard",0);
			if(!PlayerPrefs.HasKey("MyScore")) PlayerPrefs.SetInt("MyScore",0);
			if(!PlayerPrefs.HasKey("MotorBuy0")) PlayerPrefs.SetInt("MotorBuy0",1);
			if(!PlayerPrefs.HasKey("MotorBuy1")) PlayerPrefs.SetInt("MotorBuy1",0);
			if(!PlayerPrefs.HasKey("MotorBuy2")) PlayerPrefs.SetInt("MotorBuy2",0);
			if(!PlayerPrefs.HasKey("FreeFLy")) PlayerPrefs.SetInt("FreeFLy",0);
			if(!PlayerPrefs.HasKey("CurrentSelectLevel")) PlayerPrefs.SetInt("CurrentSelectLevel",0);
			if(!PlayerPrefs.HasKey("EnabledLevels")) PlayerPrefs.SetInt("EnabledLevels",0);
			if(!PlayerPrefs.HasKey("Tips_next")) PlayerPrefs.SetInt("Tips_next",1);
			if(!PlayerPrefs.HasKey("Tips_Enabl")) PlayerPrefs.SetInt("Tips_Enabl",1);
			if(!PlayerPrefs.HasKey("StartHelp_Enabl")) PlayerPrefs.SetInt("StartHelp_Enabl",1);
						
			
		}else{
			// Drone is found by name at the start of Awake, and these broadcasts need it to exist
			// in a level scene.
			PlayerObj.BroadcastMessage("SelectTiltControll",PlayerPrefs.GetInt("isSelectTiltControll"));
			PlayerObj.BroadcastMessage("SetSimpleControll",PlayerPrefs.GetInt("isSelectSimpleControll"));
		}
	}
	
	public IEnumerator Start(){

		// Values 1 to 3 choose a quality level; any other value leaves it unchanged.
		if(PlayerPrefs.GetInt("QualityImg") == 1) QualitySettings.currentLevel = QualityLevel.Fastest;
		else if(PlayerPrefs.GetInt("QualityImg") == 2) QualitySettings.currentLevel = QualityLevel.Simple;
		else if(PlayerPrefs.GetInt("QualityImg") == 3) QualitySettings.currentLevel = QualityLevel.Good;
		
		if(ifMenu){
			camera1.enabled = true;
			camera2.enabled = false;
			camera3.enabled = false;
			camera4.enabled = false;

			pMyScore = PlayerPrefs.GetInt("MyScore");
			AplyGuiScore(pMyScore);
		}else{
			for (int i = 0; i < objCheckAllFinish.transform.childCount; i++){
				// The finish point is child CurrentSelectLevel - 1, so level 3 uses child 2; if no
				// child matches, endPosition and endRotation keep their defaults.
				if(i == pCurrentSelect-1){
					endPosition = objCheckAllFinish.transform.GetChild (i).gameObject.transform.position;
					endRotation = objCheckAllFinish.transform.GetChild (i).gameObject.transform.rotation;
				}
			}
			// In free flight (FreeFLy 1) the drone keeps its scene position, and the target,
			// finish and score pickups are removed.
			if(PlayerPrefs.GetInt("FreeFLy") == 0) {
				PlayerObj.BroadcastMessage("ToStartposition",endPosition);		
				PlayerObj.BroadcastMessage("ToRotationDrone",endRotation);
			}
			
			if(PlayerPrefs.GetInt("isEnablePlants") != 0){
				Destroy(objPlants);
				// lightmapIndex 1 goes with plants removed, and 2 with plants kept.
				pterraine.lightmapIndex = 1;
			}else pterraine.lightmapIndex = 2;
			
			PlayerObj.BroadcastMessage("ChangeMotor",PlayerPrefs.GetInt("MotorSelectCurrent"));
			
			
			if(PlayerPrefs.GetInt("FreeFLy") == 1){
				Destroy(objCheckAllMishen);
				Destroy(objCheckAllFinish);
				Destroy(objPickUps_Score);
			}
			// Pickups for a weapon the player has not bought are removed.
			if(PlayerPrefs.GetInt("WeaponMarker") == 0)Destroy(objPickUps_Puli);
			if(PlayerPrefs.GetInt("WeaponPitard") == 0)Destroy(objPickUps_Rocket);
			yield return new WaitForSeconds(0.5f);
			// The else belongs to the inner if, so nothing is sent outside free flight.
			// StartHelp_Enabl below 2 (default 1) means the tutorial has not been completed, since
			// Help.StopHelp increments it.
			if(PlayerPrefs.GetInt("FreeFLy") == 1 && PlayerObj)
				if(PlayerPrefs.GetInt("StartHelp_Enabl") < 2) PlayerObj.BroadcastMessage("StartHelp");
				else  PlayerObj.BroadcastMessage("StartTips");
		}
		
	}
	
	/// <summary>
	/// Debug keys: r wipes every save, in a debug build only, and m sets the money to 7500.
	/// </summary>
	public void FixedUpdate(){
		if(Debug.isDebugBuild && Input.GetKey("r")) PlayerPrefs.DeleteAll();
		if(Input.GetKey("m")) PlayerPrefs.SetInt("MyScore",7500);
	}
	
	/// <summary>
	/// Rewind before Play restarts the animation even when it is already running; a score of 7500
	/// reads "7500 $".
	/// </summary>
	public void AplyGuiScore(int score){
		GUI_HighSCore.text = score + " $";
		GUI_HighSCore.animation.Rewind();
		GUI_HighSCore.animation.Play();
	}
}
