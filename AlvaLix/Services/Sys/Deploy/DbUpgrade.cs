namespace AlvaLix.Services.Sys.Deploy
{
    /// <summary>
    /// 本地缓存库更新
    /// </summary>
    public abstract class DbUpgrade : UpgraderBase
    {
    }
}
