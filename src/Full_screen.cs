/*
 * Stretches the GUI texture slightly past both screen edges. For a 1000-pixel-wide screen, it
 * spans from about -526 to 574 around the centre.
 */
using System;

[Serializable]
public class Full_screen : UnityEngine.MonoBehaviour
{
    public virtual void Awake()
    {
        this.guiTexture.pixelInset = new UnityEngine.Rect(
            -UnityEngine.Screen.width/1.9f,
            -(UnityEngine.Screen.height/2),
            UnityEngine.Screen.width*1.1f,
            UnityEngine.Screen.height
            );
    }
}
