/*
 * Coroutine started by Whale_Creature's dive and roll-over. After 4 seconds it pushes each
 * collider's Rigidbody within a 15-unit sphere with an explosion force of 150 and an upward
 * modifier of 3.
 */
using UnityEngine;
using System.Collections;

public class Whale_TailForce : MonoBehaviour {
    public IEnumerator DiveForce()
    {
        yield return new WaitForSeconds(4f);

        float explosionRadius = 15f;
        float explosionPower = 150f;
        // The position is read after the wait, so the push comes from wherever the tail is at that
        // moment.
        Vector3 explosionPosition = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPosition, explosionRadius);
        foreach (Collider hit in colliders)
        {
            Rigidbody body = hit.GetComponent<Rigidbody>();
            if (body)
            {
                body.AddExplosionForce(explosionPower, explosionPosition, explosionRadius, 3f);
            }
        }
    }
}
