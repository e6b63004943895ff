/*
 * Chat content formats; an unset field defaults to text (zero).
 */
namespace AlvaLix.Enums
{
    /// <summary>
    /// 聊天消息的格式类型说明
    /// </summary>
    public enum ContentFormatType
    {
        text = 0,
        html = 1,
        rtf = 2,
    }
}
