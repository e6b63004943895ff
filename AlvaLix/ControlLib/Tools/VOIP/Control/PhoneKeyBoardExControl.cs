/*
 * Combines a keypad and a hide button into one KeyBoardExEvent. Each key's DTMF string is raised
 * as a NUM event. The hide button sends SHOWKEYBOARD with a null argument.
 */
using AxMiriTra;
using AlvaLix.Enums;
using AlvaLix.Resource.Properties;
using AlvaLix.WinFormControl;
using System;
using System.Windows.Forms;

namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    public partial class PhoneKeyBoardExControl : UserControl
    {
        public event KeyBoardExControlHandler KeyBoardExEvent;
        public PhoneKeyBoardExControl()
        {
            InitializeComponent();
            this.phoneKeyBoardControl1.KeyBoardEvent += new KeyBoardEventHandler(KeyBoardEvent);
            this.toolTip1.SetToolTip(this.btn_hide, Resource.Properties.Resources.ToolTip20);
        }

        private void btn_hide_ButtonClick(object sender, EventArgs e)
        {
            this.PhoneKeyBoardEvent(PhoneKeyBoardEventType.SHOWKEYBOARD, null);
        }

        private void KeyBoardEvent(string dtmf)
        {
            this.PhoneKeyBoardEvent(PhoneKeyBoardEventType.NUM, dtmf);
        }

        /// <summary>
        /// Does nothing without subscribers. Otherwise it packs the type and argument into one args
        /// object and invokes the handlers synchronously.
        /// </summary>
        private void PhoneKeyBoardEvent(PhoneKeyBoardEventType eventType, String eventArg)
        {
            if (this.KeyBoardExEvent == null)
                return;

            PhoneKeyBoardEventArgs args = new PhoneKeyBoardEventArgs
            {
                eventType = eventType,
                eventArg = eventArg
            };
            this.KeyBoardExEvent(args);
        }
    }
}
