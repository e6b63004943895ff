/*
 * Gives every manager the session held by ManagerFacade and that session's XMPP connection, plus
 * an empty virtual Start that subclasses can override.
 */
using agsXMPP;

namespace AlvaLix.Services
{
    /// <summary>
    /// Service's implement base on here.
    /// 
    /// </summary>
    public abstract class ManagerBase
    {
        protected SessionManager SessionManager
        {
            get
            {
                return ManagerFacade.SessionManager;
            }
        }
        protected XmppClientConnection Connection
        {
            // Read through SessionManager on each access, so it follows whichever connection the
            // session currently holds.
            get { return SessionManager.XmppConnection; }
        }

        public virtual void Start()
        {
        }
    }
}
