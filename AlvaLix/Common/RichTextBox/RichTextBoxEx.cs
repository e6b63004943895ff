/*
 * Extends the chat rich text box with helpers that append at the end of the text. Each helper
 * selects an empty range at TextLength and replaces it, plain text through SelectedText and RTF
 * through SelectedRtf. Images are written as PNG pictures inside RTF and file paths as file URIs.
 * Clicking any detected link passes its text to Process.Start.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace AlvaLix.Common.RichTextBox
{
    /// <summary>
    /// 聊天消息框：在末尾追加文字、RTF、图片和文件链接；点击链接打开文件
    /// </summary>
    public class RichTextBoxEx : System.Windows.Forms.RichTextBox
    {
        private bool canClearAll;
        private RtfColor textColor = RtfColor.Black;

        public RichTextBoxEx()
        {
            LinkClicked += delegate(object sender, LinkClickedEventArgs e) { Process.Start(e.LinkText); };
        }

        /// <summary>
        /// 是否提供“清屏”右键菜单
        /// </summary>
        public bool CanClearAll
        {
            get { return canClearAll; }
            set
            {
                canClearAll = value;
                // Every assignment drops the current menu first. Setting false therefore removes
                // the clear-screen menu, and setting true builds a new one.
                ContextMenuStrip = null;
                if (value)
                {
                    ContextMenuStrip = new ContextMenuStrip();
                    ContextMenuStrip.Items.Add("清屏", null, delegate { Clear(); });
                }
            }
        }

        public RtfColor HiglightColor { get; set; }

        public RtfColor TextColor
        {
            get { return textColor; }
            // ForeColor is looked up by the enum member's name, e.g. RtfColor.Black gives
            // Color.Black.
            set { textColor = value; ForeColor = Color.FromName(value.ToString()); }
        }

        public void AppendTextAsRtf(string text)
        {
            Select(TextLength, 0);
            SelectedText = text;
        }

        public void AppendRtf(string rtf)
        {
            Select(TextLength, 0);
            SelectedRtf = rtf;
        }

        /// <summary>
        /// 追加消息的RTF，其中的图片随RTF一起显示
        /// </summary>
        public void AppendIncludeImageRtf(string rtf)
        {
            AppendRtf(rtf);
        }

        public void InsertImage(Image image)
        {
            InsertImageUseGifBox(image, TextLength);
        }

        /// <summary>
        /// 在position处插入图片（RTF的PNG图片）。Mono的RichTextBox画不出RTF图片（只显示一个“I”并打乱
        /// 后面的排版），在Mono下不插入
        /// </summary>
        public void InsertImageUseGifBox(Image image, int position)
        {
            if (image == null || Type.GetType("Mono.Runtime") != null)
            {
                return;
            }
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                Select(position, 0);
                // picw and pich are in pixels and the goal sizes in twips at 15 per pixel, so a
                // 16×16 image is shown at 240×240 twips. The PNG bytes are written as hex with
                // BitConverter's dashes removed.
                SelectedRtf = string.Format(@"{{\rtf1{{\pict\pngblip\picw{0}\pich{1}\picwgoal{2}\pichgoal{3} {4}}}}}",
                    image.Width, image.Height, image.Width * 15, image.Height * 15, BitConverter.ToString(ms.ToArray()).Replace("-", ""));
            }
        }

        /// <summary>
        /// 追加指向本地文件的链接
        /// </summary>
        public void InsertFileHyperLink(string fileFullName)
        {
            if (!string.IsNullOrEmpty(fileFullName))
            {
                AppendTextAsRtf(new Uri(Path.GetFullPath(fileFullName)).AbsoluteUri);
            }
        }
    }
}
