/*
 * Raises Triggered from OnTriggered only while Enabled, which starts true and is flipped by Enable
 * and Disable; destruction drops all subscribers.
 */
using System;
using UnityEngine;

namespace Prinelix
{
    public class MissionTrigger : MonoBehaviour
    {
        protected bool Enabled { get; set; } = true;

        public event Action Triggered;
        public virtual void OnTriggered()
        {
            // A call while disabled is dropped, not queued for a later Enable.
            if (Enabled)
            {
                Triggered?.Invoke();
            }
        }

        protected virtual void OnDestroy()
        {
            Triggered = null;
        }

        public virtual void Enable()
        {
            Enabled = true;
        }

        public virtual void Disable()
        {
            Enabled = false;
        }
    }
}
