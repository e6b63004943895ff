// Stands in for winmm's PlaySound, which Mono lacks: the wave file named plays through System.Media.SoundPlayer,
// once or looping (SND_LOOP), replacing the sound playing; a null name stops it.
using System;
using System.Media;

namespace Win32
{
    public static class Winmm
    {
        private const int SND_LOOP = 0x0008;
        private static SoundPlayer player;

        public static bool PlaySound(string lpszName, int hModule, int dwFlags)
        {
            lock (typeof(Winmm))
            {
                if (player != null)
                {
                    player.Stop();
                    player.Dispose();
                    player = null;
                }
                if (lpszName == null)
                {
                    return true;
                }
                try
                {
                    player = new SoundPlayer(lpszName);
                    if ((dwFlags & SND_LOOP) != 0) player.PlayLooping(); else player.Play();
                    return true;
                }
                catch (Exception)
                {
                    // No sound device or an unreadable file: PlaySound reports failure.
                    return false;
                }
            }
        }
    }
}
