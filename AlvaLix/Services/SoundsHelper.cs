using System;
using System.IO;
using System.Media;

namespace AlvaLix.Services
{
    /// <summary>
    /// Message arrival sounds, played to the end from the program's Resources/Sounds folder; a
    /// missing file plays nothing.
    /// </summary>
    public static class SoundsHelper
    {
        public static void PlayImMsgArrivalSync()
        {
            PlaySync("msg.wav");
        }

        public static void PlaySystemMsgArrivalSync()
        {
            PlaySync("system.wav");
        }

        private static void PlaySync(string name)
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "Sounds", name);
            if (File.Exists(file))
            {
                using (SoundPlayer player = new SoundPlayer(file))
                {
                    player.PlaySync();
                }
            }
        }
    }
}
