namespace AxMiriTra
{
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnCallTransferAcceptedEventHandler(object sender, _DZalvinorSIPUserAgentOCXEvents_OnCallTransferAcceptedEvent e);
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnConnectingEventHandler(object sender, _DZalvinorSIPUserAgentOCXEvents_OnConnectingEvent e);
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnDTMFDigitEventHandler(object sender, _DZalvinorSIPUserAgentOCXEvents_OnDTMFDigitEvent e);
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnDisconnectCallEventHandler(object sender, _DZalvinorSIPUserAgentOCXEvents_OnDisconnectCallEvent e);
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnFailToConnectEventHandler(object sender, _DZalvinorSIPUserAgentOCXEvents_OnFailToConnectEvent e);
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnFailToRegisterExEventHandler(object sender, _DZalvinorSIPUserAgentOCXEvents_OnFailToRegisterExEvent e);
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnFailToReRegisterExEventHandler(object sender, _DZalvinorSIPUserAgentOCXEvents_OnFailToReRegisterExEvent e);

    // Event argument classes of the control's events; the fields are those the handlers read.
    public class _DZalvinorSIPUserAgentOCXEvents_OnIncomingCallEvent { public string callId; public string userName; }
    public class _DZalvinorSIPUserAgentOCXEvents_OnIncomingCallRingingStartEvent { public string callId; }
    public class _DZalvinorSIPUserAgentOCXEvents_OnIncomingCallRingingStopEvent { public string callId; }
    public class _DZalvinorSIPUserAgentOCXEvents_OnConnectingEvent { public int lineNo; }
    public class _DZalvinorSIPUserAgentOCXEvents_OnSuccessToConnectEvent { public int lineNo; }
    public class _DZalvinorSIPUserAgentOCXEvents_OnFailToConnectEvent { public int lineNo; }
    public class _DZalvinorSIPUserAgentOCXEvents_OnDisconnectCallEvent { public int lineNo; }
    public class _DZalvinorSIPUserAgentOCXEvents_OnPlayWaveDoneEvent { public int lineNo; }
    public class _DZalvinorSIPUserAgentOCXEvents_OnGeneralFailureResponseEvent { public int lineNo; }
    public class _DZalvinorSIPUserAgentOCXEvents_OnRedirectionResponseEvent { public int lineNo; }
    public class _DZalvinorSIPUserAgentOCXEvents_OnServerFailureResponseEvent { public int lineNo; }
    public class _DZalvinorSIPUserAgentOCXEvents_OnProvisionalResponseEvent { public int lineNo; public int statusCode; public string reasonPhrase; }
    public class _DZalvinorSIPUserAgentOCXEvents_OnRequestFailureResponseEvent { public int lineNo; public int statusCode; public string reasonPhrase; }
    public class _DZalvinorSIPUserAgentOCXEvents_OnFailToRegisterExEvent { }
    public class _DZalvinorSIPUserAgentOCXEvents_OnFailToReRegisterExEvent { }
    public class _DZalvinorSIPUserAgentOCXEvents_OnCallTransferAcceptedEvent { }
    public class _DZalvinorSIPUserAgentOCXEvents_OnFailToTransferEvent { }
    public class _DZalvinorSIPUserAgentOCXEvents_OnDTMFDigitEvent { }
    public class _DZalvinorSIPUserAgentOCXEvents_OnFailToUnHoldEvent { }
    public class _DZalvinorSIPUserAgentOCXEvents_OnIncomingDiagnosticEvent { }
    public class _DZalvinorSIPUserAgentOCXEvents_OnMsgNOTIFYEvent { }
    public class _DZalvinorSIPUserAgentOCXEvents_OnOutgoingDiagnosticEvent { }
    public class _DZalvinorSIPUserAgentOCXEvents_OnSessionLostEventEvent { }
    public class _DZalvinorSIPUserAgentOCXEvents_OnSuccessToHoldEvent { }
    public class _DZalvinorSIPUserAgentOCXEvents_OnSuccessToUnHoldEvent { }
    public class _DZalvinorSIPUserAgentOCXEvents_OnTryingToHoldEvent { }
    public class _DZalvinorSIPUserAgentOCXEvents_OnTryingToUnHoldEvent { }
    public class _DZalvinorSIPUserAgentOCXEvents_OnVoiceMailMsgEvent { }
    public class _DZalvinorSIPUserAgentOCXEvents_OnChatContactStatusEvent { }
    public class _DZalvinorSIPUserAgentOCXEvents_OnChatRecvMsgTextEvent { }
    public class _DZalvinorSIPUserAgentOCXEvents_OnChatRecvMsgTypingStartEvent { }
    public class _DZalvinorSIPUserAgentOCXEvents_OnChatRecvMsgTypingStopEvent { }
    public class _DZalvinorSIPUserAgentOCXEvents_OnChatSendMsgTextFailEvent { }
    public class _DZalvinorSIPUserAgentOCXEvents_OnChatSendMsgTextSuccessEvent { }
}
