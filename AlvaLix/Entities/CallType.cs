/*
 * Kinds of call recorded in call logs; None is zero, the default for an unset value.
 */
namespace AlvaLix.Entities {
    /// <summary>
    /// 通话类型
    /// </summary>
    public enum CallType {
        None=0,
        Outgoing=1,
        IncomingNotAnswer=2,
        Incoming=3,
        Transfer=4,
        Meeting=5
    }

}
