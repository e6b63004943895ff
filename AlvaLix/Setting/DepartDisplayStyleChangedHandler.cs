/*
 * A callback that receives the new department display style.
 */
using AlvaLix.Enums;

namespace AlvaLix.Setting
{
    public delegate void DepartDisplayStyleChangedHandler(DepartDisplayStyle style);
}
