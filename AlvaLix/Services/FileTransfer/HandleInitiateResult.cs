/*
 * Delegate carrying a sender and a bool telling whether an offer was accepted.
 */
namespace AlvaLix.Services.FileTransfer
{
    public delegate void HandleInitiateResult(object sender, bool accept);
}
