/*
 * Handles electronic notices: it receives notices pushed over XMPP, keeps them in a local DAO,
 * sends new ones and syncs read status. Init hooks the connection's IQ stream. Each incoming set
 * IQ that carries notices has them stored, announced through OnReceviedElectronalert and
 * acknowledged by id in a single result IQ. Sending waits synchronously for the server's reply to
 * learn the new notice's id before storing it. Read-status changes are written to the DAO and,
 * depending on the method, pushed to the server or raised as OnReadedElectronalert.
 */
using System;
using System.Collections.Generic;
using AlvaLix.Daos.Local;
using AlvaLix.Entities.Tools.BBS;
using AlvaLix.Entities.Tools.BBS.Impl;
using AlvaLix.Xmpp.Protocol.Iq.Electronalert;
using AlvaLix.Enums;
using agsXMPP.protocol.client;
using AlvaLix.Daos.Base;


namespace AlvaLix.Services.Tools.BBS
{
    public class BBSManagerImpl : ManagerBase, IBBSManager
    {
        #region  ±¾ÀàÓÃµÄ³ÉÔ±¼°ÊôÐÔ

        /// <summary>
        /// Created lazily on first access to Instance; the constructor is private, so Instance is
        /// the only way to obtain one.
        /// </summary>
        private static IBBSManager instance;

        public static IBBSManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new BBSManagerImpl();
                }
                return instance;
            }
        }

        /// <summary>
        /// ¹«¸æ¿ÉÊý¾Ý¿â²Ù×÷ÀàÊµÀý»¯
        /// </summary>
        private ElectronalertDao dao = new ElectronalertDao();

        /// <summary>
        /// ½ÓÊÕµ½Ò»ÌõÐÂ³öÏÖµÄ¹«¸æÊ±£¬´¥·¢¸ÃÊÂ¼þ
        /// </summary>
        public event EventHandler OnReceviedElectronalert;

        /// <summary>
        /// ÇÐ»»¹«¸æ¶ÁÈ¡×´Ì¬²¢´¥·¢ÊÂ¼þ
        /// </summary>
        public event EventHandler OnReadedElectronalert;

        #endregion

        #region ¹¹ÔìÈëÏµÍ³

        private BBSManagerImpl()
        {

        }


        #endregion

        #region ±¾ÀàÓÃµÄ·½·¨


        public void Init()
        {
            // Until this runs, pushed notices are neither stored nor acknowledged.
            Connection.OnIq += new agsXMPP.protocol.client.IqHandler(Connection_OnIq);
        }

        //½ÓÊÕÓÃ»§·¢ËÍµÄµç×Ó¹«¸æ
        private void Connection_OnIq(object sender, agsXMPP.protocol.client.IQ iq)
        {
            // Only set requests that carry a notice query are handled; results and other queries
            // pass through untouched.
            if (iq.Query != null && iq.Type == IqType.set && iq.Query is ElectronalertQuery)
            {
                ElectronalertIq eltIq = new ElectronalertIq(IqType.result);
                ElectronalertQuery eltQuery = iq.Query as ElectronalertQuery;
                List<ElectronalertS> eltList = eltQuery.GetElectronalerts();
                IElectronalert elt;

                foreach (ElectronalertS s in eltList)
                {
                    // The received flag is set before the notice is wrapped and stored, so the
                    // stored record carries it.
                    s.IsReceived = true;
                    elt = new Electronalert(s);

                    // If a notice with this id is already stored, Store keeps the existing record,
                    // but the event below is still raised and the id is still acknowledged.
                    Store(elt);

                    //ÉèÖÃ±»Í¨ÖªÊ±ÏÔÊ¾£¬³ÉÎªÎ´¶ÁÊéÇ©
                    RaiseEvent(elt, OnReceviedElectronalert);

                    //ÊµÀý»¯µç×Ó¹«¸æAEMI·µ»ØÌå
                    eltIq.Query.AddChild(new ElectronalertS(s.Id));
                }

                //·¢ËÍµç×Ó¹«¸æIQ
                Connection.Send(eltIq);
            }
        }

        /// <summary>
        /// ¶þ´Î±à¼­¹«¸æµÄÔÄ¶ÁÇé¿ö£¬·µ»Ø¸Ã·½·¨½«ÉèÖÃÔÄ¶ÁÇé¿ö²¢Í¬²½µ½·þÎñÆ÷
        /// </summary>
        public void SetBBSStatusToRead(Electronalert elt)
        {
            //¸üÐÂ¸ÃÌõµç×Ó¹«¸æËùÓÐÕßÊý¾Ý

            elt.IsRead = true;
            // The notice is saved locally under its id before the server is told. No
            // OnReadedElectronalert event is raised here, unlike in UpdateToReadStatus.
            dao.Save(elt.Id, elt);

            //·¢ËÍÍ¬²½¿Í»§¶ËID¶ÁÈ¡×´Ì¬µÄIQ
            ElectronalertIq eltIq = new ElectronalertIq(IqType.set);

            // The child carries the notice id and a true read flag. It is sent without waiting for
            // a reply.
            eltIq.Query.AddChild(new ElectronalertS(elt.Id, true));

            Connection.Send(eltIq);
        }

        /// <summary>
        /// ¶þ´Î±à¼­¹«¸æµÄÔÄ¶ÁÇé¿ö£¬·µ»Ø¸Ã·½·¨½«ÉèÖÃÔÄ¶ÁÇé¿ö²¢Í¬²½µ½·þÎñÆ÷
        /// </summary>
        public void SetBBSStatusToRead1(IElectronalert elt)
        {
            //¸üÐÂ¸ÃÌõµç×Ó¹«¸æËùÓÐÕßÊý¾Ý
            elt.IsRead = true;
            // Same steps as SetBBSStatusToRead, but this overload accepts any IElectronalert.
            dao.Save(elt.Id, elt);

            //·¢ËÍÍ¬²½¿Í»§¶ËID¶ÁÈ¡×´Ì¬µÄIQ
            ElectronalertIq eltIq = new ElectronalertIq(IqType.set);

            eltIq.Query.AddChild(new ElectronalertS(elt.Id, true));

            Connection.Send(eltIq);
        }

        /// <summary>
        /// Stores a notice once: the sender's copy and the server's push to a sender who is also a
        /// receiver carry the same id and come in on two threads.
        /// </summary>
        private void Store(IElectronalert elt)
        {
            // The Find and the Create run under one lock on the DAO, so two threads storing the
            // same id cannot both pass the Find check.
            lock (dao)
                if (dao.Find(elt.Id) == null)
                    dao.Create(elt);
        }

        /// <summary>
        /// ´¥·¢ÊÂ¼þ
        /// </summary>
        private void RaiseEvent(IElectronalert elt, EventHandler eventHandler)
        {
            // The notice itself is passed as the sender, so handlers cast sender to read it.
            if (eventHandler != null)
                eventHandler(elt, EventArgs.Empty);
        }



        /// <summary>
        /// ¶ÁÈ¡¹«¸æÊý¾ÝÔ­Ê¼¼¯ÈÏ
        /// </summary>
        /// <returns>»ñµÃÏûÏ¢¹«¸æ½á¹û¼¯</returns>
        public IEnumerable<IElectronalert> GetAll()
        {
            return dao.GetAll();
        }

        /// <summary>
        /// »ñÈ¡Î´¶ÁÈ¡×´Ì¬µÄÏûÏ¢¹«¸æÊýÁ¿
        /// </summary>
        /// <returns>¹«¸æMessageÊýÁ¿</returns>
        public int GetUnReadCount()
        {
            return dao.GetUnReadCount();
        }

        /// <summary>
        /// ¸üÐÂµç×Ó¹«¸æ¶ÁÈ¡×´Ì¬
        /// </summary>
        public void UpdateToReadStatus(IElectronalert electronalert)
        {
            //¸üÐÂ¶ÁÈ¡×´Ì¬
            electronalert.IsRead = true;
            // Only the local store is updated and nothing is sent to the server. The event below
            // fires only when the DAO reports at least one changed row.
            int rs = dao.UpdateToReadStatus(electronalert);
            //´¥·¢ÊÂ¼þ£¬²¢ÇÒ·þÎñÆ÷»Øµ½ÖÐºÏÖÐ
            //ÎªÊ²Ã´Í¬²½²Ù×÷ÔÚ´¥·¢ÊÂ¼þÖ®Ç°£¬ÒòÎªÍ¬²½²Ù×÷Òª³¤Ê±¼ä£¬UIÔÚÍ¬²½Ê±Ó¦¸Ã¿ÉÒÔÊ¹ÓÃ¸üÐÂºóµÄÖµ
            if (rs > 0)
                RaiseEvent(electronalert, OnReadedElectronalert);
        }

        /// <summary>
        /// ·¢ËÍ¹«¸æÏûÏ¢
        /// </summary>
        public void Send(IElectronalert electronalert)
        {
            // Copies the notice's content fields. The id is left unset here and is read back from
            // the reply below.
            ElectronalertIq eltIq = new ElectronalertIq(IqType.set);
            ElectronalertS elt = new ElectronalertS();
            elt.Title = electronalert.Title;
            elt.Created = electronalert.Created;
            elt.Receiver = electronalert.Receiver;
            elt.Content = electronalert.Content;
            elt.IsDepart = electronalert.IsDepart;
            //Èç¹û¹«¸æÃ»ÓÐÖ¸¶¨¶ÌÐÅ½ÓÊÕÈË£¬²»Ê¹ÓÃ¶ÌÐÅ·µ»Ø
            //ÅÐ¶ÏÐÂÔöÊôÐÔSmsToReceiverType
            if (electronalert.SmsToReceiverType != SMSReceiverType.None)
                elt.SMSRecever = electronalert.SmsToReceiverType;

            // This request carries only this one notice, so the id is taken from the first item of
            // the reply.
            eltIq.Query.AddChild(elt);

            try
            {
                // An IqException (a refusal or no answer) is logged and then rethrown to the caller;
                // the sender keeps a copy under the server's id unless it came back as a receiver.
                IQ reply = SessionManager.Session.SendIq(eltIq);
                // The id is written onto the caller's object, so after a successful send the
                // caller sees the id the server returned.
                electronalert.Id = ((ElectronalertQuery)reply.Query).GetElectronalerts()[0].Id;
                Store(electronalert);
            }
            catch (Xmpp.Exceptions.IqException ex)
            {
                Util.LogManager.AddError(ex.ToString());
                throw ex;
            }

        }

        /// <summary>
        /// Í¨¹ý¹«¸æIDÈ¡µÃ¸Ã¹«¸æµÄ±êÌâ
        /// </summary>
        /// <param name="id">¹«¸æ³ÉÔ±</param>
        public string GetContentById(long id)
        {
            // Reads from the local store only.
            return dao.GetContentById(id);
        }
        /// <summary>
        /// Í¨¹ý¹«¸æIDÈ¡µÃ¸Ã¹«¸æµÄÔÄ¶ÁÇé¿ö
        /// </summary>
        public string GetReadStatusContentById(long id)
        {
            string str = "";
            ElectronalertStatusIq eltStatusIq = new ElectronalertStatusIq(IqType.get);
            ElectronalertStatusS eltStatus = new ElectronalertStatusS(id);
            eltStatusIq.Query.AddChild(eltStatus);
            // Blocks until the server answers. The status text is the content attribute on the
            // first child of the reply's first child.
            agsXMPP.protocol.client.IQ iq = SessionManager.Session.SendIq(eltStatusIq);
            str = iq.FirstChild.FirstChild.GetAttribute("content");
            return str;
        }


        public void DeleteById(long id)
        {
            // Removes only the local copy; the server is not told.
            dao.Delete(id);
        }

        #endregion
    }
}
