/*
 * Presents a company found by search as a chatter wrapper, so it can stand where people are
 * listed. CopyFrom takes name, short name, telephone and email from a SearchCompanyS and writes
 * the same name to both Name and CompanyName. The position members return fixed values: no main
 * position, the largest int as level and an empty name list.
 */
using System.Collections.Generic;
using System.Drawing;
using AlvaLix.Entities.Contact;
using AlvaLix.Xmpp.Protocol.Iq.Structure;

namespace AlvaLix.Entities.Impl
{
    /// <summary>
    /// 搜索到的公司（组织结构中的公司信息）
    /// </summary>
    public class SearchCompany : ChatterWrapper, ISearchCompany
    {
        public SearchCompany(IChatter chatter)
            : base(chatter)
        {
            // Starts empty so callers can add positions without a null check.
            Positions = new List<IPosition>();
        }

        public void CopyFrom(SearchCompanyS obj)
        {
            Name = obj.name;
            CompanyName = obj.name;
            CompanyShortName = obj.shortName;
            Telephone = obj.telephone;
            Email = obj.email;
        }

        public IDepartment Department { get; set; }

        public IList<IPosition> Positions { get; set; }

        public IPosition MainPosition
        {
            get { return null; }
        }

        public int MainPosLevel
        {
            // int.MaxValue lies beyond any real position level, so comparisons by level never rank
            // the company above a person.
            get { return int.MaxValue; }
        }

        public string PositionNames
        {
            get { return string.Empty; }
        }

        public string UserName { get; set; }

        public long DepartmentId { get; set; }

        public string Photo { get; set; }

        public Image PhotoBinval { get; set; }

        public bool AllowAccess
        {
            // A company entry always allows access.
            get { return true; }
        }

        public bool VcardRequested { get; set; }

        public int SeqNo { get; set; }
    }
}
