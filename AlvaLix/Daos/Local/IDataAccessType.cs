/*
 * Declares the integer codes for chat message kinds and, for custom messages, their sub-kinds. The
 * values are explicit and gapped, so casting any other integer gives an unnamed value rather than
 * an error.
 */
namespace AlvaLix.Daos.Local
{
    public enum ChatMessageType
    {
        Undefined = 0,// 未定义
        ReceiveFileMessage = 3,//接收文件
        SendFileMessage = 4,//发送文件
        TextChatMessage = 9,//发送文本
        CustomMessage = 12,//定制消息
    }


    /// <summary>
    /// 用于定制类型消息的消息类型定义
    /// </summary>
    public enum CustomMsgType
    {
        Undefined = 0,
        OfflineFileAcceptSuccess = 1,
        /// <summary>
        /// Declared out of numeric order; Enum.GetValues still sorts it between 1 and 2.
        /// </summary>
        OfflineFileAcceptRefused = 11,
        ChatImageMessage = 2,
        OnlineToOffline = 3,                    //账户在其它地方上线
        FileCancelMessage = 4,                  // 文件对方取消传送
        OfflineFileCancel = 5,                  //对方取消 离线 离线文件传送
        WorkGroupSubjectChanged = 6,            //工作组主题变更
        WorkGroupNameChanged = 7,               //工作组名称变更
        WorkGroupAddMember = 8,                 //工作组添加成员
        WorkGroupDelMember = 9,                 //工作组删除成员
        WorkGroupAddFile = 10,                   //工作组添加文件
        InputStatus = 12,//正在输入的状态
        WorkGroupAddOfflineFile = 13,
        FileCompleted = 14,
        ipcc = 15,
        pcr = 16,
    }
}
