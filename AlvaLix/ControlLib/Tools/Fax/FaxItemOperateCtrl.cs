/*
 * Shows two link labels and turns a click on either one into this control's OnLook or OnForward
 * event, with the control itself as sender. Handlers can then read Owner to find the list item the
 * control belongs to.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.WinFormControl;


namespace AlvaLix.ControlLib.Tools.Fax
{
    public partial class FaxItemOperateCtrl : UserControl
    {
        /// <summary>
        /// Only this constructor sets Owner; the parameterless one leaves it null.
        /// </summary>
        public FaxItemOperateCtrl(ListViewItem owner)
            : this()
        {
            this.owner = owner;
        }

        public FaxItemOperateCtrl()
        {
            InitializeComponent();
            lbLook.Click += new EventHandler(lbLook_Click);
            lbForward.Click += new EventHandler(lbForward_Click);
        }

        event EventHandler onForward;

        public event EventHandler OnForward
        {
            add { onForward += value; }
            remove { onForward -= value; }
        }

        event EventHandler onLook;

        public event EventHandler OnLook
        {
            add { onLook += value; }
            remove { onLook -= value; }
        }

        Font font;
        public override Font Font
        {
            // Falls back to the inherited font until one has been assigned.
            get { return font ?? base.Font; }
            set 
            { 
                font = value;
                lbForward.Font = value;
                lbLook.Font = value;
            }
        }

        ListViewItem owner;

        public ListViewItem Owner
        {
            get { return owner; }
        }

        void lbForward_Click(object sender, EventArgs e)
        {
            // Sender is this control rather than the clicked label, so subscribers can cast it and
            // read Owner.
            if (onForward != null)
                onForward(this, EventArgs.Empty);
        }

        void lbLook_Click(object sender, EventArgs e)
        {
            if (onLook != null)
                onLook(this, EventArgs.Empty);
        }
    }
}
