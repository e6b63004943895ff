/*
 * Returns a regular 9-point font, using 微软雅黑 when its font file is in the Windows Fonts folder and
 * the default control font family otherwise.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace AlvaLix.Util
{
    /// <summary>
    /// 视图字体工具
    /// </summary>
    public class FontUtils
    {
        /// <summary>
        /// 获取默认视图的字体
        /// </summary>
        /// <returns>返回字体对象</returns>
        public static Font GetDefalutFont()
        {
            Font myFont = null;
            // The Windows folder is found as the parent of the system directory, so System32 under
            // it maps back to the Windows folder itself.
            string winFolder=Directory.GetParent(Environment.SystemDirectory).FullName;
            string fontFolder = winFolder + @"\Fonts\msyh.ttf";//微软雅黑
            if (File.Exists(fontFolder))
            {
                myFont = new Font("微软雅黑", 9, FontStyle.Regular);
            }
            else
            {
                myFont = new Font(Control.DefaultFont.FontFamily, 9, FontStyle.Regular);
            }
            return myFont;
        }
    }
}
