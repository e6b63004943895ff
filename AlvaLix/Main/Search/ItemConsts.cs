using System.Windows.Forms;
using System.Drawing;

namespace AlvaLix.Main.Search
{
    /// <summary>
    /// Fields are static readonly, not const, so other assemblies read the current values at run
    /// time.
    /// </summary>
    public static class ItemConsts
    {
        /// <summary>
        /// 搜索框高度
        /// </summary>
        public static readonly int CMB_HEIGHT = 28;

        /// <summary>
        /// 每一页显示的记录数
        /// </summary>
        public static readonly int ITEM_COUNT = 15;

        /// <summary>
        /// 每一项的高度
        /// </summary>
        public static readonly int ITEM_HEIGHT = 20;

        /// <summary>
        /// 选中项的颜色
        /// </summary>
        public static readonly Color ITEM_ACTIVED_BACK_COLOR = Color.FromArgb(56, 144, 208);

        /// <summary>
        /// 选中项的文本颜色
        /// </summary>
        public static readonly Color ITEM_ACTIVED_FORE_COLOR = Color.White;

        /// <summary>
        /// 默认情况下的背景颜色
        /// </summary>
        public static readonly Color ITEM_DEFAULT_BACK_COLOR = Color.White;

        /// <summary>
        /// 默认情况下的前景颜色
        /// </summary>
        public static readonly Color ITEM_DEFAULT_FORE_COLOR = Color.FromArgb(75, 75, 75);
    }
}
