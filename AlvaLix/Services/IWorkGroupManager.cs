/*
 * Declares work-group management: create, leave, remove, load groups and members, invite or remove
 * members, rename or change the subject, and destroy. Events signal completed member loading and
 * joined groups.
 */
namespace AlvaLix.Services
{
    using agsXMPP;
    using AlvaLix.Entities;
    using AlvaLix.Setting;
    using System;

    public interface IWorkGroupManager
    {
        IWorkGroup Create(Jid jid, Jid owner, string name, string announcement, string description, bool needRegister);

        void Leave(Jid jid);
        void Remove(Jid wgJid);
        void RequestWorkGroups();
        /// <summary>
        /// Loads a single work group instead of all of them.
        /// </summary>
        void RequestWorkGroups(Jid workGroupJid);

        IWorkGroup Find(Jid jid);

        void ReuqestMembers(IWorkGroup workGroup);

        /// <summary>
        /// Raised after a member request has completed.
        /// </summary>
        event EventHandler OnRequestMemberCompeleted;

        void PresenceAllWorkGroup();
        void DestroyWorkGroup(IWorkGroup workGroup);
        void InviteMembers(IWorkGroup workGroup);
        void RemoveMembers(IWorkGroup workGroup);
        void NotifyMemberGroupNameChanaged(IWorkGroup workGroup);
        /// <summary>
        /// Takes an IqCB callback for the server reply, unlike the other change methods.
        /// </summary>
        void ChangeGroupNameAndDesc(IWorkGroup workGroupp, agsXMPP.IqCB cb);
        void ChangeGroupSubject(IWorkGroup workGroup);

        event EventHandler OnJoinedWorkGroup;
    }
}
