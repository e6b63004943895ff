/*
 * Device a user binds to; default zero means no binding.
 */
namespace AlvaLix.Setting
{
    public enum BindType
    {
        None = 0,              // 不绑定任何设备
        BindDeskPhone = 1,    // 绑定桌面电话
        BindMobile = 2,      // 绑定手机
    }
}
