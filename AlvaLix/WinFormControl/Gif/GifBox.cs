using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlvaLix.WinFormControl.Gif
{
    /// <summary>
    /// 显示（可动画的）图片，带边框；不需要按原大小显示时按比例缩放
    /// </summary>
    public class GifBox : PictureBox
    {
        public GifBox()
        {
            BorderColor = Color.LightGray;
        }

        public Color BorderColor { get; set; }

        /// <summary>
        /// 能恢复原大小时为 true，图片按比例缩放显示；否则按原大小显示
        /// </summary>
        protected virtual bool RestoredOriginalSize
        {
            get { return false; }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            SizeMode = RestoredOriginalSize ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.AutoSize;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            using (Pen pen = new Pen(BorderColor))
            {
                pe.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }
    }
}
