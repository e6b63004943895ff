using AlvaLix.Setting;

namespace AlvaLix.Login
{
    /// <summary>
    /// 注销后再次显示登录窗口时选中的帐号
    /// </summary>
    public static class IsLogForm
    {
        /// <summary>
        /// Static, so it outlives the closed main window; null until something sets it.
        /// </summary>
        public static LocalAccount LastLoginAccount { get; set; }
    }
}
