/*
 * Blinks four lamp objects for 3 seconds: AnimLampochki sets ifAnim, which Update uses to switch
 * the lamps off and on every Delta seconds, and pComplAnim blocks overlapping runs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Lampochki : MonoBehaviour
{
	public GameObject FL_lampa;
	public GameObject FR_lampa;
	public GameObject RL_lampa;
	public GameObject RR_lampa;
	private float pTimer = 0;
	private bool ifAnim;
	private float pDelta;
	private bool pComplAnim = true;
	
	public void Start()
	{
		StartCoroutine(AnimLampochki(1));
	}
	
	
	public IEnumerator AnimLampochki(float Delta)
	{
		if(pComplAnim == true){
			pDelta = Delta;
			ifAnim = true;
			pComplAnim = false;
			yield return new WaitForSeconds(3);
			ifAnim = false;
			// Lamps are forced on at the end in case the run stopped in the off phase.
			FL_lampa.SetActiveRecursively(true);
			FR_lampa.SetActiveRecursively(true);
			RL_lampa.SetActiveRecursively(true);
			RR_lampa.SetActiveRecursively(true);	
			pComplAnim = true;
		}
	}
	
	
	public void Update () {
		if(ifAnim == true){
			pTimer +=  1 * Time.deltaTime;
			// With Delta 1, the lamps go off between 0.5 and 0.55 seconds and back on past 1.0,
			// when the timer restarts.
			if(pTimer > pDelta/2 && pTimer < (pDelta/2+0.05f)){
				FL_lampa.SetActiveRecursively(false);
				FR_lampa.SetActiveRecursively(false);
				RL_lampa.SetActiveRecursively(false);
				RR_lampa.SetActiveRecursively(false);	
			}else if(pTimer > pDelta){
				FL_lampa.SetActiveRecursively(true);
				FR_lampa.SetActiveRecursively(true);
				RL_lampa.SetActiveRecursively(true);
				RR_lampa.SetActiveRecursively(true);
				pTimer = 0;	
			}
		}
	}
  
}
