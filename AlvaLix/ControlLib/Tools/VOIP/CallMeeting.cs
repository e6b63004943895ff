/*
 * Keeps the calls joined into one meeting, keyed by each call's line number, together with a
 * recording flag that this class only stores. Adding a call marks it as a meeting call and skips
 * it if its line is already present. Removing a call goes by line number alone.
 */
using System.Collections.Generic;

namespace AlvaLix.ControlLib.Tools.VOIP
{
    /// <summary>
    /// 会议呼叫
    /// </summary>
    public class CallMeeting
    {
        #region 属性
        /// <summary>
        /// 呼叫成员
        /// </summary>
        private Dictionary<int, OneToOneCall> meetings;
        /// <summary>
        /// 获取会议成员
        /// </summary>
        public Dictionary<int, OneToOneCall> Meetings
        {
            get { return meetings; }
        }

        /// <summary>
        /// 录音状态
        /// </summary>
        private bool isRecord;
        /// <summary>
        /// 获取或设置录音状态
        /// </summary>
        public bool IsRecord
        {
            get { return isRecord; }
            set { isRecord = value; }
        }

        #endregion 属性

        #region 构造函数
        public CallMeeting()
        {
            meetings = new Dictionary<int, OneToOneCall>();
        }
        #endregion 构造函数

        #region Public 方法
        /// <summary>
        /// 获取会议成员数
        /// </summary>
        public int GetMeetingCallCount()
        {
            return meetings.Count;
        }

        /// <summary>
        /// 添加会议成员
        /// </summary>
        /// <param name="call">呼叫</param>
        public void AddCallToMeeting(OneToOneCall call)
        {
            // The flag is set before the duplicate check, so a call whose line is already taken is
            // still marked as a meeting call but is never stored.
            call.IsMeeting = true;
            if (!meetings.ContainsKey(call.LineNo))
            {
                meetings.Add(call.LineNo, call);
            }
        }

        /// <summary>
        /// 删除会议成员
        /// </summary>
        /// <param name="call">呼叫</param>
        public void DelCallFormMeeting(OneToOneCall call)
        {
            // Removes whatever call holds this line number, even if it is a different object. A
            // line that is not present is ignored.
            meetings.Remove(call.LineNo);
        }

        #endregion Public 方法

    }
}
