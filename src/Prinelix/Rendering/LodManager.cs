/*
 * A singleton that runs each registered LodController's UpdateLodGroups against a camera just
 * before that camera culls, but only for cameras tagged MainCamera or PlayerCamera. Controllers
 * join and leave through Add and Remove.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix.Rendering
{
    public class LodManager : Singleton<LodManager>
    {
        public static float LOD_BIAS = 1f;

        private readonly List<LodController> _lodControllers = new List<LodController>();

        private void Start()
        {
            // Camera.onPreCull is a static event, so OnDestroy must remove this handler.
            Camera.onPreCull += Camera_OnPreCull;
        }

        protected override void OnDestroy()
        {
            Camera.onPreCull -= Camera_OnPreCull;
            base.OnDestroy();
        }

        private void Camera_OnPreCull(Camera camera)
        {
            if (camera == null || (!camera.CompareTag("MainCamera") && !camera.CompareTag("PlayerCamera"))) return;
            Do(camera);
        }

        public void Add(LodController controller)
        {
            // The list does not check for duplicates, so adding a controller twice updates it
            // twice, and each Remove drops one entry.
            _lodControllers.Add(controller);
        }

        public void Remove(LodController controller)
        {
            _lodControllers.Remove(controller);
        }

        public void Do(Camera camera)
        {
            for (int i = 0; i < _lodControllers.Count; i++)
            {
                var lodController = _lodControllers[i];
                lodController.UpdateLodGroups(camera);
            }
        }
    }
}
