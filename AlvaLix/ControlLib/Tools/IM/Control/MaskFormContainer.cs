/*
 * Panel that covers the content beneath it and hosts one form at a time as a non-top-level child,
 * kept centered. ShowMaskForm replaces any earlier form, and the panel hides itself when the
 * hosted form closes.
 */
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Skin;
using AlvaLix.Tools.IM.Tab;

namespace AlvaLix.ControlLib.Tools.IM.Control
{
    /// <summary>
    /// 遮罩层：盖住下面的内容，把一个窗体作为子窗体居中显示在其中
    /// </summary>
    public class MaskFormContainer : Panel, IMaskForm
    {
        private bool allowMove;

        /// <summary>
        /// 最近一次显示的遮罩窗体
        /// </summary>
        public AllFormBase MaskForm { get; private set; }

        public void ShowMaskForm(AllFormBase maskForm, bool allowMove)
        {
            // The previous form is removed first, so at most one hosted form is in Controls.
            HideMaskForm();
            this.allowMove = allowMove;
            MaskForm = maskForm;
            // A form must stop being top-level before it can be added to another control's
            // Controls; adding a top-level form throws.
            maskForm.TopLevel = false;
            maskForm.FormClosed += delegate { HideMaskForm(); };
            // When moving is not allowed, every move snaps the form back to center. allowMove is
            // read from the field when the event fires, not captured at this call.
            maskForm.Move += delegate { if (!this.allowMove) CenterMaskForm(); };
            Controls.Add(maskForm);
            CenterMaskForm();
            Visible = true;
            BringToFront();
            maskForm.Show();
            maskForm.BringToFront();
        }

        public void HideMaskForm()
        {
            // The form is only detached here; MaskForm keeps pointing at the last shown form.
            if (MaskForm != null && Controls.Contains(MaskForm))
            {
                Controls.Remove(MaskForm);
            }
            Visible = false;
        }

        private void CenterMaskForm()
        {
            if (MaskForm != null)
            {
                // Example: a 400x300 panel with a 280x130 form gives (60, 85). A form larger than
                // the panel is clamped to 0, so its top-left corner stays visible.
                Point p = new Point(System.Math.Max(0, (Width - MaskForm.Width) / 2), System.Math.Max(0, (Height - MaskForm.Height) / 2));
                // Setting Location raises Move, which calls back into this method. Assigning only
                // when the point differs stops that from looping.
                if (MaskForm.Location != p) MaskForm.Location = p;
            }
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            CenterMaskForm();
        }
    }
}
