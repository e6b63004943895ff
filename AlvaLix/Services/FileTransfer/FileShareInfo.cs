/*
 * Describes one shared file: its id, name, size, date and creator are copied from an IShareFile,
 * while the save directory and icon are set by the caller. FileFullName joins the save directory
 * with only the file-name part. CreatedName and IsCreatedByMySelf resolve the creator against
 * known colleagues and the session user. Sorting orders the files newest first.
 */
using System;

using agsXMPP.protocol.client;
using AlvaLix.Xmpp.Protocol.extensions.filetransfer;
using AlvaLix.Xmpp;

using agsXMPP.Xml.Dom;
using System.IO;

using AlvaLix.Entities.Impl;
using AlvaLix.Entities;
using AlvaLix.Entities.Tools;
using System.Drawing;
using agsXMPP;
using agsXMPP.Collections;

namespace AlvaLix.Services.FileTransfer
{
    public class FileShareInfo:IFileInfo,IComparable<FileShareInfo>
    {
        public FileShareInfo()
        { 
        }

        public FileShareInfo(IShareFile shareFile)
        {
            this.Sid = shareFile.Sid;
            this.FileName = shareFile.Name;
            this.FileSize = shareFile.Size;
            this.Created = shareFile.Created;
            this.Date = shareFile.Date;
        }

        public string Sid { get; set; }

        public string FileName { get; set; }

        public long FileSize { get; set; }

        public DateTime Date { get; set; }

        public Jid Created { get; set; }


        public string SaveDirectory { get; set; }

        public string FileFullName
        {
            get{
                if (string.IsNullOrEmpty(this.SaveDirectory))
                {
                    throw new ArgumentNullException("SaveDirectory");
                }
                if (String.IsNullOrEmpty(this.FileName))
                {
                    throw new ArgumentNullException("FileName");
                }
                // GetFileName strips any directory part, so "sub/a.txt" is saved as "a.txt" in
                // SaveDirectory. An empty result, ".", or ".." is rejected.
                string name = Path.GetFileName(this.FileName);
                if (String.IsNullOrEmpty(name) || name == "." || name == "..")
                {
                    throw new ArgumentNullException("FileName");
                }
                return Path.Combine(this.SaveDirectory, name);
            }
        }

        public bool IsCreatedByMySelf
        {
            get {
                BareJidComparer bareJidComparer = new BareJidComparer();
                // Compares bare JIDs, so a file created from any resource of the current user
                // counts as the user's own.
                return (bareJidComparer.Compare(this.Created, ((Chatter)ManagerFacade.SessionManager.Myself).Jid) == 0);
            }
            
        }

        public string CreatedName
        {
            get {
                IColleague colleague=Colleague.GetColleague(this.Created.Bare);
                // An unknown creator gives an empty name rather than null.
                if (colleague == null)
                {
                    return string.Empty;
                }
                return colleague.Name;
            }
        }

        public Image FileIcon
        {
            get;set;
        }

        public int CompareTo(FileShareInfo other)
        {
            // Compares other against this, reversing the natural order, so sorting puts later
            // dates first.
            return other.Date.CompareTo(this.Date);
        }

        public override string ToString()
        {
            return FileName+"["+Date.ToString("yyyy-MM-dd HH:mm:ss")+"]";
        }
    }
}
