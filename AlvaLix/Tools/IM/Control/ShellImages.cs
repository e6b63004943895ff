/*
 * Provides 32x32 file type icons, drawn on demand and cached in one shared ImageList keyed by
 * lower-case extension. ImageIndex draws the icon the first time an extension is seen. GetImage
 * returns the cached image for a file name.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AlvaLix.Tools.IM.Control
{
    /// <summary>
    /// 文件类型图标：每种扩展名一个32x32的图标（写有扩展名的图块），按扩展名登记在 LargeImageList 中
    /// </summary>
    public static class ShellImages
    {
        private static readonly ImageList largeImageList = new ImageList();

        static ShellImages()
        {
            largeImageList.ImageSize = new Size(32, 32);
            largeImageList.ColorDepth = ColorDepth.Depth32Bit;
        }

        public static ImageList LargeImageList
        {
            get { return largeImageList; }
        }

        public static int ImageIndex(string fileName)
        {
            // A null name and a name without an extension both map to the empty key; for example,
            // Report.PDF becomes pdf.
            string ext = (Path.GetExtension(fileName ?? string.Empty) ?? string.Empty).TrimStart('.').ToLowerInvariant();
            if (!largeImageList.Images.ContainsKey(ext))
            {
                Bitmap icon = new Bitmap(32, 32);
                using (Graphics g = Graphics.FromImage(icon))
                using (Font font = new Font(FontFamily.GenericSansSerif, 7f))
                {
                    g.FillRectangle(Brushes.White, 4, 0, 24, 31);
                    g.DrawRectangle(Pens.Gray, 4, 0, 24, 31);
                    // Extensions longer than four letters are cut in the drawing, so markdown
                    // shows mark, but the key keeps the full extension.
                    g.DrawString(ext.Length > 4 ? ext.Substring(0, 4) : ext, font, Brushes.SteelBlue, 5, 18);
                }
                largeImageList.Images.Add(ext, icon);
            }
            return largeImageList.Images.IndexOfKey(ext);
        }

        public static Image GetImage(string fileName)
        {
            return largeImageList.Images[ImageIndex(fileName)];
        }
    }
}
