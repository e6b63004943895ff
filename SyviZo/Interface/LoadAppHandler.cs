namespace SyviZo.Interface
{
    /// <summary>
    /// 加载应用插件的回调，由宿主窗体传给 Commons.LoadApplicationPlugins
    /// </summary>
    public delegate void LoadAppHandler(IApplication plugin);
}
