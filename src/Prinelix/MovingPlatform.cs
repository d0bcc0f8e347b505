/*
 * Switches a platform's rigidbody to extrapolation while something is on it and restores the
 * earlier setting afterwards. OnEnter and OnExit must come in pairs.
 */
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix
{
    public class MovingPlatform : MonoBehaviour
    {
        public IDraggable Platform { get; private set; }
        public bool Calibrated { get; private set; }

        private void Awake()
        {
            if(_baseObject == null)
            {
                // Fail-safe in case this isn't assigned via IPA.
                _baseObject = GetComponent<BaseObject>();
            }

            // The as cast yields null when the base object isn't an InteractiveObject.
            Platform = _baseObject as InteractiveObject;
        }

        [PREFAB_PROCESSOR_GetComponent]
        [SerializeField]
        private BaseObject _baseObject;
        private RigidbodyInterpolation _interpolation;

        public void OnEnter()
        {
            if(Platform.IsNullOrDestroyed())
                return;
            // Saved so OnExit can restore it. A second OnEnter before OnExit would save
            // Extrapolate here instead.
            _interpolation = Platform.rigidbody.interpolation;
            Platform.rigidbody.interpolation = RigidbodyInterpolation.Extrapolate;
            Calibrated = true;
        }

        public void OnExit()
        {
            if(Platform.IsNullOrDestroyed())
                return;
            Platform.rigidbody.interpolation = _interpolation;
            Calibrated = false;
        }
    }
}
