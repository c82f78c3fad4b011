/*
 * Waits three seconds after starting, calls AutoFade.LoadLevel with black, then destroys its own
 * game object 1.1 seconds later.
 */
using System;

[System.Serializable]
public class Load_lev : UnityEngine.MonoBehaviour
{
	public virtual System.Collections.IEnumerator Start() /* Coroutine */
	{
		yield return new UnityEngine.WaitForSeconds(3);
		AutoFade.LoadLevel(1, 1, 1, UnityEngine.Color.black);
		yield return new UnityEngine.WaitForSeconds(1.1f);
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
