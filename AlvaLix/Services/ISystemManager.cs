namespace AlvaLix.Services
{
    using agsXMPP;
    using AlvaLix.Setting;
    using AlvaLix.Xmpp.Protocol.Iq.Sys;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Server arguments, local account storage, service URLs and server time.
    /// </summary>
    public interface ISystemManager
    {
        void RequestServerArgs();
        void Send(string subject, string body, IqCB cb, object cbArgs);
        void RemoveAccount(LocalAccount account);
        List<LocalAccount> GetAllLocalAccounts();
        LocalAccount GetLocalAccount(string userName);
        void SaveLoginInfo(LocalAccount localAccount);
        string GetUpgradeURL();
        string GetConsoleURL();
        string GetTemplateURL();
        /// <summary>
        /// Returns the server's time, which can differ from the local clock. When it cannot be
        /// read, the local time is returned, or DateTime.MinValue when localTimeOnFailure is false.
        /// </summary>
        DateTime GetServerTime(bool localTimeOnFailure = true);

        ServerArgs ServerArgs { get; }
    }
}
