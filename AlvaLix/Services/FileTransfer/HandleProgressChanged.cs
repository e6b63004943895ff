/*
 * Delegate reporting progress as a percent, total size, rate text and the size sent so far.
 */
namespace AlvaLix.Services.FileTransfer
{
    public delegate void HandleProgressChanged(FileTransferBase sender, int percent, long fileSize, string rate, long transmittedSize);
}
