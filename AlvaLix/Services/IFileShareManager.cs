/*
 * Declares file-share operations scoped to a group Jid: delete one or several entries, rename,
 * list, and announce an upload.
 */
namespace AlvaLix.Services
{
    using agsXMPP;
    using AlvaLix.Services.FileTransfer;
    using System.Collections.Generic;

    public interface IFileShareManager
    {
        bool Delete(Jid groupJid, FileShareInfo fileShareInfo);
        /// <summary>
        /// The array overload reports one bool for the whole batch.
        /// </summary>
        bool Delete(Jid groupJid, FileShareInfo[] fileShareInfos);
        bool Rename(Jid groupJid, FileShareInfo fileShareInfo);
        List<FileShareInfo> GetAll(Jid groupJid);
        void BrodcastUploadedFileMsg(Jid groupJid, string fileName);
    }
}
