/*
 * Shows a full-screen interference flash at random frame intervals: the texture is enabled while
 * the animation and a slightly re-pitched sound play, then hidden after half a second. In menu
 * mode it runs unconditionally. Otherwise it runs only while the object named Drone, found once in
 * Start, still exists.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FX_CamOver : UnityEngine.MonoBehaviour
{
    private int pTime = 0;
    private int pTempTime;
    private UnityEngine.GameObject targetObject;
    public bool ifMenu = false;

    public FX_CamOver()
    {
        // With this starting threshold, the first flash comes on the 61st frame.
        this.pTempTime = 60;
    }

    public virtual void Start()
    {
        this.targetObject = UnityEngine.GameObject.Find("Drone");
        this.guiTexture.pixelInset = new UnityEngine.Rect(-(UnityEngine.Screen.width / 2), -(UnityEngine.Screen.height / 2),
            UnityEngine.Screen.width, UnityEngine.Screen.height);
        this.guiTexture.enabled = false;
    }

    public virtual void Update()
    {
        this.pTime++;
        if (this.ifMenu)
        {
            if (this.pTime > this.pTempTime)
            {
                // The integer Range excludes its upper bound, so the next gap is 240 to 599
                // frames.
                this.pTempTime = UnityEngine.Random.Range(240, 600);
                this.pTime = 0;
                StartCoroutine_Auto(this.FxCamPomehi());
            }
            else
                return;
        }
        // Once the Drone object is destroyed this test fails, so gameplay flashes stop while pTime
        // keeps counting.
        if ((this.pTime <= this.pTempTime) || (!this.targetObject))
            return;
        this.pTempTime = UnityEngine.Random.Range(240, 600);
        this.pTime = 0;
        StartCoroutine_Auto(this.FxCamPomehi());
    }

    public virtual IEnumerator FxCamPomehi()
    {
        this.guiTexture.enabled = true;
        animation.Play();
        // Each flash varies the pitch randomly between 0.9 and 1.1.
        audio.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
        audio.Play();
        yield return new WaitForSeconds(0.5f);
        this.guiTexture.enabled = false;
    }
}
