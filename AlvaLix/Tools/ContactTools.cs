/*
 * Routes contact actions to their windows. SMS goes to a shared form, mail goes to MailTools, and
 * calls go to the shared SIP form. Overloads that take a bare number, address or list lead into
 * the same paths, and a placed call adds its contact to recent contacts.
 */
using System.Collections.Generic;
using System.Linq;

using AlvaLix.Common;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Services;
using AlvaLix.Services.Log;
using AlvaLix.Tools.Mail;
using AlvaLix.Tools.SMS;
using AlvaLix.Tools.VOIP;

namespace AlvaLix.Tools
{
    public static class ContactTools
    {
        public static void SendSMS(this IContact contact)
        {
            SMSTo(contact);
        }
        public static void SMSTo(IContact contact)
        {
            // Every SMS request reuses SMSForm.Instance, which is given the contact and then
            // activated and shown.
            var sf = SMSForm.Instance;
            sf.SetContact(contact);
            sf.Activate();
            sf.Show();
        }
        public static void SMSTo(string mobile)
        {
            // A bare number is wrapped in a TempContact with Mobile set, so it takes the
            // saved-contact path.
            IContact contact = new TempContact(mobile) { Mobile = mobile };
            SMSTo(contact);
        }
        //批量群发
        public static void SMSTo(IList<IContact> contacts)
        {
            var sf = SMSForm.Instance;
            sf.SetContactList(contacts);
            sf.Activate();
            sf.Show();
        }
        public static void SendMail(this IContactObject contact)
        {
            MailTo(contact);
        }
        public static void MailTo(IContactObject contact)
        {
            MailTools.SendMailForClient(contact);
        }
        public static void MailTo(IList<IContact> contacts)
        {
            // The list is copied to an array for MailTools, and an empty list passes an empty
            // array.
            MailTools.SendMailForClient(contacts.ToArray());
        }
        public static void MailTo(string address)
        {
            MailTools.SendMailForClient(address);
        }
        public static void MailTo(string[] emails)
        {
            MailTools.SendMailForClient(emails);
        }
        //打电话给此联系人
        public static void Call(this IContactObject contact, string phone)
        {
            CallTo(contact, phone);
        }
        public static void CallTo(string phone)
        {
            // With a null contact the number is dialled but nothing is added to recent contacts.
            CallTo(null, phone);
        }
        public static void CallTo(IContactObject contact, string phone)
        {
            SIPForm2 sipForm = SIPForm2.Instance;
            sipForm.Show();
            sipForm.BringToFront();
            // If registration is not SUCCESS, the form is still shown and brought forward, but no
            // call is dialled and nothing is logged.
            if (sipForm.RegisterState == Enums.PhoneStatus.SipRegisterState.SUCCESS)
            {
                sipForm.DialCall(contact, phone);
                if (contact != null)
                {
                    LogManagerFacade.RecentContactManager.Register(contact);
                }
            }

        }

        static IRecentContactManager recentContactManager = LogManagerFacade.RecentContactManager;
        //与此对话者聊天
        public static void Chat(this IChatter chatter)
        {
            ChatWith(chatter);
        }
        public static void ChatWith(IChatter chatter)
        {
            ControlLib.SingletonFormManager<Forms.ChatForm>.Show(chatter); 
        }
    }
}
