/*
 * Proxy kinds, numbered implicitly from None at 0.
 */
namespace AlvaLix.Setting
{
    public enum ProxyType
    {
        /// <summary>
        /// Being 0, None is default(ProxyType).
        /// </summary>
        None,
        Browser,
        Http,
        Sock5
    }
}
