/*
 * Abstract base between Verification and request messages such as SubscribeMessage; it adds no
 * state.
 */
using agsXMPP.protocol.Base;
using agsXMPP.Xml.Dom;
using AlvaLix.Entities.Tools.IM.Impl;

namespace AlvaLix.Entities.Tools.IM.Impl
{
    /// <summary>
    /// 订阅、被订阅消息实体
    /// </summary>
    public abstract class RequestMessage : Verification, IRequestMessage
    {
        public RequestMessage() : base() { }
    }
}
