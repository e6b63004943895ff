/*
 * Declares call log operations on top of the generic local entity manager for ICallLog: adding a
 * new log, saving an existing one, and setting its audio file path.
 */
using AlvaLix.Entities;

namespace AlvaLix.Services.Log
{
    public interface ICallLogManager : ILocalEntityManager<ICallLog>
    {
        void AddCallLog(ICallLog callLog);
        void SaveCallLog(ICallLog callLog);

        /// <summary>
        /// 修改音频文件
        /// </summary>
        /// <param name="callLog"></param>
        /// <param name="recordPath"></param>
        void UpdateCallLogForRecordPath(ICallLog callLog, string recordPath);
    }
}
