/*
 * One-shot flare. The first use hides the lid, starts the particles and counts seconds in a
 * coroutine. After 60 counted seconds the particles stop emitting and are deactivated five seconds
 * later. The elapsed count is saved and loaded with the object.
 */
using System.Collections;

using UnityEngine;

namespace Prinelix.Crafting
{
    public class InteractiveObject_FLARE : InteractiveObject
    {
        [SerializeField]
        private GameObject _flareLid;
        [SerializeField]
        private GameObject _particles;

        private bool used;
        private float _flareTimer;

        public override void Use()
        {
            // The used flag makes later calls do nothing, so base.Use runs once per flare.
            if(!used)
            {
                used = true;
                StartFlare();
                base.Use();
            }
        }

        private void StartFlare()
        {
            _flareLid.SetActive(false);
            _particles.SetActive(true);
            StartCoroutine("FlareTimer");
        }

        private IEnumerator FlareTimer()
        {
            while(_flareTimer < 60f)
            {
                // Counts one per WaitForSeconds(1), so _flareTimer is in seconds and ends at 60;
                // starting from a loaded value such as 40, only the remaining 20 seconds are
                // counted.
                _flareTimer++;
                yield return new WaitForSeconds(1);
            }

            if(_flareTimer >= 60f)
            {
                _particles.GetComponent<ParticleSystem>().Stop(true);
                yield return new WaitForSeconds(5);
                _particles.SetActive(false);
            }
            yield return null;
        }
        
        public override Serialization.Json.JObject Save()
        {
            Serialization.Json.JObject data = base.Save();
            data.AddField("flareTimer", Serialization.Json.JSerializer.Serialize(_flareTimer));
            return data;
        }

        public override void Load(Serialization.Json.JObject data)
        {
            base.Load(data);
            float flareTimer = data.GetField("flareTimer").GetValue<float>();
            _flareTimer = flareTimer;
        }
    }
}
