/*
 * One log segment of a felled palm, linked by references to the segments above and below; the
 * FixedJoint to the upper neighbour sits on the lower log. While any link remains, destroying the
 * log only breaks one link and refills its health. Once both links are gone the log can be picked
 * up, and destroying a free log grants harvesting experience and then splits or removes it.
 * Collision ignoring is extended to linked neighbours. Save and Load keep the links by reference
 * id and rebuild the joint after loading.
 */
using UnityEngine;
using Prinelix.Crafting;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;

namespace Prinelix
{
    public class InteractiveObject_PALM_LOG : InteractiveObject
    {
        [PREFAB_PROCESSOR_GetComponentAttribute]
        [SerializeField]
        private Splitting _splitting;

        private FixedJoint _fixedJoint;

        public FixedJoint FixedJoint
        {
            // When the field is empty, the getter falls back to a FixedJoint component on this
            // object. The getter is protected, so a neighbour's joint can only be reached from
            // inside this class.
            protected get
            {
                if (!_fixedJoint)
                {
                    _fixedJoint = GetComponent<FixedJoint>();
                }

                return _fixedJoint;
            }
            set { _fixedJoint = value; }
        }

        private InteractiveObject_PALM_LOG _connectedAboveLog;

        /// <summary>
        /// Write-only from outside; the link is read through the private field.
        /// </summary>
        public InteractiveObject_PALM_LOG ConnectedAboveLog
        {
            set { _connectedAboveLog = value; }
        }

        private InteractiveObject_PALM_LOG _connectedBelowLog;
        public InteractiveObject_PALM_LOG ConnectedBelowLog
        {
            get { return _connectedBelowLog; }
            set { _connectedBelowLog = value; }
        }


        public override void DisableCollisionsWithCollider(Collider collider)
        {
            base.DisableCollisionsWithCollider(collider);

            // Ignoring extends to every collider of both linked neighbours, and
            // EnableCollisionsWithCollider undoes it the same way.
            if (_connectedAboveLog)
            {
                for (int i = 0; i < _connectedAboveLog.AllColliders.Length; i++)
                {
                    Physics.IgnoreCollision(_connectedAboveLog.AllColliders[i], collider, true);
                }
            }

            if (_connectedBelowLog)
            {
                for (int i = 0; i < _connectedBelowLog.AllColliders.Length; i++)
                {
                    Physics.IgnoreCollision(_connectedBelowLog.AllColliders[i], collider, true);
                }
            }
        }


        public override void EnableCollisionsWithCollider(Collider collider)
        {
            base.EnableCollisionsWithCollider(collider);

            if (_connectedAboveLog)
            {
                for (int i = 0; i < _connectedAboveLog.AllColliders.Length; i++)
                {
                    Physics.IgnoreCollision(_connectedAboveLog.AllColliders[i], collider, false);
                }
            }

            if (_connectedBelowLog)
            {
                for (int i = 0; i < _connectedBelowLog.AllColliders.Length; i++)
                {
                    Physics.IgnoreCollision(_connectedBelowLog.AllColliders[i], collider, false);
                }
            }
        }

        public override void Damage(float damage, IBase damager)
        {
            IPickupable pickupableDamager = damager as IPickupable;
            if (!pickupableDamager.IsNullOrDestroyed())
            {
                // Harvesting multipliers apply only when the damager is a pickupable item.
                BaseUtilities.DoPlayerDamageMultipliers_Harvesting(ref damage, pickupableDamager);
            }

            base.Damage(damage, damager);
        }

        public override void Destroy()
        {
            // A log with no links left is harvested for real. It grants experience equal to its
            // original health, then splits when a Splitting component is set, and otherwise falls
            // back to the base destroy.
            if (!_connectedAboveLog && !_connectedBelowLog)
            {
                float amountExpGet = OriginalHealthPoints;
                BaseUtilities.DoPlayerDamageExperience_Harvesting(amountExpGet, LastPlayerIdToDamageThis);


                if (_splitting != null)
                {
                    _splitting.Split();
                    return;
                }

                base.Destroy();
                return;
            }

            // Set health
            HealthPoints = OriginalHealthPoints;


            // Remove connections

            if (_connectedAboveLog != null)
            {
                // With a log above, only that link breaks: the upper log's back-link is cleared,
                // this log's joint to it is destroyed, and the upper log checks whether it is now
                // free. Any link below waits for the next call, so a middle log needs two calls to
                // come free and a third to be harvested.
                if (_connectedAboveLog.ConnectedBelowLog != null)
                {
                    _connectedAboveLog.ConnectedBelowLog = null;
                }

                if (_fixedJoint)
                {
                    BravaNia.Destroy(_fixedJoint);
                }
                _connectedAboveLog.CheckSeperated();
                _connectedAboveLog = null;
            }
            else if (_connectedBelowLog != null)
            {
                // With no upper link, the joint joining the lower neighbour to this log sits on
                // that neighbour. It is fetched through the neighbour's FixedJoint property before
                // both sides of the link are cleared.
                if (_connectedBelowLog.FixedJoint)
                {
                    BravaNia.Destroy(_connectedBelowLog.FixedJoint);
                }
                _connectedBelowLog.ConnectedAboveLog = null;
                _connectedBelowLog.CheckSeperated();
                _connectedBelowLog = null; 
            }

            // Runs after either branch, so a log whose last link was just broken becomes
            // pickupable here.
            CheckSeperated();
        }

        public void CheckSeperated()
        {
            // Only a log with both links gone becomes pickupable, and its health is refilled for
            // the next round of damage.
            if (_connectedAboveLog == null && _connectedBelowLog == null)
            {
                CanPickUp = true;
                HealthPoints = OriginalHealthPoints;
            }
        }

        public override JObject Save()
        {
            JObject data = base.Save();

            // Links are saved as the neighbours' reference ids. A missing field means there is no
            // link on that side.
            if(_connectedAboveLog != null)
            {
                data.AddField("ConnectedAboveLog", _connectedAboveLog.ReferenceId.Serialize());
            }

            if(_connectedBelowLog != null)
            {
                data.AddField("ConnectedBelowLog", _connectedBelowLog.ReferenceId.Serialize());
            }

            return data;
        }

        public override void Load(JObject data)
        {
            base.Load(data);

            JObject connectedAboveLogData = data.GetField("ConnectedAboveLog");
            if (connectedAboveLogData != null)
            {
                var connectedAboveLogReferenceId = connectedAboveLogData.GetValue<string>();
                // Relinking waits for deferred loading so that the neighbour exists. The lookup is
                // given the next sibling index for the upper log and the previous one for the
                // lower log.
                LevelLoader.CurrentLoader.DeferredLoading.Add(() =>
                {
                    var connectedLog = LevelLoader.Instance.LoadingZones.FindObjectRanged<InteractiveObject_PALM_LOG>(connectedAboveLogReferenceId, transform.GetSiblingIndex() + 1, 1);
                    if (connectedLog != null)
                    {
                        _connectedAboveLog = connectedLog;
                        // The joint is recreated only on the lower log of each pair, matching Lop.
                        // The below branch just restores the reference.
                        _fixedJoint = gameObject.AddComponent<FixedJoint>();
                        _fixedJoint.connectedBody = _connectedAboveLog.rigidbody;
                    }
                    else
                    {
                        Debug.LogError("InteractiveObject_PALM_LOG::LoadLevel:: Error finding above log.");
                    }
                });
            }

            JObject connectedBelowLogData = data.GetField("ConnectedBelowLog");
            if (connectedBelowLogData != null)
            {
                var connectedBelowLogReferenceId = connectedBelowLogData.GetValue<string>();
                LevelLoader.CurrentLoader.DeferredLoading.Add(() =>
                {
                    var connectedLog = LevelLoader.Instance.LoadingZones.FindObjectRanged<InteractiveObject_PALM_LOG>(connectedBelowLogReferenceId, transform.GetSiblingIndex() - 1, 1);
                    if (connectedLog != null)
                    {
                        _connectedBelowLog = connectedLog;
                    }
                    else
                    {
                        Debug.LogError("InteractiveObject_PALM_LOG::LoadLevel:: Error finding below log.");
                    }
                });
            }


            // A log saved with no links can be picked up at once; linked logs are left as
            // base.Load set them.
            if (connectedAboveLogData == null && connectedBelowLogData == null)
            {
                CanPickUp = true;
            }
        }
    }
}
