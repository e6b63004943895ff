/*
 * Chat message that also keeps its body as RTF text in BodyRtf.
 */
namespace AlvaLix.Entities.Communication.IM {
    public interface ITextChatMessage:IChatMessage {
        string BodyRtf { get; set; }
    }
}
