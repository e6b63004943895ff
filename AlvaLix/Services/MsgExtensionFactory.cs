/*
 * Builds an outgoing Message from the current session user to the given Jid, with the custom
 * header set and the sender name, local send time and a newly generated id filled in.
 */
using System;
using System.Linq;
using agsXMPP.protocol.client;
using AlvaLix.Entities;
using agsXMPP;
using AlvaLix.Daos.Local;

namespace AlvaLix.Services
{
    public static class MsgExtensionFactory
    {
        public static Message Create(MessageType type, Jid to, CustomMsgType customMsgType,string headerValue)
        {
            Jid from = ManagerFacade.SessionManager.Myself.Jid;
            string name = ManagerFacade.SessionManager.Myself.Name;
            Message msg = new Message();
            msg.Type = type;
            msg.From = from;
            msg.To = to;
            msg.SetHeaderValue(customMsgType, headerValue);
            msg.SenderName = name;
            msg.SendTime = DateTime.Now;
            msg.GenerateId();
            return msg;
        }
    }
}
