/*
 * Manages a work group's shared files on the server through IQs that wait for their reply.
 * CreateIq builds the request common to every operation: a set IQ addressed to the server, tagged
 * with the operation and carrying the group JID in a submit form. GetAll turns the reply into
 * FileShareInfo objects and lets an IqException pass to its caller. Delete and Rename instead add
 * file elements and go through Send, which logs an IqException and reports false. Uploads are
 * announced separately, as a group chat message sent to the group itself.
 */
using System.Collections.Generic;
using agsXMPP;
using agsXMPP.protocol.client;
using agsXMPP.protocol.x.data;
using AlvaLix.Daos.Local;
using AlvaLix.Enums;
using AlvaLix.Services.FileTransfer;
using AlvaLix.Xmpp.Exceptions;
using AlvaLix.Xmpp.Protocol.Iq.offline;

namespace AlvaLix.Services.Tools.Impl
{
    /// <summary>
    /// A work group's shared files on the server: the offline-file query with tag getall, remove
    /// or rename, the group in the "targets" field like an upload, one file element per file.
    /// </summary>
    class FileShareManagerImpl : ManagerBase, IFileShareManager
    {
        /// <summary>
        /// Created on first use by the getter, and the private constructor keeps it the only
        /// instance.
        /// </summary>
        private static FileShareManagerImpl instance;
        public static FileShareManagerImpl Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FileShareManagerImpl();
                }
                return instance;
            }
        }

        private FileShareManagerImpl()
        {
        }

        public List<FileShareInfo> GetAll(Jid groupJid)
        {
            // No IqException is caught here, unlike Delete and Rename; a reply without an
            // OfflineQuery gives an empty list.
            OfflineQuery query = SessionManager.Session.SendIq(CreateIq(groupJid, FileElementTag.getall)).Query as OfflineQuery;
            List<FileShareInfo> list = new List<FileShareInfo>();
            if (query != null)
            {
                foreach (ShareFile file in query.Files)
                {
                    list.Add(new FileShareInfo(file));
                }
            }
            return list;
        }

        public bool Delete(Jid groupJid, FileShareInfo fileShareInfo)
        {
            // Wraps the single file in an array so both overloads send one request.
            return Delete(groupJid, new FileShareInfo[] { fileShareInfo });
        }

        public bool Delete(Jid groupJid, FileShareInfo[] fileShareInfos)
        {
            OfflineTransIq iq = CreateIq(groupJid, FileElementTag.remove);
            // Only the Sid identifies each file to remove; an empty array still sends a remove
            // request, just with no file elements.
            foreach (FileShareInfo info in fileShareInfos)
            {
                iq.Query.AddRemoveFile(new ShareFile { Sid = info.Sid });
            }
            return Send(iq);
        }

        public bool Rename(Jid groupJid, FileShareInfo fileShareInfo)
        {
            OfflineTransIq iq = CreateIq(groupJid, FileElementTag.rename);
            // Rename reuses AddRemoveFile with the Sid and the new FileName, which the caller must
            // already have set on fileShareInfo.
            iq.Query.AddRemoveFile(new ShareFile { Sid = fileShareInfo.Sid, Name = fileShareInfo.FileName });
            return Send(iq);
        }

        /// <summary>
        /// Tells the group members that a file was added to the share.
        /// </summary>
        public void BrodcastUploadedFileMsg(Jid groupJid, string fileName)
        {
            Connection.Send(MsgExtensionFactory.Create(MessageType.groupchat, groupJid, CustomMsgType.WorkGroupAddFile, fileName));
        }

        private OfflineTransIq CreateIq(Jid groupJid, FileElementTag tag)
        {
            OfflineTransIq iq = new OfflineTransIq(IqType.set);
            iq.From = Connection.MyJID;
            iq.To = new Jid(Connection.Server);
            iq.Query.Tag = tag;
            Data data = new Data(XDataFormType.submit);
            // A jid-multi field named "targets", holding this one group as its only value.
            Field field = new Field("targets", "TargetJid", FieldType.Jid_Multi);
            field.AddValue(groupJid);
            data.AddChild(field);
            iq.Query.Data = data;
            return iq;
        }

        private bool Send(OfflineTransIq iq)
        {
            try
            {
                // The reply's content is ignored; only whether an IqException was raised decides
                // the result.
                SessionManager.Session.SendIq(iq);
                return true;
            }
            catch (IqException ex)
            {
                Util.LogManager.AddError(ex.ToString());
                return false;
            }
        }
    }
}
