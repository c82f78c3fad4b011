/*
 * Prepares looping locomotion clips and a one-shot shoot clip, then SetSpeed picks run when speed
 * exceeds minimumRunSpeed and idle for any other speed.
 */
using UnityEngine;

public class AIAnimation1 : MonoBehaviour
{	
	public float minimumRunSpeed = 1.0f;
	
	public virtual void Start ()  
	{		
		animation.wrapMode = WrapMode.Loop;
		
		animation["shoot"].wrapMode = WrapMode.Once;
		animation["idle"].layer = -1;
		animation["walk"].layer = -1;
		animation["run"].layer = -1;
			
		// Nothing plays until SetSpeed first cross-fades.
		animation.Stop();
	}
	
	public virtual void SetSpeed ( float speed )  
	{
		if ( speed > minimumRunSpeed ) 
		{
			animation.CrossFade("run");
		} 
		else 
		{
			animation.CrossFade("idle");
		}
	}
}
