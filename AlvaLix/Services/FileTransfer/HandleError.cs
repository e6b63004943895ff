/*
 * Delegate that reports a transfer status along with the FileTransferBase it belongs to.
 */
namespace AlvaLix.Services.FileTransfer
{
    using AlvaLix.Entities;

    public delegate void HandleError(FileTransferBase sender, FileTransferStatus status);
}
