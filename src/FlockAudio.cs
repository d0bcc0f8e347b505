/*
 * Glides this object toward TargetPosition at four units per second each frame, exposing its
 * inspector-assigned AudioSource read-only.
 */
using UnityEngine;

public class FlockAudio : MonoBehaviour
{
    [SerializeField]
    private AudioSource _audioSource;

    public AudioSource AudioSource => _audioSource;

    public Vector3 TargetPosition { get; set; }

    private void Update()
    {
        base.transform.position += (TargetPosition - base.transform.position).normalized * 4f * Time.deltaTime;
    }
}
