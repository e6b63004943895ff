/*
 * Chatter wrapper for company search results, with the same members as IColleague. It holds a
 * department by reference and by Id, a position list with read-only main position, level and
 * joined names, and a user name. It also has a photo path and image, an access flag, vCard request
 * state and a sequence number.
 */
using System.Collections.Generic;
using System.Drawing;
using AlvaLix.Entities.Base;

namespace AlvaLix.Entities.Contact
{
    public interface ISearchCompany : IChatterWrapper
    {
        IDepartment Department { get; set; }

        IList<IPosition> Positions { get; set; }

        IPosition MainPosition { get; }
        int MainPosLevel { get; }

        string PositionNames { get; }

        string UserName { get; set; }
        long DepartmentId { get; set; }
        string Photo { get; set; }
        Image PhotoBinval { get; set; }
        bool AllowAccess { get; }

        bool VcardRequested { get; set; }
        int SeqNo { get; set; }
    }
}
