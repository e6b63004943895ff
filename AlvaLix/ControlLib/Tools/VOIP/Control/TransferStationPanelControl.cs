/*
 * A user control holding one panel the size of the control. It exposes TransferStationPanelEvent
 * and raises it with an IContact through a private helper that first checks for subscribers.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Entities;

namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    public partial class TransferStationPanelControl : UserControl
    {
        /// <summary>
        /// 列表行高
        /// </summary>
        private const int LIST_HEIGHT = 18;
        /// <summary>
        /// 坐标
        /// </summary>
        private int pointY;

        /// <summary>
        /// 办公电话话机超值订阅选择事件
        /// </summary>
        public event TransferStationPanelHander TransferStationPanelEvent;

        private readonly Color ROW_COLOR_1 = Color.White;
        private readonly Color ROW_COLOR_2 = Color.FromArgb(219, 237, 247);

        /// <summary>
        /// Builds only the designer layout: a 120 by 293 panel at the origin.
        /// </summary>
        public TransferStationPanelControl()
        {
            InitializeComponent();
        }
        public TransferStationPanelControl(IList<IContact> contacts)//保存话机的分机列表
        {
            InitializeComponent();
            foreach( IContact each in contacts)
            {

            }
        }

        /// <summary>
        /// 办公电话话机超值订阅选择事件
        /// </summary>
        /// <param name="contact"></param>
        private void TransferStationItemEvent(IContact contact)
        {
            // Raising the event with no handlers attached would throw a NullReferenceException, so
            // the call is skipped when the delegate is null.
            if (this.TransferStationPanelEvent != null)
            {
                this.TransferStationPanelEvent(contact);
            }
        }
    }
}
