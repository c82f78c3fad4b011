using UnityEngine;
using System.Collections;

/// <summary>
/// Covers the screen with a colour that rises to full over fadeOutTime, loads the level under it,
/// then clears over fadeInTime. The fade object survives the load and removes itself at the end;
/// a call while a fade runs is ignored.
/// </summary>
public class AutoFade : MonoBehaviour
{
	private static AutoFade pFading;
	
	public static void LoadLevel(int level, float fadeOutTime, float fadeInTime, Color color)
	{
		if(pFading) return;
		GameObject pObj = new GameObject("AutoFade");
		DontDestroyOnLoad(pObj);
		pFading = pObj.AddComponent<AutoFade>();
		pFading.StartCoroutine(pFading.Fade(level, fadeOutTime, fadeInTime, color));
	}
	
	private IEnumerator Fade(int level, float fadeOutTime, float fadeInTime, Color color)
	{
		GUITexture pCover = gameObject.AddComponent<GUITexture>();
		pCover.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		for(float t = 0; t < fadeOutTime; t += Time.deltaTime){
			color.a = t / fadeOutTime;
			pCover.color = color;
			yield return null;
		}
		color.a = 1;
		pCover.color = color;
		Application.LoadLevel(level);
		yield return null;
		for(float t = 0; t < fadeInTime; t += Time.deltaTime){
			color.a = 1 - t / fadeInTime;
			pCover.color = color;
			yield return null;
		}
		Destroy(gameObject);
	}
}
