using AlvaLix.Entities;

namespace AlvaLix.Services.Sys.Deploy
{
    /// <summary>
    /// 系统升级操作支持接口。
    /// </summary>
    public abstract class UpgraderBase
    {
        /// <summary>
        /// 实现类具体的升级处理逻辑放在此方法中
        /// 在升级过程中如果报错 需要处理异常并返回错误提示
        /// </summary>
        protected abstract void DoUpgrade();

        /// <summary>
        /// 获取当前的版本
        /// </summary>
        /// <returns></returns>
        protected abstract int DoGetVersion();

        /// <summary>
        /// Any errors must be handled inside DoUpgrade; this wrapper does not catch anything.
        /// </summary>
        public void Upgrade()
        {
            DoUpgrade();
        }

        public int Version
        {
            // Read anew on every access, never cached.
            get { return DoGetVersion();}
        }
    }
}
