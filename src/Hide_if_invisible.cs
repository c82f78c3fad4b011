/*
 * Logs Visible when any camera starts rendering this object, and Invisible when none does.
 */
using UnityEngine;
 
[System.Serializable]
public class Hide_if_invisible : MonoBehaviour
{
	public void Start ()
	{
	}
	
	public void Update ()
	{
	}
	
	public void OnBecameVisible() {
		print("Visible");
	}
	
	public void OnBecameInvisible() {
		print("Invisible");
	}

}
