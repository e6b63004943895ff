/*
 * Specializes the tab-manager panel for one department, whose member list becomes the default page
 * and the first entry in the tab set. When a tab closes, it shows the last page still open, or
 * returns to the default view once one page or none is left.
 */
using System;
using System.Windows.Forms;

using AlvaLix.Entities;
using AlvaLix.Common;

namespace AlvaLix.Tools.IM.Control.Group
{
    public partial class DepartmentManagerContainer : ManagerPanelBase
    {
        public DepartmentManagerContainer()
        {
            InitializeComponent();
        }
        private IDepartment department = null;
        /// <summary>
        /// Must be set before the control loads, because OnLoad passes it to the member-list page
        /// it creates.
        /// </summary>
        public IDepartment Department
        {
            get { return department; }
            set { department = value; }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            DepartmentMemberListControl ctrlMember = new DepartmentMemberListControl(Department);
            ctrlMember.TabContainer = this;
            this.navigatePanel.Controls.Add(ctrlMember.IndexControl as UserControl);
            this.defaultCtrl = ctrlMember;//部门通讯录控件
            this.tabPageSet.AddLast(ctrlMember);
            if (!DesignMode)
            {
            	ShowInfo();
            }
        }

        protected override void ShowTabWhenRemoved()
        {
            // 移除后，显示最后一个
            if (this.tabPageSet.Count > 1)
            {
                ShowTab(this.tabPageSet.Last.Value);
            }
            else
            {
                ShowInfo();
            }
            base.ShowTabWhenRemoved();
        }
    }
}
