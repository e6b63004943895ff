/*
 * Shared base for work group setup pages: it adds a bold title label docked at the top and holds
 * the work group being edited. On load it decides canDo and then calls SetControlStatus.
 * Subclasses override that method to lock their inputs, and should read canDo only after the base
 * OnLoad has run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Common.Pages;
using AlvaLix.Entities;
using AlvaLix.Services;

namespace AlvaLix.Tools.IM.Control.Group.Setup
{
    /// <summary>
    /// 工作组设置页（创建向导和设置窗体共用）：顶部显示页标题；新建的工作组或自己创建的
    /// 工作组可以修改（canDo）
    /// </summary>
    [ToolboxItem(false)]
    public abstract class WGSetupPageBase : PageControlBase
    {
        private readonly Label lblTitle = new Label();
        protected IWorkGroup workGroup;
        protected bool canDo = true;

        protected WGSetupPageBase()
        {
            lblTitle.Dock = DockStyle.Top;
            lblTitle.Height = 36;
            lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            lblTitle.Font = new Font(Font, FontStyle.Bold);
            Controls.Add(lblTitle);
        }

        protected WGSetupPageBase(IWorkGroup workGroup, string title)
            : this()
        {
            this.workGroup = workGroup;
            Title = title;
        }

        /// <summary>
        /// 页的主题，向导中用作页标题
        /// </summary>
        public abstract string Subject { get; }

        public string Title
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        public IWorkGroup WorkGroup
        {
            get { return workGroup; }
            set { workGroup = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // A page may edit when there is no work group yet, when the group has no owner, or
            // when the owner's bare JID equals the current user's. Comparing bare JIDs means
            // another resource of the same account also counts as the owner.
            canDo = workGroup == null || workGroup.OwnerJid == null
                || workGroup.OwnerJid.Bare == ManagerFacade.SessionManager.Myself.Jid.Bare;
            SetControlStatus();
        }

        protected virtual void SetControlStatus()
        {
        }
    }
}
