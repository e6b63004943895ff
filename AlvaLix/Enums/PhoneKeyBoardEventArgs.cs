namespace AlvaLix.Enums
{
    /// <summary>
    /// 按键相关的事件结构体
    /// </summary>
    public struct PhoneKeyBoardEventArgs
    {
        /// <summary>
        /// A value type like PhoneEventArg; eventArg is untyped, and for NUM it holds whatever
        /// value the sender passes.
        /// </summary>
        public PhoneKeyBoardEventType eventType;
        public object eventArg;
    }

    /// <summary>
    /// 按键相关的事件类型定义
    /// </summary>
    public enum PhoneKeyBoardEventType
    {
        /// <summary>
        /// No explicit values, so each code depends on declaration order; inserting a member
        /// renumbers every member after it.
        /// </summary>
        DIAL,//拨号
        DELETE,//删除
        HANGUP,//主行拨出
        RECORD,//录音
        HOLD,//保持
        TRANSFER,//转接
        ADDMEETING,//增加会议
        MIC_MUTE,
        MIC_VOL_CONTROL,
        SPK_MUTE,
        SPK_VOL_CONTROL,
        NUM,//输入的数字
        SHOWCALLLOG,//显示通话记录
        SHOWKEYBOARD,//显示键盘
        BACK,//回退
        DTMF//拨号盘按键
    }
}
