/*
 * Gives the signed-in user access to their own profile: the vcard, a settings blob held on the
 * server, and the chatter record. Settings are fetched and saved by sending an IQ and then
 * blocking the calling thread on a monitor. The thread wakes when the matching callback pulses it
 * or after five seconds, and each request/callback pair shares its own lock object. The chatter
 * record is read and written with synchronous session IQs, and vcard changes are sent with
 * callbacks supplied by the caller. One lazily created instance is reached through Instance.
 */
using System;
using AlvaLix.Entities.Impl;
using agsXMPP.protocol.iq.vcard;
using agsXMPP.protocol.client;
using AlvaLix.Xmpp.Protocol.Iq.Sys;
using AlvaLix.Services.Sys;
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.iq.roster;
using agsXMPP.protocol.iq.chatter;
using agsXMPP;
using agsXMPP.Collections;
using AlvaLix.Entities;

namespace AlvaLix.Services.Impl
{
    class MyProfileManagerImpl : ManagerBase, IMyProfileManager
    {
        /// <summary>
        /// Milliseconds that each blocking settings request or save waits for its callback before
        /// returning.
        /// </summary>
        private const int waitTime = 5000;
        #region IRecPorfileManager ³ÉÔ±

        public MyselfChatter MySelf
        {
            get { return SessionManager.Myself; }
        }


        #endregion
        /// <summary>
        /// Cached settings blob. It stays null until a settings reply of type result arrives, so
        /// SettingFromServer sends a new request on every read until one does.
        /// </summary>
        private UserServerSetting userServerSetting;
        private static MyProfileManagerImpl instance;

        /// <summary>
        /// Monitor shared by SaveSettingToServer and its callback; requestSettingLock plays the
        /// same role for RequestMySetting.
        /// </summary>
        object mLock = new object();
        object requestSettingLock = new object();
        private MyProfileManagerImpl()
        {
        }

        public static MyProfileManagerImpl Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MyProfileManagerImpl();
                }
                return instance;
            }
        }

        /// <summary>
        /// ÇëÇóÎÒµÄÃûÆ¬
        /// </summary>
        public void RequestVcard()
        {
            ManagerFacade.ChatManager.RequestVcard(MySelf);
        }

        /// <summary>
        /// ÇëÇóÎÒµÄÉèÖÃ
        /// </summary>
        public void RequestMySetting()
        {            
            UserSettingIq iq;
            // The IQ is sent while the lock is held, so the callback cannot enter and pulse until
            // Wait has released it. Wait returns on the pulse or after waitTime, and on a timeout
            // userServerSetting is left unchanged.
            lock (requestSettingLock)
            {
                iq = new UserSettingIq(IqType.get);
                this.Connection.IqGrabber.SendIq(iq, RequestMySettingCB);
                System.Threading.Monitor.Wait(requestSettingLock, waitTime);
            }
        }
        void RequestMySettingCB(object sender, agsXMPP.protocol.client.IQ iq, object data)
        {
            lock (requestSettingLock)
            {
                // On a reply that is not a result, the cached setting keeps its old value, but the
                // waiting caller is still woken.
                if (iq.Type == IqType.result)
                {

                    UserSettingQuery query = iq.Query as UserSettingQuery;
                    userServerSetting = new UserServerSetting();
                    userServerSetting.Data = query.Data;
                }
                System.Threading.Monitor.Pulse(requestSettingLock);
            }

        }
        /// <summary>
        /// ÉèÖÃ¸öÈËÇ©Ãû
        /// </summary>
        /// <param name="signature">¸öÈËÇ©Ãû</param>
        public void SetSignature(string signature,IqCB cb)
        {
            // The cached vcard is edited in place before the server answers, so the local copy
            // shows the new signature whatever the reply is. The signature is handed to cb as its
            // data.
            Vcard v = MySelf.Vcard;
            v.Signature = signature;
            v.JabberId = MySelf.Jid.Bare;

            VcardIq viq = new VcardIq(IqType.set);
            viq.Query = v;
            Connection.IqGrabber.SendIq(viq, cb, signature);
        }

        /// <summary>
        /// ÉèÖÃÍ·Ïñ
        /// </summary>
        /// <param name="photo">Í·Ïñ</param>
        public void SetHeadPhoto(Photo photo,IqCB cb)
        {
            Vcard v = MySelf.Vcard;
            v.Photo = photo;
            v.JabberId = MySelf.Jid.Bare;

            VcardIq viq = new VcardIq(IqType.set);
            viq.Query = v;
            Connection.IqGrabber.SendIq(viq, cb, photo);
        }



        /// <summary>
        /// Blocks for up to waitTime while no setting is cached, and can still return null if no
        /// result reply arrived in time.
        /// </summary>
        public UserServerSetting SettingFromServer
        {
            get
            {
                if (userServerSetting == null)
                {
                    RequestMySetting();  
                }
                return userServerSetting;
            }


        }
        public void SaveSettingToServer()
        {
            UserSettingIq iq;
            lock (mLock)
            {
                iq = new UserSettingIq(IqType.set);
                iq.Query.Data = userServerSetting.Data;
                this.Connection.IqGrabber.SendIq(iq, SaveSettingToServerCB, userServerSetting);
                // Callers read the outcome from userServerSetting.IsOK after this returns. If no
                // reply comes within waitTime, IsOK keeps its previous value.
                System.Threading.Monitor.Wait(mLock, waitTime);
            }
            
        }
        void SaveSettingToServerCB(object sender, agsXMPP.protocol.client.IQ iq, object data)
        {
            lock (mLock)
            {
                // data is the same UserServerSetting object that was passed to SendIq, so the flag
                // is set on the cached instance.
                UserServerSetting setting = data as UserServerSetting;
                if (iq.Type == IqType.result)
                {

                    setting.IsOK = true;

                }
                else
                {
                    setting.IsOK = false;
                }
                System.Threading.Monitor.Pulse(mLock);
            }
        }



        /// <summary>
        /// ÇëÇóµÇÂ¼ÕßÐÅÏ¢
        /// </summary>
        public void RequestMySelfInfo()
        {
            Jid jid = new Jid(this.Connection.MyJID.Bare);
            ChartterIq iq = new ChartterIq();
            iq.From = Connection.MyJID;
            iq.Type = IqType.get;
            iq.Query.AddItem(new ChatterS(jid));
            // Blocks until the reply arrives; the chatter item it holds is then copied onto the
            // shared Myself object.
            IQ iqResult = SessionManager.Session.SendIq(iq);

            ChatterQuery query = iqResult.Query as ChatterQuery;
            if (query != null)
            {
                IChatter chatter = SessionManager.Myself as IChatter;
                var d = query.GetItem();
                if (d != null)
                    chatter.CopyFrom(d);
                // Cleared even when the reply carries no item.
                chatter.MissingAttribute = false;
                // Skips the vcard request if one was already made for this chatter.
                if (!chatter.VcardRequested)
                {
                    ManagerFacade.ChatManager.RequestVcard(chatter);
                }
            }
        }

        /// <summary>
        /// ¸üÐÂµÇÂ½ÈËÏ¢Ï¢
        /// </summary>
        public void UpdateMySelfInfo()
        {
            Jid jid = new Jid(this.Connection.MyJID.Bare);
            ChartterIq iq = new ChartterIq();
            iq.From = Connection.MyJID;
            iq.Type = IqType.set;

            // Only the id and the contact fields copied below are sent; other Myself properties
            // are not part of the set request.
            ChatterS chatter = CopyMysefChatterInfo();
            iq.Query.AddItem(chatter);

            SessionManager.Session.SendIq(iq);
        }


        private ChatterS CopyMysefChatterInfo()
        {
            MyselfChatter Myself = SessionManager.Instance.Myself;
            ChatterS chatter = new ChatterS();
            chatter.Jid = Myself.Jid;
            chatter.Id = Myself.Id;
            chatter.TelephoneExt = Myself.TelephoneExt;
            chatter.Mobile = Myself.Mobile;
            chatter.ShortNO = Myself.ShortNO;
            chatter.Email = Myself.Email;

            return chatter;
        }


        /// <summary>
        /// ÅÐ¶ÏÁÄÌì¶ÔÏóÊÇ²»ÊÇ×Ô¼º
        /// </summary>
        public bool IsMyselfChatter(IChatter chatter)
        {
            if (chatter == null)
            {
                throw new ArgumentNullException("chatter");
            }
            BareJidComparer comparer = new BareJidComparer();
            // BareJidComparer compares bare JIDs, so the same account signed in with a different
            // resource still counts as myself.
            return comparer.Compare(this.Connection.MyJID, chatter.Jid) == 0;
        }


    }
}
