/*
 * A form kept out of the taskbar holds a sound player for wav\alert.wav under the program folder.
 * PlayAlertWavLooping starts the sound repeating, PlayStop ends it, and disposing the form
 * releases the player.
 */
using System;
using System.IO;
using System.Media;
using System.Windows.Forms;

namespace DAS_Main
{
    /// <summary>
    /// 报警声音播放窗口（不显示），播放程序目录下的 wav\alert.wav
    /// </summary>
    public class frmPlayer : Form
    {
        private SoundPlayer player = null;

        public frmPlayer()
        {
            this.ShowInTaskbar = false;
            player = new SoundPlayer(Path.Combine(Application.StartupPath, "wav", "alert.wav"));
        }

        /// <summary>
        /// 循环播放报警声音，直到 PlayStop
        /// </summary>
        public void PlayAlertWavLooping()
        {
            try
            {
                // The file is read on this call and not in the constructor, so a missing or bad
                // file fails here and is only written to the console.
                player.PlayLooping();
            }
            catch (Exception ex)
            {
                Console.WriteLine("PlayAlertWavLooping 时出错，" + ex.Message);
            }
        }

        /// <summary>
        /// 停止播放
        /// </summary>
        public void PlayStop()
        {
            player.Stop();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                player.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
