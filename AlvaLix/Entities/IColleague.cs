/*
 * Chatter as a member of the organisation: a department by reference and by Id, and a position
 * list with read-only main position, level and all position names. It also holds the login user
 * name, a photo as both path and image, a read-only access flag, vCard request state and a
 * sequence number.
 */
using System.Collections.Generic;
using System.Drawing;
using agsXMPP.protocol.Base;

namespace AlvaLix.Entities
{
    public interface IColleague : IChatterWrapper
    {
        IDepartment Department { get; set; }

        IList<IPosition> Positions { get; set; }

        IPosition MainPosition { get;}
        int MainPosLevel { get; }

        /// <summary>
        /// 所有的职位名称
        /// </summary>
        string PositionNames { get; }

        string UserName { get; set; }
        long DepartmentId { get; set; }
        string Photo { get; set; }
        Image PhotoBinval { get; set; }
        bool AllowAccess { get;  }

        bool VcardRequested { get; set; }
        int SeqNo { get; set; }
    }
}
