/*
 * Two history tab pages, one for a private chat and one for a work group, each fill themselves
 * with a docked ImManageControl and bind it to data when loaded. The private chat page binds
 * Chatter, and the work group page binds workGroup. Both titles come from the same TabPageChat
 * resource through AppMessage.GetMessage.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AlvaLix.Entities;
using AlvaLix.Resource;
using AlvaLix.Tools.History;
using AlvaLix.Tools.IM.Tab;

namespace AlvaLix.Tools.IM.Control
{
    [ToolboxItem(false)]
    public class PrivateChatHistoryTabPage : TabPageBase, IChatHistoryTabPage
    {
        private IContainer components;
        private ImManageControl imManageControl1;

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
            this.imManageControl1 = new AlvaLix.Tools.History.ImManageControl();
            this.SuspendLayout();
            // 
            // imManageControl1
            // 
            this.imManageControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imManageControl1.Location = new System.Drawing.Point(0, 0);
            this.imManageControl1.Name = "imManageControl1";
            this.imManageControl1.Size = new System.Drawing.Size(363, 434);
            this.imManageControl1.TabIndex = 0;
            // 
            // PrivateChatHistoryTabPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.imManageControl1);
            this.Name = "PrivateChatHistoryTabPage";
            this.Size = new System.Drawing.Size(363, 434);
            this.ResumeLayout(false);

        }

        public PrivateChatHistoryTabPage()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Action dw = delegate()
            {
                this.imManageControl1.BindDataToList(Chatter);
            };
            
            // BeginInvoke queues the binding on the control's UI thread, so it runs after OnLoad
            // returns rather than inside it; the returned result is never waited on.
            var ar = this.BeginInvoke(dw);
        }

        #region ITabPage 成员

        /// <summary>
        /// The text comes from AppMessage's lookup of the TabPageChat resource, so it changes only
        /// through that resource.
        /// </summary>
        public override string Title
        {
            get
            {
                return AppMessage.GetMessage(Resource.Properties.Resources.TabPageChat);
            }
        }
        #endregion
    }
}
namespace AlvaLix.ControlLib.Tools.IM.Control.Group.WorkGroup
{
    using System.ComponentModel;

    using AlvaLix.Entities;
    using AlvaLix.Resource;
    using AlvaLix.Resource.Properties;
    using AlvaLix.Tools.History;
    using AlvaLix.Tools.IM.Control.Group;

    public class WorkGroupHistoryTabPage : WorkGroupPageBase
    {
        private IContainer components;
        private ImManageControl imManageControl1;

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
            this.imManageControl1 = new ImManageControl();
            this.SuspendLayout();
            // 
            // imManageControl1
            // 
            this.imManageControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imManageControl1.Location = new System.Drawing.Point(0, 0);
            this.imManageControl1.Name = "imManageControl1";
            this.imManageControl1.Size = new System.Drawing.Size(363, 383);
            this.imManageControl1.TabIndex = 2;
            // 
            // WorkGroupHistoryTabPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.imManageControl1);
            this.Name = "WorkGroupHistoryTabPage";
            this.Size = new System.Drawing.Size(363, 383);
            this.ResumeLayout(false);
        }

        public WorkGroupHistoryTabPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands the work group to the base class before the child controls are built.
        /// </summary>
        public WorkGroupHistoryTabPage(IWorkGroup workGroup)
            : base(workGroup)
        {
            InitializeComponent();
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Unlike the private chat page, this binding runs synchronously inside OnLoad.
            this.imManageControl1.BindDataToList(workGroup);
        }

        #region ITabPage 成员

        public override string Title
        {
            get { return AppMessage.GetMessage(Resources.TabPageChat); }
        }
        #endregion
    }
}
