/*
 * Sends randomized speed changes to this object and its children; other hooks are empty.
 */
using UnityEngine;

public class AI_Drone_Simple : MonoBehaviour
{
	public Transform target;
	public virtual void Start ()
	{
	}
	
	public virtual void UpdateSpeed () 
	{
		// Every child component with ChangeSpeed receives a value from 4 to 6.
		BroadcastMessage("ChangeSpeed", Random.Range(4.0f, 6.0f));	 
	}
	
	public virtual void UpdateWeapon ()  
	{
	}
	
	public virtual void BotSuperSpeed () 
	{	
	} 
}
