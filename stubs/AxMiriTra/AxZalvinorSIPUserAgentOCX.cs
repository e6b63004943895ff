// Stand-in for the Zalvinor SIP user-agent ActiveX control (AxMiriTra.AxZalvinorSIPUserAgentOCX): there is
// no COM/ActiveX under Mono. The SDK's licence key stays in force: no key is valid, so InitializeEx always
// fails (GetZalvinorObjectError() == LicenceRefused) and the engine never starts or registers. Behind that
// point it keeps the line state its methods imply; its events are raised only by tests, through RaiseEvent.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("AlvaLix.Tests")]

namespace AxMiriTra
{
    /// <summary>
    /// The generated wrapper of an ActiveX control derives from AxHost, which creates and hosts the
    /// COM control. This stub derives from Control, so nothing is hosted and only the logic of its
    /// own members runs.
    /// </summary>
    public class AxZalvinorSIPUserAgentOCX : Control, ISupportInitialize
    {
        public const int LicenceRefused = 1;

        private class Line { public string Wave; public bool Held, Recording, Recorded; }

        private readonly Dictionary<int, Line> lines = new Dictionary<int, Line>();
        private readonly HashSet<string> ringing = new HashSet<string>();
        private int error;

        /// <summary>
        /// AxHost's OcxState carries the COM control's persisted properties; here it is a plain
        /// property that no member reads.
        /// </summary>
        public AxHost.State OcxState { get; set; }

        public event EventHandler OnTryingToRegister, OnSuccessToRegister, OnTryingToReRegister, OnSuccessToReRegister,
            OnTryingToUnRegister, OnSuccessToUnRegister, OnFailToUnRegister;
        public event _DZalvinorSIPUserAgentOCXEvents_OnIncomingCallEventHandler OnIncomingCall;
        public event _DZalvinorSIPUserAgentOCXEvents_OnIncomingCallRingingStartEventHandler OnIncomingCallRingingStart;
        public event _DZalvinorSIPUserAgentOCXEvents_OnIncomingCallRingingStopEventHandler OnIncomingCallRingingStop;
        public event _DZalvinorSIPUserAgentOCXEvents_OnConnectingEventHandler OnConnecting;
        public event _DZalvinorSIPUserAgentOCXEvents_OnSuccessToConnectEventHandler OnSuccessToConnect;
        public event _DZalvinorSIPUserAgentOCXEvents_OnFailToConnectEventHandler OnFailToConnect;
        public event _DZalvinorSIPUserAgentOCXEvents_OnDisconnectCallEventHandler OnDisconnectCall;
        public event _DZalvinorSIPUserAgentOCXEvents_OnPlayWaveDoneEventHandler OnPlayWaveDone;
        public event _DZalvinorSIPUserAgentOCXEvents_OnProvisionalResponseEventHandler OnProvisionalResponse;
        public event _DZalvinorSIPUserAgentOCXEvents_OnGeneralFailureResponseEventHandler OnGeneralFailureResponse;
        public event _DZalvinorSIPUserAgentOCXEvents_OnRedirectionResponseEventHandler OnRedirectionResponse;
        public event _DZalvinorSIPUserAgentOCXEvents_OnRequestFailureResponseEventHandler OnRequestFailureResponse;
        public event _DZalvinorSIPUserAgentOCXEvents_OnServerFailureResponseEventHandler OnServerFailureResponse;
        public event _DZalvinorSIPUserAgentOCXEvents_OnFailToRegisterExEventHandler OnFailToRegisterEx;
        public event _DZalvinorSIPUserAgentOCXEvents_OnFailToReRegisterExEventHandler OnFailToReRegisterEx;
        public event _DZalvinorSIPUserAgentOCXEvents_OnCallTransferAcceptedEventHandler OnCallTransferAccepted;
        public event _DZalvinorSIPUserAgentOCXEvents_OnFailToTransferEventHandler OnFailToTransfer;
        public event _DZalvinorSIPUserAgentOCXEvents_OnDTMFDigitEventHandler OnDTMFDigit;

        /// <summary>Raises the event of that name (e.g. "OnIncomingCall") with its argument object.</summary>
        internal void RaiseEvent(string name, object e)
        {
            var incoming = e as _DZalvinorSIPUserAgentOCXEvents_OnIncomingCallEvent;
            if (incoming != null) ringing.Add(incoming.callId);
            if (name == "OnDisconnectCall" || name == "OnFailToConnect") lines.Remove((int)e.GetType().GetField("lineNo").GetValue(e));
            var handler = (Delegate)typeof(AxZalvinorSIPUserAgentOCX).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this);
            if (handler != null) handler.DynamicInvoke(this, e);
        }

        /// <summary>
        /// AxHost implements these to bracket the ActiveX control's initialization; here both are
        /// empty.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }

        public string GetMyIP()
        {
            IPAddress ip = NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses).Select(u => u.Address)
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a));
            return (ip ?? IPAddress.Loopback).ToString();
        }

        /// <summary>The stand-in holds no licence key, so nothing given here is valid.</summary>
        public void SetLicenceKey(string key) { }

        public bool InitializeEx(bool a, string ip, int port, string user, string login, string pwd, string display,
            string domain, string proxy, string s, bool soundDevice, int totalLines)
        {
            error = LicenceRefused;
            return false;
        }

        public int GetZalvinorObjectError() { return error; }

        // The SIP engine needs a successful InitializeEx, which the licence never allows.
        public bool RegisterToProxy(int expire) { return false; }
        public bool UnRegisterToProxy() { return false; }
        public bool EnableEchoNoiseCancellation() { return false; }
        public bool DisableEchoNoiseCancellation() { return false; }
        public bool DeselectAllVoiceCodec() { return false; }
        public bool SelectVoiceCodec(int codec) { return false; }
        public bool EnableKeepAlive(int seconds) { return false; }
        public void UnInitialize() { lines.Clear(); ringing.Clear(); }

        private Line Busy(int n) { Line l; return lines.TryGetValue(n, out l) ? l : null; }

        public bool OpenLine(int n, bool b, string ip, int rtpPort) { return n >= 0; }
        public bool IsLineBusy(int n) { return Busy(n) != null; }

        public bool DialCall(int n, string no, int a, int b)
        {
            if (n < 0 || Busy(n) != null || string.IsNullOrEmpty(no)) return false;
            lines[n] = new Line();
            return true;
        }

        public bool AcceptCall(int n, string callId, int a, int b)
        {
            if (n < 0 || Busy(n) != null || !ringing.Remove(callId)) return false;
            lines[n] = new Line();
            return true;
        }

        public bool RejectCall(string callId) { return ringing.Remove(callId); }
        public bool Disconnect(int n) { return lines.Remove(n); }
        public bool HoldLine(int n) { Line l = Busy(n); if (l == null || l.Held) return false; l.Held = true; return true; }
        public bool UnHoldLine(int n) { Line l = Busy(n); if (l == null || !l.Held) return false; l.Held = false; return true; }
        public bool TransferCall(int n, string no) { return !string.IsNullOrEmpty(no) && lines.Remove(n); }
        public bool JoinTwoLine(int a, int b) { return a != b && Busy(a) != null && Busy(b) != null && lines.Remove(a) && lines.Remove(b); }
        public bool ConfAllowLine(int n, bool listen, bool speak) { return Busy(n) != null; }
        public bool ForwardCall(bool enable, string to) { return !enable || !string.IsNullOrEmpty(to); }
        public bool DigitDTMF(int n, string dtmf) { return Busy(n) != null && !string.IsNullOrEmpty(dtmf) && dtmf.All(c => "0123456789*#".IndexOf(c) >= 0); }

        public bool MuteSpk(bool mute) { return true; }
        public bool MuteMic(bool mute) { return true; }
        public bool MuteLineSPK(int n, bool mute) { return Busy(n) != null; }
        public bool MuteLineMIC(int n, bool mute) { return Busy(n) != null; }
        public bool SetLineSpkVol(int n, int volume) { return Busy(n) != null && volume >= 0; }
        public bool SetSpkVolume(int volume) { return volume >= 0 && volume <= 0xffff; }
        public bool SetSpkSoftVolume(int volume) { return volume >= 0; }
        public bool SetMicVolume(int volume) { return volume >= 0 && volume <= 0xffff; }

        public bool StartRecording(int n, int format, bool b) { Line l = Busy(n); if (l == null || l.Recording) return false; l.Recording = true; return true; }
        public bool StopRecording(int n) { Line l = Busy(n); if (l == null || !l.Recording) return false; l.Recording = false; l.Recorded = true; return true; }
        public bool ResetRecording(int n) { Line l = Busy(n); if (l == null) return false; l.Recorded = false; return true; }

        /// <summary>Writes the recording as a PCM wave file (8 kHz, 16 bit, mono); no audio device, so no samples.</summary>
        public bool SaveRecordingToWaveFile(int n, string path)
        {
            Line l = Busy(n);
            if (l == null || !l.Recorded) return false;
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
                w.Write(Encoding.ASCII.GetBytes("data")); w.Write(0);
            }
            return true;
        }

        public bool PlayWaveOpen(int n, string path) { Line l = Busy(n); if (l == null || !File.Exists(path)) return false; l.Wave = path; return true; }
        public bool PlayWaveStart(int n, bool loop) { Line l = Busy(n); return l != null && l.Wave != null; }
        public bool PlayWaveClose(int n) { Line l = Busy(n); if (l == null || l.Wave == null) return false; l.Wave = null; return true; }
    }
}
