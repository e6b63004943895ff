/*
 * Provides two form helpers. One brings a singleton window to the front, restoring it first if it
 * is minimized. The other runs the contact picker and merges the chosen colleagues into a list
 * box.
 */
using System.Linq;
using System.Windows.Forms;
using AlvaLix.Common.Select;
using AlvaLix.ControlLib.Contact.Select;
using AlvaLix.Entities;
using AlvaLix.Skin;

namespace AlvaLix.Common
{
    public static class FormUtil
    {
        /// <summary>
        /// 显示单例窗体：最小化时还原，并激活到前台
        /// </summary>
        public static void ShowSingletonForm(Form form)
        {
            if (form.WindowState == FormWindowState.Minimized)
            {
                form.WindowState = FormWindowState.Normal;
            }
            form.Show();
            form.Activate();
        }

        /// <summary>
        /// 在选择联系人对话框中选同事，加入列表（已在列表中的不再加入）
        /// </summary>
        public static void SelectColleaguesInto(ListBox list, IWin32Window owner)
        {
            using (SelectContactForm form = new SelectContactForm())
            {
                // Only chatter colleagues are offered. Results that are not colleagues are dropped
                // below by OfType.
                form.Conditions = new FilterConditions { IsChatterColleague = true };
                if (DialogFormManager.ShowDialog(form, owner) != DialogResult.OK)
                {
                    return;
                }
                string errMsg = null;
                foreach (IColleague colleague in form.GetResults(ref errMsg).OfType<IColleague>())
                {
                    // Duplicates are matched by bare JID, including duplicates within the same
                    // selection, since each added item is seen by later checks. Every existing
                    // item must be an IColleague with a chatter; otherwise Cast or the lookup
                    // throws.
                    if (!list.Items.Cast<IColleague>().Any(c => c.Chatter.Jid.Bare == colleague.Chatter.Jid.Bare))
                    {
                        list.Items.Add(colleague);
                    }
                }
            }
        }
    }
}
