/*
 * Sea anchor on a life raft that the player deploys or retrieves by interacting. Deploying places
 * the anchor 10 units against Wind.Direction from the parent, switches off wind on the raft's
 * buoyancy and sets dampening to 0.7. It also registers the anchor with the BuoyancyManager and
 * starts an MEC loop that keeps the anchor 1.1 units below the queried wave height. Retrieving
 * undoes each step, and operating the raft retrieves a deployed anchor. Only the Deployed flag is
 * saved, and loading true deploys again.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;

using Prinelix.Crafting;
using Prinelix.Language;
using Prinelix.Serialization.Json;
using Prinelix.UI;

using Ceto;

using MEC;

namespace Prinelix
{
    public class Interactive_SEA_ANCHOR : MonoBehaviour, IInteractable, ISelectable, IQueryWaves, ISaveable, IBase
    {
        private const float DISTANCE_TO_DEPLOY = 10f;

        /// <summary>
        /// Terrain height at the drop point must be at or below -5; CanDeploy rejects anything
        /// higher.
        /// </summary>
        private const float MIN_OCEAN_DEPTH_TO_DEPLOY = -5f;
        /// <summary>
        /// Depth below the surface, used for the initial drop under the parent and then below each
        /// sampled wave height.
        /// </summary>
        private const float ANCHOR_DEPTH_BELOW_OCEAN = 1.1f;

        [SerializeField]
        [LocalizationTermDropdown]
        [LocalizationTermPreview]
        private string _displayName;

        [PREFAB_PROCESSOR_GetComponent]
        [SerializeField]
        private Selecting _selecting;
        [SerializeField]
        private Transform _packedAnchorTransform;
        [SerializeField]
        private Transform _deployedAnchorTransform;
        [SerializeField]
        private SphereCollider _deployedAnchorCollider;
        [SerializeField]
        private VerletLine _deployedAnchorRope;
        [SerializeField]
        private InteractiveObject_LIFERAFT _raft;

        public CraftingType CraftingType { get; } = new CraftingType(AttributeType.None, InteractiveType.None);

        public UnityEvent OnDeploy;
        public UnityEvent OnRetrieve;

        public bool CanInteract { get; set; } = true;
        
        /// <summary>
        /// The only query this object reports; Deployed_Sequence writes its X and Z and reads its
        /// result height.
        /// </summary>
        private WaveQuery _anchorWaveQuery = new WaveQuery();

        public string GetInteractionDescription(int playerId, IBase obj)
        {
            return Deployed ? "ITEM_INTERACTION_DESCRIPTION_RETRIEVE" : "ITEM_INTERACTION_DESCRIPTION_DEPLOY"; 
        }

        public RaycastMode RaycastMode { get { return RaycastMode.Collider; } }
        
        public string DisplayName { get { return _displayName; } }

        public Selecting Selecting { get { return _selecting; } }

        public Transform TransformParent { get; set; }

        public bool CanParent { get; set; }

        public bool IsDamageable { get; }

        public bool Deployed { get; private set; }

        #region IQuery
        bool IQueryWaves.Active { get { return gameObject != null && gameObject.activeInHierarchy; } }

        private List<WaveQuery> _waveQueries;
        IEnumerable<WaveQuery> IQueryWaves.WaveQueries
        {
            get
            {
                // The list is built on first access and reused, holding just _anchorWaveQuery.
                if(_waveQueries == null)
                {
                    _waveQueries = new List<WaveQuery>
                    {
                        _anchorWaveQuery
                    };
                }
                return _waveQueries;
            }
        }

        void IQueryWaves.OutOfRange()
        {
        }
        #endregion
        
        private void Awake()
        {
            // Subscribed in Awake and unsubscribed in OnDestroy; when the raft becomes operated, a
            // deployed anchor is pulled in.
            _raft.VehicleMovement.Operated += RaftVehicleMovement_Operated;
        }

        private void OnDestroy()
        {
            _raft.VehicleMovement.Operated -= RaftVehicleMovement_Operated;
            
            // Also unregisters from the BuoyancyManager, if one exists, so destroying a deployed
            // anchor leaves it unregistered.
            Singleton<BuoyancyManager>.Instance?.Remove(this);
        }
        
        private void RaftVehicleMovement_Operated(bool operated)
        {
            if(operated && Deployed)
            {
                Retrieve();
            }
        }

        public bool Interact(IPlayer player)
        {
            if(!Deployed)
            {
                // A failed depth check shows a four-second low-priority notification to the
                // interacting player and returns false.
                if(CanDeploy())
                {
                    Deploy();
                    return true;
                }
                else
                {
                    LocalizedNotification notification = new LocalizedNotification(new Notification());
                    notification.Priority = NotificationPriority.Low;
                    notification.Duration = 4;
                    notification.PlayerId = player.Id;
                    notification.MessageText.SetTerm("SEA_ANCHOR_NTF_TOO_SHALLOW_DESC");
                    notification.Raise();

                    return false;
                }
            }
            else if(Deployed)
            {
                Retrieve();
                return true;
            }

            return false;
        }

        private void Deploy()
        {       
            Singleton<BuoyancyManager>.Instance?.Add(this);

            _deployedAnchorTransform.gameObject.SetActive(true);
            // With the parent at (0, 0, 0) and Wind.Direction (1, 0, 0), the anchor lands at (-10,
            // -1.1, 0), facing along the wind.
            _deployedAnchorTransform.position = transform.parent.position + Vector3.down * ANCHOR_DEPTH_BELOW_OCEAN + -Wind.Direction * DISTANCE_TO_DEPLOY;
            _deployedAnchorTransform.rotation = Quaternion.LookRotation(Wind.Direction, Vector3.up);

            _deployedAnchorCollider.enabled = true;
            // The collider's center follows the anchor's local position, keeping the hit sphere on
            // the deployed anchor.
            _deployedAnchorCollider.center = _deployedAnchorTransform.localPosition;

            _deployedAnchorRope.gameObject.SetActive(true);

            _packedAnchorTransform.gameObject.SetActive(false);

            _raft.Buoyancy.EnableWind(false);
            _raft.Buoyancy.SetDampening(0.7f);

            // The handle is kept so Retrieve can stop this endless coroutine.
            _deployedSequence = Timing.RunCoroutine(Deployed_Sequence());

            Deployed = true;

            OnDeploy?.Invoke();
        }

        public void Retrieve()
        {
            Singleton<BuoyancyManager>.Instance?.Remove(this);

            _deployedAnchorTransform.gameObject.SetActive(false);
            _deployedAnchorTransform.localPosition = Vector3.zero;

            _deployedAnchorCollider.enabled = false;
            _deployedAnchorCollider.center = _packedAnchorTransform.localPosition;

            _deployedAnchorRope.gameObject.SetActive(false);

            _packedAnchorTransform.gameObject.SetActive(true);

            _raft.Buoyancy.EnableWind(true);
            _raft.Buoyancy.ResetDampening();

            Timing.KillCoroutines(_deployedSequence);

            Deployed = false;

            OnRetrieve?.Invoke();
        }

        public bool InteractWithObject(IPlayer player, IBase obj)
        {
            return Interact(player);
        }

        private bool CanDeploy()
        {
            // With no StrandedWorld instance, deployment is always allowed.
            if(Singleton<StrandedWorld>.Instance == null)
                return true;
            
            // Samples height at the same upwind point Deploy uses; a height of -8 passes, while -3
            // is too shallow.
            float depth = Singleton<StrandedWorld>.Instance.GetHeight(transform.parent.position + -Wind.Direction * DISTANCE_TO_DEPLOY);
            if(depth > MIN_OCEAN_DEPTH_TO_DEPLOY)
            {
                return false;
            }

            return true;
        }

        private CoroutineHandle _deployedSequence;
        private IEnumerator<float> Deployed_Sequence()
        {
            while(true)
            {
                _anchorWaveQuery.posX = _deployedAnchorTransform.position.x;
                _anchorWaveQuery.posZ = _deployedAnchorTransform.position.z;
                Vector3 position = _deployedAnchorTransform.position;
                // X and Z track the anchor, while Y is set to the queried wave height minus 1.1,
                // so the anchor rides the swell.
                position.y = _anchorWaveQuery.result.height - ANCHOR_DEPTH_BELOW_OCEAN;
                _deployedAnchorTransform.position = position;
                _deployedAnchorCollider.center = _deployedAnchorTransform.localPosition;

                yield return 0f;
            }
        }

        /// <summary>
        /// These IBase members have empty bodies, so the anchor ignores parenting, damage and
        /// destroy requests.
        /// </summary>
        public void Parent() { }

        public void Damage(float damage, IBase damager1)
        { }

        public void Destroy()
        { }

        public JObject Save()
        {
            JObject data = new JObject();
            data.AddField("Deployed", Deployed);
            return data;
        }

        public void Load(JObject data)
        {
            // Requires a Deployed key; loading true calls Deploy, which places the anchor from the
            // current wind rather than any saved position.
            bool deployed = data.GetField("Deployed").GetValue<bool>();
            if(deployed)
            {
                Deploy();
            }
        }
    }
}
