using AlvaLix.Entities;

namespace AlvaLix.Services.Sys.Deploy
{
    /// <summary>
    /// 系统启动和第一次运行注册时的升级脚本
    /// </summary>
    public abstract class RegUpgrade1:UpgraderBase
    {
    }
}
