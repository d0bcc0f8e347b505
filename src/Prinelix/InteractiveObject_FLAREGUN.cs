/*
 * Flare gun that fires a flare projectile from the owner's camera while durability remains,
 * costing one point per shot. The barrel tilts on LeanTween tweens. It rises to ready when held
 * with durability left, drops after a shot, and rises again a second later if a shot remains.
 */
using System.Collections;

using UnityEngine;

namespace Prinelix
{
    public class InteractiveObject_FLAREGUN : InteractiveObject
    {
        [SerializeField]
        private Transform _barrel;
        [SerializeField]
        private GameObject _flareProjectile;
        [SerializeField]
        private AudioClip _emptyClip;

        public override void Use()
        {
            // With no durability left, Use does nothing, not even base.Use.
            if(DurabilityPoints > 0f)
            {
                StartCoroutine(ShootProjectile());
                base.Use();
            }
        }

        public override void Hold(bool holding)
        {
            base.Hold(holding);

            if(holding && _barrel)
            {
                LeanTween.cancel(gameObject);
                // Snaps the barrel to 40 degrees before easing to -30 over one second, so each
                // draw replays from the lowered pose.
                _barrel.localRotation = Quaternion.Euler(new Vector3(40, 0, 0));

                if(DurabilityPoints > 0f)
                {
                    LeanTween.value(gameObject, AnimateBarrel, 40, -30, 1f).setEase(LeanTweenType.easeInOutQuad);
                }
            }
        }

        private IEnumerator ShootProjectile()
        {
            DurabilityPoints--;

            Camera camera = Owner.PlayerCamera.Camera;
            GameObject projectile = Instantiate(_flareProjectile, camera.transform.position, Quaternion.identity);
            projectile.transform.position = camera.transform.position;
            projectile.transform.rotation = Quaternion.LookRotation(camera.transform.forward);
            // Launches along the camera's forward direction at 50 units per second.
            projectile.GetComponent<Rigidbody>().velocity = projectile.transform.forward * 50;

            LeanTween.value(gameObject, AnimateBarrel, -30, 40, 0.5f).setEase(LeanTweenType.easeInOutQuad);

            yield return new WaitForSeconds(1);

            if(DurabilityPoints > 0)
            {
                LeanTween.value(gameObject, AnimateBarrel, 40, -30, 0.5f).setEase(LeanTweenType.easeInOutQuad);
            }
        }

        private void AnimateBarrel(float rotation)
        {
            _barrel.localRotation = Quaternion.Euler(rotation * Vector3.right);
        }
    }
}
