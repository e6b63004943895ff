/*
 * Declares the call-log manager on the local-entity base, with add, save and attaching a record
 * path.
 */
namespace AlvaLix.Services.Log
{
    using AlvaLix.Daos;
    using AlvaLix.Entities;

    public interface ICallLogManager : ILocalEntityManager<ICallLog, CallLogDao>
    {
        void AddCallLog(ICallLog callLog);
        void SaveCallLog(ICallLog callLog);
        void UpdateCallLogForRecordPath(ICallLog callLog, string recordPath);
    }
}
