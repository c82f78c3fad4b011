/*
 * Pushes and damages every collider within explosionRadius that has a rigidbody, then emits
 * particles for half a second and destroys itself after explosionTime. Colliders without a
 * rigidbody get nothing. The damage message goes upward from the rigidbody's object, so a body
 * with several colliders in range is damaged once per collider.
 */
using System;
using System.Collections;

[Serializable]
public class ExplosionForceDamage : UnityEngine.MonoBehaviour
{
    public float explosionRadius = 5;
    public float explosionPower = 10;
    public float explosionDamage = 100;
    public float explosionTime = 1;

    public virtual IEnumerator Start()
    {
        UnityEngine.Vector3 explosionPosition = transform.position;
        UnityEngine.Collider[] colliders = UnityEngine.Physics.OverlapSphere(explosionPosition, explosionRadius);
        foreach (UnityEngine.Collider hit in colliders)
        {
            // Skips entries that Unity's bool conversion treats as missing or destroyed.
            if (!hit)
                continue;
            if (hit.rigidbody)
            {
                hit.rigidbody.AddExplosionForce(explosionPower, explosionPosition, explosionRadius, 3.0f);
                UnityEngine.Vector3 closestPoint = hit.rigidbody.ClosestPointOnBounds(explosionPosition);
                float distance = UnityEngine.Vector3.Distance(closestPoint, explosionPosition);
                // Damage is measured to the rigidbody's bounds. With radius 5 and distance 1, 1 -
                // 0.2 = 0.8, so the hit is 80 damage.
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
        UnityEngine.Object.Destroy(gameObject, explosionTime);
    }
}
