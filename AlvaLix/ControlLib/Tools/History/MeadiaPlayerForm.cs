/*
 * A fixed-size window that plays a wave file with SoundPlayer and shows its file name, with
 * buttons to replay it or stop it. PlayWave is the entry point, and the player is stopped and
 * disposed when the form closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Media;
using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.Skin;

namespace AlvaLix.ControlLib.Tools.History
{
    /// <summary>
    /// 播放通话录音（wav）
    /// </summary>
    public class MeadiaPlayerForm : NormalFormBase
    {
        private readonly SoundPlayer player = new SoundPlayer();
        private readonly Label lblFile = new Label();

        public MeadiaPlayerForm()
        {
            Text = "播放录音";
            ClientSize = new Size(360, 120);
            IsResize = false;
            FormSystemBtnSet = FormSystemBtn.Close;
            StartPosition = FormStartPosition.CenterScreen;
            lblFile.SetBounds(12, 40, 336, 36);
            Button btnPlay = new Skin.ButtonBase { Text = "播放", Location = new Point(180, 84), Size = new Size(80, 25) };
            Button btnStop = new Skin.ButtonBase { Text = "停止", Location = new Point(268, 84), Size = new Size(80, 25) };
            // Replays whatever file the last PlayWave call set.
            btnPlay.Click += delegate { PlayWave(player.SoundLocation); };
            btnStop.Click += delegate { player.Stop(); };
            Controls.AddRange(new Control[] { lblFile, btnPlay, btnStop });
        }

        public void PlayWave(string file)
        {
            // Stops any current sound before switching to the new file.
            player.Stop();
            player.SoundLocation = file;
            // Only the name is shown, so "rec\call.wav" shows "call.wav".
            lblFile.Text = Path.GetFileName(file);
            try
            {
                // Play starts playback without waiting for it to end; loading or format errors
                // caught here are shown in an error box.
                player.Play();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.ShowError(this, ex.Message);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            player.Stop();
            player.Dispose();
            base.OnFormClosed(e);
        }
    }
}
