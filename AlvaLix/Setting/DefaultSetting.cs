using System.Windows.Forms;
using System.IO;

namespace AlvaLix.Setting
{
    /// <summary>
    /// 一些与系统相关的静态量定义
    /// </summary>
    public static class DefaultSetting
    {
        /// <summary>
        /// XMPP服务端的端口，默认5222
        /// </summary>
        public static readonly int PORT = 5222;

        /// <summary>
        /// VOIP服务的端口，默认5060
        /// </summary>
        public static readonly int VOIP_PORT = 5060;

        /// <summary>
        /// Web服务的端口，默认9090
        /// </summary>
        public static readonly int WEB_PORT = 9090;

        /// <summary>
        /// 视频会议服务端的默认端口
        /// </summary>
        public static readonly int VIDEO_MEETING_SERVER_DEFAULT_PORT = 80;

        /// <summary>
        /// 网站升级功能的Context
        /// </summary>
        public static readonly string UPGRADE_CONTEXT = "/downloads";

        /// <summary>
        /// 网站升级功能的存储目录
        /// </summary>
        public static readonly string UPGRADE_PATH = DefaultSetting.UPGRADE_CONTEXT + "/upgrade/";

        /// <summary>
        /// 控制台功能的Context
        /// </summary>
        public static readonly string CONSOLE_CONTEXT = "/console";

        /// <summary>
        /// 客户端本地存储数据的DB文件名
        /// 可以通过配置项覆盖该文件名
        /// </summary>
        public static readonly string DB_NAME = "mydata.db";

        /// <summary>
        /// VOIP的配置文件名
        /// </summary>
        public static readonly string VOIP_CONFIG_FILE = "SIPPhone.ini";

        /// <summary>
        /// 系统中“我的好友”组的名字
        /// </summary>
        public static readonly string MY_FRIEND_GROUP_NAME = "我的好友";

        /// <summary>
        /// 公司会议室名称固定为1000000
        /// </summary>
        public static readonly string COMPANY_ROOM_NAME = "1000000";

        /// <summary>
        /// 服务端存放模板文件的路径
        /// </summary>
        public static readonly string TEMPLATE_PATH = DefaultSetting.UPGRADE_CONTEXT + "/template/";

        /// <summary>
        /// 系统中放置表情图片的路径
        /// </summary>
        public static readonly string EMOTION_FOLDER = Path.Combine(Application.StartupPath, 
            "Resources\\Emotion");
    }
}
