/*
 * Declares VOIP account and call-log services, plus a callback-style delegate for mobile-memory
 * lookups.
 */
namespace AlvaLix.Services.Tools.VOIP
{
    using agsXMPP;
    using AlvaLix.Entities;
    using AlvaLix.Setting;

    public delegate void RequestMobileMemoryHandler(string server, string mobile, IqCB cb, object cbArg);

    public interface IVoipManager
    {
        void RequestSipAccounts();

        /// <summary>
        /// Returns bool?, so callers must handle null as well as true and false.
        /// </summary>
        bool? RequestMobileMemory(string server, string mobile);

        void SaveMobileMemory(string server, string mobile, bool local, IqCB cb, object cbArg);

        /// <summary>
        /// Returns a long that UpdateCallLog later takes as its sid.
        /// </summary>
        long SaveCallLog(ICallLog callLog);
        void UpdateCallLog(long sid, string contactName, string description);

        PhoneSetting PhoneSetting { get; }
    }

}
