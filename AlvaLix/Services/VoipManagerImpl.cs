/*
 * Sends the client's VoIP-related XMPP IQ requests and turns the replies into results.
 * RequestSipAccounts and RequestMobileMemory block on SessionManager.Session.SendIq, and
 * SaveCallLog blocks on the connection's IqGrabber with a timeout. UpdateCallLog and
 * SaveMobileMemory send without waiting, unless SaveMobileMemory is given a callback. Call logs
 * travel as submitted data forms, and the voip#id value returned by SaveCallLog is what
 * UpdateCallLog sends back as sid.
 */
using System;

using agsXMPP.protocol.client;
using agsXMPP.protocol.x.data;
using AlvaLix.Xmpp.Protocol;
using AlvaLix.Xmpp.Protocol.Iq.Voip;
using AlvaLix.Entities;
using AlvaLix.Setting;
using AlvaLix.Entities.Impl;
using AlvaLix.Services.Tools.VOIP;

namespace AlvaLix.Services {
    class VoipManagerImpl : ManagerBase, IVoipManager {
        private static VoipManagerImpl instance;
        public static VoipManagerImpl Instance {
            get {
                if (instance == null) {
                    instance = new VoipManagerImpl();
                }

                return instance;
            }
        }

        /// <summary>
        /// Fills SessionManager.Myself.SipAccount from the reply; an IqException is rethrown
        /// wrapped in ApplicationException, and a null reply or one without a SipAccountQuery
        /// leaves the account unchanged.
        /// </summary>
        public void RequestSipAccounts() {
            SipAccountIq accountIq = new SipAccountIq();
            accountIq.From = Connection.MyJID;
            accountIq.Type = IqType.get;
            IQ iq = null;
            try {
                iq = SessionManager.Session.SendIq(accountIq);
            }
            catch (AlvaLix.Xmpp.Exceptions.IqException ex) {
                throw new ApplicationException("获取SIP账号时出错。", ex);
            }

            if (iq != null && iq.Query != null && iq.Query is SipAccountQuery) {
                SipAccountQuery query = iq.Query as SipAccountQuery;
                SessionManager.Myself.SipAccount = query.GetItem();
            }
        }

        /// <summary>
        /// Returns the server-assigned record id, or 0 when the reply is null, is not of type
        /// result, or carries an empty voip#id value.
        /// </summary>
        public long SaveCallLog(ICallLog callLog) {
            CallLogIq iq = new CallLogIq();
            iq.Type = IqType.set;
            iq.From = Connection.MyJID;
            agsXMPP.protocol.x.data.Data data = new agsXMPP.protocol.x.data.Data(XDataFormType.submit);
            Field fld = data.AddField();
            fld.Var = "voip#talkTime";
            fld.SetValue(callLog.TalkTime.ToString());
            fld = data.AddField();
            fld.Var = "voip#talkTimeLength";
            fld.SetValue(callLog.TalkTimeLength.ToString());
            fld = data.AddField();
            fld.Var = "voip#talkDescription";
            fld.SetValue(callLog.TalkDescription);
            fld = data.AddField();
            fld.Var = "voip#audioFile";
            fld.SetValue(callLog.AudioFile);
            fld = data.AddField();
            fld.Var = "voip#audioFileSize";
            fld.SetValue(callLog.AudioFileSize.ToString());
            fld = data.AddField();
            fld.Var = "voip#contactName";
            fld.SetValue(callLog.ContactName);
            fld = data.AddField();
            fld.Var = "voip#contactPhone";
            fld.SetValue(callLog.ContactPhone);
            fld = data.AddField();
            fld.Var = "voip#callId";
            fld.SetValue(callLog.CallId);
            fld = data.AddField();
            fld.Var = "voip#eventId";
            fld.SetValue(callLog.EventId);
            fld = data.AddField();
            fld.Var = "voip#callType";
            // CallType goes over the wire as its underlying integer, so an enum member with value
            // 2 is sent as "2".
            fld.SetValue(((int)callLog.CallType).ToString());
            fld = data.AddField();
            fld.Var = "voip#sipServer";
            fld.SetValue(callLog.SipServer);
            fld = data.AddField();
            fld.Var = "voip#sipUserName";
            fld.SetValue(callLog.SipUserName);
            fld = data.AddField();
            fld.Var = "voip#sipExt";
            fld.SetValue(callLog.SipExt);
            iq.Query.Data = data;
            // Blocking send; 6000 is the timeout handed to IqGrabber.
            IQ res = Connection.IqGrabber.SendIq(iq, 6000);
            if (res != null && res.Type == IqType.result) {
                var query = res.Query as CallLogQuery;
                string id = query.Data.GetFieldValue("voip#id");
                if (!string.IsNullOrEmpty(id)) {
                    // long.Parse throws if the server returns a non-numeric id.
                    return long.Parse(id);
                }
            }

            return 0;
        }

        /// <summary>
        /// Rewrites only the description and contact name of the log identified by sid; the reply
        /// is neither awaited nor checked.
        /// </summary>
        public void UpdateCallLog(long sid, string contactName, string description) {
            CallLogIq iq = new CallLogIq();
            iq.Type = IqType.set;
            iq.From = Connection.MyJID;
            agsXMPP.protocol.x.data.Data data = new agsXMPP.protocol.x.data.Data(XDataFormType.submit);
            Field fld = data.AddField();
            fld.Var = "voip#id";
            fld.SetValue(sid.ToString());
            fld = data.AddField();
            fld.Var = "voip#talkDescription";
            fld.SetValue(description);
            fld = data.AddField();
            fld.Var = "voip#contactName";
            fld.SetValue(contactName); 
            iq.Query.Data = data;
            Connection.IqGrabber.SendIq(iq, null, null);
        }

        /// <summary>
        /// Tri-state answer for the server and mobile pair: true or false from the returned item's
        /// Local flag, null when the reply type is not result or the reply carries no item.
        /// </summary>
        public bool? RequestMobileMemory(string server, string mobile) {
            MobileMemoryIq iq = new MobileMemoryIq();
            iq.From = Connection.MyJID;
            iq.Type = IqType.get;
            var mm = new MobileMemory { Server = server, Mobile = mobile };
            iq.Query.AddItem(mm);
            IQ res = SessionManager.Session.SendIq(iq);
            if (res.Type == IqType.result) {
                var query = res.Query as MobileMemoryQuery;
                var mmResult = query.GetItem();
                if (mmResult != null) {
                    if (mmResult.Local) {
                        return true;
                    }
                    else {
                        return false;
                    }
                }
                else {
                    return null;
                }
            }
            else {
                return null;
            }
        }

        public void SaveMobileMemory(string server, string mobile, bool local, agsXMPP.IqCB cb, object cbArg) {
            MobileMemoryIq iq = new MobileMemoryIq();
            iq.From = Connection.MyJID;
            iq.Type = IqType.set;
            var mm = new MobileMemory {Server = server, Mobile = mobile, Local = local };
            iq.Query.AddItem(mm);
            // Without a callback the IQ is sent plainly and any reply is not tracked; with one,
            // IqGrabber invokes cb with cbArg when the matching reply arrives.
            if (cb == null) {
                Connection.Send(iq);
            }
            else {
                Connection.IqGrabber.SendIq(iq, cb, cbArg);
            }
        }

        /// <summary>
        /// Returns the shared PhoneSetting singleton, not a per-manager copy.
        /// </summary>
        public PhoneSetting PhoneSetting {
            get {
                return PhoneSetting.Instance;
            }
        }
    }
}
