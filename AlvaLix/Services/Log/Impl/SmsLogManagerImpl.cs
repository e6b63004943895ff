/*
 * Provides SMS log management entirely through LocalEntityManagerBase with SmsLogDao, adding no
 * members of its own.
 */
using AlvaLix.Entities;
using AlvaLix.Daos;
using AlvaLix.Services.Impl;
using AlvaLix.Entities.Impl;

namespace AlvaLix.Services.Log.Impl
{ 
    public class SmsLogManagerImpl : LocalEntityManagerBase<SmsLog, SmsLogDao>, ISmsLogManager
    {
        public SmsLogManagerImpl()
        {
        }
    }
}
