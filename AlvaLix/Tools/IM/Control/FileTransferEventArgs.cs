/*
 * Carries a file chat message to file-transfer event handlers; the constructor sets it, and the
 * public setter can later replace it.
 */
using System;
using AlvaLix.Entities;

namespace AlvaLix.Tools.IM.Control
{
    //文件传输事件参数
    public class FileTransferEventArgs : EventArgs
    {
        private IFileChatMessage fileMessage;
        public IFileChatMessage FileMessage
        {
            get { return this.fileMessage; }
            set { this.fileMessage = value; }
        }
        public FileTransferEventArgs(IFileChatMessage fileMessage)
        {
            // Null is stored unchecked.
            this.FileMessage = fileMessage;
        }
    }
}
