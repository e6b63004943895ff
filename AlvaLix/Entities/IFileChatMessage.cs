/*
 * Chat message that records a file transfer: the file's full path and name, its size and the bytes
 * transmitted so far. It also records whether the transfer is offline and which offline file type,
 * a nullable status, a read-only stream Sid and a completed flag.
 */
using agsXMPP;
using agsXMPP.protocol.Base;
using agsXMPP.protocol.client;
using agsXMPP.protocol.extensions.si;
using AlvaLix.Entities.Tools;
using AlvaLix.Enums;

namespace AlvaLix.Entities
{
    /// <summary>
    /// 文件传输聊天记录
    /// </summary>
    public interface IFileChatMessage : IChatMessage
    {
        FileTransferStatus? Status { get; set; }

        string FileFullName { get; set; }
        
        string FileName { get; set; }

        long FileSize { get; set; }

        bool IsOffline { get; set; }

        FileElementTag OfflineFileType { get; set; }

        long TransmittedSize { get; set; }

        /// <summary>
        /// SiId
        /// </summary>
        string Sid { get; }

        bool TransferCompleted { get; set; }
    }
}
