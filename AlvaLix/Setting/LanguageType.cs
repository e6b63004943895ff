/*
 * Values are Windows locale IDs (LCIDs); default zero matches no member.
 */
namespace AlvaLix.Setting
{
    public enum LanguageType
    {
        SimpleChinese= 2052,  // 简体中文
        ComplexChinese=1028,    // 繁体中文
        English = 1033,        // 英文
    }
}
