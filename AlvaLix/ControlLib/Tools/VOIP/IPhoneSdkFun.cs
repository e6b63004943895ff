/*
 * Declares the phone operations a VOIP layer must offer, working on numbered lines: account
 * registration, hold, mute, volume, DigitDTMF, dialing, hangup, recording, wave playback,
 * accepting, rejecting, transferring and forwarding calls, and conference rights. All
 * notifications arrive through the single PhoneEvent.
 */
namespace AlvaLix.ControlLib.Tools.VOIP
{
    using AlvaLix.Enums;
    using AlvaLix.Xmpp.Protocol.Iq.Voip;

    public interface IPhoneSdkFun
    {
        /// <summary>
        /// Every notification comes through this one event as a PhoneEventArg, so subscribers must
        /// tell event kinds apart from the argument.
        /// </summary>
        event PhoneEventHandler PhoneEvent;

        bool Register(SipAccount sipAccount);

        bool UnRegister();

        bool RegisterToProxy();

        void DisposeOcx();

        int GetLineCount();

        bool HoldLine(int lineNo);

        bool UnHoldLine(int lineNo);

        bool MuteSPK(bool mute);

        bool MuteLineSPK(int lineNo, bool mute);

        bool MuteMIC(bool mute);

        bool MuteLineMIC(int lineNo, bool mute);

        bool SetLineSpkVol(int lineNo, int volume);

        bool SetSpkVol(int volume);

        bool SetSpkSoftVol(int volume);

        bool SetMicVol(int volume);

        bool DigitDTMF(int lineNo, string dtmf);

        /// <summary>
        /// The string overload returns an int, while the OneToOneCall overload returns a bool.
        /// </summary>
        int DialCall(string phoneNo);

        bool DialCall(OneToOneCall call);

        bool Hangup(int nLineNo);

        bool StartRecord(int lineNo);

        bool StopRecord(int lineNo);

        /// <summary>
        /// Unlike the other recording calls, this returns a long rather than a bool.
        /// </summary>
        long SaveRecordingToWaveFile(int nLineNo, string fileName, string recordSaveDir);

        bool PlayWave(int lineNo, string filePath);

        bool PlayWaveClose(int lineNo);

        /// <summary>
        /// Takes both the current line number and the call id, and returns an int rather than a
        /// bool.
        /// </summary>
        int AcceptCall(int currentLineNo, string callId);

        bool RejectCall(string callId);

        bool TransferCall(CallObject callObject);

        /// <summary>
        /// Transfers by two line numbers instead of by a CallObject.
        /// </summary>
        bool TransferCall(int lineNoA, int lineNoB);

        bool ConfAllowLine(int lineNo, bool allowListen, bool allowSpeak);

        bool ForwardCall(bool enable, string toSipAccount);
    }
}
