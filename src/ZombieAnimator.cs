/*
 * Chooses among run, limp walk and idle clips by speed, with attack set to play once over the
 * looping locomotion layer.
 */
using UnityEngine;

public class ZombieAnimator : MonoBehaviour
{	
	private float minimumRunSpeed = 3.0f;
	
	public virtual void Start ()  
	{		
		animation.wrapMode = WrapMode.Loop;
		
		animation["ZombieAttack"].wrapMode = WrapMode.Once;
		animation["ZombieIdleA"].layer = -1;
		animation["ZombieLimpWalk"].layer = -1;
		animation["ZombieRun"].layer = -1;
			
		animation.Stop();
	}
	
	public virtual void SetSpeed ( float speed )  
	{
		// Example: speed 2 limps, 5 runs, and 0 or negative idles.
		if ( speed > minimumRunSpeed ) 
		{
			animation.CrossFade("ZombieRun");
		} 
		else if ( speed > 0.0f ) 
		{
			animation.CrossFade("ZombieLimpWalk");
		} 
		else 
		{
			animation.CrossFade("ZombieIdleA");
		}
	}
}
