/*
 * Stores verification messages of several kinds (request, group invitation, subscription reply) in
 * one Verification table, told apart by the integer VType column. Writing picks the type-specific
 * columns by testing the entity's interfaces; reading switches on VType, creates the matching
 * concrete class and fills it through a chain of BuildEntity overloads. Rows whose type is not
 * recognised come back as null, which the base Find drops.
 */
using System;
using System.Collections.Generic;
using System.Text;
using AlvaLix.Entities;
using AlvaLix.Entities.Tools.IM;
using AlvaLix.Daos.Base;
using AlvaLix.Daos.Help;
using AlvaLix.Entities.Impl;
using agsXMPP;
using AlvaLix.Entities.Communication.IM;
using AlvaLix.Entities.Communication.IM.Impl;
using AlvaLix.Enums;

namespace AlvaLix.Daos.Local
{
    public class VerificationDao :AdoDaoBase<IVerification>
    {
        protected override string TableName
        {
            get { return "Verification"; }
        }

        /// <summary>
        /// Id is listed for reading although DoBuildInsert never writes it.
        /// </summary>
        protected override string[] DoGetColumnNames()
        {
            return new String[] { 
                            "Id"
                            ,"VType"
                            ,"SendTime"
                            ,"SenderJid"
                            ,"SenderName"
                            ,"Reason"
                            ,"GroupJid"
                            ,"Result"
                            ,"Untreated"
                            };
        }

        /// <summary>
        /// Takes the key the insert produced and writes it into entity.Id; unlike the base Create,
        /// failures are not wrapped in LocalDBException.
        /// </summary>
        public override void Create(IVerification entity)
        {
            Dictionary<String, Object> fields = new Dictionary<string, object>();
            DoBuildInsert(entity, fields);

            long id;
            this.DbUtility.Insert(TableName, fields, out id);
            entity.Id = id;
        }

        protected override void DoBuildInsert(IVerification entity, Dictionary<string, object> fields)
        {
            // SenderJid, and GroupJid for invitations, are converted with ToString, so they must
            // not be null.
            fields.Add("SendTime", entity.SendTime);
            fields.Add("SenderJid", entity.SenderJid.ToString());
            fields.Add("SenderName", entity.SenderName);
            fields.Add("Reason", entity.Reason);
            // An entity matching none of the interfaces keeps Undefined; such a row later reads
            // back as null and is dropped by the base Find.
            VerificationType vType = VerificationType.Undefined;

            if (entity is IRequestMessage)
            {
                IRequestMessage request = entity as IRequestMessage;
                fields.Add("Untreated", request.Untreated);

                // Request messages that are neither invitations nor subscribe messages keep
                // Undefined as well.
                if (entity is IInviteJoinGroupMessage)
                {
                    vType = VerificationType.InviteJoinGroupMessage;

                    IInviteJoinGroupMessage inviteJoinGroupMessage = entity as IInviteJoinGroupMessage;
                    fields.Add("GroupJid", inviteJoinGroupMessage.GroupJid.ToString());
                }
                else if (entity is ISubscribeMessage)
                {
                    vType = VerificationType.SubscribeMessage;                    
                }
            }
            else if (entity is IReplySubscribeMessage)
            {
                vType = VerificationType.ReplySubscribeMessage;
                IReplySubscribeMessage reply = entity as IReplySubscribeMessage;
                // Stores the enum member name, which the reply builder turns back into the value
                // with Enum.Parse.
                String result = Enum.GetName(typeof(ReplyResult), reply.Result);
                fields.Add("Result", result);
            }

            // Written for every entity, Undefined included, as the integer that DoBuildEntity
            // reads through GetEnum.
            fields.Add("VType", (int)vType);
        }

        /// <summary>
        /// The cast selects the IRequestMessage overload, which fills the common fields first and
        /// then Untreated.
        /// </summary>
        private IVerification BuildEntity(InviteJoinGroupMessage entity, DbReaderHelper readerHelper)
        {
            BuildEntity(entity as IRequestMessage, readerHelper);

            entity.GroupJid = new Jid(readerHelper.GetString("GroupJid"));

            return entity;
        }

        private IVerification BuildEntity(SubscribeMessage entity, DbReaderHelper readerHelper)
        {
            BuildEntity(entity as IRequestMessage, readerHelper);
            return entity;
        }

        private void BuildEntity(IVerification entity, DbReaderHelper readerHelper)
        {
            // Value throws InvalidOperationException if the Id column reads as null.
            entity.Id = readerHelper.GetInt64("Id").Value;
            entity.SendTime = readerHelper.GetDateTime("SendTime");
            entity.SenderJid = new Jid(readerHelper.GetString("SenderJid"));
            entity.SenderName = readerHelper.GetString("SenderName");
            entity.Reason = readerHelper.GetString("Reason");
        }

        private void BuildEntity(IRequestMessage entity, DbReaderHelper readerHelper)
        {
            BuildEntity(entity as IVerification, readerHelper);
            entity.Untreated = readerHelper.GetBoolean("Untreated") ?? false;
        }

        private IVerification BuildEntity(ReplySubscribeMessage entity, DbReaderHelper readerHelper)
        {
            BuildEntity(entity as IVerification, readerHelper);
            String strResult = readerHelper.GetString("Result");
            // Enum.Parse throws when Result is null or names no member.
            entity.Result = (ReplyResult)Enum.Parse(typeof(ReplyResult), strResult);
            return entity;
        }

        /// <summary>
        /// For example, VType SubscribeMessage creates a SubscribeMessage filled by the request
        /// overload; Undefined or any other value returns null.
        /// </summary>
        protected override IVerification DoBuildEntity(DbReaderHelper readerHelper)
        {
            VerificationType vType = readerHelper.GetEnum<VerificationType>("VType");

            if (vType == VerificationType.ReplySubscribeMessage)
            {
                return BuildEntity(new ReplySubscribeMessage(), readerHelper);
            }
            else if (vType == VerificationType.InviteJoinGroupMessage)
            {
                return BuildEntity(new InviteJoinGroupMessage(), readerHelper);
            }
            else if (vType == VerificationType.SubscribeMessage)
            {
                return BuildEntity(new SubscribeMessage(), readerHelper);
            }
   
            return null;
        }

        /// <summary>
        /// Counts only rows whose Untreated flag is true.
        /// </summary>
        public int CountUntreated()
        {
            String sql = BuildCountSql("Untreated=@Untreated");

            List<System.Data.Common.DbParameter> parameters = new List<System.Data.Common.DbParameter>(1);
            parameters.Add(CreateParameter("@Untreated", true));
            
            return Count(sql, parameters);
        }

        /// <summary>
        /// Newest SendTime first.
        /// </summary>
        public List<IVerification> Find(Boolean untreated)
        {
            String condition = "Untreated=@Untreated";
            String orderBy = "SendTime DESC";

            List<System.Data.Common.DbParameter> parameters = new List<System.Data.Common.DbParameter>(1);
            parameters.Add(CreateParameter("@Untreated", untreated));
            
            return Find(condition, orderBy, parameters);
        }
    }
}
