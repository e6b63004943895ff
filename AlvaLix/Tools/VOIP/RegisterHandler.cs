namespace AlvaLix.Tools.VOIP
{
    /// <summary>
    /// PowerOffDelegate takes no arguments; RegisterHandler below reports the register status.
    /// </summary>
    public delegate void PowerOffDelegate();

    //
    // 摘要:
    //     注册操作完成后调用的函数
    //
    // 参数:
    //   regStatus:
    //     需要向服务器注册，则为true；不需要向服务器注册，则为false。
    public delegate void RegisterHandler(bool regStatus);
}
