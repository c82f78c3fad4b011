/*
 * Gives an FPSPlayerDrone that enters this trigger 10000 damage; any other entrant loses its
 * rigidbody's object, or else its own object.
 */
using UnityEngine;
 
[System.Serializable]
public class InstantDeathCollider1 : MonoBehaviour
{
	public void OnTriggerEnter(Collider col){
		FPSPlayerDrone damageable = col.GetComponent<FPSPlayerDrone>();
		if(damageable)
			damageable.ApplyDamage( 10e+003f );
		else if(col.rigidbody)
			Destroy(col.rigidbody.gameObject);
		else
			Destroy(col.gameObject);
		
		return;
	}
	
	/// <summary>
	/// On editor reset, ensures a collider exists and marks it as a trigger.
	/// </summary>
	public void Reset () {
		if (collider == null)
			gameObject.AddComponent<BoxCollider>();
		collider.isTrigger = true;
	}

}
