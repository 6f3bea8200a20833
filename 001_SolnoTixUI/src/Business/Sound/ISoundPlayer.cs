/*
 * Plays a sound from a location string and stops playback.
 */
namespace SolnoTix.UI.Business.Sound
{
    public interface ISoundPlayer
    {
        void Play(string soundLocation);
        void Stop();
    }
}
