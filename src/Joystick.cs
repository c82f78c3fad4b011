using UnityEngine;

/// <summary>
/// A touch stick drawn as a GUITexture. position is the touch's offset from the texture's centre
/// over its half size, each axis clamped to -1..1, and tapCount is the touch's tap count; both are
/// zero while nothing touches it. A finger that lands on the texture keeps the stick until it lifts.
/// </summary>
public class Joystick : MonoBehaviour
{
	public Vector2 position;
	public int tapCount;
	private int pFingerId = -1;
	
	public void Update()
	{
		Rect pRect = guiTexture.GetScreenRect();
		Touch[] pTouches = Input.touches;
		int pIndex = System.Array.FindIndex(pTouches, touch => touch.fingerId == pFingerId);
		if(pIndex < 0) pIndex = System.Array.FindIndex(pTouches, touch => pRect.Contains(touch.position));
		if(pIndex < 0){
			pFingerId = -1;
			position = new Vector2(0, 0);
			tapCount = 0;
			return;
		}
		Touch pTouch = pTouches[pIndex];
		pFingerId = pTouch.fingerId;
		position = new Vector2(Mathf.Clamp((pTouch.position.x - pRect.x) / (pRect.width / 2) - 1, -1, 1),
			Mathf.Clamp((pTouch.position.y - pRect.y) / (pRect.height / 2) - 1, -1, 1));
		tapCount = pTouch.tapCount;
	}
}
