/*
 * Restarts a single AudioSource with a given clip, stopping whatever it was playing first.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public class AudioEventHelper : MonoBehaviour
    {
        [SerializeField]
        private AudioSource _audio;

        public void Play(AudioClip clip)
        {
            _audio.Stop();
            _audio.clip = clip;
            _audio.Play();
        }
    }
}
