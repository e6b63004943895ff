/*
 * States and outcomes of a file transfer, used as the nullable Status of file chat messages. None
 * of the values has an explicit number, so they count from zero in declaration order. Inserting a
 * value therefore shifts the number of every later one.
 */
namespace AlvaLix.Entities
{
    /// <summary>
    /// 文件传输状态
    /// </summary>
    public enum FileTransferStatus
    {
        /// <summary>
        /// 传输完成
        /// </summary>
        Completed,

        /// <summary>
        /// 发送端已取消
        /// </summary>
        CanceledBySender,

        FileReadError,

        OverwriteFileInUse,

        /// <summary>
        /// 传输过程中转换为离线
        /// </summary>
        CanceledOnlineToOffline,

        CanceledByReceive,

        Rejected,

        Interrupted,

        Sending,

        NextAccept,

        NotConnectToHost,

        ProxySocks5Error,

        FileNotExisted,

        Uploading,

        Waiting,

        Undefined,

        FileSizeOutofRange
    }

}
