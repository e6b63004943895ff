/*
 * A tab page that sends one or several files and receives file messages.
 */
namespace AlvaLix.Tools.IM.Tab
{
    public interface IFileTabPage : ITabPage
    {
        void Send(string fileName);

        void Send(string[] fileNames);

        void Receive(AlvaLix.Entities.IFileChatMessage fileMessage);
    }
}
