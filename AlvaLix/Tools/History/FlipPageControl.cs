/*
 * A paging strip with first, back, next and last buttons, a numeric text box exposed as PageSize,
 * and a label exposed as PageSizeInfo. The control keeps no paging state of its own: button clicks
 * and key presses in the box are only forwarded to its public events, and the host responds by
 * setting PageSize, PageSizeInfo and the four enable flags. Each change to the box's text is
 * checked, and a non-numeric last character is removed with a warning. Setting PageSizeInfo lays
 * the trailing label and buttons out again so that they fit the new text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
using AlvaLix.Util;
using AlvaLix.Common;
namespace AlvaLix.Tools.History
{
    public partial class FlipPageControl : UserControl
    {
        /// <summary>
        /// The host subscribes to these events to do the actual paging; the buttons only raise
        /// them.
        /// </summary>
        public event EventHandler FirstPageClick;
        public event EventHandler BackPageClick;
        public event EventHandler NextPageClick;
        public event EventHandler LastPageClick;
        /// <summary>
        /// Raised for each key press in the page box, before the TextChanged check runs on the
        /// resulting text.
        /// </summary>
        public event KeyPressEventHandler PageSize_KeyPress;

        public FlipPageControl()
        {
            InitializeComponent();
        }

        [Browsable(true)]
        public int PageSize
        {
            get
            {
                // An empty box, which the TextChanged handler allows, reads as zero.
                int size;
                int.TryParse(this.txt_pageSize.Text, out size);
                return size;
            }
            set
            {
                // A value of zero or less is still written to the box, but the box is disabled so
                // the user cannot edit it.
                this.txt_pageSize.Text = value.ToString();
                if (value <= 0)
                {
                    this.txt_pageSize.Enabled = false;
                }
                else
                {
                    this.txt_pageSize.Enabled = true;
                }
            }
        }

        [Browsable(true)]
        public string PageSizeInfo
        {
            get
            {
                return this.pageSizeInfo.Text;
            }
            set
            {
                // The label auto-sizes, so its old width is saved to measure how much the new text
                // widens or narrows it.
                int i = this.pageSizeInfo.Width;
                this.pageSizeInfo.Text = value;
                // label3 and both right-hand buttons are chained left to right from the label's
                // new right edge, so each depends on the one placed before it.
                this.label3.Location = new Point(this.pageSizeInfo.Right, this.pageSizeInfo.Top);
                this.bt_nextPage.Location = new Point(this.label3.Right, 0);
                this.bt_lastPage.Location = new Point(this.bt_nextPage.Right, 0);
                // The control is shifted by the change in label width; for example, a width going
                // from 14 to 21 moves X by +7.
                this.Location = new Point(this.Location.X + this.pageSizeInfo.Width - i, this.Location.Y);
                // The 2 pixels add a margin after the last button.
                this.Width = this.bt_lastPage.Right + 2;
            }
        }

        [Browsable(true)]
        public bool FirstPageEnable
        {
            get
            {
                return this.bt_fristPage.Enabled;
            }
            set
            {
                this.bt_fristPage.Enabled = value;
            }

        }

        [Browsable(true)]
        public bool BackPageEnable
        {
            get
            {
                return this.bt_backPage.Enabled;
            }
            set
            {
                this.bt_backPage.Enabled = value;
            }

        }

        [Browsable(true)]
        public bool NextPageEnable
        {
            get
            {
                return this.bt_nextPage.Enabled;
            }
            set
            {
                this.bt_nextPage.Enabled = value;
            }

        }

        [Browsable(true)]
        public bool LastPageEnable
        {
            get
            {
                return this.bt_lastPage.Enabled;
            }
            set
            {
                this.bt_lastPage.Enabled = value;
            }

        }

        private void bt_fristPage_MouseHover(object sender, EventArgs e)
        {
            // The tooltip text is looked up again on every hover rather than stored once.
            this.toolTip1.SetToolTip(this.bt_fristPage, AppMessage.GetMessage(Resources.ToolTip09));
        }

        private void bt_backPage_MouseHover(object sender, EventArgs e)
        {
            this.toolTip1.SetToolTip(this.bt_backPage, AppMessage.GetMessage(Resources.ToolTip10));
        }

        private void bt_nextPage_MouseHover(object sender, EventArgs e)
        {
            this.toolTip1.SetToolTip(this.bt_nextPage, AppMessage.GetMessage(Resources.ToolTip11));
        }

        private void bt_lastPage_MouseHover(object sender, EventArgs e)
        {
            this.toolTip1.SetToolTip(this.bt_lastPage, AppMessage.GetMessage(Resources.ToolTip08));
        }

        private void bt_fristPage_Click(object sender, EventArgs e)
        {
            // With no subscriber the click does nothing, and the button is passed on as the
            // sender.
            if (FirstPageClick != null)
                FirstPageClick(sender, e);
        }

        private void bt_backPage_Click(object sender, EventArgs e)
        {
            if (BackPageClick != null)
                BackPageClick(sender, e);
        }

        private void bt_nextPage_Click(object sender, EventArgs e)
        {
            if (NextPageClick != null)
                NextPageClick(sender, e);
        }

        private void bt_lastPage_Click(object sender, EventArgs e)
        {
            if (LastPageClick != null)
                LastPageClick(sender, e);
        }

        private void txt_pageSize_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (PageSize_KeyPress != null)
                PageSize_KeyPress(sender, e);
        }

        private void txt_pageSize_TextChanged(object sender, EventArgs e)
        {
            // An empty box is allowed through so that the user can clear it and retype.
            if (this.txt_pageSize.Text.Length > 0&&!CommonUtil.IsNumeric(this.txt_pageSize.Text))
            {
                // Assigning Text raises TextChanged again, so the check reruns on the shortened
                // text.
                this.txt_pageSize.Text = this.txt_pageSize.Text.Remove(this.txt_pageSize.Text.Length - 1);
                this.txt_pageSize.Focus();
                // Selecting everything lets the next keystroke replace the whole value.
                this.txt_pageSize.SelectAll();
                MessageBoxHelper.ShowWarning(this.ParentForm, AppMessage.GetMessage(Resources.MSG050));
            }
        }

    }
}
