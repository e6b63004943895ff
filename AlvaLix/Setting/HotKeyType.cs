/*
 * Enums for hotkey settings: the function a hotkey triggers, the key that sends a message, and
 * modifier choices.
 */
using System.ComponentModel;
namespace AlvaLix.Setting
{
    public static class HotKeyType
    {
        /// <summary>
        /// 热键功能
        /// </summary>
        public enum HotKeyFunction
        {
            CaptureScreen = 0,
            GetMessage = 1
        }
        /// <summary>
        /// 发送消息的热键
        /// </summary>
        public enum SendHotKey
        {
            CtrlEnter = 0,
            Enter = 1,
        }
        /// <summary>
        /// Each member's Description attribute holds the display prefix, such as "Ctrl+", which can
        /// be read back through System.ComponentModel reflection.
        /// </summary>
        public enum HotKey
        {
            [Description("Alt+")]
            Alt=1,
            [Description("Ctrl+")]
            Ctrl = 2,
            /// <summary>
            /// The value 3 equals Alt plus Ctrl, though the enum has no Flags attribute.
            /// </summary>
            [Description("Ctrl+Alt+")]
            CtrlAlt = 3
        }
    }
}
