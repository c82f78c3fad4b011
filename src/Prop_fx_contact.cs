/*
 * While this trigger overlaps one of four named plant colliders, it plays a particle effect and a
 * sound at its own position, and broadcasts ApplyDamage with 1 through Root_Obj; Start pauses and
 * hides the effect until contact.
 */
using System;

[System.Serializable]
public class Prop_fx_contact : UnityEngine.MonoBehaviour
{
	public UnityEngine.ParticleSystem pParticleFx_Collision_Plants;
	public UnityEngine.GameObject Root_Obj;
	public UnityEngine.AudioClip Audio_plants;

	public virtual void Start()
	{
		this.pParticleFx_Collision_Plants.Pause();
		this.pParticleFx_Collision_Plants.active = false;
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerStay(UnityEngine.Collider other)
	{
		if (((other.collider.name == "Cat_palm2") || ((other.collider.name == "ground_cover2") || ((other.collider.name == "kust_box1") || (other.collider.name == "Palm_listya")))))
		{
			// The isPlaying check keeps sound and damage from repeating every physics step, so
			// they repeat only once each effect run ends.
			if (false == this.pParticleFx_Collision_Plants.isPlaying)
			{
				this.pParticleFx_Collision_Plants.active = true;
				this.pParticleFx_Collision_Plants.Play();
				UnityEngine.AudioSource.PlayClipAtPoint(this.Audio_plants, this.transform.position);
				this.Root_Obj.BroadcastMessage("ApplyDamage", 1);
			}
		}
	}

	public virtual void Main()
	{
	}
}
