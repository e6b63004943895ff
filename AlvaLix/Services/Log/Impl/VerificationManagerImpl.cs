/*
 * Tracks verification request messages stored locally, using the inherited VerificationDao. It
 * updates a message's untreated flag and reads untreated counts and the treated or untreated lists
 * through that DAO.
 */
#region Using Directives

using System.Collections.Generic;

using AlvaLix.Entities;
using AlvaLix.Entities.Impl;

using agsXMPP.protocol.x.data;

using AlvaLix.Services.Impl;
using AlvaLix.Entities.Tools.IM;
using AlvaLix.Entities.Base;
using AlvaLix.Daos.Local;

#endregion

namespace AlvaLix.Services.Log.Impl
{
    class VerificationManagerImpl : LocalEntityManagerBase<IVerification,VerificationDao>, IVerificationManager, ILocalEntityManager<IVerification, VerificationDao>
    {
        #region IVerificationManager 成员

        /// <summary>
        /// 更改验证消息的状态
        /// </summary>
        /// <param name="message"></param>
        /// <param name="untreated"></param>
        public void ChangeUntreated(IRequestMessage message, bool untreated)
        {

            // The message must also implement IStandardLocalEntity and IVerification; otherwise
            // these casts throw InvalidCastException.
            long messageId = ((IStandardLocalEntity)message).Id;

            // When the id is zero or negative, nothing is changed, not even the in-memory flag.
            if (messageId > 0)
            {
                ((IVerification)message).Untreated = untreated;
                Dao.Save(messageId, (IVerification)message);
            }
        }

        public int GetUntreatedCount()
        { 
            return this.Dao.CountUntreated();
        }

        public List<IVerification> GetUntreatedList()
        {
            // Find(true) returns the untreated messages and Find(false) the treated ones.
            return Dao.Find(true);
        }

        public List<IVerification> GetTreatedList()
        {
            return Dao.Find(false);
        }

        #endregion
    }
}
