/*
 * Plays a named speech line for an integer gender, with an underwater flag.
 */
namespace Prinelix
{
    public interface IPlayerSpeech
    {
        void Play(string name, int gender, bool underwater);
    }
}
