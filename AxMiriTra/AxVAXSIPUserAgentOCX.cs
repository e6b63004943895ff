namespace AxMiriTra
{
    /// <summary>
    /// _DZalvinorSIPUserAgentOCXEvents_OnFailToTransferEventHandler represents the method that will handle the
    /// _DZalvinorSIPUserAgentOCXEvents.OnFailToTransfer event of a AxZalvinorSIPUserAgentOCX control.
    /// </summary>
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnFailToTransferEventHandler(object sender, AxMiriTra._DZalvinorSIPUserAgentOCXEvents_OnFailToTransferEvent e);

    /// <summary>
    /// _DZalvinorSIPUserAgentOCXEvents_OnFailToUnHoldEventHandler represents the method that will handle the
    /// _DZalvinorSIPUserAgentOCXEvents.OnFailToUnHold event of a AxZalvinorSIPUserAgentOCX control.
    /// </summary>
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnFailToUnHoldEventHandler(object sender, AxMiriTra._DZalvinorSIPUserAgentOCXEvents_OnFailToUnHoldEvent e);

    /// <summary>
    /// _DZalvinorSIPUserAgentOCXEvents_OnGeneralFailureResponseEventHandler represents the method that will handle
    /// the _DZalvinorSIPUserAgentOCXEvents.OnGeneralFailureResponse event of a AxZalvinorSIPUserAgentOCX control.
    /// </summary>
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnGeneralFailureResponseEventHandler(object sender, AxMiriTra._DZalvinorSIPUserAgentOCXEvents_OnGeneralFailureResponseEvent e);

    /// <summary>
    /// _DZalvinorSIPUserAgentOCXEvents_OnIncomingCallEventHandler represents the method that will handle the
    /// _DZalvinorSIPUserAgentOCXEvents.OnIncomingCall event of a AxZalvinorSIPUserAgentOCX control.
    /// </summary>
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnIncomingCallEventHandler(object sender, AxMiriTra._DZalvinorSIPUserAgentOCXEvents_OnIncomingCallEvent e);

    /// <summary>
    /// _DZalvinorSIPUserAgentOCXEvents_OnIncomingCallRingingStartEventHandler represents the method that will handle
    /// the _DZalvinorSIPUserAgentOCXEvents.OnIncomingCallRingingStart event of a AxZalvinorSIPUserAgentOCX control.
    /// </summary>
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnIncomingCallRingingStartEventHandler(object sender, AxMiriTra._DZalvinorSIPUserAgentOCXEvents_OnIncomingCallRingingStartEvent e);

    /// <summary>
    /// _DZalvinorSIPUserAgentOCXEvents_OnIncomingCallRingingStopEventHandler represents the method that will handle
    /// the _DZalvinorSIPUserAgentOCXEvents.OnIncomingCallRingingStop event of a AxZalvinorSIPUserAgentOCX control.
    /// </summary>
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnIncomingCallRingingStopEventHandler(object sender, AxMiriTra._DZalvinorSIPUserAgentOCXEvents_OnIncomingCallRingingStopEvent e);

    /// <summary>
    /// _DZalvinorSIPUserAgentOCXEvents_OnIncomingDiagnosticEventHandler represents the method that will handle the
    /// _DZalvinorSIPUserAgentOCXEvents.OnIncomingDiagnostic event of a AxZalvinorSIPUserAgentOCX control.
    /// </summary>
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnIncomingDiagnosticEventHandler(object sender, AxMiriTra._DZalvinorSIPUserAgentOCXEvents_OnIncomingDiagnosticEvent e);

    /// <summary>
    /// _DZalvinorSIPUserAgentOCXEvents_OnMsgNOTIFYEventHandler represents the method that will handle the
    /// _DZalvinorSIPUserAgentOCXEvents.OnMsgNOTIFY event of a AxZalvinorSIPUserAgentOCX control.
    /// </summary>
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnMsgNOTIFYEventHandler(object sender, AxMiriTra._DZalvinorSIPUserAgentOCXEvents_OnMsgNOTIFYEvent e);

    /// <summary>
    /// _DZalvinorSIPUserAgentOCXEvents_OnOutgoingDiagnosticEventHandler represents the method that will handle the
    /// _DZalvinorSIPUserAgentOCXEvents.OnOutgoingDiagnostic event of a AxZalvinorSIPUserAgentOCX control.
    /// </summary>
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnOutgoingDiagnosticEventHandler(object sender, AxMiriTra._DZalvinorSIPUserAgentOCXEvents_OnOutgoingDiagnosticEvent e);

    /// <summary>
    /// _DZalvinorSIPUserAgentOCXEvents_OnPlayWaveDoneEventHandler represents the method that will handle the
    /// _DZalvinorSIPUserAgentOCXEvents.OnPlayWaveDone event of a AxZalvinorSIPUserAgentOCX control.
    /// </summary>
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnPlayWaveDoneEventHandler(object sender, AxMiriTra._DZalvinorSIPUserAgentOCXEvents_OnPlayWaveDoneEvent e);

    /// <summary>
    /// _DZalvinorSIPUserAgentOCXEvents_OnProvisionalResponseEventHandler represents the method that will handle the
    /// _DZalvinorSIPUserAgentOCXEvents.OnProvisionalResponse event of a AxZalvinorSIPUserAgentOCX control.
    /// </summary>
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnProvisionalResponseEventHandler(object sender, AxMiriTra._DZalvinorSIPUserAgentOCXEvents_OnProvisionalResponseEvent e);

    /// <summary>
    /// _DZalvinorSIPUserAgentOCXEvents_OnRedirectionResponseEventHandler represents the method that will handle the
    /// _DZalvinorSIPUserAgentOCXEvents.OnRedirectionResponse event of a AxZalvinorSIPUserAgentOCX control.
    /// </summary>
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnRedirectionResponseEventHandler(object sender, AxMiriTra._DZalvinorSIPUserAgentOCXEvents_OnRedirectionResponseEvent e);

    /// <summary>
    /// _DZalvinorSIPUserAgentOCXEvents_OnRequestFailureResponseEventHandler represents the method that will handle
    /// the _DZalvinorSIPUserAgentOCXEvents.OnRequestFailureResponse event of a AxZalvinorSIPUserAgentOCX control.
    /// </summary>
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnRequestFailureResponseEventHandler(object sender, AxMiriTra._DZalvinorSIPUserAgentOCXEvents_OnRequestFailureResponseEvent e);

    /// <summary>
    /// _DZalvinorSIPUserAgentOCXEvents_OnServerFailureResponseEventHandler represents the method that will handle
    /// the _DZalvinorSIPUserAgentOCXEvents.OnServerFailureResponse event of a AxZalvinorSIPUserAgentOCX control.
    /// </summary>
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnServerFailureResponseEventHandler(object sender, AxMiriTra._DZalvinorSIPUserAgentOCXEvents_OnServerFailureResponseEvent e);

    /// <summary>
    /// _DZalvinorSIPUserAgentOCXEvents_OnSessionLostEventEventHandler represents the method that will handle the
    /// _DZalvinorSIPUserAgentOCXEvents.OnSessionLostEvent event of a AxZalvinorSIPUserAgentOCX control.
    /// </summary>
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnSessionLostEventEventHandler(object sender, AxMiriTra._DZalvinorSIPUserAgentOCXEvents_OnSessionLostEventEvent e);

    /// <summary>
    /// _DZalvinorSIPUserAgentOCXEvents_OnSuccessToConnectEventHandler represents the method that will handle the
    /// _DZalvinorSIPUserAgentOCXEvents.OnSuccessToConnect event of a AxZalvinorSIPUserAgentOCX control.
    /// </summary>
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnSuccessToConnectEventHandler(object sender, AxMiriTra._DZalvinorSIPUserAgentOCXEvents_OnSuccessToConnectEvent e);

    /// <summary>
    /// _DZalvinorSIPUserAgentOCXEvents_OnSuccessToHoldEventHandler represents the method that will handle the
    /// _DZalvinorSIPUserAgentOCXEvents.OnSuccessToHold event of a AxZalvinorSIPUserAgentOCX control.
    /// </summary>
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnSuccessToHoldEventHandler(object sender, AxMiriTra._DZalvinorSIPUserAgentOCXEvents_OnSuccessToHoldEvent e);

    /// <summary>
    /// _DZalvinorSIPUserAgentOCXEvents_OnSuccessToUnHoldEventHandler represents the method that will handle the
    /// _DZalvinorSIPUserAgentOCXEvents.OnSuccessToUnHold event of a AxZalvinorSIPUserAgentOCX control.
    /// </summary>
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnSuccessToUnHoldEventHandler(object sender, AxMiriTra._DZalvinorSIPUserAgentOCXEvents_OnSuccessToUnHoldEvent e);

    /// <summary>
    /// _DZalvinorSIPUserAgentOCXEvents_OnTryingToHoldEventHandler represents the method that will handle the
    /// _DZalvinorSIPUserAgentOCXEvents.OnTryingToHold event of a AxZalvinorSIPUserAgentOCX control.
    /// </summary>
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnTryingToHoldEventHandler(object sender, AxMiriTra._DZalvinorSIPUserAgentOCXEvents_OnTryingToHoldEvent e);

    /// <summary>
    /// _DZalvinorSIPUserAgentOCXEvents_OnTryingToUnHoldEventHandler represents the method that will handle the
    /// _DZalvinorSIPUserAgentOCXEvents.OnTryingToUnHold event of a AxZalvinorSIPUserAgentOCX control.
    /// </summary>
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnTryingToUnHoldEventHandler(object sender, AxMiriTra._DZalvinorSIPUserAgentOCXEvents_OnTryingToUnHoldEvent e);

    /// <summary>
    /// _DZalvinorSIPUserAgentOCXEvents_OnVoiceMailMsgEventHandler represents the method that will handle the
    /// _DZalvinorSIPUserAgentOCXEvents.OnVoiceMailMsg event of a AxZalvinorSIPUserAgentOCX control.
    /// </summary>
    public delegate void _DZalvinorSIPUserAgentOCXEvents_OnVoiceMailMsgEventHandler(object sender, AxMiriTra._DZalvinorSIPUserAgentOCXEvents_OnVoiceMailMsgEvent e);
}
