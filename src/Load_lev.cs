using System;

[System.Serializable]
public class Load_lev : UnityEngine.MonoBehaviour
{
	public virtual System.Collections.IEnumerator Start() /* Coroutine */
	{
		yield return new UnityEngine.WaitForSeconds((System.Single)(3));
		var fade = ((AutoFade)this.GetComponent<AutoFade>());
		AutoFade.LoadLevel((System.Int32)(1), (System.Single)(1), (System.Single)(1), UnityEngine.Color.black);
		// Waits slightly past the one-second value passed to LoadLevel before this object is
		// destroyed.
		yield return new UnityEngine.WaitForSeconds((System.Single)(1.1f));
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
