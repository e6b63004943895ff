/*
 * Writes chat entries into a RichTextBoxEx, each as a title line of sender name and time followed
 * by the body. The title colour depends on who sent the message. AppendMessage writes file and
 * custom messages as grey RTF, messages without RTF as plain text, and all others with their own
 * RTF. Every write goes to the end of the box, and AppendMessage ends by moving the caret there
 * and scrolling to it.
 */
using System;
using System.Drawing;
using System.Text;
using AlvaLix.Entities;
using AlvaLix.Services;
using AlvaLix.Util;
using AlvaLix.Resource.Properties;

namespace AlvaLix.Common.RichTextBox
{
    /// <summary>
    /// 在聊天消息框中写消息标题（发送人和时间）与消息内容
    /// </summary>
    public static class ChatRichTextBox
    {
        private static readonly Color MyselfColor = Color.FromArgb(0, 128, 64);
        private static readonly Color OtherColor = Color.FromArgb(53, 104, 187);

        public static void AppendTitleForMyself(RichTextBoxEx rtb, DateTime sendTime)
        {
            AppendTitle(rtb, ManagerFacade.SessionManager.Myself.Name, sendTime, MyselfColor);
        }

        public static void AppendMessageTitle(RichTextBoxEx rtb, string senderName, DateTime sendTime)
        {
            AppendTitle(rtb, senderName, sendTime, OtherColor);
        }

        public static void AppendGrayTitle(RichTextBoxEx rtb, string title, DateTime sendTime)
        {
            AppendTitle(rtb, title, sendTime, Color.Gray);
        }

        /// <summary>
        /// 文件、系统类消息的标题：提示图标，自己一方的再加自己的名字
        /// </summary>
        public static void AppendTitleAndIcon(RichTextBoxEx rtb, bool me, DateTime sendTime)
        {
            rtb.InsertImage(Resources.chat_exclamation);
            AppendTitle(rtb, me ? ManagerFacade.SessionManager.Myself.Name : string.Empty, sendTime, Color.Gray);
        }

        /// <summary>
        /// 一条消息：标题加内容，文件和自定义消息以灰字显示
        /// </summary>
        public static void AppendMessage(RichTextBoxEx rtb, IChatMessage message, bool mine)
        {
            if (mine)
            {
                AppendTitleForMyself(rtb, message.SendTime);
            }
            else
            {
                AppendMessageTitle(rtb, message.SenderName, message.SendTime);
            }
            if (message is IFileChatMessage || message is Entities.Tools.IM.ICustomMessage)
            {
                // The grey text carries the box's own font size, because TextChange builds the RTF
                // from rtb.Font.
                rtb.AppendRtf(TextChange(message.Body, rtb.Font, Color.Gray));
            }
            else if (string.IsNullOrEmpty(message.Rtf))
            {
                rtb.AppendTextAsRtf(message.Body);
            }
            else
            {
                rtb.AppendIncludeImageRtf(message.Rtf);
            }
            rtb.AppendTextAsRtf("\n");
            rtb.SelectionStart = rtb.TextLength;
            rtb.ScrollToCaret();
        }

        /// <summary>
        /// 把文字按字号和颜色转成RTF；非ASCII字符写成 \uN? 转义
        /// </summary>
        public static string TextChange(string text, Font font, Color color)
        {
            StringBuilder rtf = new StringBuilder();
            // RTF sizes are in half-points, so a 9 pt font gives \fs18. The one-entry colour table
            // makes \cf1 the given colour.
            rtf.AppendFormat(@"{{\rtf1\ansi{{\colortbl;\red{0}\green{1}\blue{2};}}\cf1\fs{3} ", color.R, color.G, color.B, (int)(font.SizeInPoints * 2));
            foreach (char c in text ?? string.Empty)
            {
                if (c == '\\' || c == '{' || c == '}') rtf.Append('\\').Append(c);
                else if (c == '\n') rtf.Append(@"\par ");
                else if (c > 127) rtf.Append(@"\u").Append((short)c).Append('?');
                else if (c != '\r') rtf.Append(c);
            }
            return rtf.Append('}').ToString();
        }

        public static string FileSizeString(long fileSize)
        {
            return StringUtils.HRSize(fileSize);
        }

        private static void AppendTitle(RichTextBoxEx rtb, string name, DateTime sendTime, Color color)
        {
            // The caret is moved to the end and the colour and font are set there before the title
            // is inserted. Resetting to black afterwards keeps that colour off the text that
            // follows.
            rtb.SelectionStart = rtb.TextLength;
            rtb.SelectionColor = color;
            rtb.SelectionFont = rtb.Font;
            // This gives e.g. "name  14:05:09" on the 24-hour clock. AppendTitleAndIcon with me
            // false passes an empty name, leaving just the two spaces and the time.
            rtb.AppendTextAsRtf(name + "  " + sendTime.ToString("HH:mm:ss") + "\n");
            rtb.SelectionColor = Color.Black;
        }
    }
}
