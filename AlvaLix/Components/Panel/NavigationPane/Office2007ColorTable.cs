/*
 * Navigation bar color tables: each class derives from NavigateBarColorTable, fills its colors in
 * the constructor, and returns its own name from ToString. Buttons get four gradient stops for
 * each of three states: normal, mouse-over and selected. Captions mostly reuse button or border
 * colors. The three Office 2003 tables share identical mouse-over and selected colors and set
 * ContextMenuArrowStyle to Office2003. Office2007Blue does not set the arrow style; it sets
 * PaintRatio and MenuBackColor, which the 2003 tables never touch.
 */
using System;
using System.Drawing;

namespace AlvaLix.Components.Panel.NavigationPane
{
    #region Office2003 颜色表

       

    /// <summary>
    /// Office2003Blue颜色表
    /// </summary>
    [Serializable()]
    class Office2003Blue : NavigateBarColorTable
    {
        /// <summary>
        /// 构造Office2003Blue颜色表
        /// </summary>
        public Office2003Blue()
        {
            // SeparatorDark and BorderColor share one value here, while SeparatorLight equals
            // ButtonNormalEnd.
            base.SeparatorDark = Color.FromArgb(21, 28, 171);
            base.SeparatorLight = Color.FromArgb(129, 168, 226);
            base.BorderColor = Color.FromArgb(21, 28, 171);
            base.TextColor = System.Drawing.SystemColors.ControlText;

            // The two middle stops are identical, so the normal gradient has one flat band between
            // its start and end colors; the mouse-over and selected groups below follow the same
            // pattern.
            base.ButtonNormalBegin = Color.FromArgb(201, 223, 251);
            base.ButtonNormalMiddleBegin = Color.FromArgb(165, 196, 239);
            base.ButtonNormalMiddleEnd = Color.FromArgb(165, 196, 239);
            base.ButtonNormalEnd = Color.FromArgb(129, 168, 226);

            base.ButtonMouseOverBegin = Color.FromArgb(255, 253, 216);
            base.ButtonMouseOverMiddleBegin = Color.FromArgb(251, 222, 152);
            base.ButtonMouseOverMiddleEnd = Color.FromArgb(251, 222, 152);
            base.ButtonMouseOverEnd = Color.FromArgb(248, 194, 95);

            base.ButtonSelectedBegin = Color.FromArgb(251, 228, 144);
            base.ButtonSelectedMiddleBegin = Color.FromArgb(245, 190, 85);
            base.ButtonSelectedMiddleEnd = Color.FromArgb(245, 190, 85);
            base.ButtonSelectedEnd = Color.FromArgb(240, 153, 25);

            // These lines read back button and border values assigned above, so they must stay
            // after those assignments or the captions would pick up the base defaults.
            base.CaptionBegin = this.ButtonNormalBegin;
            base.CaptionEnd = this.ButtonNormalEnd;
            base.CaptionDescBegin = this.ButtonNormalBegin;
            base.CaptionDescEnd = this.ButtonNormalEnd;
            // Caption text reuses the dark border color rather than TextColor.
            base.CaptionTextColor = this.BorderColor;

            base.ContextMenuArrowStyle = ContextMenuArrowStyle.Office2003;
        }

        /// <summary>
        /// 获取当前颜色名称（Office2003Blue）
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "Office2003Blue";
        }
    }

    /// <summary>
    /// Office2003Silver 颜色表
    /// </summary>
    [Serializable()]
    class Office2003Silver : NavigateBarColorTable
    {
        /// <summary>
        /// 构造Office2003Silver颜色表
        /// </summary>
        public Office2003Silver()
        {
            // SeparatorDark equals ButtonNormalEnd and SeparatorLight equals ButtonNormalBegin, so
            // separators match the ends of the button gradient.
            SeparatorDark = Color.FromArgb(150, 148, 178);
            SeparatorLight = Color.FromArgb(223, 224, 234);
            BorderColor = Color.FromArgb(100, 97, 135);
            TextColor = System.Drawing.SystemColors.ControlText;

            ButtonNormalBegin = Color.FromArgb(223, 224, 234);
            ButtonNormalMiddleBegin = Color.FromArgb(190, 190, 209);
            ButtonNormalMiddleEnd = Color.FromArgb(190, 190, 209);
            ButtonNormalEnd = Color.FromArgb(150, 148, 178);

            // The mouse-over and selected stops are the same as in Office2003Blue and
            // Office2003Olive; only the normal and border colors differ between the 2003 tables.
            ButtonMouseOverBegin = Color.FromArgb(255, 253, 216);
            ButtonMouseOverMiddleBegin = Color.FromArgb(251, 222, 152);
            ButtonMouseOverMiddleEnd = Color.FromArgb(251, 222, 152);
            ButtonMouseOverEnd = Color.FromArgb(248, 194, 95);

            ButtonSelectedBegin = Color.FromArgb(251, 228, 144);
            ButtonSelectedMiddleBegin = Color.FromArgb(245, 190, 85);
            ButtonSelectedMiddleEnd = Color.FromArgb(245, 190, 85);
            ButtonSelectedEnd = Color.FromArgb(240, 153, 25);

            CaptionBegin = this.ButtonNormalBegin;
            // Unlike Office2003Blue, the caption gradient ends on the border color instead of
            // ButtonNormalEnd.
            CaptionEnd = this.BorderColor;
            CaptionDescBegin = this.ButtonNormalBegin;
            CaptionDescEnd = this.ButtonNormalEnd;
            CaptionTextColor = Color.Black;

            ContextMenuArrowStyle = ContextMenuArrowStyle.Office2003;
        }
        /// <summary>
        /// 获取当前颜色名称（Office2003Silver）
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "Office2003Silver";
        }
    }

    /// <summary>
    /// Office 2003 Olive 颜色表
    /// </summary>
    [Serializable()]
    class Office2003Olive : NavigateBarColorTable
    {
        /// <summary>
        /// 构造Office2003Olive颜色表
        /// </summary>
        public Office2003Olive()
        {
            // As in Silver, the separators reuse the ends of the normal button gradient: dark
            // matches ButtonNormalEnd and light matches ButtonNormalBegin.
            SeparatorDark = Color.FromArgb(182, 196, 144);
            SeparatorLight = Color.FromArgb(233, 239, 205);
            BorderColor = Color.FromArgb(134, 161, 105);
            TextColor = System.Drawing.SystemColors.ControlText;

            ButtonNormalBegin = Color.FromArgb(233, 239, 205);
            ButtonNormalMiddleBegin = Color.FromArgb(208, 218, 176);
            ButtonNormalMiddleEnd = Color.FromArgb(208, 218, 176);
            ButtonNormalEnd = Color.FromArgb(182, 196, 144);

            ButtonMouseOverBegin = Color.FromArgb(255, 253, 216);
            ButtonMouseOverMiddleBegin = Color.FromArgb(251, 222, 152);
            ButtonMouseOverMiddleEnd = Color.FromArgb(251, 222, 152);
            ButtonMouseOverEnd = Color.FromArgb(248, 194, 95);

            ButtonSelectedBegin = Color.FromArgb(251, 228, 144);
            ButtonSelectedMiddleBegin = Color.FromArgb(245, 190, 85);
            ButtonSelectedMiddleEnd = Color.FromArgb(245, 190, 85);
            ButtonSelectedEnd = Color.FromArgb(240, 153, 25);

            // Same derivation as Silver: the caption runs from ButtonNormalBegin to BorderColor,
            // and its description band uses the normal button gradient.
            CaptionBegin = ButtonNormalBegin;
            CaptionEnd = BorderColor;
            CaptionDescBegin = ButtonNormalBegin;
            CaptionDescEnd = ButtonNormalEnd;
            CaptionTextColor = Color.Black;

            ContextMenuArrowStyle = ContextMenuArrowStyle.Office2003;
        }

        /// <summary>
        /// 获取当前颜色名称（Office2003Olive）
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "Office2003Olive";
        }
    }

    #endregion

    /// <summary>
    /// Office2007 蓝颜色表
    /// </summary>
    [Serializable()]
    class Office2007Blue : NavigateBarColorTable
    {
        /// <summary>
        /// 构造Office2007Blue颜色表
        /// </summary>
        public Office2007Blue()
        {
            // SeparatorLight equals ButtonNormalBegin and SeparatorDark equals ButtonNormalEnd.
            SeparatorDark = Color.FromArgb(192, 219, 255);
            SeparatorLight = Color.FromArgb(227, 239, 255);
            BorderColor = Color.FromArgb(101, 147, 207);
            // Unlike the 2003 tables, text uses a fixed blue instead of the system ControlText
            // color.
            TextColor = Color.FromArgb(32, 77, 137);

            ButtonNormalBegin = Color.FromArgb(227, 239, 255);
            ButtonNormalMiddleBegin = Color.FromArgb(196, 221, 255);
            // Here the two middle stops differ, so each 2007 gradient has four distinct colors
            // rather than a flat middle band.
            ButtonNormalMiddleEnd = Color.FromArgb(173, 209, 255);
            ButtonNormalEnd = Color.FromArgb(192, 219, 255);

            ButtonMouseOverBegin = Color.FromArgb(255, 254, 228);
            ButtonMouseOverMiddleBegin = Color.FromArgb(255, 232, 167);
            ButtonMouseOverMiddleEnd = Color.FromArgb(255, 215, 103);
            ButtonMouseOverEnd = Color.FromArgb(255, 230, 158);

            ButtonSelectedBegin = Color.FromArgb(255, 217, 170);
            ButtonSelectedMiddleBegin = Color.FromArgb(255, 187, 110);
            ButtonSelectedMiddleEnd = Color.FromArgb(255, 171, 63);
            ButtonSelectedEnd = Color.FromArgb(254, 225, 122);

            // This is the only table that sets PaintRatio; the others keep the base value.
            PaintRatio = 0.4f;
            // Menus use the lightest normal button color, so this line must come after
            // ButtonNormalBegin is assigned.
            MenuBackColor = ButtonNormalBegin;

            // These are literal copies of ButtonNormalBegin (227, 239, 255) and
            // ButtonNormalMiddleEnd (173, 209, 255), so changing those button colors will not move
            // the caption.
            CaptionBegin = Color.FromArgb(227, 239, 255);
            CaptionEnd = Color.FromArgb(173, 209, 255);
            CaptionDescBegin = ButtonNormalBegin;
            CaptionDescEnd = ButtonNormalEnd;
            CaptionTextColor = Color.FromArgb(21, 66, 139);
        }

        /// <summary>
        /// 获取当前颜色名称（Office2007Blue）
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // As in each table here, the returned name matches the class name.
            return "Office2007Blue";
        }
    }
}
