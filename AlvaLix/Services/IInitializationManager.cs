/*
 * Declares startup: Start takes the account and a version string, and NotifyServerWhenLoaded
 * signals when loading is done.
 */
namespace AlvaLix.Services
{
    using AlvaLix.Setting;

    public interface IInitializationManager
    {
        void Start(LocalAccount account, string version);
        void NotifyServerWhenLoaded();
    }
}
