/*
 * Drives a zombie toward the Player-tagged object with a NavMeshAgent and picks its animation by
 * distance. Beyond seeDistance it idles with navigation off. Between attackDistance and
 * seeDistance it walks and sets a new destination every physics step. Inside attackDistance it
 * stops and plays attack, and at most once per deley seconds it reads the attack clip's time to
 * decide on sounds and damage.
 */
using UnityEngine;

public class AI_NAV_Zomb : MonoBehaviour {
	public float seeDistance = 30.5f;
	public float attackDistance = 5.0f;
	
	private NavMeshAgent nav;
	private Transform target;
	
	public AnimationClip idleAnimation;
	public AnimationClip walkAnimation;
	public AnimationClip attackAnimation;
	
	public AudioClip attackSound;
	public AudioClip preAttackSound;
	
	
	public float deley = 1;
	public float damage = 5;
	public float animMin = 0.9f;
	public float animMax = 1.1f;
	
	private float time;
	private float pTtime;
	
	// Use this for initialization
	public virtual void Start () {
		// Clips are registered under the names CrossFade uses below.
		animation.AddClip(idleAnimation, "idle");
		animation.AddClip(walkAnimation, "walk");
		animation.AddClip(attackAnimation, "attack");
		
		target = GameObject.FindWithTag("Player").transform;
		nav = (NavMeshAgent)GetComponent(typeof(NavMeshAgent));
	}
	
	public virtual void FixedUpdate () {
		if(Vector3.Distance(transform.position, target.transform.position) < seeDistance) {
			if(Vector3.Distance(transform.position, target.transform.position) > attackDistance) {
				animation.CrossFade("walk");
				nav.enabled = true;
				nav.SetDestination(target.position);
			}else{
				// time holds the earliest moment the next attack check may run.
				if(Time.time > time){
					nav.enabled = false;
					
					animation.CrossFade("attack");
					// Playback time of the attack state in seconds, read right after the
					// cross-fade starts.
					pTtime = animation["attack"].time;
					
					Debug.Log(pTtime);
					
					time = Time.time + deley;
					// The pre-attack window is the hit window shifted half a second earlier: with
					// defaults, 0.4 to 0.6 versus 0.9 to 1.1.
					if(pTtime > animMin - 0.5f && pTtime < animMax - 0.5f && preAttackSound) AudioSource.PlayClipAtPoint(preAttackSound, transform.position);
					
					if(pTtime > animMin && pTtime < animMax){
						Attack();
						if(attackSound) AudioSource.PlayClipAtPoint(attackSound, transform.position);
					}
				}
			}
		}else{
			animation.CrossFade("idle");
			nav.enabled = false;
		}
	}
	
	public virtual void Attack () {
		// With default damage 5 the amount drawn spans 0 to 10; a target without ApplyDamage
		// raises no error.
		target.SendMessage("ApplyDamage", Random.Range(damage + 5, damage - 5), SendMessageOptions.DontRequireReceiver);
	}
}
