/*
 * Declares permission checks: load allowed functions, then ask whether a contact, a tool type or
 * both may be used.
 */
namespace AlvaLix.Services
{
    using AlvaLix.Entities;
    using AlvaLix.Entities.Help;

    public interface IPermissionManager
    {
        void RequestFunctionAllowAccess();
        bool CanContact(IContactObject contact);
        bool CanContact(IContactObject contact, ContactToolType toolType);
        bool CanContact(ContactToolType toolType);


        /// <summary>
        /// Read-only list of the functions loaded by RequestFunctionAllowAccess.
        /// </summary>
        FunctionList Functions { get; }
    }
}
