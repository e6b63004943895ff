/*
 * A tab header button made of a text label and a close label docked to the right. Clicking the
 * text raises TabClick and clicking the × raises Close, each with this control as sender.
 * SetControlStatus switches between the selected and normal look.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Tools.IM.Tab;

namespace AlvaLix.Tools.IM.Control
{
    /// <summary>
    /// Tab页的标题按钮：点击切换到该页，“×”关闭该页
    /// </summary>
    [ToolboxItem(false)]
    public class TabPageIndexControl : UserControl, ITabPageIndexControl
    {
        private readonly Label lblText = new Label();
        private readonly Label lblClose = new Label();
        private bool showCloseButton = true;

        public event EventHandler TabClick;
        public event EventHandler Close;

        public TabPageIndexControl()
        {
            Size = new Size(86, 25);
            Margin = Padding.Empty;
            lblClose.Text = "×";
            lblClose.Dock = DockStyle.Right;
            lblClose.Width = 16;
            lblClose.Cursor = Cursors.Hand;
            lblClose.Click += delegate { if (Close != null) Close(this, EventArgs.Empty); };
            lblText.Dock = DockStyle.Fill;
            lblText.AutoEllipsis = true;
            lblText.TextAlign = ContentAlignment.MiddleCenter;
            lblText.Cursor = Cursors.Hand;
            lblText.Click += delegate { if (TabClick != null) TabClick(this, EventArgs.Empty); };
            Controls.Add(lblText);
            // The fill label is added first and the right-docked close label second. WinForms
            // docks later-added controls first, so the close label takes its 16 pixels and the
            // text fills the rest.
            Controls.Add(lblClose);
            // Starts unselected, with a transparent background and a regular font.
            SetControlStatus(false);
        }

        public override string Text
        {
            get { return lblText.Text; }
            set { lblText.Text = value; }
        }

        public bool ShowCloseButton
        {
            get { return showCloseButton; }
            set { showCloseButton = value; lblClose.Visible = value; }
        }

        /// <summary>
        /// 选中的标题按钮以白底粗体显示
        /// </summary>
        public void SetControlStatus(bool selected)
        {
            BackColor = selected ? Color.White : Color.Transparent;
            // A new Font is built from the control's own font on each call, so the text label
            // follows the control's current family and size and only its style changes.
            lblText.Font = new Font(Font, selected ? FontStyle.Bold : FontStyle.Regular);
        }
    }
}
