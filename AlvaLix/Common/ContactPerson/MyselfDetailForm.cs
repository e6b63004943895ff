/*
 * Opens the signed-in user's own profile, looked up as a colleague by bare JID, and reuses one
 * window until that window is disposed.
 */
using System.Windows.Forms;
using AlvaLix.Entities.Impl;
using AlvaLix.Services;

namespace AlvaLix.Common.ContactPerson
{
    /// <summary>
    /// 自己的详细资料：同一时刻只开一个
    /// </summary>
    public class MyselfDetailForm : ContactPeronDetailForm
    {
        private static MyselfDetailForm instance;

        private MyselfDetailForm()
            : base(Colleague.GetColleague(ManagerFacade.SessionManager.Myself.Jid.Bare))
        {
        }

        /// <summary>
        /// This static method hides Form.Show, which is why the instance call below goes through a
        /// cast to Form.
        /// </summary>
        public static new void Show()
        {
            if (instance == null || instance.IsDisposed)
            {
                instance = new MyselfDetailForm();
            }
            ((Form)instance).Show();
            instance.Activate();
        }
    }
}
