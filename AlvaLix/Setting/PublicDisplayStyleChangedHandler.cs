/*
 * A callback that receives the new public display style.
 */
using AlvaLix.Enums;

namespace AlvaLix.Setting
{
    public delegate void PublicDisplayStyleChangedHandler(PublicDisplayStyle style);
}
