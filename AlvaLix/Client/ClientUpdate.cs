namespace Client
{
    //
    // Summary:
    //     检查更新完成后调用的方法。
    //
    // Parameters:
    //   needupgrade:
    //     是否需要更新。True：有更新包，False：无更新包、或取出信息异常。
    public delegate void UpgradeInfoCheckHandler(bool needupgrade);
}
