/*
 * Attaches to a tree view and drives the shared ContactPersonCardForm. Hovering a colleague node
 * fills the card with that colleague and places it beside the owning form; hovering any other node
 * hides it. Leaving the tree starts a 400 ms timer, and the card is hidden on a tick when the
 * pointer is not over it. Double-clicking a node hides the card at once.
 */
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Common.ContactPerson;
using AlvaLix.Common.Nodes;

namespace AlvaLix.Common.Trees
{
    /// <summary>
    /// 鼠标停在树的同事结点上时在主窗口旁显示同事名片，移开后关闭
    /// </summary>
    public class ColleagueCardManager
    {
        private readonly TreeView treeView;
        private readonly Timer closeTimer = new Timer();

        public ColleagueCardManager(TreeView treeView)
        {
            this.treeView = treeView;
            closeTimer.Interval = 400;
            closeTimer.Tick += closeTimer_Tick;
            treeView.NodeMouseHover += treeView_NodeMouseHover;
            treeView.MouseLeave += delegate { closeTimer.Start(); };
            treeView.NodeMouseDoubleClick += delegate { ContactPersonCardForm.Instance.Hide(); };
            treeView.Disposed += delegate { closeTimer.Dispose(); };
        }

        private void treeView_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
            ColleagueNode node = e.Node as ColleagueNode;
            ContactPersonCardForm card = ContactPersonCardForm.Instance;
            Form owner = treeView.FindForm();
            if (node == null || owner == null)
            {
                card.Hide();
                return;
            }
            card.ContactPerson = node.Colleague;
            // Left of the main window when there is room, else right of it; centred on the node.
            Rectangle screen = Screen.FromControl(owner).WorkingArea;
            // With the form's left edge at 300 and a 250 px card, x is 50. With the left edge at
            // 200, the card would start left of the working area, so it goes at the form's right
            // edge instead.
            int x = owner.Left - card.Width > screen.Left ? owner.Left - card.Width : owner.Right;
            int y = treeView.PointToScreen(node.Bounds.Location).Y - card.Height / 2;
            // The top is clamped into the working area: a wanted y of 750 with a 300 px card and a
            // bottom of 1040 becomes 740.
            card.Location = new Point(x, System.Math.Max(screen.Top, System.Math.Min(y, screen.Bottom - card.Height)));
            card.Show();
        }

        private void closeTimer_Tick(object sender, System.EventArgs e)
        {
            ContactPersonCardForm card = ContactPersonCardForm.Instance;
            // The pointer may have moved onto the card; it closes once the pointer leaves it.
            if (!card.Bounds.Contains(Control.MousePosition))
            {
                closeTimer.Stop();
                card.Hide();
            }
        }
    }
}
