/*
 * A callback that receives the new colleague display style.
 */
using AlvaLix.Enums;

namespace AlvaLix.Setting
{
    public delegate void ColleagueDisplayStyleChangedHandler(ColleagueDisplayStyle style);
}
