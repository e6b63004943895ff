/*
 * Declares the user's profile operations: signature and photo updates with an IqCB callback,
 * requests for vcard, settings and own info, and a settings save.
 */
namespace AlvaLix.Services
{
    using agsXMPP;
    using agsXMPP.protocol.iq.vcard;
    using AlvaLix.Entities;
    using AlvaLix.Services.Sys;

    public interface IMyProfileManager
    {
        void SetSignature(string signature, IqCB cb);
        void SetHeadPhoto(Photo photo, IqCB cb);
        void RequestVcard();
        void RequestMySetting();
        void SaveSettingToServer();
        void RequestMySelfInfo();
        void UpdateMySelfInfo();
        /// <summary>
        /// Tells whether a given chatter is the current user.
        /// </summary>
        bool IsMyselfChatter(IChatter chatter);

        UserServerSetting SettingFromServer { get; }
    }
}
