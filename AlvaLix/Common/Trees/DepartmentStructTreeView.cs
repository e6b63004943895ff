/*
 * A concrete department tree that builds nodes from all departments and colleagues, shows them
 * under one root node, and opens a chat on double-click or Enter. Outside design mode the
 * constructor adds the root. LoadSortNodes, reached through the base BuildTree and the
 * style-change events, asks the department style for the ordered top-level nodes and puts them
 * under the root in place of the old ones. Online-count changes are passed up through each
 * department ancestor.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlvaLix.Entities;
using AlvaLix.Common.Nodes;
using System.Resources;
using AlvaLix.Properties;
using AlvaLix.ControlLib.Common.Trees.Nodes;
using AlvaLix.ControlLib.Common.Trees.Styles;
using System.Threading;
namespace AlvaLix.Common.Trees
{
    public class DepartmentStructTreeView : DepartAndEmpTreeView
    {
        private System.ComponentModel.IContainer components;
        private DepartmentRootNode rootNode;
        /// <summary>
        /// Loaded in the constructor and disposed in Dispose.
        /// </summary>
        private Image msgArrivalImage;
        private ToolTip toolTip1;

        private Dictionary<ColleagueNode, System.Windows.Forms.Timer> dicTimers = new Dictionary<ColleagueNode, System.Windows.Forms.Timer>();
        public DepartmentStructTreeView()
        {

            this.InitializeComponent();
            msgArrivalImage = GetImage("MsgArrival");
            if (!this.DesignMode)
            {
                // The root exists only at run time, and LoadSortNodes dereferences it, so the tree
                // must not be built in design mode.
                this.rootNode = new DepartmentRootNode();
                int rootImageIndex = GetImageIndex(this.rootNode);
                this.rootNode.ImageIndex = rootImageIndex;
                this.rootNode.SelectedImageIndex = rootImageIndex;
                this.Nodes.Add(this.rootNode);
            }
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // Departments_TreeView
            // 
            this.HideSelection = false;
            this.Indent=15;   
            this.ResumeLayout(false);
            
        }

        /// <summary>
        /// Enter on a selected node is turned into a left-button double-click at the node's
        /// position, so both act the same way; the key is marked handled only when a node is
        /// selected.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter)
            {
                TreeNode curNode = this.SelectedNode;
                if (curNode != null)
                {
                    this.OnNodeMouseDoubleClick(new TreeNodeMouseClickEventArgs(
                        curNode, MouseButtons.Left, 2, curNode.Bounds.X, curNode.Bounds.Y));
                    e.Handled = true;
                }
            }
        }

        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseDoubleClick(e);
            if (e.Node is ColleagueNode)
            {
                this.OpenChatForm(e.Node as ColleagueNode);
            }
        }

        #region 事件

        protected override void LoadSortNodes()
        {
            base.LoadSortNodes();
            this.BeginUpdate();
            // The style returns the ordered top-level nodes for both the department and colleague
            // display styles, and they replace all of the root's current children.
            TreeNodeBase[] sortNodes = this.departmentStyle.ChanageStyle(departDisplayStyle,
                colleagueDisplayStyle).ToArray();
            this.rootNode.Nodes.Clear();
            this.rootNode.Nodes.AddRange(sortNodes);
            // The root is also published through a static field, so other code can reach the
            // current root.
            GlobalDepartmentRootNode.rootNode = rootNode;
            //此方法会刷新rootnode
            this.rootNode.UpdateText();
            this.rootNode.Expand();
            // Node text is refreshed only when there are nodes to refresh.
            if (sortNodes.Length > 0)
            {
                this.RefreshDeptmentNodeText(sortNodes);
            }
            
            this.EndUpdate();
            Invalidate();
        }
        #endregion
        #region 内部辅助的方法和类型 有关创建数据的方法。
        /// <summary>
        /// 使用静态创建方式
        /// </summary>
        protected override List<DepartmentNode> CreateDepartNodes()
        {
            // Returns a flat list of every department that allows access, with its image set when
            // GetImageIndex returns 0 or more; how they nest is left to DepartmentStyle.
            List<DepartmentNode> retList = new List<DepartmentNode>();
            foreach (IDepartment dpt in AlvaLix.Entities.Impl.Department.All.Values)
            {
                if (dpt.AllowAccess == false)
                {
                    continue;
                }
                DepartmentNode dptNode = new DepartmentNode(dpt);
                int imageIndex = GetImageIndex(dptNode);
                if (imageIndex >= 0)
                {
                    dptNode.SelectedImageIndex = imageIndex;
                    dptNode.ImageIndex = imageIndex;
                }
                retList.Add(dptNode);
            }
            return retList;
        }

        protected override List<ColleagueNode> CreateColleagueNodes()
        {
            return CreateColleagueNodes(AlvaLix.Entities.Impl.Colleague.All.Values);
        }

        #endregion

        #region 排序

        /// <summary>
        /// Walks upward and updates the text of each department ancestor. Example: a colleague in
        /// C, under B, under A updates C, then B, then A. It stops at a parent that is null or is
        /// not a DepartmentNode.
        /// </summary>
        protected override void ChangeOnlineStateCount(TreeNode parentNode, bool ifOnline)
        {
            base.ChangeOnlineStateCount(parentNode, ifOnline);
            if (parentNode != null && parentNode is DepartmentNode)
            {
                DepartmentNode dptNode = parentNode as DepartmentNode;
                dptNode.UpdateText();
                this.ChangeOnlineStateCount(dptNode.Parent as DepartmentNode, ifOnline);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The tooltip and image are disposed only on an explicit Dispose, not from
            // finalization.
            if (disposing)
            {
                if (toolTip1 != null)
                {
                    toolTip1.Dispose();
                }
                if (msgArrivalImage != null)
                {
                    this.msgArrivalImage.Dispose();
                }
            }
            base.Dispose(disposing);
        }

    }

}
