/*
 * Bulletin window with tabs for received bulletins, sending, and send records. One instance is
 * shared through Instance, which builds a new window once the previous one has been disposed. A
 * toolbar above the tabs passes delete, export, copy and print commands to the received-bulletin
 * view, and it is visible only while the first tab is selected. Selection events from that view
 * enable or disable the toolbar items.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlvaLix.ControlLib.Tools.BBS;
using AlvaLix.ControlLib.Tools.BBS.BBSControl;
using AlvaLix.Skin;

namespace AlvaLix.ControlLib.Tools
{
    public partial class BBSForm : NormalFormBase
    {
        #region  --------------静态成员定义-----------------

        private static BBSForm instance;
        public static BBSForm Instance
        {
            get
            {
                // Closing a form disposes it, so the IsDisposed check makes the next call build a
                // new window instead of returning the dead one.
                if (instance == null || instance.IsDisposed)
                    instance = new BBSForm();
                return instance;
            }
        }
        #endregion

        #region --------------公有方法-------------------

        private BBSForm()
        {
            
            InitializeComponent();

            // Delete, export and print start disabled until the view reports a selected item.
            this.ChangeOperateEnable(false);
            copyMenuItem.Visible = false;

            //菜单功能
            this.deleteMenuItem.Click += (a, b) => this.bbsViewReceiveCtrl.Delete();
            this.exportMenuItem.Click += (a, b) => this.bbsViewReceiveCtrl.Export();
            this.copyMenuItem.Click += (a, b) => this.bbsViewReceiveCtrl.Copy();
            this.tsmPrint.Click += (a, b) => this.bbsViewReceiveCtrl.Print();
            this.tsmQuickPrint.Click += (a, b) => this.bbsViewReceiveCtrl.QuickPrint();
            this.tsmPrintPreview.Click += (a, b) => this.bbsViewReceiveCtrl.PrintPreview();
            // Index 0 is the received tab; removing the send tab below does not change that index.
            this.tabCtrl.SelectedIndexChanged += (a, b) => this.panel1.Visible = (this.tabCtrl.SelectedIndex == 0);

            // Without bulletin permission the send tab is removed, which leaves the received and
            // send-record tabs.
            if (!AlvaLix.Services.ManagerFacade.PermissionManager.Functions.AllowBBS)
                tabCtrl.TabPages.Remove(tabPageSend);
           
            this.bbsViewReceiveCtrl.SelectionChanged += new EventHandler(bbsViewReceiveCtrl_SelectionChanged);
            this.bbsViewReceiveCtrl.ItemSelectionChanged += new BBSViewReceiveCtrl.ItemSelectionChangedEventHandler(bbsViewReceiveCtrl_ItemSelectionChanged);
        }


        void bbsViewReceiveCtrl_ItemSelectionChanged(object sender, bool ifSelected)
        {
            ChangeOperateEnable(ifSelected);
        }

        void bbsViewReceiveCtrl_SelectionChanged(object sender, EventArgs e)
        {
            BBSViewReceiveCtrl bbs = sender as BBSViewReceiveCtrl;
            // Copy follows the view's IfSelection, which is separate from the item selection that
            // drives delete, export and print.
            this.copyMenuItem.Enabled = bbs.IfSelection;
        }
        #endregion

        #region------------------私有方法-------------------

        /// <summary>
        /// Disabling the print drop-down button also blocks its three print entries.
        /// </summary>
        private void ChangeOperateEnable(bool enable)
        {
            deleteMenuItem.Enabled = enable;
            exportMenuItem.Enabled = enable;
            printMenuItem.Enabled = enable;
        }
        #endregion
    }
}
