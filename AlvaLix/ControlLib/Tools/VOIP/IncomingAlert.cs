/*
 * Declares the delegate types for phone-side notifications; all return void, so subscribers can
 * react but give no answer back.
 */
namespace AlvaLix.ControlLib.Tools.VOIP
{
    using AlvaLix.Enums;
    using AlvaLix.Xmpp.Protocol.Iq.Voip;

    public delegate void CurrentCallChangeHandler();

    public delegate void SipRegisterHandler(bool regStatus);

    public delegate void IncomingAlertHandler(IncomingCall inCall);

    public delegate void IncomingHangupHandler(string callId);

    public delegate void CallObjectChangeHandler(CallObject callObject);

    public delegate void CallStatusChangeHandler(int lineNo);

    /// <summary>
    /// The delegate type of IPhoneSdkFun.PhoneEvent.
    /// </summary>
    public delegate void PhoneEventHandler(PhoneEventArg eventArg);
}
