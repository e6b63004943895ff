/*
 * Call hand-off kinds; METTING is 1 and TRANSFER 2 implicitly.
 */
namespace AlvaLix.Enums
{
    public enum TransferType
    {
        NONE = 0,
        METTING,   // 电话会议
        TRANSFER,  // 盲转接
    }
}
