/*
 * Shows bulletins held by the BBS manager in a list above a read-only content box, with delete,
 * export, copy and print actions for the selected bulletin. OnLoad subscribes to the manager's
 * received event and loads the list. Each arrival reloads the list on the UI thread, and Dispose
 * unsubscribes. Selecting a row fetches its content, shows it and calls the virtual ShowAlert,
 * which here marks unread bulletins as read. Subclasses change the columns, the filtering and the
 * selection behaviour through the virtual members.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.Entities.Tools.BBS;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
using AlvaLix.Services.Communication;
using AlvaLix.Services.Tools;

namespace AlvaLix.ControlLib.Tools.BBS.BBSControl
{
    /// <summary>
    /// 已收公告：列表和选中公告的内容；选中未读公告时在本地和服务器上标为已读
    /// </summary>
    public class BBSViewReceiveCtrl : UserControl
    {
        public delegate void ItemSelectionChangedEventHandler(object sender, bool ifSelected);

        /// <summary>列表中是否有选中的公告</summary>
        public event ItemSelectionChangedEventHandler ItemSelectionChanged;

        /// <summary>内容框中选中的文字改变</summary>
        public event EventHandler SelectionChanged;

        protected readonly IBBSManager bbsManager = ContactToolsFacade.BBSManager;
        protected readonly ListView lvAlerts = new ListView();
        protected readonly RichTextBox rtbContent = new RichTextBox();
        private readonly PrintDocument printDocument = new PrintDocument();

        public BBSViewReceiveCtrl()
        {
            lvAlerts.Dock = DockStyle.Fill;
            lvAlerts.View = View.Details;
            lvAlerts.FullRowSelect = true;
            lvAlerts.HideSelection = false;
            foreach (string column in ColumnTexts)
            {
                // The virtual ColumnTexts is read inside the base constructor, so an override runs
                // before its own constructor body and must return fixed text. Headers of two
                // characters get width 80 and longer ones get 130, so "发布时间" gets 130; the title
                // column is then widened to 200.
                lvAlerts.Columns.Add(column, column.Length > 2 ? 130 : 80);
            }
            lvAlerts.Columns[0].Width = 200;
            lvAlerts.SelectedIndexChanged += lvAlerts_SelectedIndexChanged;
            rtbContent.Dock = DockStyle.Fill;
            rtbContent.ReadOnly = true;
            rtbContent.BackColor = Color.White;
            rtbContent.SelectionChanged += delegate { if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty); };
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, SplitterDistance = 160 };
            split.Panel1.Controls.Add(lvAlerts);
            split.Panel2.Controls.Add(rtbContent);
            Controls.Add(split);
            printDocument.PrintPage += delegate(object sender, PrintPageEventArgs e)
            {
                // Prints the text built by SelectedText inside the page margins.
                e.Graphics.DrawString(SelectedText(), rtbContent.Font, Brushes.Black, e.MarginBounds);
            };
        }

        public bool IfSelection
        {
            // True when text is selected in the content box, not in the list.
            get { return rtbContent.SelectionLength > 0; }
        }

        protected virtual string[] ColumnTexts
        {
            get { return new[] { "标题", "发布人", "发布时间", "状态" }; }
        }

        /// <summary>本控件列出的公告</summary>
        protected virtual bool Accept(IElectronalert alert)
        {
            return true;
        }

        protected virtual string[] RowTexts(IElectronalert alert)
        {
            return new[] { alert.Title, alert.Created, alert.CreateDate.ToString(), alert.IsRead ? "已读" : "未读" };
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode)
            {
                return;
            }
            bbsManager.OnReceviedElectronalert += bbsManager_OnReceviedElectronalert;
            LoadAlerts();
        }

        private void bbsManager_OnReceviedElectronalert(object sender, EventArgs e)
        {
            if (IsHandleCreated)
            {
                // BeginInvoke runs the reload on the control's thread. Without a handle, the
                // arrival is not shown until LoadAlerts runs again.
                BeginInvoke(new MethodInvoker(LoadAlerts));
            }
        }

        public void LoadAlerts()
        {
            lvAlerts.Items.Clear();
            // Rebuilds the list from scratch with only the alerts that Accept allows, newest
            // first, each row tagged with its alert and unread ones in bold. The content box is
            // cleared because no row stays selected.
            foreach (IElectronalert alert in bbsManager.GetAll().Where(Accept).OrderByDescending(a => a.CreateDate))
            {
                ListViewItem item = new ListViewItem(RowTexts(alert));
                item.Tag = alert;
                if (!alert.IsRead)
                {
                    item.Font = new Font(lvAlerts.Font, FontStyle.Bold);
                }
                lvAlerts.Items.Add(item);
            }
            rtbContent.Clear();
        }

        private void lvAlerts_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool selected = lvAlerts.SelectedItems.Count > 0;
            if (selected)
            {
                // When several rows are selected, only the first one is shown.
                ListViewItem item = lvAlerts.SelectedItems[0];
                IElectronalert alert = (IElectronalert)item.Tag;
                // 列表不读内容；标为已读时整条保存，所以先取回内容
                alert.Content = bbsManager.GetContentById(alert.Id);
                rtbContent.Text = alert.Content;
                ShowAlert(item, alert);
            }
            else
            {
                rtbContent.Clear();
            }
            if (ItemSelectionChanged != null)
            {
                // Raised for both selection and deselection, after the content box has been
                // updated.
                ItemSelectionChanged(this, selected);
            }
        }

        protected virtual void ShowAlert(ListViewItem item, IElectronalert alert)
        {
            if (!alert.IsRead)
            {
                // Marks the alert read through the manager, then updates the status cell and
                // removes the bold font so the row matches a reloaded list.
                bbsManager.SetBBSStatusToRead1(alert);
                item.SubItems[3].Text = "已读";
                item.Font = lvAlerts.Font;
            }
        }

        private string SelectedText()
        {
            if (lvAlerts.SelectedItems.Count == 0)
            {
                return string.Empty;
            }
            IElectronalert alert = (IElectronalert)lvAlerts.SelectedItems[0].Tag;
            // Gives the title, then creator and date, a blank line and the content box text; both
            // Export and printing use it. It is empty when no row is selected.
            return string.Format("{0}\r\n{1}  {2}\r\n\r\n{3}", alert.Title, alert.Created, alert.CreateDate, rtbContent.Text);
        }

        public void Delete()
        {
            // Nothing happens unless a row is selected and the user answers Yes.
            if (lvAlerts.SelectedItems.Count == 0 || MessageBoxHelper.Confirm(ParentForm, AppMessage.GetMessage(Resources.MSG048)) != DialogResult.Yes)
            {
                return;
            }
            foreach (ListViewItem item in lvAlerts.SelectedItems)
            {
                bbsManager.DeleteById(((IElectronalert)item.Tag).Id);
                item.Remove();
            }
            // Running the selection handler again clears or refreshes the content box and raises
            // ItemSelectionChanged for the new selection.
            lvAlerts_SelectedIndexChanged(this, EventArgs.Empty);
        }

        public void Export()
        {
            if (lvAlerts.SelectedItems.Count == 0)
            {
                return;
            }
            // The suggested file name is the first column, which holds the title, plus ".txt".
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "文本文件(*.txt)|*.txt", FileName = lvAlerts.SelectedItems[0].Text + ".txt" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    File.WriteAllText(dialog.FileName, SelectedText());
                }
            }
        }

        public void Copy()
        {
            rtbContent.Copy();
        }

        public void Print()
        {
            using (PrintDialog dialog = new PrintDialog { Document = printDocument })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    printDocument.Print();
                }
            }
        }

        public void QuickPrint()
        {
            // Prints without a dialog, using whatever settings printDocument already holds.
            printDocument.Print();
        }

        public void PrintPreview()
        {
            using (PrintPreviewDialog dialog = new PrintPreviewDialog { Document = printDocument })
            {
                dialog.ShowDialog(this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                bbsManager.OnReceviedElectronalert -= bbsManager_OnReceviedElectronalert;
                printDocument.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
