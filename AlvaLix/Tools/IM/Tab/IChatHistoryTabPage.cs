namespace AlvaLix.Tools.IM.Tab
{
    /// <summary>
    /// 聊天记录Tab页；关闭它时容器发出 HistoryPanelRemoved
    /// </summary>
    public interface IChatHistoryTabPage : ITabPage
    {
    }
}
