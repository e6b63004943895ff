/*
 * A person one can chat with, who is at once a contact and a chat session. It carries presence as
 * an online state, a presence type and a status-change event, plus profile, department and
 * telephony details. One chatter can have several wrappers, each a role view of the same person
 * that points back through IChatterWrapper.Chatter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using agsXMPP;
using agsXMPP.protocol.client;
using agsXMPP.protocol.iq.chatter;
using agsXMPP.protocol.Base;
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Tools;
using AlvaLix.Entities.Tools.IM;

namespace AlvaLix.Entities
{
    public interface IChatter : IContact, ISingletonObject, IChatSession
    {
        /// <summary>
        /// 消息任务视图
        /// </summary>
        IMessageTaskView MessageTaskView { get; set; }
        /// <summary>
        /// 在线状态
        /// </summary>
        OnlineStatus OnlineState { get; set; }

        bool IsOnline { get; }
        /// <summary>
        /// Compares with another chatter; keep this in step with Jid, which is what identifies a
        /// chatter on the wire.
        /// </summary>
        bool SameWith(IChatter obj);

        /// <summary>
        /// 昵称
        /// </summary>
        string Nickname { get; set; }

        /// <summary>
        /// 个性签名
        /// </summary>
        string Signature { get; set; }

        /// <summary>
        /// 头像
        /// </summary>
        Image HeadPhoto { get; set; }

        /// <summary>
        /// The chatter's XMPP address, read-only here so the identity cannot be swapped through
        /// this interface.
        /// </summary>
        Jid Jid { get; }

        /// <summary>
        /// Fills the chatter from a ChatterS protocol object; IContact also declares CopyFrom
        /// taking ContactS, so implementers carry both overloads.
        /// </summary>
        void CopyFrom(ChatterS obj);

        bool MissingAttribute { get; set; }


        PresenceType PresenceType { get; set; }

        /// <summary>
        /// Every role view attached to this chatter, such as colleague or friend wrappers.
        /// </summary>
        List<IChatterWrapper> Wrappers { get; }

        /// <summary>
        /// Typed lookup over the wrappers; T must be a class implementing IChatterWrapper, for
        /// example IColleague or IFriend.
        /// </summary>
        T GetWrapper<T>() where T : class,IChatterWrapper;

        IChatterWrapper GetWrapper();

        /// <summary>
        /// Carries OnlineStatusEventArgs for presence changes of this chatter.
        /// </summary>
        event EventHandler<OnlineStatusEventArgs> OnStatusChanged;


        /// <summary>
        /// 部门编码
        /// </summary>
        string DepartmentCoding { get; set; }

        /// <summary>
        /// 部门名称
        /// </summary>
        string DepartmentName { get; set; }

        /// <summary>
        /// 职位
        /// </summary>
        string PositionNames { get; set; }

        /// <summary>
        /// 已请求Vcard
        /// </summary>
        bool VcardRequested { get; set; }

        /// <summary>
        /// 座机分机号
        /// </summary>
        string SipExt { get; set; }

        /// <summary>
        /// Numeric id of the SIP server, alongside the extension held in SipExt.
        /// </summary>
        long SipServerId { get; set; }

        string ShortNO { get; set; }
    }
}
