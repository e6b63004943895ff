/*
 * Wraps a CallObject as an outgoing one-to-one call, which is dialed through the SoftPhone
 * singleton.
 */
using AlvaLix.Enums;

namespace AlvaLix.ControlLib.Tools.VOIP
{
    /// <summary>
    /// 呼出电话
    /// </summary>
    public class OutcomingCall : OneToOneCall
    {
        public OutcomingCall(CallObject call)
        {
            base.CallObject = call;
        }
        /// <summary>
        /// 呼出电话
        /// </summary>
        /// <returns></returns>
        public bool DialCall()
        {
            // Passes this whole call object to the singleton and returns its bool result
            // unchanged.
            return SoftPhone.Instance.DialCall(this);
        }
    }
}
