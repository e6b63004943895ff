/*
 * Builds the department tree shown for a chosen display style from flat lists of department and
 * colleague nodes. ChanageStyle records the style and uses GetDepartmentNodes to pick the
 * departments that style allows. It then takes the roots and recursively attaches child
 * departments by ParentId, giving each department its colleagues. In Person style it instead
 * returns all colleagues as one sorted list. The same node objects are reused from build to build,
 * so a later call first detaches them from the previous tree using the style still stored.
 * Colleagues are ordered online first, then by position level and sequence number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AlvaLix.Common.Nodes;
using AlvaLix.Entities;
using AlvaLix.Enums;

namespace AlvaLix.ControlLib.Common.Trees.Styles
{
    /// <summary>
    /// 部门树样式
    /// </summary>
    public class DepartmentStyle
    {
        /// <summary>
        /// 是否已初始化
        /// </summary>
        private bool isLoaded;

        /// <summary>
        /// 部门显示样式
        /// </summary>
        DepartDisplayStyle departDisplayStyle;

        /// <summary>
        /// 同事显示样式
        /// </summary>
        ColleagueDisplayStyle colleagueDisplayStyle;

        public DepartmentStyle(IList<DepartmentNode> allDepartmentNodes, IList<ColleagueNode> allColleagueNodes)
        {
            this.AllDepartmentNodes = allDepartmentNodes;
            this.AllColleagueNodes = allColleagueNodes;
        }

        protected IList<DepartmentNode> AllDepartmentNodes { get; private set; }

        protected IList<ColleagueNode> AllColleagueNodes { get; private set; }

        /// <summary>
        /// “编码”最大可以接收的属性
        /// </summary>
        protected int DepartCodeMaxLength
        {
            // All returns -1 and Person 0; GetDepartmentNodes never filters by length
            // in those styles.
            get
            {
                int maxLength = -1;
                switch (departDisplayStyle)
                {
                    case DepartDisplayStyle.All:
                        maxLength = -1;
                        break;
                    case DepartDisplayStyle.FirstLevel:
                        maxLength = 4;
                        break;
                    case DepartDisplayStyle.SecondLevel:
                        maxLength = 8;
                        break;
                    case DepartDisplayStyle.Person:
                        maxLength = 0;
                        break;
                    default:
                        // Any style value not listed here throws, and so does every caller that
                        // reads this property with such a style stored.
                        throw new NotSupportedException("DepartCodeMaxLength");
                }
                return maxLength;
            }
        }

        /// <summary>
        /// 获取部门集合
        /// </summary>
        /// <param name="style">树展示样式</param>
        /// <returns>部门集合</returns>
        public IList<DepartmentNode> GetDepartmentNodes(DepartDisplayStyle style)
        {
            // Person style has no department structure. ChanageStyle takes the null result as its
            // signal to return a flat colleague list.
            if (style == DepartDisplayStyle.Person)
            {
                return null;
            }
            if (style == DepartDisplayStyle.All)
            {
                return (from dn in AllDepartmentNodes
                        orderby dn.Department.Coding
                        select dn).ToList();
            }
            // Keeps departments whose code length is within the level limit, e.g. FirstLevel keeps
            // codes of up to 4 characters.
            return (from dn in AllDepartmentNodes
                    where dn.Department.Coding.Length <= DepartCodeMaxLength
                    orderby dn.Department.Coding
                    select dn).ToList();
        }

        /// <summary>
        /// 清空子节点关系
        /// </summary>
        /// <param name="parentNode">父节点</param>
        private void ClearNodeRelation(TreeNode parentNode)
        {
            // Walks the children depth-first. A child that has its own children is recursed into
            // and then emptied through ClearAllNodes, while a child without children causes the
            // parent's collection to be cleared.
            for (int i = 0; i < parentNode.Nodes.Count; i++)
            {
                if (parentNode.Nodes[i].Nodes.Count > 0)
                {
                    ClearNodeRelation(parentNode.Nodes[i]);
                    (parentNode.Nodes[i] as DepartmentNode).ClearAllNodes();
                }
                else
                {
                    parentNode.Nodes.Clear();
                }
            }
        }

        /// <summary>
        /// 清空节点
        /// </summary>
        private void ClearNodes()
        {
            // Uses the style stored by the previous build, so the departments detached are the
            // ones that build attached.
            var nodes = this.GetDepartmentNodes(departDisplayStyle);
            if (nodes != null)
            {
                for (int i = 0; i < nodes.Count; i++)
                {
                    ClearNodeRelation(nodes[i]);
                    // Remove takes each node out of its parent or tree, and ClearAllNodes empties
                    // it, so the node can be attached afresh in the next build.
                    nodes[i].Remove();
                    nodes[i].ClearAllNodes();
                }
            }
        }

        public IList<TreeNodeBase> ChanageStyle(DepartDisplayStyle departDisplayStyle, ColleagueDisplayStyle colleagueDisplayStyle)
        {
            return ChanageStyle(null, departDisplayStyle, colleagueDisplayStyle);
        }

        /// <summary>
        /// Rebuilds the tree for a new style, rooted at the given department when there is one.
        /// </summary>
        public IList<TreeNodeBase> ChanageStyle(IDepartment department, DepartDisplayStyle departDisplayStyle, ColleagueDisplayStyle colleagueDisplayStyle)
        {
            // isLoaded is false only before the first call, when there is no earlier tree to take
            // apart. Clearing must come before the new style is stored, because ClearNodes selects
            // its nodes by the stored style.
            if (isLoaded)
            {
                ClearNodes();
            }

            this.departDisplayStyle = departDisplayStyle;
            this.colleagueDisplayStyle = colleagueDisplayStyle;
            isLoaded = true;
            var departmentNodes = GetDepartmentNodes(departDisplayStyle);

            // In Person style every colleague becomes a root, in the order produced by
            // SortColleague.
            if (departmentNodes == null)
            {
                //无经典结构
                return SortColleague(AllColleagueNodes);
            }
            // Roots are the given department, else departments with ParentId 0, ordered by SeqNo.
            IList<TreeNodeBase> rootNodeCollection = (from dn in departmentNodes
                                                      where department == null ? dn.Department.ParentId == 0 : dn.Department.Id == department.Id
                                                      orderby dn.Department.SeqNo
                                                      select dn).ToList().
                                                        ConvertAll<TreeNodeBase>(cn => cn);
            // Each root gets its colleagues and then its sub-departments, which are built
            // recursively.
            foreach (DepartmentNode parentNode in rootNodeCollection)
            {
                AddColleagueNodes(parentNode);
                BulidTree(parentNode);
            }

            return rootNodeCollection;
        }

        /// <summary>
        /// 生成部门树
        /// </summary>
        /// <param name="parentNode">父节点</param>
        private void BulidTree(DepartmentNode parentNode)
        {
            IDepartment department = parentNode.Department;
            IList<DepartmentNode> departmentNodes = GetDepartmentNodes(departDisplayStyle);
            // Re-filters by the current style at every level, so a child whose code exceeds the
            // level limit is never attached and the recursion stops there. For example, in
            // FirstLevel a department with a 4-character code gets no child departments, and the
            // colleagues of its descendants are gathered by AssignEmployeeOrder instead.
            IEnumerable<DepartmentNode> calidNodes = from d in departmentNodes
                                                     where d.Department.ParentId == department.Id
                                                     orderby d.Department.SeqNo
                                                     select d;
            foreach (DepartmentNode dn in calidNodes)
            {
                AddColleagueNodes(dn);
                parentNode.AddDepartmentNode(dn);
                BulidTree(dn);
            }
        }

        /// <summary>
        /// 添加同事节点
        /// </summary>
        /// <param name="dn">父节点</param>
        private void AddColleagueNodes(DepartmentNode dn)
        {
            var colleagueNodes = this.AssignEmployeeOrder(dn);
            foreach (ColleagueNode item in colleagueNodes)
            {
                dn.AddColleagueNode(item);
            }
        }

        private List<TreeNodeBase> SortColleague(IEnumerable<ColleagueNode> colleagueNodes)
        {
            if (colleagueNodes == null)
            {
                throw new ArgumentNullException("colleagueNodes");
            }
            // Online colleagues come first, ordered by MainPosLevel and then SeqNo. The rest
            // follow in the same order, as chosen by the style filter. For example, an online
            // colleague of level 3 is listed before an offline colleague of level 1.
            var allOnlineColleagues = from cn in colleagueNodes
                                      where cn.Colleague.Chatter != null && cn.Colleague.Chatter.IsOnline
                                      orderby cn.Colleague.MainPosLevel, cn.Colleague.SeqNo
                                      select cn;
            System.Func<ColleagueNode, bool> filterFunc = GetFilterColleagueFunc();
            var allLeisureColleagues = from cn in colleagueNodes
                                        where filterFunc(cn)
                                        orderby cn.Colleague.MainPosLevel, cn.Colleague.SeqNo
                                        select cn;
            return allOnlineColleagues.Concat(allLeisureColleagues).ToList().
                ConvertAll<TreeNodeBase>(cn => cn);
        }

        /// <summary>
        /// 获得同事收藏过滤器
        /// </summary>
        /// <returns>过滤函数</returns>
        private System.Func<ColleagueNode, bool> GetFilterColleagueFunc()
        {
            // All takes every colleague who is not online, including those with no chatter.
            // Account takes only offline colleagues who have a chatter, so colleagues without one
            // are left out of the list entirely.
            System.Func<ColleagueNode, bool> filterFunc = null;
            switch (colleagueDisplayStyle)
            {
                case ColleagueDisplayStyle.All:
                    filterFunc = cn => cn.Colleague.Chatter == null || (!cn.Colleague.Chatter.IsOnline);
                    break;
                case ColleagueDisplayStyle.Account:
                    filterFunc = cn => (cn.Colleague.Chatter != null) && (!cn.Colleague.Chatter.IsOnline);
                    break;
                default:
                    break;
            }
            return filterFunc;
        }

        private void PrintColleageNodes(IEnumerable<ColleagueNode> ColleagueNodes, bool isBeforeSort)
        {
            foreach (var item in ColleagueNodes)
            {
            }

        }

        /// <summary>
        /// A department at the deepest shown level takes the colleagues of every sub-department
        /// whose code starts with its own; e.g. with FirstLevel, code 0101 also takes 01010203.
        /// </summary>
        private List<TreeNodeBase> AssignEmployeeOrder(DepartmentNode departmentNode)
        {
            IDepartment department = departmentNode.Department;
            string departCoding = department.Coding;
            // A code length equal to the level limit marks a department at the deepest shown
            // level. In All style the limit is -1, so no department qualifies, and each department
            // gets only the colleagues whose department code matches its own exactly.
            bool hasNoChild = department.Coding.Length == DepartCodeMaxLength;
            IEnumerable<ColleagueNode> colleagueNodes = null;
            if (hasNoChild)
            {
                colleagueNodes = from cn in AllColleagueNodes
                                 where cn.Colleague.Department.Coding.StartsWith(departCoding)
                                 select cn;
            }
            else
            {
                colleagueNodes = from cn in AllColleagueNodes
                                 where cn.Colleague.Department.Coding == departCoding
                                 select cn;
            }
            if (colleagueNodes != null)
            {
                return SortColleague(colleagueNodes);
            }
            return null;
        }
    }
}
