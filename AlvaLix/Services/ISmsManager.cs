/*
 * Declares SMS sending, balance lookup through IqCB callbacks, local log saving and template
 * loading.
 */
namespace AlvaLix.Services
{
    using agsXMPP;
    using AlvaLix.Entities.Impl;

    public interface ISmsManager
    {
        void Send(SmsLog smsLog, IqCB cb, object cbArgs);
        void GetSmsBalance(IqCB cb, object cbArgs);
        void SaveSmsLog(SmsLog smsLog, bool result, string errMsg);
        void RequestSmsTemplate();
    }
}
