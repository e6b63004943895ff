namespace AlvaLix.Common.RichTextBox
{
    /// <summary>
    /// Values are implicit, Black = 0 through LightGreen1 = 19. Inserting or reordering members
    /// shifts every later number, so any value stored as a number or mapped by position would then
    /// name a different color.
    /// </summary>
    public enum RtfColor
    {
        /// <summary>
        /// Black
        /// </summary>
        Black,

        /// <summary>
        /// Maroon
        /// </summary>
        Maroon,

        /// <summary>
        /// Green
        /// </summary>
        Green,

        /// <summary>
        /// Olive
        /// </summary>
        Olive,

        /// <summary>
        /// Navy
        /// </summary>
        Navy,

        /// <summary>
        /// Purple
        /// </summary>
        Purple,

        /// <summary>
        /// Teal
        /// </summary>
        Teal,

        /// <summary>
        /// Gray
        /// </summary>
        Gray,

        /// <summary>
        /// Silver
        /// </summary>
        Silver,

        /// <summary>
        /// Red
        /// </summary>
        Red,

        /// <summary>
        /// Lime
        /// </summary>
        Lime,

        /// <summary>
        /// Yellow
        /// </summary>
        Yellow,

        /// <summary>
        /// Blue
        /// </summary>
        Blue,

        /// <summary>
        /// Fuchsia
        /// </summary>
        Fuchsia,

        /// <summary>
        /// Aqua
        /// </summary>
        Aqua,

        /// <summary>
        /// White
        /// </summary>
        White,

        /// <summary>
        /// LightBlue
        /// </summary>
        LightBlue,

        /// <summary>
        /// LinkBlue
        /// </summary>
        LinkBlue,

        /// <summary>
        /// LightGreen
        /// </summary>
        LightGreen,

        /// <summary>
        /// LightGreen1
        /// </summary>
        LightGreen1
    }
}
