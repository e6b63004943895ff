/*
 * Colour set for drawing the navigation bar, plus an empty button subclass. The constructor fills
 * every colour from SystemColors, so a bare table follows the current Windows colours until values
 * are replaced. Chained assignments give each group of properties one shared colour. Buttons have
 * four colours for each of the normal, mouse-over and selected states, and the caption has plain
 * and description pairs.
 */
using System;
using System.Drawing;

namespace AlvaLix.Components.Panel.NavigationPane
{
    /// <summary>
    /// 导航栏颜色表，各配色方案在派生类中给出
    /// </summary>
    [Serializable()]
    public class NavigateBarColorTable
    {
        /// <summary>
        /// With PaintRatio at 0.5, the split between the two gradient halves falls at the middle of
        /// the button.
        /// </summary>
        public NavigateBarColorTable()
        {
            PaintRatio = 0.5f;
            ContextMenuArrowStyle = ContextMenuArrowStyle.Office2007;
            TextColor = CaptionTextColor = SystemColors.ControlText;
            BorderColor = SeparatorDark = SystemColors.ControlDark;
            SeparatorLight = SystemColors.ControlLightLight;
            // All four normal-state colours start equal, so an unchanged table draws normal
            // buttons in one flat colour.
            ButtonNormalBegin = ButtonNormalMiddleBegin = ButtonNormalMiddleEnd = ButtonNormalEnd = SystemColors.Control;
            ButtonMouseOverBegin = ButtonMouseOverMiddleBegin = ButtonMouseOverMiddleEnd = ButtonMouseOverEnd = SystemColors.ControlLight;
            ButtonSelectedBegin = ButtonSelectedMiddleBegin = ButtonSelectedMiddleEnd = ButtonSelectedEnd = SystemColors.Highlight;
            // Caption, caption description and menu background all start as the plain control
            // colour.
            CaptionBegin = CaptionEnd = CaptionDescBegin = CaptionDescEnd = MenuBackColor = SystemColors.Control;
        }

        public Color SeparatorDark { get; set; }
        public Color SeparatorLight { get; set; }
        public Color BorderColor { get; set; }
        public Color TextColor { get; set; }
        public Color ButtonNormalBegin { get; set; }
        public Color ButtonNormalMiddleBegin { get; set; }
        public Color ButtonNormalMiddleEnd { get; set; }
        public Color ButtonNormalEnd { get; set; }
        public Color ButtonMouseOverBegin { get; set; }
        public Color ButtonMouseOverMiddleBegin { get; set; }
        public Color ButtonMouseOverMiddleEnd { get; set; }
        public Color ButtonMouseOverEnd { get; set; }
        public Color ButtonSelectedBegin { get; set; }
        public Color ButtonSelectedMiddleBegin { get; set; }
        public Color ButtonSelectedMiddleEnd { get; set; }
        public Color ButtonSelectedEnd { get; set; }
        public Color CaptionBegin { get; set; }
        public Color CaptionEnd { get; set; }
        public Color CaptionDescBegin { get; set; }
        public Color CaptionDescEnd { get; set; }
        public Color CaptionTextColor { get; set; }
        public Color MenuBackColor { get; set; }
        /// <summary>
        /// 按钮渐变上下两段的分界比例
        /// </summary>
        public float PaintRatio { get; set; }
        public ContextMenuArrowStyle ContextMenuArrowStyle { get; set; }
    }

    /// <summary>
    /// 导航栏按钮
    /// </summary>
    public class NavigateBarButton : System.Windows.Forms.Button
    {
    }
}
