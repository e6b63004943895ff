/*
 * A callback that receives the newly chosen language type.
 */
namespace AlvaLix.Setting
{
    public delegate void LanguageChangedHandler(LanguageType lanType);
}
