/*
 * Runs an interaction through a coroutine, using object interaction when an interactee is given
 * and plain interaction otherwise; a null or destroyed interactable does nothing.
 */
using System.Collections;

using Prinelix.Utilities;

namespace Prinelix
{
    public static class IInteractableMixins
    {
        public static void Interact_(this IInteractable interactable, IPlayer player, IBase interactee = null)
        {
            if (interactable.IsNullOrDestroyed()) { return; }

            CoroutineHelper.StartCoroutine(Interact_Sequence(interactable, player, interactee));
        }

        private static IEnumerator Interact_Sequence(IInteractable interactable, IPlayer player, IBase interactee = null)
        {
            // A null or destroyed interactee falls back to Interact(player).
            bool didInteract = interactee.IsNullOrDestroyed() ? interactable.Interact(player) : interactable.InteractWithObject(player, interactee);
            yield break;
        }
    }
}
