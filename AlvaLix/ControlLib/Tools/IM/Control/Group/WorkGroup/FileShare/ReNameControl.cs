/*
 * Inline rename editor. Clicks on the links, and Enter or Esc in the text box, all go through
 * Raise to the Ok or Cancel event. The owner sets FileName to prefill and select the text, then
 * reads the trimmed name when Ok fires.
 */
using System;
using System.Windows.Forms;

namespace AlvaLix.ControlLib.Tools.IM.Control.Group.WorkGroup.FileShare
{
    /// <summary>
    /// 文件重命名输入框：回车或“确定”触发 Ok，Esc 或“取消”触发 Cancel
    /// </summary>
    public class ReNameControl : UserControl
    {
        private readonly TextBox txtFileName = new TextBox();

        public event EventHandler Ok;
        public event EventHandler Cancel;

        public ReNameControl()
        {
            LinkLabel ok = new LinkLabel(), cancel = new LinkLabel();
            ok.Text = "确定";
            cancel.Text = "取消";
            // With right docking, the later-added link is docked first and sits at the far right
            // edge. Adding cancel before ok gives the order text box, cancel, ok from left to
            // right.
            foreach (LinkLabel link in new[] { cancel, ok })
            {
                link.AutoSize = true;
                link.Dock = DockStyle.Right;
                link.Padding = new Padding(2, 4, 2, 0);
                Controls.Add(link);
            }
            ok.LinkClicked += delegate { Raise(Ok); };
            cancel.LinkClicked += delegate { Raise(Cancel); };
            txtFileName.Dock = DockStyle.Fill;
            txtFileName.KeyDown += delegate(object s, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter) Raise(Ok);
                else if (e.KeyCode == Keys.Escape) Raise(Cancel);
            };
            Controls.Add(txtFileName);
            // The fill text box was added last and would otherwise be docked first, taking the
            // whole area over the links. Bringing it to the front makes it docked last, so it
            // fills only the remaining space.
            txtFileName.BringToFront();
        }

        public string FileName
        {
            get { return txtFileName.Text.Trim(); }
            // The text is selected after it is set, so typing replaces the whole name.
            set { txtFileName.Text = value; txtFileName.SelectAll(); }
        }

        private void Raise(EventHandler handler)
        {
            // An event with no subscribers is null, hence the check.
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
