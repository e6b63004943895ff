namespace SyviZo.Interface
{
    /// <summary>
    /// RefreshUiPlugins and DisposeUi are separate members; neither is declared to call the other.
    /// </summary>
    public interface IUiForm
    {
        /// <summary>
        /// 刷新UI界面配置信息
        /// </summary>
        void RefreshUiPlugins();

        /// <summary>
        /// 释放UI控件列表
        /// </summary>
        void DisposeUi();
    }
}
