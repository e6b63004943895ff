/*
 * Four transfer routes; P2P has value 0, so an unset field holds P2P.
 */
namespace AlvaLix.Services.FileTransfer
{
    public enum TransferScheme
    {
        P2P,
        Proxy,
        IBB,
        Offline
    }
}
