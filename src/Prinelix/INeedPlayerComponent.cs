/*
 * Receives a player through SetPlayer and exposes it as Player.
 */
namespace Prinelix
{
    public interface INeedPlayerComponent
    {
        IPlayer Player { get; }

        void SetPlayer(IPlayer player);
    }
}
