/*
 * A callback that passes a changed value as an untyped object.
 */
namespace AlvaLix.Setting
{
    public delegate void ValueChangedHandler(object value);
}
