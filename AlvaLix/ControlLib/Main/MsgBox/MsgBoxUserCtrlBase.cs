/*
 * A base control for message-box views that can paint a gray title, centered across its whole
 * client area, when a subclass turns the title on. Subclasses override NeedDisplayTitle and
 * TitleWithoutUnReadMsg, and OnPaint reads both on every repaint. The constructor enables user
 * painting with double buffering so these repaints draw off-screen before they are shown.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlvaLix.ControlLib.Main.MsgBox
{
    public class MsgBoxUserCtrlBase : UserControl
    {
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MsgBoxUserCtrlBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MsgBoxUserCtrlBase";
            this.Size = new System.Drawing.Size(323, 258);
            this.ResumeLayout(false);

        }
        protected MsgBoxUserCtrlBase()
        {
            this.InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            this.UpdateStyles();
        }

        protected virtual bool NeedDisplayTitle
        {
            get { return false; }
        }
        protected virtual string TitleWithoutUnReadMsg
        {
            get { return string.Empty; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Both checks must pass to draw the title: a null or empty title, or NeedDisplayTitle
            // returning false, leaves only the base painting.
            if (string.IsNullOrEmpty(this.TitleWithoutUnReadMsg) || !this.NeedDisplayTitle)
            {
                return;
            }
            var textRect = new Rectangle(0, 0, this.Width, this.Height);
            TextRenderer.DrawText(e.Graphics, this.TitleWithoutUnReadMsg, this.Font, textRect, Color.Gray,
                                    this.BackColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
