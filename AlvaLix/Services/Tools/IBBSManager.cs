/*
 * Declares the BBS service: Init, events for alerts received and read, listing, unread count,
 * read-status updates, sending, content lookups by id and deletion.
 */
namespace AlvaLix.Services.Tools
{
    using AlvaLix.Entities.Tools.BBS;
    using AlvaLix.Entities.Tools.BBS.Impl;
    using System;
    using System.Collections.Generic;

    public interface IBBSManager
    {
        void Init();
        event EventHandler OnReceviedElectronalert;
        event EventHandler OnReadedElectronalert;
        IEnumerable<IElectronalert> GetAll();
        int GetUnReadCount();
        void UpdateToReadStatus(IElectronalert electronalert);
        void SetBBSStatusToRead(Electronalert elt);
        /// <summary>
        /// Takes IElectronalert, whereas SetBBSStatusToRead takes the concrete Electronalert.
        /// </summary>
        void SetBBSStatusToRead1(IElectronalert elt);
        void Send(IElectronalert electronalert);
        string GetContentById(long id);
        string GetReadStatusContentById(long id);
        void DeleteById(long id);
    }
}
