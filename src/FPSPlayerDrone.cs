/*
 * Tracks the player drone's hit points as a battery charge that drains every frame and drops
 * further on ApplyDamage messages. Each LateUpdate redraws the health bar, the low-battery alert
 * and the ammo count. Once hit points go below zero, Detonate switches to the external camera and
 * later loads another level. Awake must find MachineGun and RocketLauncher among the children,
 * because UpdateGUI reads them every frame. The score is loaded from PlayerPrefs in Start and
 * written back only by SetScore.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FPSPlayerDrone : UnityEngine.MonoBehaviour
{
    public float maximumHitPoints = 100f;
    public float hitPoints = 100f;
    public UnityEngine.GUIText AllertGUI;
    public UnityEngine.GUIText GUI_HighSCore;
    public UnityEngine.GUIText GUI_Score;
    public UnityEngine.GUIText RecStateGUI;
    public UnityEngine.GUIText bulletGUI;
    public UnityEngine.GUITexture healthGUI;
    public UnityEngine.AudioClip[] walkSounds;
    public UnityEngine.AudioClip painLittle;
    public UnityEngine.AudioClip painBig;
    public UnityEngine.AudioClip die;
    public float audioStepLength = 0.3f;
    public float pSpeedRazryadBattary = 0;
    public bool isLevelTutorial = false;
    public int pMyScore = 0;
    public int currentScore = 0;
    public bool ifTutorialScen = false;
    public MachineGun machineGun;
    public RocketLauncher rocketLauncher;
    public SentryGun sentryGun;
    private float healthGUIWidth;
    /// <summary>
    /// This is the time before which no further pain feedback plays. It starts at -1 so the first
    /// hit always reacts.
    /// </summary>
    private float gotHitTimer = -1f;
    public UnityEngine.GUITexture damageTexture;
    public UnityEngine.GameObject damageObjAnimate;
    public UnityEngine.GUITexture damageTexture2;
    public UnityEngine.GameObject damageObjAnimate2;
    public UnityEngine.AudioClip pSounAlert;
    public int pTime = 0;
    public UnityEngine.GameObject cam_weapon_Obj;
    public UnityEngine.GameObject cam_exter_Obj;
    public UnityEngine.GameObject cam_0Main;
    public UnityEngine.GameObject BtnGuiChangeWeapon;
    /// <summary>
    /// Stays true until Detonate runs. Update checks it to start Detonate, and Detonate clears it
    /// before its first yield, so the death sequence starts only once.
    /// </summary>
    public bool pDead = true;

    public virtual void Start()
    {
        // GetInt returns 0 when the key has never been saved.
        pMyScore = UnityEngine.PlayerPrefs.GetInt("MyScore");
        GUI_HighSCore.enabled = true;
        GUI_HighSCore.text = pMyScore + " $";
        GUI_HighSCore.animation.Stop();
        this.damageTexture.enabled = false;
        this.damageTexture2.enabled = false;
        this.bulletGUI.text = string.Empty;
        // Anchors the overlay at minus half the screen size, so its rectangle is centred and
        // exactly covers the screen.
        this.damageTexture.pixelInset = new UnityEngine.Rect(-(UnityEngine.Screen.width / 2), -(UnityEngine.Screen.height / 2),
            UnityEngine.Screen.width, UnityEngine.Screen.height);
        this.damageTexture2.pixelInset = new UnityEngine.Rect(-(UnityEngine.Screen.width / 2), -(UnityEngine.Screen.height / 2),
            UnityEngine.Screen.width, UnityEngine.Screen.height);
    }

    /// <summary>
    /// The value is subtracted from hitPoints once per frame, so the drain per second depends on
    /// the frame rate.
    /// </summary>
    public virtual void ChangeSpeedRazryadBattary(float Razryad)
    {
        this.pSpeedRazryadBattary = Razryad;
    }

    public virtual void Update()
    {
        // Drain stops while the game is paused with timeScale 0.
        if (UnityEngine.Time.timeScale > 0)
            this.hitPoints -= this.pSpeedRazryadBattary;
        if ((this.hitPoints < 0) && this.pDead)
            StartCoroutine_Auto(this.Detonate());
    }

    public virtual void Awake()
    {
        this.machineGun = (MachineGun) this.GetComponentInChildren(typeof (MachineGun));
        this.rocketLauncher = (RocketLauncher) this.GetComponentInChildren(typeof (RocketLauncher));
        this.sentryGun = (SentryGun) this.GetComponentInChildren(typeof (SentryGun));
        PlayStepSounds();
        // The full bar width is captured once here, and UpdateGUI scales every later width from
        // this value.
        this.healthGUIWidth = this.healthGUI.pixelInset.width;
    }

    public virtual IEnumerator ApplyCameraFX()
    {
        this.damageTexture.enabled = true;
        this.damageObjAnimate.animation.Play();
        // With Unity's default fixed timestep of 0.02, this wait lasts 1 second.
        yield return new UnityEngine.WaitForSeconds(50 * UnityEngine.Time.fixedDeltaTime);
        this.damageTexture.enabled = false;
    }

    public virtual IEnumerator ApplyCameraFX2()
    {
        this.damageTexture2.enabled = true;
        this.damageObjAnimate2.animation.Play();
        yield return new UnityEngine.WaitForSeconds(1);
        this.damageTexture2.enabled = false;
    }

    public virtual void ApplyDamage(float damage)
    {
        // After hit points go below zero, further damage is ignored.
        if (this.hitPoints < 0)
            return;
        this.hitPoints -= damage;
        // Pain feedback plays only when both pain clips are assigned and the cooldown has passed.
        // Damage itself is always applied above.
        if (UnityEngine.Time.time > this.gotHitTimer && this.painBig && this.painLittle)
        {
            this.ShakeCam();
            this.BroadcastMessage("AnimLampochki", 0.5f);
            if (damage > 5)
            {
                StartCoroutine_Auto(this.ApplyCameraFX());
                audio.PlayOneShot(this.painBig, 1.0f);
                // Both Range bounds are equal, so the cooldown is exactly twice the clip length.
                this.gotHitTimer = UnityEngine.Time.time + UnityEngine.Random.Range(this.painBig.length*2, this.painBig.length*2);
            }
            else
            {
                audio.PlayOneShot(this.painLittle, 1.0f);
                this.gotHitTimer = UnityEngine.Time.time + UnityEngine.Random.Range(this.painLittle.length*2, this.painLittle.length*2);
            }
        }
    }

    public virtual void ShakeCam()
    {
        this.cam_weapon_Obj.animation.Play();
    }

    public virtual void LateUpdate()
    {
        this.UpdateGUI();
    }

    public virtual void PlayStepSounds()
    {
    }

    public virtual void AplyGuiScore(int score)
    {
        // The increment goes to both the session score and the stored total, but GUI_Score shows
        // only this increment.
        this.currentScore += score;
        this.pMyScore += score;
        this.GUI_Score.text = score + "$";
        this.GUI_Score.animation.Rewind();
        this.GUI_Score.animation.Play();
        this.GUI_HighSCore.text = pMyScore + " $";
        this.GUI_HighSCore.animation.Rewind();
        this.GUI_HighSCore.animation.Play();
    }

    public virtual void UpdateGUI()
    {
        // For example, 30 of 100 hit points gives 0.3. The bar then spans 30% of its original
        // width, and its green channel is set to 0.12.
        float healthFraction = UnityEngine.Mathf.Clamp01(this.hitPoints/this.maximumHitPoints);
        float xMax = this.healthGUI.pixelInset.xMin + this.healthGUIWidth*healthFraction;
        UnityEngine.Rect inset = this.healthGUI.pixelInset;
        inset.xMax = xMax;
        this.healthGUI.pixelInset = inset;
        UnityEngine.Color gui_Color = this.healthGUI.color;
        gui_Color.g = healthFraction / 2.5f;
        this.healthGUI.color = gui_Color;
        // pTime counts frames. Below 15% health the alert repeats every 90 frames. At or above it
        // the count is never reset, so once past 60 frames the alert is cleared on every frame.
        if (healthFraction < 0.15f)
        {
            this.pTime++;
            if (this.pTime >= 90)
            {
                this.AllertGUI.text = "LOW BATTARY!";
                this.AllertGUI.animation.Play();
                this.BroadcastMessage("AnimLampochki", 1);
                this.pTime = 0;
                audio.PlayOneShot(this.pSounAlert, 0.5f);
            }
        }
        else
        {
            this.pTime++;
            if (this.pTime >= 60)
            {
                this.AllertGUI.text = string.Empty;
                this.AllertGUI.animation.Stop();
            }
        }
        // The machine gun is checked first, so its count wins if both weapons are active.
        if (this.machineGun.gameObject.active == true)
            this.bulletGUI.text = this.machineGun.GetBulletsLeft().ToString();
        else if (this.rocketLauncher.gameObject.active == true)
            this.bulletGUI.text = this.rocketLauncher.ammoCount.ToString();
        else
            this.bulletGUI.text = string.Empty;
    }

    public virtual void SetScore()
    {
        UnityEngine.PlayerPrefs.SetInt("MyScore", this.pMyScore);
    }

    public virtual IEnumerator Detonate()
    {
        if (this.die)
            UnityEngine.AudioSource.PlayClipAtPoint(this.die, transform.position);
        // The die sound above plays before this check, but only the first call runs the camera
        // switch and level load.
        if (pDead == true)
        {
            this.pDead = false;
            this.cam_0Main.SetActiveRecursively(false);
            this.cam_weapon_Obj.SetActiveRecursively(false);
            this.gameObject.BroadcastMessage("ChangeActive", false);
            this.cam_exter_Obj.SetActiveRecursively(true);
            this.BtnGuiChangeWeapon.BroadcastMessage("CamMagnitude");
            this.rigidbody.drag = 1;
            this.rigidbody.angularDrag = 0.001f;
            // The death view stays up for 3 seconds before AutoFade loads the next level.
            yield return new WaitForSeconds(3);
            AutoFade.LoadLevel(1, 1, 1, Color.black);
        }
    }

    /// <summary>
    /// Copies the world position and rotation from src to dst, then walks each child of dst. Each
    /// child is matched by name to a child of src and recursed into. Children with no match in src
    /// keep their current pose.
    /// </summary>
    public static void CopyTransformsRecurse(UnityEngine.Transform src, UnityEngine.Transform dst)
    {
        dst.position = src.position;
        dst.rotation = src.rotation;
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(dst);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is UnityEngine.Transform))
                current = RuntimeServices.Coerce(current, typeof(UnityEngine.Transform));
            UnityEngine.Transform child = (UnityEngine.Transform)current;
            UnityEngine.Transform srcChild = src.Find(child.name);
            UnityRuntimeServices.Update(enumerator, child);
            if (srcChild != null)
            {
                FPSPlayerDrone.CopyTransformsRecurse(srcChild, child);
                UnityRuntimeServices.Update(enumerator, child);
            }
        }
    }
}
