/*
 * Colleague entity with a process-wide static registry keyed by id, searchable by id or bare JID.
 * CopyFrom fills it from a ColleagueS, sending contact fields to the chatter when one exists.
 * MainPosition, MainPosLevel and PositionNames derive from Positions, and AllowAccess combines the
 * department with the main position.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using AlvaLix.Entities.Impl.Base;
using AlvaLix.Xmpp.Protocol.Iq.Structure;

namespace AlvaLix.Entities.Impl
{
    /// <summary>
    /// 同事（组织结构中的用户）
    /// </summary>
    public class Colleague : ChatterWrapper, IColleague
    {
        private static InstanceDic<long, IColleague> all = new InstanceDic<long, IColleague>();

        public static InstanceDic<long, IColleague> All
        {
            get { return all; }
        }

        /// <summary>
        /// 组织结构是否已加载完成
        /// </summary>
        public static bool AllInited { get; set; }

        public static IColleague GetColleague(long id)
        {
            IColleague colleague;
            // On a miss, TryGetValue leaves colleague null, and null is returned.
            all.TryGetValue(id, out colleague);
            return colleague;
        }

        public static IColleague GetColleague(string bare)
        {
            // Linear scan comparing bare JIDs case-insensitively; colleagues without a chatter are
            // skipped and the first match wins.
            return all.Values.FirstOrDefault(c => c.Chatter != null && string.Compare(c.Chatter.Jid.Bare, bare, true) == 0);
        }

        public Colleague(IChatter chatter)
            : base(chatter)
        {
            // Positions starts as an empty list, so the derived position properties work before
            // any position is added.
            Positions = new List<IPosition>();
        }

        public void CopyFrom(ColleagueS obj)
        {
            if (Chatter != null)
                Chatter.CopyFrom(obj);
            else
                CopyFrom((agsXMPP.protocol.Base.ContactS)obj);
            UserName = obj.UserName;
            DepartmentId = obj.DepartmentId;
            Photo = obj.Photo;
            SeqNo = obj.SeqNo;
        }

        public IDepartment Department { get; set; }

        public IList<IPosition> Positions { get; set; }

        /// <summary>
        /// 级别最高（Level最小）的职位
        /// </summary>
        public IPosition MainPosition
        {
            // Example: levels 3, 1, 2 give the level-1 position. OrderBy is stable, so on a tie
            // the earlier list entry wins; an empty list gives null.
            get { return Positions.OrderBy(p => p.Level).FirstOrDefault(); }
        }

        public int MainPosLevel
        {
            // With no position the level is int.MaxValue, so an ascending sort by this value puts
            // such colleagues last.
            get { return MainPosition == null ? int.MaxValue : MainPosition.Level; }
        }

        public string PositionNames
        {
            // Names joined in list order, for example "A,B"; an empty list gives an empty string.
            get { return string.Join(",", Positions.Select(p => p.Name).ToArray()); }
        }

        public string UserName { get; set; }

        public long DepartmentId { get; set; }

        public string Photo { get; set; }

        public Image PhotoBinval { get; set; }

        /// <summary>
        /// 所在部门和主职位都允许访问
        /// </summary>
        public bool AllowAccess
        {
            // A null department denies access. With no main position, the department alone
            // decides.
            get { return Department != null && Department.AllowAccess && (MainPosition == null || MainPosition.AllowAccess); }
        }

        public bool VcardRequested { get; set; }

        public int SeqNo { get; set; }
    }
}
