/*
 * A base object players can interact with, either directly or with another object, that also
 * describes the interaction for a player id.
 */
namespace Prinelix
{
    public interface IInteractable : IBase
    {
        bool CanInteract { get; set; }

        bool Interact(IPlayer player);
        bool InteractWithObject(IPlayer player, IBase obj);
        string GetInteractionDescription(int playerId, IBase obj);
    }
}
