/*
 * Maps SMS send logs to the SmsLog table and builds pager managers for browsing them, either
 * unfiltered or filtered by sent flag, receiver, date range and message text. Filters become an
 * AND-joined condition with one bound parameter per value.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using AlvaLix.Entities.Impl;
using AlvaLix.Daos.Base;
using AlvaLix.Daos.Help;

namespace AlvaLix.Daos
{
    public class SmsLogDao : AdoDaoBase<SmsLog>
    {
        #region 重写父类的方法

        protected override string TableName
        {
            get { return "SmsLog"; }
        }

        /// <summary>
        /// ID is read back but never written by DoBuildInsert.
        /// </summary>
        protected override string[] DoGetColumnNames()
        {
            return new String[] {
				"ID",
                "ErrMsg",
                "LogTime",
                "MessageContent",
                "ReceiverCount",
                "Receivers",
                "Sent",
                            };
        }

        /// <summary>
        /// Null columns fall back to 0, empty strings, false, or the current local time for
        /// LogTime.
        /// </summary>
        protected override SmsLog DoBuildEntity(DbReaderHelper readerHelper)
        {
            SmsLog entity = new SmsLog();
            entity.Id = readerHelper.GetInt64("ID") ?? 0;
            entity.ErrMsg = readerHelper.GetString("ErrMsg") ?? string.Empty;
            entity.LogTime = readerHelper.GetDateTime("LogTime") ?? DateTime.Now;
            entity.MessageContent = readerHelper.GetString("MessageContent") ?? string.Empty;
            entity.ReceiverCount = readerHelper.GetInt32("ReceiverCount") ?? 0;
            entity.Receivers = readerHelper.GetString("Receivers") ?? string.Empty;
            entity.Sent = readerHelper.GetBoolean("Sent") ?? false;

            return entity;
        }

        protected override void DoBuildInsert(SmsLog entity, Dictionary<string, object> fields)
        {
            fields.Add("ErrMsg", entity.ErrMsg);
            fields.Add("LogTime", entity.LogTime);
            fields.Add("MessageContent", entity.MessageContent);
            fields.Add("ReceiverCount", entity.ReceiverCount);
            fields.Add("Receivers", entity.Receivers);
            fields.Add("Sent", entity.Sent);

        }
        #endregion

        public IPagerManager<SmsLog> GetPager()
        {
            // Passes empty strings for both pager arguments after the DAO.
            IPagerManager<SmsLog> manager = new PagerManager<SmsLog,SmsLogDao>(this, String.Empty,String.Empty);
            return manager;
        }

        public IPagerManager<SmsLog> GetPager(Boolean? sent
                                                , String receiver
                                                , String startDate
                                                , String endDate
                                                , String findText)
        {
            String condition = "";
            List<DbParameter> parameterList = new List<DbParameter>();

            if (sent != null)
            {
                condition += "Sent = @Sent";
                DbParameter paramSent = CreateParameter("@Sent", sent);
                parameterList.Add(paramSent);
            }

            if (!String.IsNullOrEmpty(receiver))
            {
                // " and " is added only when an earlier clause exists, so the condition never
                // starts with it.
                if (!String.IsNullOrEmpty(condition))
                    condition += " and ";
                condition += "Receivers like @Receivers";
                DbParameter paramReceiver = CreateParameter("@Receivers", "%"+receiver+"%");
                parameterList.Add(paramReceiver);
            }

            // The date range applies only when both ends are given; the dates are bound as the
            // strings passed in, and BETWEEN includes both ends.
            if (!String.IsNullOrEmpty(startDate)
                && !String.IsNullOrEmpty(endDate))
            {
                if (!String.IsNullOrEmpty(condition))
                    condition += " and ";
                condition += "LogTime between @StartDate and @EndDate";
                DbParameter paramStart = CreateParameter("@StartDate", startDate);
                DbParameter paramEnd = CreateParameter("@EndDate", endDate);
                parameterList.Add(paramStart);
                parameterList.Add(paramEnd);
            }

            if (!String.IsNullOrEmpty(findText))
            {
                if (!String.IsNullOrEmpty(condition))
                    condition += " and ";
                condition += "MessageContent like @MessageContent";
                // The search text is wrapped in % so it matches anywhere in the message.
                DbParameter paramMessageContent = CreateParameter("@MessageContent", "%" + findText + "%");
                parameterList.Add(paramMessageContent);
            }



            IPagerManager<SmsLog> manager = new PagerManager<SmsLog, SmsLogDao>(this, condition);
            // Each parameter name matches a placeholder added to the condition above, one per
            // value.
            manager.Parameters =  parameterList;
            return manager;
        }
    }
}
