namespace AlvaLix.Enums
{
    /// <summary>
    /// Holds only nested enums; the class itself carries no state.
    /// </summary>
    public class PhoneStatus
    {
        /// <summary>
        /// 通话状态
        /// </summary>
        public enum CallStatus
        {
            /// <summary>
            /// Values are explicit, so CallStatus codes differ from CallProgress codes with the
            /// same name, for example PLAYIVR is 3 here but 2 there.
            /// </summary>
            NONE = 0,               // 初始状态
            DIALING = 1,			// 拨打状态
	        OUTRUNING = 2,		// 去电响铃
	        PLAYIVR = 3,			// 放IVR语音
            INCOMINGRUING = 4,	// 来电响铃
            INCOMINGMUTE = 5,		// 来电静音
            CALLING = 6,			// 通话中
            HOLD = 7,				// 保持
            RECORD = 8,			// 录音
            CALLEND = 9,			// 通话结束
            MEETING = 10,			// 会议中
            LINK = 11				// 已连接(转接)
        };

        /// <summary>
        /// VoIP注册状态
        /// </summary>
        public enum SipRegisterState
        {
            /// <summary>
            /// No explicit values, so the codes are 0, 1 and 2 in declaration order; inserting a
            /// member shifts the later ones.
            /// </summary>
            NONE,             // 初始装状态
            SUCCESS,          // 成功
            FAILURE           // 失败
        };

        /// <summary>
        /// 电话状态
        /// </summary>
        public enum CallProgress
        {
            NONE = 0,          // 初始值，没有任何动作
            DIALING = 1,       // 拨号中
            PLAYIVR = 2,       // 放IVR语音
            CALLING = 3,       // 使用语音
            LINEBUSY = 4,      // 线路繁忙
        }
    }
}
