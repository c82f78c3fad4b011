/*
 * Performs the same explosion as ExplosionForceDamage. Only colliders with a rigidbody are pushed
 * and damaged, falling off linearly with distance. Particles are emitted for half a second, and
 * the object is removed after explosionTime.
 */
using System;
using System.Collections;

[Serializable]
public class ExplosionForceDamageCopy : UnityEngine.MonoBehaviour
{
    public float explosionRadius = 5;
    public float explosionPower = 10;
    public float explosionDamage = 100;
    public float explosionTime = 1.0f;

    // Use this for initialization
    public virtual IEnumerator Start()
    {
        UnityEngine.Vector3 explosionPosition = transform.position;
        UnityEngine.Collider[] colliders = UnityEngine.Physics.OverlapSphere(explosionPosition, explosionRadius);
        foreach (UnityEngine.Collider hit in colliders)
        {
            if (!hit)
                continue;
            if (hit.rigidbody)
            {
                // With no ForceMode argument, AddExplosionForce uses the default ForceMode.Force
                // rather than an impulse.
                hit.rigidbody.AddExplosionForce(explosionPower, explosionPosition, explosionRadius, 3.0f);
                UnityEngine.Vector3 closestPoint = hit.rigidbody.ClosestPointOnBounds(explosionPosition);
                float distance = UnityEngine.Vector3.Distance(closestPoint, explosionPosition);
                // A point 2.5 away in a radius of 5 gives 1 - 0.5 = 0.5, so the hit is 50 damage.
                // Points at the centre take the full explosionDamage.
                float hitPoints = 1.0f - UnityEngine.Mathf.Clamp01(distance / explosionRadius);
                hitPoints *= explosionDamage;
                hit.rigidbody.SendMessageUpwards("ApplyDamage", hitPoints, UnityEngine.SendMessageOptions.DontRequireReceiver);
            }
        }
        if (particleEmitter)
        {
            particleEmitter.emit = true;
            yield return new UnityEngine.WaitForSeconds(0.5f);
            particleEmitter.emit = false;
        }
        // The destroy delay is measured from after the emission wait when an emitter exists.
        UnityEngine.Object.Destroy(gameObject, explosionTime);
    }
}
