namespace AlvaLix.Entities.Tools.IM
{
    /// <summary>
    /// 需要对方处理的请求消息（好友请求、入群邀请）
    /// </summary>
    public interface IRequestMessage : IVerification
    {
    }
}
