/*
 * Implements the call log operations by handing each log to the CallLogDao that
 * LocalEntityManagerBase supplies as Dao.
 */
using AlvaLix.Entities;
using AlvaLix.Daos;
using AlvaLix.Services.Impl;
using AlvaLix.Entities.Impl;

namespace AlvaLix.Services.Log.Impl
{
    class CallLogManagerImpl : LocalEntityManagerBase<ICallLog, CallLogDao>, ICallLogManager
    {
        public CallLogManagerImpl()
        {
        }

        #region ICallLogManager 成员

        public void AddCallLog(ICallLog callLog)
        {
            // The log is converted to the concrete CallLog with as, so an ICallLog of any other
            // type reaches Create as null.
            Dao.Create(callLog as CallLog);
        }

        public void SaveCallLog(ICallLog callLog)
        {
            Dao.Save(callLog.Id, callLog);
        }

        /// <summary>
        /// A null log is ignored; otherwise the path is written onto the passed log object itself,
        /// then saved under its Id.
        /// </summary>
        public void UpdateCallLogForRecordPath(ICallLog callLog, string recordPath)
        {
            if (callLog != null)
            {
                callLog.AudioFile = recordPath;
                Dao.Save(callLog.Id, callLog);
            }
        }

        #endregion
    }
}
