using agsXMPP.protocol.iq.disco;
using agsXMPP;
using agsXMPP.protocol.client;

namespace AlvaLix.Services
{
    /// <summary>
    /// 文件上传管理器
    /// </summary>
    public class FileUploader
    {
    }
}
