/*
 * Provides a constructed door that opens whenever a player interacts with it, whether or not they
 * hold an item, and raises Opened afterwards. Its interaction text follows IsOpened, and its
 * attribute value is health as a fraction of maximum health. For container-type crafting, the wall
 * collider is switched on around base placement and left on for destruction.
 */
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.Crafting
{
    public class Construction_DOOR : Constructing, IInteractable, IDoor, IHaveAttribute
    {
        #region Variables

        [Header("INTERACTING")]
        [SerializeField]
        bool _canInteract;

        [SerializeField]
        string _actionDescription;

        [SerializeField]
        Door[] _doors;

        [SerializeField]
        Collider _wallCollider;

        [Header("ATTRIBUTE")]
        [SerializeField]
        IconType _type = IconType.Construction;

        public bool FirstOpen
        {
            get; set;
        } = true;

        #endregion

        #region Public API

        /* Interactable */
        public bool CanInteract
        {
            get { return _canInteract; }
            set { _canInteract = value; }
        }

        string IInteractable.GetInteractionDescription(int playerId, IBase obj)
        {
            // The text depends only on IsOpened; the held object is ignored.
            return IsOpened ? "ITEM_INTERACTION_DESCRIPTION_CLOSE" : "ITEM_INTERACTION_DESCRIPTION_OPEN";
        }

        IconType IHaveAttribute.Type
        {
            get { return _type; }
        }

        float IHaveAttribute.GetValue()
        {
            return HealthPoints / MaximumHealthPoints;
        }

        public string ActionDescription
        {
            get { return _actionDescription; }
        }

        public Door[] Doors
        {
            get { return _doors; }
        }

        public bool IsOpened
        {
            get; set;
        }

        public bool IsOpening
        {
            get; set;
        }

        #endregion

        #region Action API

        [HideInInspector]
        public BaseActionUnityEvent Opened;

        #endregion

        #region Construction

        public override void Place()
        {
            // For container types, the wall collider is enabled only while base.Place runs, so
            // placement sees it, and is turned off again afterwards.
            if (CraftingType.AttributeType == AttributeType.Container)
            {
                _wallCollider.enabled = true;
                base.Place();
                _wallCollider.enabled = false;
            }
            else
            {
                base.Place();
            }
        }

        public override void Destroy()
        {
            if (CraftingType.AttributeType == AttributeType.Container)
            {
                // Here the collider is turned on before base.Destroy and not turned back off.
                _wallCollider.enabled = true;
                base.Destroy();
            }
            else
            {
                base.Destroy();
            }
        }
        #endregion

        #region Interaction

        public bool Interact(IPlayer player)
        {
            // Opens through the door API, then raises Opened with empty data. It always reports
            // success.
            this.Open();
            Opened?.Invoke(this, BaseActionEventData.Empty);
            return true;
        }

        public bool InteractWithObject(IPlayer player, IBase obj)
        {
            // Any held object is ignored, so the result matches a bare interaction.
            return Interact(player);
        }

        #endregion
    }
}
