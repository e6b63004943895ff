/*
 * Root node of the organisation tree that rebuilds its caption from its direct children whenever
 * UpdateText is called. Department nodes add their own online and total counts. Each colleague
 * node adds one to the total, and one to online when it has a chatter whose state is not Offline.
 */
using System.Windows.Forms;
using AlvaLix.Common.Nodes;
using AlvaLix.Entities;
using AlvaLix.Services;
using AlvaLix.Xmpp.Protocol.Iq.Sys;

namespace AlvaLix.ControlLib.Common.Trees.Nodes
{
    /// <summary>
    /// 组织结构树的公司根结点：固定展开，文字为“公司名 (在线人数/总人数)”
    /// </summary>
    public class DepartmentRootNode : TreeNode, IFixedNode
    {
        public void UpdateText()
        {
            int online = 0, total = 0;
            foreach (TreeNode node in Nodes)
            {
                DepartmentNode dn = node as DepartmentNode;
                ColleagueNode cn = node as ColleagueNode;
                if (dn != null)
                {
                    online += dn.OnlineColleagueCount;
                    total += dn.TotalColleagueCount;
                }
                else if (cn != null)
                {
                    total++;
                    online += cn.Colleague.Chatter != null && cn.Colleague.Chatter.OnlineState != OnlineStatus.Offline ? 1 : 0;
                }
            }
            ServerArgs args = ManagerFacade.SystemManager.ServerArgs;
            string company = args == null || string.IsNullOrEmpty(args.CompanyName) ? AlvaLix.Resource.Properties.Resources.TEXT_TREE_NODE_GROUP : args.CompanyName;
            // For example, a department at 3/10 plus two colleagues, one online, gives "name
            // (4/12)". Without a known company name, a resource text is used instead.
            Text = company + " (" + online + "/" + total + ")";
            if (TreeView != null)
            {
                TreeView.Invalidate(Bounds);
            }
        }
    }
}
