/*
 * Provides a department tree limited to the signed-in user's own department. The constructor finds
 * that department through the user's bare JID, and the overridden creation methods build one fixed
 * department node plus colleague nodes for its members only. Loading replaces all root nodes,
 * expands the first one and refreshes the department texts. Double-clicking a colleague opens a
 * chat with that colleague, and double-clicking a department node opens the chat for the user's
 * department.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AlvaLix.Common.Nodes;
using AlvaLix.ControlLib.Common.Trees.Nodes;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Enums;
using AlvaLix.Resource;
using AlvaLix.Services;

namespace AlvaLix.ControlLib.Common.Trees
{
    public class DepartGroupTreeView : AlvaLix.Common.Trees.DepartAndEmpTreeView
    {
        private IDepartment mySelfDepart;
        public DepartGroupTreeView() : base()
        {
            // The lookup is skipped in the designer. When no user is signed in, mySelfDepart stays
            // null.
            if (!DesignMode)
            {
                if (ManagerFacade.SessionManager.Myself != null)
                {
                    // Only the bare JID, without a resource part, is used as the key for finding
                    // the colleague record.
                    string myself = ((Chatter)ManagerFacade.SessionManager.Myself).Jid.Bare;
                    mySelfDepart = ManagerFacade.StructureManager.FindColleague(myself).Department;
                }
            }
        }
        

        protected override void LoadSortNodes()
        {
            // BeginUpdate and EndUpdate keep the tree from repainting while the nodes are cleared
            // and re-added.
            BeginUpdate();
            TreeNodeBase[] nodes = departmentStyle.ChanageStyle(mySelfDepart,
                DepartDisplayStyle.All, colleagueDisplayStyle).ToArray();

            Nodes.Clear();
            Nodes.AddRange(nodes);

            if (nodes.Length > 0)
            {
                nodes[0].Expand();
                RefreshDeptmentNodeText(nodes);
            }
            
            EndUpdate();
            Invalidate();
        }

        protected override List<DepartmentNode> CreateDepartNodes()
        {
            DepartmentFixedNode deptNode = new DepartmentFixedNode(mySelfDepart);
            deptNode.ImageIndex = GetImageIndex(deptNode);
            SubscribeMessageEvent(deptNode);
            return new List<DepartmentNode>() { deptNode };
        }

        protected override List<ColleagueNode> CreateColleagueNodes()
        {
            return CreateColleagueNodes(mySelfDepart.Colleagues);
        }

        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {  
            base.OnNodeMouseDoubleClick(e);   

            if (e.Node is ColleagueNode)
            {
                ///选择的是联系人
                OpenChatForm(e.Node as ColleagueNode);
            } else if (e.Node is DepartmentNode)
            {
                // Every department node opens the chat for mySelfDepart, not for the clicked
                // node's own department.
                SingletonFormManager<AlvaLix.Tools.IM.DepartmentChatForm>.Show(mySelfDepart);
            }
        }
    }
}
