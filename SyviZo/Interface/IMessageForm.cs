/*
 * Asks the owner of the message window to close the given form.
 */
using System.Windows.Forms;
namespace SyviZo.Interface
{
    /// <summary>
    /// 消息窗口调用入口
    /// </summary>
    public interface IMessageForm
    {
        void CloseForm(Form mf);
    }

}
