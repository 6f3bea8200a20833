/*
 * Wraps one System.Media.SoundPlayer that is reused for every sound and disposed with this object.
 */
using System;
using System.Media;

namespace SolnoTix.UI.Business.Sound
{
    public sealed class SoundPlayer : ISoundPlayer, IDisposable
    {
        private readonly System.Media.SoundPlayer _player = new System.Media.SoundPlayer();

        public void Play(string soundLocation)
        {
            _player.SoundLocation = soundLocation;
            // Load reads the file synchronously, so a missing or unreadable file throws here,
            // before Play starts playback on another thread.
            _player.Load();
            _player.Play();
        }

        public void Stop()
        {
            _player.Stop();
        }

        public void Dispose()
        {
            _player.Dispose();
        }
    }
}
