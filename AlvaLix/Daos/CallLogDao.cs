/*
 * Maps rows of the CallLog table to ICallLog entities and builds filtered, sorted queries over
 * them. The overrides give the base class the table name and column list, fill insert fields from
 * an entity, and rebuild an entity from a reader row. Each GetPager variant builds a WHERE
 * fragment from named placeholders, adds a DbParameter for each name, and passes the fragment and
 * an optional order to a PagerManager bound to this DAO. The parameter list is set on the pager
 * after it is built, so every placeholder in the condition needs a parameter with the same name.
 * The GetRecentCallLog methods skip the pager and call Find directly with a fixed window.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using AlvaLix.Daos.Base;
using AlvaLix.Daos.Help;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Xmpp.Protocol.Iq.Contact;
using AlvaLix.Entities.Help;
using AlvaLix.Entities.Impl.Base;

namespace AlvaLix.Daos
{
    /// <summary>
    /// Call history store; every pager it hands out shares this DAO and builds its SQL from the
    /// conditions given.
    /// </summary>
    public class CallLogDao : AdoDaoBase<ICallLog>
    {
        protected override string TableName
        {
            get { return "CallLog"; }
        }

        /// <summary>
        /// Id is listed so it can be read back, but DoBuildInsert adds no Id field, so inserts
        /// never supply it.
        /// </summary>
        protected override string[] DoGetColumnNames()
        {
            return new string[] {
                "Id","TalkTime","TalkTimeLength","TalkDescription","AudioFile",
                "AudioFileSize","ContactName","ContactPhone","CallType","SipServer","SipUserName","SipExt",
                "SId"
            };
        }

        /// <summary>
        /// Each key must match a name from DoGetColumnNames. Dictionary.Add throws on a duplicate
        /// key, so each column may be added only once.
        /// </summary>
        protected override void DoBuildInsert(ICallLog entity, Dictionary<string, object> fields)
        {
            fields.Add("TalkTime", entity.TalkTime);
            fields.Add("TalkTimeLength", entity.TalkTimeLength);
            fields.Add("TalkDescription", entity.TalkDescription);
            fields.Add("AudioFile", entity.AudioFile);
            fields.Add("AudioFileSize", entity.AudioFileSize);
            fields.Add("ContactName", entity.ContactName);
            fields.Add("ContactPhone", entity.ContactPhone);
            fields.Add("CallType", entity.CallType);
            fields.Add("SipServer", entity.SipServer);
            fields.Add("SipUserName", entity.SipUserName);
            fields.Add("SipExt", entity.SipExt);
            fields.Add("SId", entity.SId);
        }

        /// <summary>
        /// Each nullable getter has a fallback, so a NULL column becomes 0, an empty string or the
        /// current time rather than null.
        /// </summary>
        protected override ICallLog DoBuildEntity(DbReaderHelper readerHelper)
        {
            CallLog log = new CallLog();
            log.Id = readerHelper.GetInt64("Id") ?? 0;
            log.SId = readerHelper.GetInt64("SId") ?? 0;
            // A NULL TalkTime is replaced with the time of reading, so the same row read twice can
            // show two different times.
            log.TalkTime = readerHelper.GetDateTime("TalkTime") ?? DateTime.Now;
            log.TalkTimeLength = readerHelper.GetInt32("TalkTimeLength") ?? 0;
            log.TalkDescription = readerHelper.GetString("TalkDescription") ?? string.Empty;
            log.AudioFile = readerHelper.GetString("AudioFile") ?? string.Empty;
            log.AudioFileSize = readerHelper.GetInt64("AudioFileSize") ?? 0;
            log.ContactName = readerHelper.GetString("ContactName") ?? string.Empty;
            log.ContactPhone = readerHelper.GetString("ContactPhone") ?? string.Empty;
            // CallType has no fallback here; whatever GetEnum returns for this column is used as
            // it is.
            log.CallType = readerHelper.GetEnum<CallType>("CallType");
            log.SipServer = readerHelper.GetString("SipServer") ?? string.Empty;
            log.SipUserName = readerHelper.GetString("SipUserName") ?? string.Empty;
            log.SipExt = readerHelper.GetString("SipExt") ?? string.Empty;
            return log;
        }

        public IPagerManager<ICallLog> GetPager()
        {
            // An empty condition and an empty order give a pager over every row, with no sort set
            // by this code.
            IPagerManager<ICallLog> pagerManager = new PagerManager<ICallLog, CallLogDao>(this, string.Empty, string.Empty);
            return pagerManager;
        }


        /// <summary>
        /// Each filter is optional: CallType.None, empty name, or either date empty skips it; no
        /// filter at all yields an unfiltered pager with no order.
        /// </summary>
        public IPagerManager<ICallLog> GetPager(CallType type, string contactName, string startDate, string endDate, string findText)
        {
            // A connector is added only when the condition already has text, so the first filter
            // present never starts with " and ". For example, a type other than None plus the name
            // "li" gives "CallType = @CallType and ContactName like @ContactName", with "%li%"
            // bound to the name.
            string condition = "";
            List<DbParameter> parameters = new List<DbParameter>();

            if (type != CallType.None)
            {
                condition += "CallType = @CallType";
                System.Data.Common.DbParameter p = CreateParameter("@CallType", type);
                parameters.Add(p);
            }

            if (!string.IsNullOrEmpty(contactName))
            {
                if (!string.IsNullOrEmpty(condition))
                {
                    condition += " and ";
                }

                condition += "ContactName like @ContactName";
                System.Data.Common.DbParameter cp = CreateParameter("@ContactName", "%" + contactName + "%");
                parameters.Add(cp);
            }

            // The date range applies only when both bounds are given; one bound alone is ignored.
            if (!string.IsNullOrEmpty(startDate) && !string.IsNullOrEmpty(endDate))
            {
                if (!string.IsNullOrEmpty(condition))
                {
                    condition += " and ";
                }

                // The bounds are passed as strings, so matching depends on how TalkTime is stored
                // and on the caller's date format.
                condition += "TalkTime between @StartDate and @EndDate";
                System.Data.Common.DbParameter sDateP = CreateParameter("@StartDate", startDate);
                System.Data.Common.DbParameter eDateP = CreateParameter("@EndDate", endDate);
                parameters.Add(sDateP);
                parameters.Add(eDateP);
            }

            // findText is a comma list of phone fragments, OR-ed together and AND-ed with the
            // other filters, e.g. "101,202" gives (ContactPhone like @ContactPhone1 or
            // ContactPhone like @ContactPhone2).
            if (!string.IsNullOrEmpty(findText))
            {
                // The phone placeholders are numbered from 1 within this call. The other filters
                // use fixed names, so the names cannot clash.
                int count = 0;
                string phoneCondition = string.Empty;
                string[] phones = findText.Split(',');
                foreach (string phone in phones)
                {
                    if (!string.IsNullOrEmpty(phone))
                    {
                        // The counter numbers only non-empty pieces, so ",101" still yields
                        // @ContactPhone1 and names stay unique.
                        count++;

                        if (!string.IsNullOrEmpty(phoneCondition))
                        {
                            phoneCondition += " or ";
                        }

                        phoneCondition += "ContactPhone like @ContactPhone" + count;
                        System.Data.Common.DbParameter cpp = CreateParameter("@ContactPhone" + count, "%" + phone + "%");
                        parameters.Add(cpp);
                    }
                }

                // A findText of only commas adds no phone filter.
                if (!string.IsNullOrEmpty(phoneCondition))
                {
                    condition += (string.IsNullOrEmpty(condition) ? "" : " and ") + "(" + phoneCondition + ")";
                }
            }

            // The order is left empty, so unlike the GetPagerBy methods, this pager sets no sort.
            // With no filters the parameter list is empty, not null.
            IPagerManager<ICallLog> pagerManager = new PagerManager<ICallLog, CallLogDao>(this, condition, string.Empty);
            pagerManager.Parameters = parameters;

            return pagerManager;
        }

        /// <summary>
        /// Phones are comma separated; empty pieces are skipped and each remaining piece is a
        /// substring match, newest calls first.
        /// </summary>
        public IPagerManager<ICallLog> GetPagerByPhones(string phone)
        {
            // phone must not be null because Split is called on it directly. A value such as ","
            // has only empty pieces and leaves sql empty. The pager then has no filter but is
            // still ordered by TalkTime desc.
            string[] phones = phone.Split(',');
            List<DbParameter> parameters = new List<DbParameter>();
            string sql = "";
            string orderBy = "TalkTime desc";
            int count = 0;
            foreach (string ph in phones)
            {
                if (!string.IsNullOrEmpty(ph))
                {
                    count++;
                    if (!sql.Equals(""))
                    {
                        sql += " or ";
                    }
                    // For "101,202" this builds "ContactPhone like @ContactPhone1 or ContactPhone
                    // like @ContactPhone2", with "%101%" and "%202%" bound to the two names.
                    sql += "ContactPhone like @ContactPhone" + count;

                    DbParameter p = CreateParameter("@ContactPhone" + count, "%" + ph + "%");
                    parameters.Add(p);
                }
            }

            IPagerManager<ICallLog> pagerManager = new PagerManager<ICallLog, CallLogDao>(this, sql, orderBy);
            pagerManager.Parameters = parameters;

            return pagerManager;
        }

        /// <summary>
        /// Phone pieces are split and numbered as in the single-argument overload. Here the date
        /// range is always part of the condition and the phone terms are optional.
        /// </summary>
        public IPagerManager<ICallLog> GetPagerByPhones(string dateStart, string dateEnd, string phone)
        {
            // phone must not be null because Split is called on it directly.
            string[] phones = phone.Split(',');
            List<DbParameter> parameters = new List<DbParameter>();
            // The date range is never skipped, even when dateStart or dateEnd is empty. The bounds
            // are bound as strings, so matching depends on how TalkTime is stored.
            string sql = "TalkTime between @dateStart and @dateEnd";
            string orderBy = "TalkTime desc";
            string phoneSql = "";
            int count = 0;
            foreach (string ph in phones)
            {
                if (!string.IsNullOrEmpty(ph))
                {
                    count++;
                    if (!phoneSql.Equals(""))
                    {
                        phoneSql += " or ";
                    }
                    phoneSql += "ContactPhone like @ContactPhone" + count;

                    DbParameter p = CreateParameter("@ContactPhone" + count, "%" + ph + "%");
                    parameters.Add(p);
                }
            }
            // With no non-empty phone only the date range applies. The parenthesis keeps the OR-ed
            // phone terms under the date range, which AND would otherwise bind only to the first term.
            if (!phoneSql.Equals(""))
            {
                // For "101" the condition becomes "TalkTime between @dateStart and @dateEnd
                // and(ContactPhone like @ContactPhone1)".
                sql += " and(" + phoneSql + ")";
            }
            DbParameter p1 = CreateParameter("@dateStart", dateStart);
            {
                DbParameter p2 = CreateParameter("@dateEnd", dateEnd);
                parameters.Add(p1);
                parameters.Add(p2);

                IPagerManager<ICallLog> pagerManager = new PagerManager<ICallLog, CallLogDao>(this, sql, orderBy);
                pagerManager.Parameters = parameters;

                return pagerManager;
            }
        }
        /// <summary>
        /// A null contactName joins to the pattern "%%", so it acts the same as an empty name.
        /// </summary>
        public IPagerManager<ICallLog> GetPagerByName(string contactName)
        {
            string sql = "ContactName like @ContactName";
            string orderBy = "TalkTime desc";
            List<DbParameter> parameters = new List<DbParameter>();

            // Wrapping in % makes this a substring match; an empty name matches every row with a
            // non-null ContactName.
            DbParameter p = CreateParameter("@ContactName", "%" + contactName + "%");
            parameters.Add(p);

            IPagerManager<ICallLog> pagerManager = new PagerManager<ICallLog, CallLogDao>(this, sql, orderBy);
            pagerManager.Parameters = parameters;

            return pagerManager;
        }
        public IPagerManager<ICallLog> GetPagerByName(string dateStart, string dateEnd, string contactName)
        {
            // All three filters always apply. Empty date strings are still bound rather than
            // skipped, unlike in GetPager, which needs both bounds.
            string sql = "ContactName like @ContactName and TalkTime between @dateStart and @dateEnd";
            string orderBy = "TalkTime desc";
            List<DbParameter> parameters = new List<DbParameter>();

            DbParameter p = CreateParameter("@ContactName", "%" + contactName + "%");
            DbParameter p1 = CreateParameter("@dateStart", dateStart);
            DbParameter p2 = CreateParameter("@dateEnd", dateEnd);
            parameters.Add(p);
            parameters.Add(p1);
            parameters.Add(p2);
            IPagerManager<ICallLog> pagerManager = new PagerManager<ICallLog, CallLogDao>(this, sql, orderBy);
            pagerManager.Parameters = parameters;

            return pagerManager;
        }
        /// <summary>
        /// Unlike GetPager, CallType.None gets no special case here; it is bound and matched like
        /// any other value.
        /// </summary>
        public IPagerManager<ICallLog> GetPagerByCallType(CallType type)
        {
            string condition = "CallType = @CallType";
            string orderBy = "TalkTime desc";
            List<DbParameter> parameters = new List<DbParameter>();

            DbParameter p = CreateParameter("@CallType", type);
            parameters.Add(p);

            IPagerManager<ICallLog> pagerManager = new PagerManager<ICallLog, CallLogDao>(this, condition, orderBy);
            pagerManager.Parameters = parameters;

            return pagerManager;
        }
        /// <summary>
        /// phoneNo is not split on commas. The whole value is one substring pattern, and null gives
        /// "%%".
        /// </summary>
        public IPagerManager<ICallLog> GetPagerByCallType(CallType type, string phoneNo)
        {
            string condition = "CallType = @CallType and ContactPhone like @ContactPhone";
            string orderBy = "TalkTime desc";
            List<DbParameter> parameters = new List<DbParameter>();

            DbParameter p = CreateParameter("@CallType", type);
            DbParameter p1 = CreateParameter("@ContactPhone", "%" + phoneNo + "%");
            parameters.Add(p);
            parameters.Add(p1);

            IPagerManager<ICallLog> pagerManager = new PagerManager<ICallLog, CallLogDao>(this, condition, orderBy);
            pagerManager.Parameters = parameters;

            return pagerManager;
        }
        public IPagerManager<ICallLog> GetPagerByRecord()
        {
            // Rows with a recording are those whose AudioFile is not the empty string; a NULL
            // AudioFile also fails this test.
            string condition = "AudioFile != @AudioFile";
            string orderBy = "TalkTime desc";
            List<DbParameter> parameters = new List<DbParameter>();

            DbParameter p = CreateParameter("@AudioFile", "");
            parameters.Add(p);
            IPagerManager<ICallLog> pagerManager = new PagerManager<ICallLog, CallLogDao>(this, condition, orderBy);
            pagerManager.Parameters = parameters;

            return pagerManager;
        }
        public IPagerManager<ICallLog> GetPagerByRecordByPhoneNo(string phoenNo)
        {
            // Unlike the other phone searches this is an exact match on ContactPhone.
            string condition = "AudioFile != @AudioFile and ContactPhone = @ContactPhone";
            string orderBy = "TalkTime desc";
            List<DbParameter> parameters = new List<DbParameter>();

            DbParameter p = CreateParameter("@AudioFile", "");
            DbParameter p1 = CreateParameter("@ContactPhone", phoenNo);
            parameters.Add(p);
            parameters.Add(p1);
            IPagerManager<ICallLog> pagerManager = new PagerManager<ICallLog, CallLogDao>(this, condition, orderBy);
            pagerManager.Parameters = parameters;

            return pagerManager;
        }

        /// <summary>
        /// Returns at most the 30 newest calls, starting at offset 0.
        /// </summary>
        public List<ICallLog> GetRecentCallLog()
        {
            string orderBy = "TalkTime desc";
            // Nothing is filtered here, so null is passed both as the condition and as the
            // parameter list.
            return this.Find(this.BuildSql(null, orderBy), 0, 30, null);
        }

        /// <summary>
        /// The same 30-row window as the overload without a type, limited to one CallType. None is
        /// matched as a value, not treated as "any".
        /// </summary>
        public List<ICallLog> GetRecentCallLog(CallType type)
        {
            string condition = "CallType = @CallType";
            string orderBy = "TalkTime desc";
            List<DbParameter> parameters = new List<DbParameter>();
            DbParameter p = CreateParameter("@CallType", type);
            parameters.Add(p);
            // The condition and order are joined by BuildSql, then Find reads from offset 0 for up
            // to 30 rows, binding @CallType from the list.
            return this.Find(this.BuildSql(condition, orderBy), 0, 30, parameters);
        }
    }
}
