/*
 * Gives Sex values their display text: Female maps to 女 and every other value to 男.
 */
using AlvaLix.Util;

namespace AlvaLix.Enums
{
    /// <summary>
    /// 性别的显示文字
    /// </summary>
    public class SexClass : EnumClass<Sex, SexClass>
    {
        protected override string DoToString(Sex enumObject)
        {
            return enumObject == Sex.Female ? "女" : "男";
        }
    }
}
