/*
 * Department node in a tree, with a parent link and ParentId, children, a sequence, a coding and
 * an area code. It holds a direct colleague list beside GetAllColleagues. It is both a chat group
 * and a chat session, and exposes visibility as read-only Visible, ParentVisible and
 * ChildrenVisible next to the settable AllowAccess.
 */
using System.Collections.Generic;
using AlvaLix.Entities.Tools.IM;

namespace AlvaLix.Entities
{
    /// <summary>
    /// 完整的部门信息
    /// </summary>
    public interface IDepartment : IChatGroup, ISingletonObject, IChatSession
    {
        long Id { get; }

        int SeqNo { get; set; }
        string Remark { get; set; }
        string Fax { get; set; }
        IDepartment ParentDepartment { get; set; }
        string Coding { get; set; }
        IList<IDepartment> Children { get; set; }

        IList<IColleague> GetAllColleagues();
        IList<IColleague> Colleagues { get; set; }

        bool AllowAccess { get; set; }
        bool ParentVisible { get; }
        bool ChildrenVisible { get; }
        bool Visible { get; }
        long ParentId { get; set; }
        string AreaCode { get; set; }
    }
}
