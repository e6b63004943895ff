namespace AlvaLix.Main
{
    /// <summary>
    /// 未开通的增值服务（充值、便签、翻译、客服、网络硬盘）的提示
    /// </summary>
    public class OpenServiceForm : AboutForm
    {
        public OpenServiceForm()
            : base("开通服务", "您所在的单位尚未开通此项服务。\n请与单位管理员联系开通。")
        {
        }
    }
}
