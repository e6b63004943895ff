using System;
using SyviZo.Interface;

namespace PluginImplUtil
{
    /// <summary>
    /// 一条消息：重要的以粗体显示，Description 为提示
    /// </summary>
    [Serializable]
    public class MessageModel : IMessageModel
    {
        /// <summary>
        /// MessageForm shows a plain label when ActionInfo.Uri is empty.
        /// </summary>
        public IActionInfo ActionInfo { get; set; }
        public string Tilte { get; set; }
        public bool IsImportant { get; set; }
        public string Description { get; set; }
    }
}
