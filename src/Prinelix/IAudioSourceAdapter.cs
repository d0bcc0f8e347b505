/*
 * Minimal playback contract with only Play and Stop.
 */
namespace Prinelix
{
    public interface IAudioSourceAdapter
    {
        void Play();
        void Stop();
    }
}
