using System.Windows.Forms;

namespace AlvaLix.Main
{
    /// <summary>
    /// 应用库面板（主菜单栏记录它的弹出状态）
    /// </summary>
    public class ApplicationPanelFrag : UserControl
    {
    }
}
