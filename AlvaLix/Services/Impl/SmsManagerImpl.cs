/*
 * Builds the SMS-related IQs to the server. Send and GetSmsBalance go out through the connection's
 * IQ grabber and return at once, with the reply later handed to the caller's callback.
 * RequestSmsTemplate instead blocks on the session for its reply and rebuilds the static template
 * tables from it. SaveSmsLog stamps a send's outcome onto the log entry and writes it through the
 * SMS log manager's DAO.
 */
using System.Linq;
using agsXMPP;
using agsXMPP.protocol.client;
using agsXMPP.protocol.x.data;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Tools.SMS.Impl;
using AlvaLix.Services.Log;
using AlvaLix.Xmpp.Protocol.Iq.Sms;

namespace AlvaLix.Services.Impl
{
    /// <summary>
    /// Sends SMS through the server (sms#user form), asks for the balance and the templates, and
    /// keeps the SMS log in the local database.
    /// </summary>
    class SmsManagerImpl : ManagerBase, ISmsManager
    {
        /// <summary>
        /// Created on first use by the getter, and the private constructor keeps other code from
        /// making a second one.
        /// </summary>
        private static SmsManagerImpl instance;
        public static SmsManagerImpl Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SmsManagerImpl();
                }
                return instance;
            }
        }

        private SmsManagerImpl()
        {
        }

        /// <summary>
        /// One form per send: sms#content and sms#receivers, the receivers' mobiles joined by
        /// commas; the reply goes to cb.
        /// </summary>
        public void Send(SmsLog smsLog, IqCB cb, object cbArgs)
        {
            SmsIq iq = new SmsIq();
            iq.Type = IqType.set;
            iq.From = Connection.MyJID;
            iq.To = new Jid(Connection.Server);
            Data data = new Data(XDataFormType.submit);
            Field fld = data.AddField();
            fld.Var = "sms#content";
            fld.SetValue(smsLog.MessageContent);
            fld = data.AddField();
            fld.Var = "sms#receivers";
            // Example: two contacts with mobiles 111 and 222 give "111,222", and an empty contact
            // list gives an empty string.
            fld.SetValue(string.Join(",", smsLog.ContactList.Select(c => c.Mobile)));
            iq.Query.Data = data;
            // Returns without waiting; the grabber later passes the reply and cbArgs to cb.
            Connection.IqGrabber.SendIq(iq, cb, cbArgs);
        }

        public void GetSmsBalance(IqCB cb, object cbArgs)
        {
            // Addressed to the server like the other requests; the balance comes back in cb, not
            // as a return value.
            SmsCountIq iq = new SmsCountIq(new Jid(Connection.Server));
            iq.From = Connection.MyJID;
            Connection.IqGrabber.SendIq(iq, cb, cbArgs);
        }

        public void SaveSmsLog(SmsLog smsLog, bool result, string errMsg)
        {
            // The outcome is written onto the entry itself before it is stored, so the stored row
            // carries result and errMsg.
            smsLog.Sent = result;
            smsLog.ErrMsg = errMsg;
            LogManagerFacade.SmsLogManager.Dao.Create(smsLog);
        }

        /// <summary>
        /// Fills SmsTemplateType.All and SmsTemplate.All anew from the server's answer.
        /// </summary>
        public void RequestSmsTemplate()
        {
            SmsTemplateIq iq = new SmsTemplateIq();
            iq.Type = IqType.get;
            iq.From = Connection.MyJID;
            iq.To = new Jid(Connection.Server);
            // Waits for the server's answer; a reply whose query is not a SmsTemplateQuery yields
            // null here.
            SmsTemplateQuery query = SessionManager.Session.SendIq(iq).Query as SmsTemplateQuery;
            // Both tables are emptied before the null check, so a reply without a template query
            // leaves no templates at all rather than the previous ones.
            SmsTemplateType.All.Clear();
            SmsTemplate.All.Clear();
            if (query == null)
            {
                return;
            }
            // Types are filled before the templates and keyed by id, so a repeated id keeps the
            // last one sent.
            foreach (SmsTemplateTypeS typeS in query.Types)
            {
                SmsTemplateType.All[typeS.Id] = new SmsTemplateType(typeS);
            }
            foreach (SmsTemplateS templateS in query.Templates)
            {
                SmsTemplate template = new SmsTemplate(templateS);
                SmsTemplate.All[template.Id] = template;
                // A template with no type is still stored in SmsTemplate.All but joins no type's
                // list.
                if (template.Type != null)
                {
                    template.Type.Templates.Add(template);
                }
            }
        }
    }
}
