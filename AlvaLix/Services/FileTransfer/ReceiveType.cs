/*
 * Three receive choices; Accept has value 0, so an unset field reads as Accept.
 */
namespace AlvaLix.Services.FileTransfer
{
    public enum ReceiveType
    {
        Accept,
        Refuse,
        NextAccept
    }
}
