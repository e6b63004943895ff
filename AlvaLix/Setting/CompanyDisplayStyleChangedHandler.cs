/*
 * A callback that receives the new company display style.
 */
using AlvaLix.Enums;

namespace AlvaLix.Setting
{
    public delegate void CompanyDisplayStyleChangedHandler(CompanyDisplayStyle style);
}
