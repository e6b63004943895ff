namespace AlvaLix.ControlLib.Tools.IM.Control.Group.WorkGroup.FileShare
{
    /// <summary>
    /// 在文件列表中有文件重命名
    /// </summary>
    public delegate void RenamedEvent(FileOperateControl foc, string fileName);
}
