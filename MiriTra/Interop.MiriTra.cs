#pragma warning disable 1591

namespace MiriTra
{
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// Voice-mail handler: the flag reports waiting messages, four counts split new/old and urgent,
    /// and MsgAccount arrives marshaled from a COM BSTR.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnVoiceMailMsgEventHandler(
            bool IsMsgWaiting,
            int NewMsgCount,
            int OldMsgCount,
            int NewUrgentMsgCount,
            int OldUrgentMsgCount,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string MsgAccount);

    /// <summary>
    /// Parameterless event handler; ComVisible(false) keeps it out of COM exposure, like the
    /// delegate above.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnTryingToUnRegisterEventHandler();
}

#pragma warning restore 1591
