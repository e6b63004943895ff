/*
 * Declares a cloneable work group that is also an active chat group and chat session, adding an
 * introduction, an announcement, a group number and three change events.
 */
using System;
using agsXMPP;
using AlvaLix.Entities.Tools;
using AlvaLix.Entities.Tools.IM;

namespace AlvaLix.Entities
{
    /// <summary>
    /// 工作群
    /// </summary>
    public interface IWorkGroup : IActiveChatGroup,ICloneable,IChatSession
    {
        /// <summary>
        /// 群介绍
        /// </summary>
        string Introduction { get; set; }

        /// <summary>
        /// 群公告
        /// </summary>
        string Announcement { get; set; }

        /// <summary>
        /// 群编号
        /// </summary>
        int GroupNumber { get; set; }

        /// <summary>
        /// The events use plain EventArgs, which carries no data, so handlers must read the new
        /// value from the group itself.
        /// </summary>
        event EventHandler<EventArgs> OnGroupNameChanged;
        event EventHandler<EventArgs> OnGroupIntroductionChanged;
        event EventHandler<EventArgs> OnAnnouncementChanged;
    }
}
