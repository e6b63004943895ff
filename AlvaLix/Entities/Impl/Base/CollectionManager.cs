/*
 * Generic callback types for change events on dictionaries and lists.
 */
namespace AlvaLix.Entities.Impl.Base
{
    public delegate void DicChangedEventHandler<TKey, TValue>(object sender, DicChangedEventArgs<TKey, TValue> e);

    /// <summary>
    /// Uses ListChangedEventArgs&lt;T&gt; as its argument type.
    /// </summary>
    public delegate void LisChangedEventHandler<T>(object sender, ListChangedEventArgs<T> e);

}
