using Prinelix.Crafting;
using Prinelix.Events;
using Prinelix.Serialization.Json;
using UnityEngine;

namespace Prinelix.Crafting
{
    /// <summary>
    /// This class is a ConstructionObject for Trophy system.
    /// 
    /// Trophies can be attached to wall.
    /// </summary>
    public class ConstructionObject_TROPHY : ConstructionObject, IAttachable
    {
        /// <summary>
        /// A trophy that can be attached to a wall. While attached its physics is disabled, and
        /// storing it detaches it first.
        /// </summary>
        [Header("ATTACHING")]
        [SerializeField]
        private bool _canAttach = false;
        public bool CanAttach { get { return _canAttach; } set { _canAttach = value; } }

        /// <summary>
        /// Is this attached to another object of some kind.
        /// </summary>
        public bool IsAttached { get; protected set; }

        [SerializeField]
        private StaticAttachingAnchor _attachingAnchor;

        public IAttachingAnchor AttachingAnchor { get { return _attachingAnchor; } }

        /// <summary>
        /// Called when this object detaches from anything.
        /// </summary>
        public event AttachableEventHandler<IAttachable> Detached;

        /// <summary>
        /// Called when this object detaches from anything.
        /// </summary>
        protected virtual void OnDetached(IAttachable sender)
        {
            // Call the event.
            if (Detached != null)
            {
                Detached(sender);
            }

            // Subscribers are cleared after firing, so each attachment's listeners receive at most
            // one Detached call.
            Detached = null;
        }

        public override bool Store()
        {
            // The trophy detaches before it is stored so Detached listeners run while the object
            // still exists.
            Detach();
            
            return base.Store();
        }

        public void Attach(IAttachingAnchor anchor)
        {
            // Repeated Attach calls are ignored, so physics is disabled only once. The anchor
            // argument is not used here.
            if (IsAttached)
            {
                return;
            }

            IsAttached = true;
            DisablePhysics();
        }

        public void Detach()
        {
            // Calling Detach when not attached does not fire Detached.
            if (!IsAttached)
            {
                return;
            }

            IsAttached = false;
            EnablePhysics();
            OnDetached(this);
        }

        public override void OnDestroy()
        {
            Detached = null;

            base.OnDestroy();
        }
    }
}
