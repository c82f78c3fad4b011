/*
 * Drives a boat's water-wake object and its looping engine sound. Start hides the wake and stops
 * the sound. ChangeSpeed starts the sound on positive speed and shows or hides the wake, while
 * FxWater toggles only the wake.
 */
using System;
using UnityEngine;

[Serializable]
public class Fx_lodka : MonoBehaviour
{
    public GameObject LodkaFxWater;
    public AudioClip SoundEngine_Def;

    public virtual void Start()
    {
        this.LodkaFxWater.SetActiveRecursively(false);
        this.audio.clip = this.SoundEngine_Def;
        this.audio.loop = true;
        this.audio.volume = 1;
        this.audio.Stop();
    }

    public virtual void FxWater(int enabled)
    {
        // Any nonzero value shows the wake.
        if (enabled != 0)
            this.LodkaFxWater.SetActiveRecursively(true);
        else
            this.LodkaFxWater.SetActiveRecursively(false);
    }

    public virtual void ChangeSpeed(float speed)
    {
        // At zero or negative speed only the wake is hidden. Once started, the engine loop keeps
        // playing.
        if (speed > 0)
        {
            if(!this.audio.isPlaying) 
                this.audio.Play();
            this.LodkaFxWater.SetActiveRecursively(true);
        }
        else
            this.LodkaFxWater.SetActiveRecursively(false);
    }
}
