/*
 * Trigger volume on a campfire that hands cookable items to the fire. An item entering the volume
 * is registered with the fire, using the food's previous owner id as the chef, and an item leaving
 * it is unregistered. A crab is killed once the fire accepts it.
 */
using UnityEngine;

namespace Prinelix.Crafting
{
    public class BurningTrigger : MonoBehaviour
    {
        [SerializeField]
        private Construction_CAMPFIRE _fire;

        private void OnTriggerEnter(Collider collided)
        {
            // Looks up Cooking only on the collider's own GameObject; colliders without it are
            // ignored.
            Cooking cooking = collided.GetComponent<Cooking>();

            if (!cooking)
            {
                return;
            }

            var addedSuccessfully = _fire.AddCookable(cooking, cooking.Food.PreviousOwnerId);

            if (addedSuccessfully)
            {
                // The crab is killed only when the fire actually accepted the item.
                if(cooking.Food.CraftingType.InteractiveType == InteractiveType.ANIMALS_CRAB)
                {
                    cooking.Food.Kill();
                }
            }
        }

        private void OnTriggerExit(Collider collided)
        {
            Cooking cooking = collided.GetComponent<Cooking>();

            if (!cooking)
            {
                return;
            }

            _fire.RemoveCookable(cooking);
        }
    }
}
