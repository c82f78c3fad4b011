/*
 * Applies distance-scaled damage and an explosive push around the object's position as soon as it
 * starts, then briefly emits particles and destroys the object. It makes two OverlapSphere
 * queries: the first sends damage to every collider in range, and the second pushes only colliders
 * that have a rigidbody.
 */
using System;
using System.Collections;

[Serializable]
public class DelayedExplosion : UnityEngine.MonoBehaviour
{
    public float explosionRadius = 5;
    public float explosionPower = 10;
    public float explosionDamage = 100;
    public float explosionTimeout = 2;

    public virtual IEnumerator Start()
    {
        UnityEngine.Vector3 explosionPosition = transform.position;
        UnityEngine.Collider[] colliders = UnityEngine.Physics.OverlapSphere(explosionPosition, explosionRadius);
        foreach (UnityEngine.Collider hit in colliders)
        {
            UnityEngine.Vector3 closestPoint = hit.ClosestPointOnBounds(explosionPosition);
            float distance = UnityEngine.Vector3.Distance(closestPoint, explosionPosition);
            // Damage falls off linearly from the collider's nearest bounds point. With radius 5
            // and that point 2 away, 1 - 0.4 = 0.6, so the hit is 60 of 100 damage. At or beyond
            // the radius it clamps to 0.
            float hitPoints = 1.0f - UnityEngine.Mathf.Clamp01(distance / explosionRadius);
            hitPoints *= explosionDamage;
            hit.SendMessageUpwards("ApplyDamage", hitPoints, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
        // The 3.0 argument is the upwards modifier for the explosion force. Impulse applies the
        // whole push at once.
        colliders = UnityEngine.Physics.OverlapSphere(explosionPosition, explosionRadius);
        foreach (UnityEngine.Collider hit in colliders)
            if (hit.rigidbody)
                hit.rigidbody.AddExplosionForce(explosionPower, explosionPosition, explosionRadius, 3.0f, 
                    UnityEngine.ForceMode.Impulse);
        if (particleEmitter)
        {
            particleEmitter.emit = true;
            yield return new UnityEngine.WaitForSeconds(0.5f);
            particleEmitter.emit = false;
        }
        // This delay starts counting after the half-second emission wait whenever an emitter is
        // present.
        UnityEngine.Object.Destroy(gameObject, explosionTimeout);
    }
}
