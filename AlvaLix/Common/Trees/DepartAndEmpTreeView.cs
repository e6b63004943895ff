/*
 * Builds a Windows Forms tree of departments and colleagues, used to pick a contact, show a
 * context menu and open chats. BuildTree fills the department and colleague node lists through
 * virtual factory methods, wraps them in a DepartmentStyle, then applies the stored department
 * display style, which ends in the virtual LoadSortNodes that subclasses override to place nodes
 * in the tree. The current user's base setting supplies the starting display styles and raises
 * change events that re-run LoadSortNodes, and Dispose removes those subscriptions. When a
 * colleague's status moves to or from online, that colleague's department children are re-sorted
 * with online colleagues first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AlvaLix.Entities;
using AlvaLix.ControlLib;
using AlvaLix.ControlLib.Common.Trees;
using AlvaLix.ControlLib.Common.Trees.Styles;
using AlvaLix.Enums;
using AlvaLix.Common.Nodes;
using AlvaLix.Setting;
using AlvaLix.Services;
using AlvaLix.ControlLib.Common.Trees.Nodes;
using AlvaLix.Common;

namespace AlvaLix.Common.Trees
{
    public class DepartAndEmpTreeView : ChatterTreeView, IContactsToBeSelected, ITreeViewBulider
    {
        /// <summary>
        /// Single menu shared by all nodes, emptied and refilled from the selected node on each
        /// BuildContextMenu call.
        /// </summary>
        private ContextMenuStrip contextMenuStrip1;
        private System.ComponentModel.IContainer components;
        protected List<DepartmentNode> departmentNodes;
        protected List<ColleagueNode> colleagueNodes;
        protected DepartmentStyle departmentStyle;
        protected DepartDisplayStyle departDisplayStyle;
        protected ColleagueDisplayStyle colleagueDisplayStyle;
        /// <summary>
        /// Source of both display styles and of their change events; it stays null in design mode
        /// or when no user is signed in, and BuildTree dereferences it without a check, so
        /// BuildTree needs a constructor that ran with a current user.
        /// </summary>
        private UserBaseSetting myUserBaseSetting;
        public bool IsShowCard
        {
            get { return isShowCard; }
            set { isShowCard = value; }
        }
        /// <summary>
        /// Defaults to true, so BuildTree attaches a ColleagueCardManager unless this is set to
        /// false before BuildTree runs.
        /// </summary>
        private bool isShowCard = true;
        public DepartAndEmpTreeView()
        {
            this.InitializeComponent();
            this.ContextMenuStrip = this.contextMenuStrip1;
            // Session data is read only at run time with a signed-in user; otherwise both display
            // styles keep their enum defaults.
            if (!this.DesignMode && SessionManager.Instance.Myself != null)
            {
                this.myUserBaseSetting = SessionManager.Instance.Myself.UserBaseSetting;
                this.departDisplayStyle = myUserBaseSetting.DepartDisplayStyle;
                this.colleagueDisplayStyle = myUserBaseSetting.ColleagueDisplayStyle;
            }
        }
        #region IContactsToBeSelected Members

        /// <summary>
        /// Always returns an array, never null: one contact when the selected node is a
        /// ColleagueNode, otherwise an empty array.
        /// </summary>
        public IEnumerable<IContact> GetSelectedContacts()
        {
            // 先假设只取联系人，不看多选
            if (this.SelectedNode != null && this.SelectedNode is ColleagueNode)
            {
                IContact colleague = (this.SelectedNode as ColleagueNode).Colleague;
                return new IContact[] { colleague };
            }
            return new IContact[0];
        }

        #endregion

        /// <summary>
        /// Each list and the style object are created only while still null, so calling BuildTree
        /// again reuses the nodes built the first time and only re-applies the display style.
        /// </summary>
        public void BuildTree()
        {
            // Repainting is held off until the style is applied and LoadSortNodes has placed the
            // nodes.
            this.BeginUpdate();
            if (this.departmentNodes == null)
            {
                this.departmentNodes = CreateDepartNodes();
            }
            if (this.colleagueNodes == null)
            {
                this.colleagueNodes = CreateColleagueNodes();
            }
            if (this.departmentStyle == null)
            {
                this.departmentStyle = new DepartmentStyle(this.departmentNodes, this.colleagueNodes);
            }
            // Called directly here on the UI thread; it stores the style and runs LoadSortNodes,
            // which does the actual placement.
            ChanageDepartStyle(this.departDisplayStyle);
            this.EndUpdate();
            if (this.isShowCard)
            {
                new ColleagueCardManager(this);
            }
            // Later style changes in the user's settings reach ChanageDepartStyle and
            // ChangeColleagueStyle; Dispose detaches both handlers.
            myUserBaseSetting.DepartDisplayStyleChanged += new DepartDisplayStyleChangedHandler(ChanageDepartStyle);
            myUserBaseSetting.ColleagueDisplayStyleChanged += new ColleagueDisplayStyleChangedHandler(ChangeColleagueStyle);
        }
        /// <summary>
        /// The base returns null; a subclass that does not override this leaves departmentNodes
        /// null when it is passed to DepartmentStyle.
        /// </summary>
        protected virtual List<DepartmentNode> CreateDepartNodes()
        {
            return null;
        }
        protected virtual List<ColleagueNode> CreateColleagueNodes()
        {
            return null;
        }
        /// <summary>
        /// Skips colleagues that have no department or whose department denies access. The image
        /// index is set only when GetImageIndex returns 0 or more, and only colleagues with a
        /// Chatter are registered as chatter nodes. Every kept node gets its message event
        /// subscription before being returned.
        /// </summary>
        protected List<ColleagueNode> CreateColleagueNodes(IEnumerable<IColleague> colleagues)
        {
            List<ColleagueNode> retNodes = new List<ColleagueNode>();
            foreach (IColleague cg in colleagues)
            {
                if (cg.Department == null || cg.Department.AllowAccess==false)
                {
                    continue;
                }
                ColleagueNode cgNode = new ColleagueNode(cg);
                int imageIndex = GetImageIndex(cgNode);
                if (imageIndex >= 0)
                {
                    cgNode.SelectedImageIndex = imageIndex;
                    cgNode.ImageIndex = imageIndex;
                }
                if (cg.Chatter != null)
                {
                    this.RegisterChatterNode(cg, cgNode);
                }
                SubscribeMessageEvent(cgNode);
                retNodes.Add(cgNode);
            }

            return retNodes;
        }
        #region 事件
        /// <summary>
        /// When called off the control's thread, it re-posts itself with BeginInvoke and returns,
        /// so the re-sort then runs later on the UI thread. Unlike ChangeColleagueStyle, it
        /// re-sorts even when the style has not changed.
        /// </summary>
        public void ChanageDepartStyle(DepartDisplayStyle displayStyle)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new DepartDisplayStyleChangedHandler(ChanageDepartStyle), new object[] { displayStyle });
                return;
            }
            this.departDisplayStyle = displayStyle;
            LoadSortNodes();
        }
        /// <summary>
        /// Returns early when the style is unchanged, so no re-sort is done for a repeated value;
        /// it does not switch threads.
        /// </summary>
        private void ChangeColleagueStyle(ColleagueDisplayStyle displayStyle)
        {
            if (this.colleagueDisplayStyle == displayStyle)
            {
                return;
            }
            this.colleagueDisplayStyle = displayStyle;
            LoadSortNodes();
        }
        #endregion
        #region 排序等方法

        /// <summary>
        /// 加载排序节点
        /// </summary>
        protected virtual void LoadSortNodes()
        {

        }
        /// <summary>
        /// OfType keeps only DepartmentNode entries, so colleague nodes in the array are ignored.
        /// </summary>
        protected void RefreshDeptmentNodeText(TreeNodeBase[] nodes)
        {
            IEnumerable<DepartmentNode> deptmemtNodes = nodes.OfType<DepartmentNode>();
            if (deptmemtNodes != null)
            {
                foreach (DepartmentNode deptmentNode in deptmemtNodes)
                {
                    deptmentNode.RefreshDeptmentNodeText();
                }
            }
        }
        /// <summary>
        /// 对员工对象进行排序
        /// 在线状态的排最前面， 靠职位级别排序， 最后按名字排序。
        /// </summary>
        /// <param name="colleagueNodes"></param>
        /// <returns></returns>
        protected ColleagueNode[] SortColleague(IEnumerable<ColleagueNode> colleagueNodes, ColleagueNode curNode)
        {
            // A null sequence throws; an empty one yields an empty array.
            if (colleagueNodes == null)
            {
                throw new ArgumentNullException("colleagueNodes");
            }
            // A colleague counts as online only when it has a Chatter whose IsOnline is true; all
            // others, including those without a Chatter, fall into the offline group. Each group
            // is ordered by MainPosLevel, then Name. Example: online B (level 1), online A (level
            // 2), offline C (level 1) gives B, A, C, so an offline colleague never comes before an
            // online one whatever its level.
            IEnumerable<ColleagueNode> onlineChatters = from cn in colleagueNodes
                                                        where cn.Colleague.Chatter != null && cn.Colleague.Chatter.IsOnline == true
                                                        orderby cn.Colleague.MainPosLevel ascending, cn.Colleague.Name ascending
                                                        select cn;

            IEnumerable<ColleagueNode> offlineChatters = from cn in colleagueNodes
                                                         where cn.Colleague.Chatter == null || cn.Colleague.Chatter.IsOnline == false
                                                         orderby cn.Colleague.MainPosLevel ascending, cn.Colleague.Name ascending
                                                         select cn;
            return onlineChatters.Concat(offlineChatters).ToArray();
        }
        protected override void OnAfterChatterChanged(TreeNode curNode, OnlineStatus newStatus, OnlineStatus oldStatus)
        {
            // The base handling runs first, whether or not a re-sort follows.
            base.OnAfterChatterChanged(curNode, newStatus, oldStatus);
            // While the current user is offline, no re-sorting is done on a colleague's status
            // change.
            if ((ManagerFacade.SessionManager.Myself as AlvaLix.Entities.Impl.Chatter).OnlineState == OnlineStatus.Offline)
            {
                return;
            }
            //人上线或者人下线都排列。
            if (newStatus == OnlineStatus.Online || oldStatus == OnlineStatus.Online)
            {
                if (curNode is ColleagueNode)
                {
                    // Both are resumed after the lock, so drawing and layout stay paused during
                    // the whole rebuild.
                    this.BeginUpdate();
                    this.SuspendLayout();
                    lock (this)
                    {
                        ColleagueNode cn = curNode as ColleagueNode;
                        ColleagueNode[] sortedColleagueNodes = null;
                        // Only nodes whose parent is a DepartmentNode are re-sorted. The parent's
                        // children are cleared and re-added as sorted colleagues first, then its
                        // sub-department nodes, so colleagues always come before sub-departments
                        // after a status change.
                        if (curNode.Parent is DepartmentNode)
                        {
                            DepartmentNode parentNode = cn.Parent as DepartmentNode;
                            sortedColleagueNodes = this.SortColleague(parentNode.ColleagueNodes, cn);
                            parentNode.Nodes.Clear();
                            parentNode.Nodes.AddRange(sortedColleagueNodes);
                            parentNode.Nodes.AddRange(parentNode.DepartmentNodes.ToArray());
                        }
                    }
                    this.ResumeLayout();
                    this.EndUpdate();
                }

            }
        }
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="ColleagueNodes"></param>
        /// <param name="curNode"></param>
        /// <param name="isBeforeSort"></param>
        private void PrintColleageNodes(IEnumerable<ColleagueNode> ColleagueNodes, ColleagueNode curNode, bool isBeforeSort)
        {
            foreach (ColleagueNode cg in ColleagueNodes)
            {
            }
        }
        #endregion
        #region 内部辅助的方法和类型
        /// <summary>
        /// 给部门生成菜单树
        /// </summary>
        /// <param name="node">部门树</param>
        private void RecursiveDeptmentTree(DepartmentNode parentNode)
        {
            // The CreateDepartNodeCtrl hook runs before the null check, so it is called even for a
            // node without a department.
            this.CreateDepartNodeCtrl(parentNode);
            //创建文件目录下的联系人
            IDepartment dept = parentNode.Department;
            if (dept == null)
            {
                return;
            }
            // Children are then built depth-first: each child department gets a node with its
            // image, is attached to its parent, and is expanded in turn by the recursive call.
            BuildColleagues(parentNode);
            foreach (IDepartment childDept in dept.Children)
            {
                DepartmentNode childNode = new DepartmentNode(childDept);
                int imageIndex = GetImageIndex(childNode);
                if (imageIndex >= 0)
                {
                    childNode.SelectedImageIndex = imageIndex;
                    childNode.ImageIndex = imageIndex;
                }
                parentNode.AddDepartmentNode(childNode);
                RecursiveDeptmentTree(childNode);
            }
        }
        /// <summary>
        /// A department that denies access gets no colleague nodes, but RecursiveDeptmentTree still
        /// goes on into its child departments.
        /// </summary>
        private void BuildColleagues(DepartmentNode dNode)
        {
            IDepartment dept = dNode.Department;
            if (!dept.AllowAccess)
            {
                return;
            }
            foreach (IColleague colleague in dept.Colleagues)
            {
                // Colleagues pass or fail IsVisibe one by one; the base version accepts every
                // colleague, and subclasses override it to hide some.
                if (IsVisibe(colleague))
                {
                    ColleagueNode clgNode = new ColleagueNode(colleague);
                    int imageIndex = GetImageIndex(clgNode);
                    if (imageIndex >= 0)
                    {
                        clgNode.SelectedImageIndex = imageIndex;
                        clgNode.ImageIndex = imageIndex;
                    }
                    if (colleague.Chatter != null)
                    {
                        this.RegisterChatterNode(colleague, clgNode);
                    }
                    SubscribeMessageEvent(clgNode);
                    dNode.AddColleagueNode(clgNode);
                }
            }
        }
        protected virtual bool IsVisibe(IColleague colleague)
        {
            return true;
        }
        /// <summary>
        /// 用于为树型节点赋值
        /// </summary>
        /// <param name="node">部门树</param>
        protected virtual void AfterBuildTree(DepartmentNode node)
        {
        }
        /// <summary>
        /// 创建目录节点控件
        /// </summary>
        /// <param name="node"></param>
        protected virtual void CreateDepartNodeCtrl(DepartmentNode node)
        {
        }

        #endregion

        #region 右键菜单
        /// <summary>
        /// The menu is cleared first, so a node that offers no items, or returns null items, shows
        /// an empty menu. For contact entities the contact's name is put in the menu's Tag before
        /// the UI plugins are loaded into the menu.
        /// </summary>
        protected override void BuildContextMenu()
        {
            this.contextMenuStrip1.Items.Clear();

            if (this.SelectedNode is IBindContextMenuNode)
            {
                IBindContextMenuNode bindNode = this.SelectedNode as IBindContextMenuNode;
                ToolStripItem[] dpMenuItems = bindNode.GetMenuItems();
                if (dpMenuItems != null)
                {
                    this.contextMenuStrip1.Items.AddRange(dpMenuItems);
                    if (bindNode.Entity is IContactObject)
                    {
                        this.contextMenuStrip1.Tag = (bindNode.Entity as IContactObject).Name;
                        PluginImplUtil.Commons.LoadUserinterfacePlugins(this.contextMenuStrip1);
                    }
                }
            }
        }

        #endregion

        #region 其他

        /// <summary>
        /// A colleague without a Chatter opens nothing.
        /// </summary>
        protected void OpenChatForm(ColleagueNode employeeNode)
        {
            IColleague colleague = employeeNode.Colleague;
            if (colleague.Chatter != null)
            {
                SingletonFormManager<Forms.ChatForm>.Show(colleague.Chatter);
            }
        }
        #endregion

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Handlers are removed whether or not disposing is true. Removal with new delegate
        /// instances works because .NET delegates compare equal when their target and method match.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (myUserBaseSetting != null)
            {
                myUserBaseSetting.DepartDisplayStyleChanged -= new DepartDisplayStyleChangedHandler(ChanageDepartStyle);
                myUserBaseSetting.ColleagueDisplayStyleChanged -= new ColleagueDisplayStyleChangedHandler(ChangeColleagueStyle);
            }
            base.Dispose(disposing);
        }
    }

}
