/*
 * Shows the chat history of a department in a tab. The constructor that takes a department builds
 * an ImManageControl that fills the page, and OnLoad binds it to that department. The
 * parameterless constructor does not call InitializeComponent, so pages built that way have no
 * ImManageControl.
 */
using AlvaLix.Entities;
using AlvaLix.Resource;
using AlvaLix.Tools.History;
using AlvaLix.Tools.IM.Tab;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlvaLix.Tools.IM.Control.Group
{
    [ToolboxItem(false)]
    public class DepartmentChatHistoryTabPage : DepartmentPageBase, IChatHistoryTabPage
    {
        private ImManageControl imManageControl1;

        public DepartmentChatHistoryTabPage()
        {
        }

        public DepartmentChatHistoryTabPage(IDepartment department)
            : base(department)
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The binding waits for load, after the base class has handled it.
            this.imManageControl1.BindDataToList(this.department);
        }

        public override string Title
        {
            get
            {
                // The tab title is the TabPageChat message from the resources.
                return Resource.AppMessage.GetMessage(Resource.Properties.Resources.TabPageChat);
            }
        }

        private void InitializeComponent()
        {
            this.imManageControl1 = new ImManageControl();
            this.SuspendLayout();
            this.imManageControl1.Dock = DockStyle.Fill;
            this.imManageControl1.Location = new Point(0, 0);
            this.imManageControl1.Name = "imManageControl1";
            this.imManageControl1.Size = new Size(363, 383);
            this.imManageControl1.TabIndex = 1;
            this.Controls.Add(this.imManageControl1);
            this.Name = "DepartmentChatHistoryTabPage";
            this.Size = new Size(363, 383);
            this.ResumeLayout(false);
        }
    }
}
