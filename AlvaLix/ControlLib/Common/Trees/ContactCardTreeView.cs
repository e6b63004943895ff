/*
 * Adds a hover card to the tree. When the node painted as hot is a contact node and is also the
 * selected node, a 400 ms timer starts; when it fires, the shared ConatctCardForm instance is
 * loaded with that contact and placed beside the top-level window. The hot notification comes from
 * TreeViewBase's draw handler and repeats on every repaint, so the stored mouse position stops a
 * repaint without pointer movement from scheduling the card again. Hovering a non-selected node, a
 * non-contact node or empty space, or double-clicking, hides the card. Leaving the control starts
 * a second timer that hides the card once the pointer is no longer over it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.Common.Nodes;
using AlvaLix.Common.Trees;
using AlvaLix.Entities;
using AlvaLix.ControlLib.Contact.Public;
using AlvaLix.Entities.Help;

namespace AlvaLix.ControlLib.Common.Trees
{
    public class ContactCardTreeView : TreeViewBase
    {

        #region fields
        TreeNode oldNode;//上次鼠标进来的结点
        System.Windows.Forms.Timer delayTimer;//鼠标延迟进入，显示名片
        private System.ComponentModel.IContainer components;
        private Timer cardCloseDelayTimer;//鼠标移开一定时间关闭联系人卡片

        private Boolean isShowingCard = true;
        #endregion

        #region constructor
        public ContactCardTreeView()
            : base()
        {
            InitializeComponent();

            this.TreeNodeOnHotChanged += new TreeNodeOnHotChangedEventHandler(OnTreeNodeOnHotChanged);
        }
        #endregion
        #region Properties
        /// <summary>
        /// When false, ShowCardForm returns before starting the timer, so no card appears.
        /// </summary>
        public Boolean IsShowingCard
        {
            get
            {
                return isShowingCard;
            }
            set
            {
                isShowingCard = value;
            }
        }
        #endregion
        /// <summary>
        /// Last pointer position that scheduled a card; each hot notification on the selected node
        /// compares the current position with it.
        /// </summary>
        private Point oldPoint;//鼠标位置是否移动了
        /// <summary>
        /// Ticks every 400 ms after the pointer leaves the tree and stops itself only once the
        /// pointer is outside the card, so a pointer resting on the card keeps it open.
        /// </summary>
        private void cardCloseDelayTimer_Tick(object sender, EventArgs e)
        {
            //如果鼠标已经移到卡片上，则等到移开时在关闭
            if (!ConatctCardForm.Instance.Bounds.Contains(Control.MousePosition))
            {
                cardCloseDelayTimer.Enabled = false;
                ConatctCardForm.Instance.Hide();
            }
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Starts the close check rather than hiding the card at once, so the pointer can
            // travel from the tree onto the card.
            cardCloseDelayTimer.Enabled = true;
        }
        /// <summary>
        /// 当hittest不到树控件中任何结点时隐藏名片窗口
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            TreeViewHitTestInfo t = this.HitTest(e.Location);
            if (t.Node == null)
            {
                ConatctCardForm.Instance.Visible = false;
            }


        }
        /// <summary>
        /// A hot node other than the selected one cancels any pending show and hides the card.
        /// </summary>
        public void OnTreeNodeOnHotChanged(object sender, System.EventArgs e)
        {
            TreeNode tn = sender as TreeNode;
            if (tn == null || !(tn is ContactNode))
            {
                ConatctCardForm.Instance.Visible = false;
                return;
            }
            if (tn == this.SelectedNode)
            {
                // A repaint without pointer movement returns early, so the card is not scheduled
                // again.
                if (this.oldPoint == Control.MousePosition)
                {
                    return;
                }
                else
                {
                    this.oldPoint = Control.MousePosition;
                    ShowCardForm(tn);

                }
            }
            else
            {
                if (this.delayTimer.Enabled)
                {
                    this.delayTimer.Enabled = false;
                }
                ConatctCardForm.Instance.Visible = false;
            }
            this.oldNode = tn;
        }
        private void ShowCardForm(TreeNode tn)
        {
            if (!this.isShowingCard)
            {
                return;
            }
            ConatctCardForm cardForm = ConatctCardForm.Instance;
                if (tn is ContactNode)
                {
                    // The node travels to delayTimer_Tick through the timer's Tag.
                    this.delayTimer.Tag = tn;
                    this.delayTimer.Enabled = true;
                }
                else
                {
                    cardForm.Hide();
                }
        }
        /// <summary>
        /// 设置联系人显示窗口位据头像左侧，超出左侧屏幕时在右侧其显示，竖直方向头像中点和窗口中点对齐，超出上下边缘时修正位置。
        /// </summary>
        /// <param name="endPoint"></param>
        private void PositionCardForm(Point endPoint)//所需显示窗口的位置
        {
            // Does nothing until the tree is hosted in a top-level control. Horizontally the card
            // sits left of the main window and overlaps it by 10 pixels because space is negative:
            // X 500 and card width 300 give 210. If that is not positive, it starts 10 pixels
            // inside the window's right edge. Vertically it is centred on the node's top while
            // that stays above 0; otherwise it is aligned to the node's top and moved above the
            // node if it would pass the primary working area's height.
            if (this.TopLevelControl == null)
            {
                return;
            }

            ConatctCardForm cardForm = ConatctCardForm.Instance;

            int screenHeight = Screen.PrimaryScreen.WorkingArea.Height;
            int screenWidth = Screen.PrimaryScreen.WorkingArea.Width;
            Point Point_MainWindow = TopLevelControl.Location;
            int mainWindowHeight = TopLevelControl.Height;
            int mainWindowWidth = TopLevelControl.Width;
            int cardFormHeight = cardForm.Height;
            int cardFormWidth = cardForm.Width;
            //计算横向位置 
            int x_locate;
            int space = -10;//为名片和主窗口间预留空隙
            if ((Point_MainWindow.X - cardFormWidth - space) > 0)
            {
                x_locate = Point_MainWindow.X - cardFormWidth - space;
            }
            else
            {
                x_locate = Point_MainWindow.X + mainWindowWidth + space;
            }
            //计算纵向位置
            int y_locate;
            if (endPoint.Y - cardFormHeight / 2 > 0)
            {
                y_locate = endPoint.Y - cardFormHeight / 2;
            }
            else
            {
                y_locate = endPoint.Y;
                if (endPoint.Y + cardFormHeight > screenHeight)
                {
                    y_locate = endPoint.Y - cardFormHeight;
                }
            }
            cardForm.StartPosition = FormStartPosition.Manual;
            cardForm.Location = new Point(x_locate, y_locate);
            cardForm.WindowState = FormWindowState.Normal;//ShowWindow时是否显示avtive的界面
            WindowsAPI.ShowWindow(cardForm.Handle, 4);

        }
        private void delayTimer_Tick(object sender, EventArgs e)
        {
            Timer _t = sender as Timer;

            // Reads the node stored by ShowCardForm and converts its top-left corner to screen
            // coordinates for PositionCardForm.
            ContactNode tn = _t.Tag as ContactNode;

            ConatctCardForm.Instance.Contact = tn.Contact;
            System.Drawing.Point endPoint = this.PointToScreen(tn.Bounds.Location);
            PositionCardForm(endPoint);

            // Disables itself after one placement, so each scheduling shows the card once.
            this.delayTimer.Enabled = false;
        }
        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            ConatctCardForm.Instance.Visible = false;
            base.OnNodeMouseDoubleClick(e);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.delayTimer = new System.Windows.Forms.Timer(this.components);
            this.cardCloseDelayTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // delayTimer
            // 
            this.delayTimer.Interval = 400;
            this.delayTimer.Tick += new System.EventHandler(this.delayTimer_Tick);
            // 
            // cardCloseDelayTimer
            // 
            this.cardCloseDelayTimer.Interval = 400;
            this.cardCloseDelayTimer.Tick += new System.EventHandler(this.cardCloseDelayTimer_Tick);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Base disposal runs first, and then both timers are stopped and disposed explicitly.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                if (this.delayTimer != null)
                {
                    this.delayTimer.Stop();
                    this.delayTimer.Dispose();
                }
                if (this.cardCloseDelayTimer != null)
                {
                    this.cardCloseDelayTimer.Stop();
                    this.cardCloseDelayTimer.Dispose();
                }
            }
        }

    }
}
