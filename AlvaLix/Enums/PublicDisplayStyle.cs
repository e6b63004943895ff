/*
 * Public contact list display modes; default zero selects Group.
 */
namespace AlvaLix.Enums
{
    public enum PublicDisplayStyle
    {
        Group = 0,//分组
        Person = 1//其他
    }
}
