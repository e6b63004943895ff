namespace AlvaLix.Enums
{
    /// <summary>
    /// 语音相关的事件结构
    /// </summary>
    public struct PhoneEventArg
    {
        /// <summary>
        /// A value type, so each copy carries its own event type and argument; eventArg is untyped
        /// and its meaning depends on eventType.
        /// </summary>
        public PhoneEventType eventType;
        public object eventArg;
    }

    /// <summary>
    /// 语音相关的事件类型定义
    /// </summary>
    public enum PhoneEventType
    {
        REGISTERED_SUCCESS = 0,//初始化成功
        REGISTER_FAILURE = 1,//初始化失败

        DIALING = 2,//去电
        DISCONNECTCALL = 3,//HANGUP

        DIALING_FAILURE = 4,//去电失败

        INCOMINGCALL = 5,//来电
        INCOMINGCALLRINGSTART = 6,//来电响铃
        INCOMINGCALLRINGSTOP = 7,//来电停止响铃

        PLAYWAVEDONE = 8,//语音播放完成

        /// <summary>
        /// Values 9 to 13 sort failure responses into broad classes, each described in its own
        /// comment.
        /// </summary>
        PROVISIONAL = 9, // A status response could not be understood - it should be treated as a 400//没有结果
        GENERALFAILURE = 10, // A generic failure response//通用失败
        REDIRECTION = 11, //A redirect (300 or 301) was returned from the server//重定向
        REQUESTFAILURE = 12,//The request was generally malformed and couldn't be executed//请求错误
        SERVERFAILURE = 13, //The server died, but the request was otherwise valid//服务器宕机
        SUCCESSTOCONNECT = 14,//通话接通
        CONFERENCELOST = 15,//会议断开
        CONFERENCEAPPEND = 16//会议加入
    }
}
