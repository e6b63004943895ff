/*
 * Adapts an ActiveX SIP user-agent control to IPhoneSdkFun. The constructor attaches handlers to
 * the control's events, and the public methods pass line, call, volume, recording and playback
 * requests straight to it. Registration runs from Register(SipAccount) into the private Register:
 * InitZalvinorVoIPObject probes for a free signalling port, OpenLines opens the RTP lines, then
 * RegisterToProxy runs, followed by echo, codec and keep-alive setup. Register(SipAccount) and the
 * registration failure handlers share registerState and sipServer. While the state is not
 * COMPLATE, a failure calls SoftPhone.Instance.PowerOn instead of reporting, and a
 * Register(SipAccount) call made while the state is TRY picks the other server. Agent callbacks
 * become PhoneEventArg values raised through PhoneEvent.
 */
using System;
using AxMiriTra;
using System.IO;
using agsXMPP.protocol.client;
using agsXMPP;
using AlvaLix.Entities;
using AlvaLix.Util;
using AlvaLix.Xmpp.Protocol.Iq.Voip;
using AlvaLix.Services;
using AlvaLix.Enums;

namespace AlvaLix.ControlLib.Tools.VOIP
{
    public class PhoneSdkFunZalvinorImpl : IPhoneSdkFun
    {
        #region 枚举
        private enum RecordType
        {
            WAVE = 0,
            GSM = 1,
        }
        private enum RecordRange
        {
            OUTCALL = 0,
            INCOMING = 1,
            ALL = 2,
        }
        /// <summary>
        /// Tracks progress through the two-server failover. It is NONE before any attempt and after
        /// a successful registration, TRY once the first server has been picked, and COMPLATE once
        /// no other server is left. At COMPLATE the failure handlers raise REGISTER_FAILURE instead
        /// of retrying.
        /// </summary>
        public enum RegisterState
        {
            NONE,
            TRY,
            COMPLATE,
        }
        #endregion
        #region 变量
        /// <summary>
        /// Set by the constructor. Every public method calls it directly, so it has to be non-null
        /// from construction on.
        /// </summary>
        private AxMiriTra.AxZalvinorSIPUserAgentOCX zalvinorSipAgent;
        private RegisterState registerState = RegisterState.NONE;
        /// <summary>
        /// Holds the server chosen by the last Register(SipAccount) call. A retry compares it with
        /// Server1 and Server to pick whichever was not just used. It starts empty, so it matches
        /// no configured server on the first attempt.
        /// </summary>
        private string sipServer = string.Empty;

        /// <summary>
        /// Number of lines OpenLines opens, and the upper bound for the line searches in DialCall,
        /// AcceptCall and TransferCall. Valid line numbers are therefore 0 to 7.
        /// </summary>
        private int totalLine = 8;
        private bool isRegisterToProxy = true;
        private bool echoCancel = true;
        /// <summary>
        /// Passed unchanged to the agent's RegisterToProxy.
        /// </summary>
        private int registerInterval = 1800;
        private bool useSoundDevice = true;
        /// <summary>
        /// Signalling ports are tried from this value up to, but not including, listenPortEnd.
        /// Whatever port the caller passes is replaced by this start value.
        /// </summary>
        private int listenPortStart = 5060;
        private int listenPortEnd = 7000;
        #endregion

        #region 成员
        /// <summary>
        /// Only swaps the stored reference. The event handlers stay attached to the instance given
        /// to the constructor, so a control set here raises nothing through PhoneEvent.
        /// </summary>
        public AxZalvinorSIPUserAgentOCX ZalvinorSipAgent
        {
            get { return this.zalvinorSipAgent; }
            set { this.zalvinorSipAgent = value; }
        }
        /// <summary>
        /// Carries every translated agent callback. The subscriber tells the events apart by
        /// eventType and casts eventArg to match.
        /// </summary>
        public event PhoneEventHandler PhoneEvent;// 新的事件类型
        #endregion

        #region 构造
        /// <summary>
        /// Handlers are attached here, so the agent's callbacks reach PhoneEvent from the moment
        /// the object exists.
        /// </summary>
        public PhoneSdkFunZalvinorImpl(ref AxMiriTra.AxZalvinorSIPUserAgentOCX zalvinorOcx)
        {
            this.zalvinorSipAgent = zalvinorOcx;
            InitZalvinorEventHander();
        }

        /// <summary>
        /// 初始化VAX事件代理
        /// </summary>
        private void InitZalvinorEventHander()
        {
            // Handlers with empty bodies are subscribed too. They simply absorb their event.
            this.zalvinorSipAgent.OnTryingToUnRegister += new EventHandler(ZalvinorSIPUserAgentOCX_OnTryingToUnRegister);
            this.zalvinorSipAgent.OnServerFailureResponse += new _DZalvinorSIPUserAgentOCXEvents_OnServerFailureResponseEventHandler(ZalvinorSIPUserAgentOCX_OnServerFailureResponse);
            this.zalvinorSipAgent.OnCallTransferAccepted += new _DZalvinorSIPUserAgentOCXEvents_OnCallTransferAcceptedEventHandler(ZalvinorSIPUserAgentOCX_OnCallTransferAccepted);
            this.zalvinorSipAgent.OnIncomingCallRingingStop += new _DZalvinorSIPUserAgentOCXEvents_OnIncomingCallRingingStopEventHandler(ZalvinorSIPUserAgentOCX_OnIncomingCallRingingStop);
            this.zalvinorSipAgent.OnDTMFDigit += new _DZalvinorSIPUserAgentOCXEvents_OnDTMFDigitEventHandler(ZalvinorSIPUserAgentOCX_OnDTMFDigit);
            this.zalvinorSipAgent.OnFailToTransfer += new _DZalvinorSIPUserAgentOCXEvents_OnFailToTransferEventHandler(ZalvinorSIPUserAgentOCX_OnFailToTransfer);
            this.zalvinorSipAgent.OnFailToReRegisterEx += new _DZalvinorSIPUserAgentOCXEvents_OnFailToReRegisterExEventHandler(ZalvinorSIPUserAgentOCX_OnFailToReRegisterEx);
            this.zalvinorSipAgent.OnFailToRegisterEx += new _DZalvinorSIPUserAgentOCXEvents_OnFailToRegisterExEventHandler(ZalvinorSIPUserAgentOCX_OnFailToRegisterEx);
            this.zalvinorSipAgent.OnFailToConnect += new _DZalvinorSIPUserAgentOCXEvents_OnFailToConnectEventHandler(ZalvinorSIPUserAgentOCX_OnFailToConnect);
            this.zalvinorSipAgent.OnRedirectionResponse += new _DZalvinorSIPUserAgentOCXEvents_OnRedirectionResponseEventHandler(ZalvinorSIPUserAgentOCX_OnRedirectionResponse);
            this.zalvinorSipAgent.OnFailToUnRegister += new EventHandler(ZalvinorSIPUserAgentOCX_OnFailToUnRegister);
            this.zalvinorSipAgent.OnSuccessToReRegister += new EventHandler(ZalvinorSIPUserAgentOCX_OnSuccessToReRegister);
            this.zalvinorSipAgent.OnRequestFailureResponse += new _DZalvinorSIPUserAgentOCXEvents_OnRequestFailureResponseEventHandler(ZalvinorSIPUserAgentOCX_OnRequestFailureResponse);
            this.zalvinorSipAgent.OnPlayWaveDone += new _DZalvinorSIPUserAgentOCXEvents_OnPlayWaveDoneEventHandler(ZalvinorSIPUserAgentOCX_OnPlayWaveDone);
            this.zalvinorSipAgent.OnTryingToRegister += new EventHandler(ZalvinorSIPUserAgentOCX_OnTryingToRegister);
            this.zalvinorSipAgent.OnProvisionalResponse += new _DZalvinorSIPUserAgentOCXEvents_OnProvisionalResponseEventHandler(ZalvinorSIPUserAgentOCX_OnProvisionalResponse);
            this.zalvinorSipAgent.OnSuccessToRegister += new EventHandler(ZalvinorSIPUserAgentOCX_OnSuccessToRegister);
            this.zalvinorSipAgent.OnConnecting += new _DZalvinorSIPUserAgentOCXEvents_OnConnectingEventHandler(ZalvinorSIPUserAgentOCX_OnConnecting);
            this.zalvinorSipAgent.OnIncomingCall += new _DZalvinorSIPUserAgentOCXEvents_OnIncomingCallEventHandler(ZalvinorSIPUserAgentOCX_OnIncomingCall);
            this.zalvinorSipAgent.OnDisconnectCall += new _DZalvinorSIPUserAgentOCXEvents_OnDisconnectCallEventHandler(ZalvinorSIPUserAgentOCX_OnDisconnectCall);
            this.zalvinorSipAgent.OnSuccessToConnect += new _DZalvinorSIPUserAgentOCXEvents_OnSuccessToConnectEventHandler(ZalvinorSIPUserAgentOCX_OnSuccessToConnect);
            this.zalvinorSipAgent.OnGeneralFailureResponse += new _DZalvinorSIPUserAgentOCXEvents_OnGeneralFailureResponseEventHandler(ZalvinorSIPUserAgentOCX_OnGeneralFailureResponse);
            this.zalvinorSipAgent.OnSuccessToUnRegister += new EventHandler(ZalvinorSIPUserAgentOCX_OnSuccessToUnRegister);
            this.zalvinorSipAgent.OnIncomingCallRingingStart += new _DZalvinorSIPUserAgentOCXEvents_OnIncomingCallRingingStartEventHandler(ZalvinorSIPUserAgentOCX_OnIncomingCallRingingStart);
            this.zalvinorSipAgent.OnTryingToReRegister += new EventHandler(ZalvinorSIPUserAgentOCX_OnTryingToReRegister);
        }
        #endregion
        #region 私有函数
        /// <summary>
        /// Returns true once the agent initialises on some port in [listenPortStart,
        /// listenPortEnd). Returns false as soon as an error other than code 11 occurs, or when
        /// every port in the range fails with code 11.
        /// </summary>
        private bool InitZalvinorVoIPObject(string userName, string loginName, string loginPwd,
            string displayName, string domain, int listenPort, string sipProxy,
             bool soundDevice, int m_nTotalLine)
        {
            // The agent's own local IP becomes the bind address for initialisation.
            string myip = zalvinorSipAgent.GetMyIP();
            bool isSuccess = true;
            // The proxy string takes the port passed in before listenPort is overwritten. For
            // example, host "pbx" and port 5080 give "pbx:5080", whatever port the probing below
            // ends on.
            sipProxy += ":" + listenPort;
            // The licence key is set before any initialisation call.
            zalvinorSipAgent.SetLicenceKey("ZALVINOR_LICENCE_KEY_PLACEHOLDER");
            listenPort = listenPortStart;
            // Error code 11 moves the probe on to the next port, while any other error stops it.
            // For example, if 5060 fails with 11 and 5061 succeeds, the loop breaks with
            // listenPort 5061 and returns true.
            while (listenPort < listenPortEnd)
            {
                if (zalvinorSipAgent.InitializeEx(false, myip, listenPort, userName, loginName, loginPwd,
                           displayName, domain, sipProxy, "", soundDevice, m_nTotalLine))
                {
                    break;
                }
                else if (11 != zalvinorSipAgent.GetZalvinorObjectError())
                {
                    isSuccess = false;
                    break;
                }
                listenPort++;
            }
            // The loop only reaches listenPortEnd (7000) when every port from 5060 to 6999 failed
            // with code 11. A successful break always leaves listenPort below that value.
            if (listenPort >= listenPortEnd)
            {
                isSuccess = false;
            }
            return isSuccess;
        }
        private bool OpenLines(int m_nTotalLine, int rtpListenPort)
        {
            bool isSuccess = true;
            int nRtpListenPort = rtpListenPort;
            int nTryCount = 0;
            string myip = this.zalvinorSipAgent.GetMyIP();
            for (int i = 0; i < m_nTotalLine; i++)
            {
                if (!zalvinorSipAgent.OpenLine(i, false, myip, nRtpListenPort))
                {
                    if (zalvinorSipAgent.GetZalvinorObjectError() != 11)
                    {
                        isSuccess = false;
                        break;
                    }
                    else
                    {
                        nTryCount++;
                        i--;
                    }
                }
                nRtpListenPort += 2;
                // The retry counter covers all lines together. With 8 lines, the 1008th retry
                // makes the whole call return false.
                if (nTryCount >= (m_nTotalLine + 1000))
                {
                    isSuccess = false;
                    break;
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// Steps run in a fixed order, and each failure returns false at once. As a result, echo
        /// cancellation, codecs and keep-alive are only configured after initialisation, line
        /// opening and (if requested) proxy registration have all succeeded.
        /// </summary>
        private bool Register(bool isRegisterToProxy, bool enableEchoCancel, string userName, string loginName, string loginPwd,
        string displayName, string domain, int listenPort, int rptListenPort, string sipProxy,
         bool soundDevice, int m_nTotalLine)
        {
            if (!InitZalvinorVoIPObject(userName, loginName, loginPwd, displayName, domain, listenPort, sipProxy,
            soundDevice, m_nTotalLine))
            {
                return false;
            }
            if (!OpenLines(m_nTotalLine, rptListenPort))//这一步之后，将自动释放界面集成的SIP控件对象VaxObject
            {
                return false;
            }
            if (isRegisterToProxy)
            {
                if (!RegisterToProxy())
                {
                    return false;
                }
            }
            // Exactly one of the two echo/noise calls runs, so the agent always ends up with an
            // explicit setting.
            if (enableEchoCancel)
            {
                zalvinorSipAgent.EnableEchoNoiseCancellation();
            }
            else
            {
                zalvinorSipAgent.DisableEchoNoiseCancellation();
            }
            // The codec selection is cleared first, then the agent's codec identifiers are
            // selected in the order 2, 3, 4, 1, 0.
            zalvinorSipAgent.DeselectAllVoiceCodec();
            zalvinorSipAgent.SelectVoiceCodec(2);
            zalvinorSipAgent.SelectVoiceCodec(3);
            zalvinorSipAgent.SelectVoiceCodec(4);
            zalvinorSipAgent.SelectVoiceCodec(1);
            zalvinorSipAgent.SelectVoiceCodec(0);
            // Keep-alive is enabled last, and only on the fully successful path.
            zalvinorSipAgent.EnableKeepAlive(10);
            return true;
        }
        #endregion

        #region 成员方法
        /// <summary>
        /// Called from the private Register when isRegisterToProxy is set. Exposed publicly so
        /// registration can be repeated without reinitialising the agent.
        /// </summary>
        public bool RegisterToProxy()
        {
            if (!zalvinorSipAgent.RegisterToProxy(registerInterval))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns the configured count, not the number of lines OpenLines actually managed to
        /// open.
        /// </summary>
        public int GetLineCount()
        {
            return totalLine;
        }
        /// <summary>
        /// 查找可用空闲线路
        /// </summary>
        public int FindLine(int currentLineNo, int m_nTotalLine)
        {
            // A currentLineNo of -1 returns -1 without scanning, even when other lines are idle.
            // An idle current line is returned as is. Otherwise the scan returns the lowest idle
            // line: for example, with current 3 busy, 0 busy and 1 idle, the result is 1.
            // currentLineNo is not checked against m_nTotalLine.
            int m_nLine = currentLineNo;
            if (m_nLine == -1)
            {
                return -1;
            }
            if (!zalvinorSipAgent.IsLineBusy(m_nLine))//当前线路空闲
            {
                return m_nLine;
            }
            //当前线路忙，则重新查找空闲线路
            m_nLine = 0;
            for (; m_nLine < m_nTotalLine; m_nLine++)
            {
                if (!zalvinorSipAgent.IsLineBusy(m_nLine))
                {
                    return m_nLine;
                }
            }
            return -1;//无空闲线路
        }

        /// <summary>
        /// 注册
        /// 服务器分配注册线路：线路1
        /// </summary>
        /// <returns></returns>
        public bool Register(SipAccount sipAccount)
        {
            LogManager.AddInfo("starting sip register..."+sipAccount.UserName+" regState:"+registerState);
            // RTP ports start at 7010, above the 5060 to 6999 range probed for signalling, so the
            // two ranges never overlap.
            int rtpListenPort = 7010;
            //设置参数
            string userName = sipAccount.Ext;
            string loginName = sipAccount.UserName;
            string loginPwd = sipAccount.Password;
            string server = sipAccount.Server;
            int port = sipAccount.Port;
            // Failover runs only when both servers are configured. On any call made while the
            // state is not TRY, the server is picked by network: inside the LAN a LAN address is
            // preferred, outside a non-LAN one, falling back to Server either way; the state then
            // becomes TRY. For example, outside the LAN with Server private and Server1 public,
            // the first call uses Server1.
            if (!string.IsNullOrEmpty(sipAccount.Server) && !string.IsNullOrEmpty(sipAccount.Server1))
            {
                if (registerState != RegisterState.TRY)
                {
                    if (SessionManager.Instance.IsInLan())//内网
                    {
                        if (IPAddressExtension.IsLan(sipAccount.Server))
                        {
                            server = sipAccount.Server;
                        }
                        else if (IPAddressExtension.IsLan(sipAccount.Server1))
                        {
                            server = sipAccount.Server1;
                        }
                        else
                        {
                            server = sipAccount.Server;
                        }
                    }
                    else//外网
                    {
                        if (!IPAddressExtension.IsLan(sipAccount.Server))
                        {
                            server = sipAccount.Server;
                        }
                        else if (!IPAddressExtension.IsLan(sipAccount.Server1))
                        {
                            server = sipAccount.Server1;
                        }
                        else
                        {
                            server = sipAccount.Server;
                        }
                    }
                    registerState = RegisterState.TRY;
                }
                else
                {
                    // This is the retry while TRY. Server1 is chosen unless it was the last server
                    // used, in which case Server is chosen. Continuing the example, sipServer
                    // equals Server1, so Server is used and the state becomes COMPLATE. If both
                    // hold the same value, server stays at Server.
                    if (!sipServer.Equals(sipAccount.Server1))
                    {
                        server = sipAccount.Server1;//尝试注册备用服务器
                    }
                    else if (!sipServer.Equals(sipAccount.Server))
                    {
                        server = sipAccount.Server;//尝试主服务器
                    }
                    //两个服务器都试过了
                    registerState = RegisterState.COMPLATE;
                }
            }
            else
            {
                // With at most one server configured, the state goes straight to COMPLATE, so the
                // first failure is reported without a retry. If neither is set, server keeps the
                // Server value.
                if (!string.IsNullOrEmpty(sipAccount.Server))
                {
                    server = sipAccount.Server;
                }
                else if (!string.IsNullOrEmpty(sipAccount.Server1))
                {
                    server = sipAccount.Server1;
                }
                registerState = RegisterState.COMPLATE;
            }
            // Recorded before registering, so the failure handler's retry compares against the
            // server actually attempted.
            sipServer = server;
            // The chosen server is passed as both the domain and the proxy. The account port
            // serves only as the proxy's ":port" suffix; it is not used as the listening port.
            return Register(isRegisterToProxy, echoCancel, userName, loginName, loginPwd,
                userName, server, port, rtpListenPort, server, useSoundDevice, totalLine);
        }
        /// <summary>
        /// 注销
        /// </summary>
        /// <returns></returns>
        public bool UnRegister()
        {
            return zalvinorSipAgent.UnRegisterToProxy();
        }
        /// <summary>
        /// 释放vaxSipAgonet资源
        /// </summary>
        public void DisposeOcx()
        {
            zalvinorSipAgent.UnInitialize();
        }
        /// <summary>
        /// 保持
        /// </summary>
        /// <param name="lineNo"></param>
        /// <returns></returns>
        public bool HoldLine(int lineNo)
        {
            return zalvinorSipAgent.HoldLine(lineNo);
        }
        /// <summary>
        /// 解除保持
        /// </summary>
        /// <param name="lineNo"></param>
        /// <returns></returns>
        public bool UnHoldLine(int lineNo)
        {
            return zalvinorSipAgent.UnHoldLine(lineNo);
        }
        /// <summary>
        /// 扬声器静音
        /// </summary>
        /// <param name="mute">true表示静音，false表示解除静音</param>
        /// <returns></returns>
        public bool MuteSPK(bool mute)
        {
            return zalvinorSipAgent.MuteSpk(mute);
        }
        public bool MuteLineSPK(int lineNo, bool mute)
        {
            return zalvinorSipAgent.MuteLineSPK(lineNo, mute);
        }
        /// <summary>
        /// 麦克风静音
        /// </summary>
        /// <param name="mute">true表示静音，false表示解除静音</param>
        /// <returns></returns>
        public bool MuteMIC(bool mute)
        {
            return zalvinorSipAgent.MuteMic(mute);
        }
        public bool MuteLineMIC(int lineNo, bool mute)
        {
            return zalvinorSipAgent.MuteLineMIC(lineNo, mute);
        }
        /// <summary>
        /// 设置线路扬声器音量
        /// </summary>
        /// <param name="lineNo"></param>
        /// <param name="volume">0~1179648的整数</param>
        /// <returns></returns>
        public bool SetLineSpkVol(int lineNo, int volume)
        {
            return zalvinorSipAgent.SetLineSpkVol(lineNo, volume);
        }
        /// <summary>
        /// 设置扬声器音量
        /// </summary>
        /// <param name="volume">0~0xffff的整数</param>
        /// <returns></returns>
        public bool SetSpkVol(int volume)
        {
            return zalvinorSipAgent.SetSpkVolume(volume);
        }
        public bool SetSpkSoftVol(int volume)
        {
            return zalvinorSipAgent.SetSpkSoftVolume(volume);
        }
        /// <summary>
        /// 设置麦克风音量
        /// </summary>
        /// <param name="volume">0~0xffff的整数</param>
        /// <returns></returns>
        public bool SetMicVol(int volume)
        {
            return zalvinorSipAgent.SetMicVolume(volume);
        }
        public bool DigitDTMF(int lineNo, string dtmf)
        {
            return zalvinorSipAgent.DigitDTMF(lineNo, dtmf);
        }
        /// <summary>
        /// 拨打电话，非本地手机号码加拨0，有出局号时加拨出局号
        /// </summary>
        /// <param name="call"></param>
        /// <returns></returns>
        public bool DialCall(OneToOneCall call)
        {
            string phoneNo = call.CallObject.CallNo;
            if (call.CallObject.IsMobile
                && !call.CallObject.IsLocalMobile)
            {
                // The 0 is added before the out number is prepended, so the out number comes
                // first. For example, CallNo "123" on a non-local mobile with OutNo "9" dials
                // "90123".
                phoneNo = "0" + phoneNo;
            }
            if (!string.IsNullOrEmpty(call.CallObject.OutNo))
            {
                phoneNo = call.CallObject.OutNo + phoneNo;
            }
            int lineNo = DialCall(phoneNo);
            if (lineNo == -1)
            {
                return false;
            }
            call.CallType = CallType.Outgoing;
            call.CallStatus = PhoneStatus.CallStatus.CALLING;
            call.LineNo = lineNo;
            // A line that is not part of a meeting is set to neither listen nor speak in the
            // conference. The return value of that call is ignored, so it cannot fail the dial.
            if (!call.IsMeeting)
            {
                ConfAllowLine(call.LineNo, false, false);
            }
            return true;
        }
        /// <summary>
        /// 拨打电话，拨出完整的号码
        /// </summary>
        /// <param name="phoneNo"></param>
        /// <returns>线路号，小于0失败</returns>
        public int DialCall(string phoneNo)
        {
            int m_nLine = 0;
            m_nLine = FindLine(m_nLine, totalLine);
            if (m_nLine == -1)
            {
                return m_nLine;
            }
            if (!zalvinorSipAgent.DialCall(m_nLine, phoneNo, -1, -1))
            {
                return -1;
            }
            return m_nLine;
        }

        public bool Hangup(int nLineNo)
        {
            return this.zalvinorSipAgent.Disconnect(nLineNo);
        }
        public bool StartRecord(int lineNo)
        {
            return this.zalvinorSipAgent.StartRecording(lineNo,2, Convert.ToBoolean(0));
        }
        public bool StopRecord(int lineNo)
        {
            return this.zalvinorSipAgent.StopRecording(lineNo);
        }
        /// <summary>
        /// The path is plain concatenation, so recordSaveDir must end with a separator: "rec\" plus
        /// "a.wav" gives "rec\a.wav". The recording is reset whether or not the save succeeded. The
        /// returned value is the saved file's length in bytes, or 0 when the save failed.
        /// </summary>
        public long SaveRecordingToWaveFile(int nLineNo, string fileName, string recordSaveDir)
        {
            long recordTime = 0;
            string filePath = recordSaveDir + fileName;
            if (!Directory.Exists(recordSaveDir))
            {
                Directory.CreateDirectory(recordSaveDir);
            }
            bool isSaveSuccess=this.zalvinorSipAgent.SaveRecordingToWaveFile(nLineNo, filePath);
            this.zalvinorSipAgent.ResetRecording(nLineNo);
            if (isSaveSuccess)
            {
                FileInfo file = new FileInfo(filePath); ;
                recordTime = file.Length;
            }
            return recordTime;
        }
        /// <summary>
        /// 播放
        /// </summary>
        /// <param name="lineNo"></param>
        /// <param name="filePath">相对于appDirectory的路径</param>
        /// <returns></returns>
        public bool PlayWave(int lineNo, string filePath)
        {
            filePath = AppDomain.CurrentDomain.BaseDirectory + filePath;
            if (!zalvinorSipAgent.PlayWaveOpen(lineNo, filePath))
            {
                return false;
            }
            if (!zalvinorSipAgent.PlayWaveStart(lineNo, true))
            {
                return false;
            }
            return true;
        }
        public bool PlayWaveClose(int lineNo)
        {
            return zalvinorSipAgent.PlayWaveClose(lineNo);
        }

        /// <summary>
        /// 应答
        /// </summary>
        /// <param name="currentLineNo">当前线路</param>
        /// <param name="callId">应答CALL标识</param>
        /// <returns>线路号，失败返回-1</returns>
        public int AcceptCall(int currentLineNo, string callId)
        {
            int m_nLine = FindLine(currentLineNo, totalLine);
            if (m_nLine == -1)
            {
                return -1;
            }
            if (!zalvinorSipAgent.AcceptCall(m_nLine, callId, -1, -1))
            {
                return -1;
            }
            return m_nLine;
        }
        /// <summary>
        /// 拒绝接听
        /// </summary>
        /// <param name="callId">拒绝应答CALL标识</param>
        /// <returns></returns>
        public bool RejectCall(string callId)
        {
            return zalvinorSipAgent.RejectCall(callId);
        }
        /// <summary>
        /// 转移
        /// </summary>
        /// <param name="callObject"></param>
        /// <returns></returns>
        public bool TransferCall(CallObject callObject)
        {
            int m_nLine = 0;
            // The first line that holds a call is transferred. If no line is busy, -1 is passed to the agent.
            for (; m_nLine < totalLine; m_nLine++)
            {
                if (zalvinorSipAgent.IsLineBusy(m_nLine))
                {
                    break;
                }
            }
            if (m_nLine >= totalLine)
            {
                m_nLine = -1;
            }
            // Only CallNo is read from callObject.
            return zalvinorSipAgent.TransferCall(m_nLine, callObject.CallNo);
        }
        /// <summary>
        /// 转移
        /// </summary>
        /// <param name="lineNoA">保持线路</param>
        /// <param name="lineNoB">主线路</param>
        /// <returns></returns>
        public bool TransferCall(int lineNoA, int lineNoB)
        {
            return zalvinorSipAgent.JoinTwoLine(lineNoA, lineNoB);
        }
        /// <summary>
        /// 设置是否监听与发音, 对于会议，不发音是静音
        /// </summary>
        /// <param name="lineNo">当前线路</param>
        /// <param name="allowListen">允许监听</param>
        /// <param name="allowSpeak">允许发音</param>
        /// <returns>是否成功</returns>
        public bool ConfAllowLine(int lineNo, bool allowListen, bool allowSpeak)
        {
            return zalvinorSipAgent.ConfAllowLine(lineNo, allowListen, allowSpeak);
        }

        public bool ForwardCall(bool enable, string toSipAccount)
        {
            return zalvinorSipAgent.ForwardCall(enable, toSipAccount);
        }
        #endregion

        #region VAX事件处理
        private void ZalvinorSIPUserAgentOCX_OnCallTransferAccepted(object sender, _DZalvinorSIPUserAgentOCXEvents_OnCallTransferAcceptedEvent e)
        {
        }

        private void ZalvinorSIPUserAgentOCX_OnFailToTransfer(object sender, _DZalvinorSIPUserAgentOCXEvents_OnFailToTransferEvent e)
        {
        }

        /// <summary>
        /// Line-level callbacks like this one raise their PhoneEventType with the line number boxed
        /// in eventArg.
        /// </summary>
        private void ZalvinorSIPUserAgentOCX_OnConnecting(object sender, _DZalvinorSIPUserAgentOCXEvents_OnConnectingEvent e)
        {
            PhoneEventArg phoneEvent = new PhoneEventArg()
            {
                eventType = PhoneEventType.DIALING,
                eventArg = e.lineNo
            };
            PhoneEvent(phoneEvent);
        }

        private void ZalvinorSIPUserAgentOCX_OnDisconnectCall(object sender, _DZalvinorSIPUserAgentOCXEvents_OnDisconnectCallEvent e)
        {
            PhoneEventArg phoneEvent = new PhoneEventArg()
            {
                eventType = PhoneEventType.DISCONNECTCALL,
                eventArg = e.lineNo
            };
            PhoneEvent(phoneEvent);
        }

        private void ZalvinorSIPUserAgentOCX_OnFailToConnect(object sender, _DZalvinorSIPUserAgentOCXEvents_OnFailToConnectEvent e)
        {
            PhoneEventArg phoneEvent = new PhoneEventArg()
            {
                eventType = PhoneEventType.DIALING_FAILURE,
                eventArg = e.lineNo
            };
            PhoneEvent(phoneEvent);
        }

        /// <summary>
        /// Resetting to NONE makes the next Register(SipAccount) call begin the server choice
        /// afresh instead of continuing a retry.
        /// </summary>
        private void ZalvinorSIPUserAgentOCX_OnSuccessToRegister(object sender, EventArgs e)
        {
            registerState = RegisterState.NONE;
            PhoneEventArg phoneEvent = new PhoneEventArg()
            {
                eventType = PhoneEventType.REGISTERED_SUCCESS,
                eventArg = e
            };
            PhoneEvent(phoneEvent);
            LogManager.AddInfo("register success..");
        }

        private void ZalvinorSIPUserAgentOCX_OnTryingToRegister(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// At COMPLATE the failure is reported with the agent's event object as eventArg. In any
        /// other state no event is raised; PowerOn is called so a new attempt can go to the other
        /// server.
        /// </summary>
        private void ZalvinorSIPUserAgentOCX_OnFailToRegisterEx(object sender, _DZalvinorSIPUserAgentOCXEvents_OnFailToRegisterExEvent e)
        {
            if (registerState == RegisterState.COMPLATE)
            {
                PhoneEventArg phoneEvent = new PhoneEventArg()
                {
                    eventType = PhoneEventType.REGISTER_FAILURE,
                    eventArg = e
                };
                PhoneEvent(phoneEvent);
                LogManager.AddInfo("register failed..");
                return;
            }
            //尝试另一个服务器
            SoftPhone.Instance.PowerOn();
            LogManager.AddInfo("re-register...");
        }

        private void ZalvinorSIPUserAgentOCX_OnTryingToReRegister(object sender, EventArgs e)
        {
        }

        private void ZalvinorSIPUserAgentOCX_OnSuccessToReRegister(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Follows the same rule as a failed initial registration: report at COMPLATE, otherwise
        /// call PowerOn without raising an event.
        /// </summary>
        private void ZalvinorSIPUserAgentOCX_OnFailToReRegisterEx(object sender, _DZalvinorSIPUserAgentOCXEvents_OnFailToReRegisterExEvent e)
        {
            if (registerState == RegisterState.COMPLATE)
            {
                PhoneEventArg phoneEvent = new PhoneEventArg()
                {
                    eventType = PhoneEventType.REGISTER_FAILURE,
                    eventArg = e
                };
                PhoneEvent(phoneEvent);
                LogManager.AddInfo("register failed1..");
                return;
            }
            SoftPhone.Instance.PowerOn();
            LogManager.AddInfo("re-register1...");
        }

        private void ZalvinorSIPUserAgentOCX_OnTryingToUnRegister(object sender, EventArgs e)
        {
        }

        private void ZalvinorSIPUserAgentOCX_OnSuccessToUnRegister(object sender, EventArgs e)
        {
        }

        private void ZalvinorSIPUserAgentOCX_OnFailToUnRegister(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// No line is assigned yet. The IncomingCall carries the callId and caller name, and
        /// TalkDate is stamped with the local arrival time.
        /// </summary>
        private void ZalvinorSIPUserAgentOCX_OnIncomingCall(object sender, _DZalvinorSIPUserAgentOCXEvents_OnIncomingCallEvent e)
        {
            IncomingCall incomingCall = new IncomingCall(e.callId, e.userName);
            incomingCall.TalkDate = DateTime.Now;
            PhoneEventArg phoneEvent = new PhoneEventArg()
            {
                eventType = PhoneEventType.INCOMINGCALL,
                eventArg = incomingCall
            };
            PhoneEvent(phoneEvent);
        }

        /// <summary>
        /// Ringing events carry the callId string rather than a line number, because the call has
        /// no line until it is accepted.
        /// </summary>
        private void ZalvinorSIPUserAgentOCX_OnIncomingCallRingingStart(object sender, _DZalvinorSIPUserAgentOCXEvents_OnIncomingCallRingingStartEvent e)
        {
            PhoneEventArg phoneEvent = new PhoneEventArg()
            {
                eventType = PhoneEventType.INCOMINGCALLRINGSTART,
                eventArg = e.callId
            };
            PhoneEvent(phoneEvent);
        }

        private void ZalvinorSIPUserAgentOCX_OnIncomingCallRingingStop(object sender, _DZalvinorSIPUserAgentOCXEvents_OnIncomingCallRingingStopEvent e)
        {
            PhoneEventArg phoneEvent = new PhoneEventArg()
            {
                eventType = PhoneEventType.INCOMINGCALLRINGSTOP,
                eventArg = e.callId
            };
            PhoneEvent(phoneEvent);
        }

        private void ZalvinorSIPUserAgentOCX_OnPlayWaveDone(object sender, _DZalvinorSIPUserAgentOCXEvents_OnPlayWaveDoneEvent e)
        {
            PhoneEventArg phoneEvent = new PhoneEventArg()
            {
                eventType = PhoneEventType.PLAYWAVEDONE,
                eventArg = e.lineNo
            };
            PhoneEvent(phoneEvent);
        }

        /// <summary>
        /// eventArg is a string array of line number, status code and reason phrase, in that order.
        /// REQUESTFAILURE below uses the same layout.
        /// </summary>
        private void ZalvinorSIPUserAgentOCX_OnProvisionalResponse(object sender, _DZalvinorSIPUserAgentOCXEvents_OnProvisionalResponseEvent e)
        {
            PhoneEventArg phoneEvent = new PhoneEventArg()
            {
                eventType = PhoneEventType.PROVISIONAL,
                eventArg = new string[] { e.lineNo.ToString(), e.statusCode.ToString(), e.reasonPhrase }
            };
            PhoneEvent(phoneEvent);
        }

        private void ZalvinorSIPUserAgentOCX_OnGeneralFailureResponse(object sender, _DZalvinorSIPUserAgentOCXEvents_OnGeneralFailureResponseEvent e)
        {
            PhoneEventArg phoneEvent = new PhoneEventArg()
            {
                eventType = PhoneEventType.GENERALFAILURE,
                eventArg = e.lineNo
            };
            PhoneEvent(phoneEvent);
        }

        private void ZalvinorSIPUserAgentOCX_OnRedirectionResponse(object sender, _DZalvinorSIPUserAgentOCXEvents_OnRedirectionResponseEvent e)
        {
            PhoneEventArg phoneEvent = new PhoneEventArg()
            {
                eventType = PhoneEventType.REDIRECTION,
                eventArg = e.lineNo
            };
            PhoneEvent(phoneEvent);
        }

        private void ZalvinorSIPUserAgentOCX_OnRequestFailureResponse(object sender, _DZalvinorSIPUserAgentOCXEvents_OnRequestFailureResponseEvent e)
        {
            PhoneEventArg phoneEvent = new PhoneEventArg()
            {
                eventType = PhoneEventType.REQUESTFAILURE,
                eventArg = new string[] { e.lineNo.ToString(), e.statusCode.ToString(), e.reasonPhrase }
            };
            PhoneEvent(phoneEvent);
        }

        private void ZalvinorSIPUserAgentOCX_OnServerFailureResponse(object sender, _DZalvinorSIPUserAgentOCXEvents_OnServerFailureResponseEvent e)
        {
            PhoneEventArg phoneEvent = new PhoneEventArg()
            {
                eventType = PhoneEventType.SERVERFAILURE,
                eventArg = e.lineNo
            };
            PhoneEvent(phoneEvent);
        }

        private void ZalvinorSIPUserAgentOCX_OnSuccessToConnect(object sender, _DZalvinorSIPUserAgentOCXEvents_OnSuccessToConnectEvent e)
        {
            PhoneEventArg phoneEvent = new PhoneEventArg()
            {
                eventType = PhoneEventType.SUCCESSTOCONNECT,
                eventArg = e.lineNo
            };
            PhoneEvent(phoneEvent);
        }

        private void ZalvinorSIPUserAgentOCX_OnDTMFDigit(object sender, _DZalvinorSIPUserAgentOCXEvents_OnDTMFDigitEvent e)
        {
        }
        #endregion

        #region 新增对IM的支持
        private void ZalvinorSIPUserAgentOCX_OnChatContactStatus(object sender, _DZalvinorSIPUserAgentOCXEvents_OnChatContactStatusEvent e)
        {
        }

        private void ZalvinorSIPUserAgentOCX_OnChatRecvMsgText(object sender, _DZalvinorSIPUserAgentOCXEvents_OnChatRecvMsgTextEvent e)
        {
        }

        private void ZalvinorSIPUserAgentOCX_OnChatRecvMsgTypingStart(object sender, _DZalvinorSIPUserAgentOCXEvents_OnChatRecvMsgTypingStartEvent e)
        {
        }

        private void ZalvinorSIPUserAgentOCX_OnChatRecvMsgTypingStop(object sender, _DZalvinorSIPUserAgentOCXEvents_OnChatRecvMsgTypingStopEvent e)
        {
        }

        private void ZalvinorSIPUserAgentOCX_OnChatSendMsgTextFail(object sender, _DZalvinorSIPUserAgentOCXEvents_OnChatSendMsgTextFailEvent e)
        {
        }

        private void ZalvinorSIPUserAgentOCX_OnChatSendMsgTextSuccess(object sender, _DZalvinorSIPUserAgentOCXEvents_OnChatSendMsgTextSuccessEvent e)
        {
        }
        #endregion
    }
}
