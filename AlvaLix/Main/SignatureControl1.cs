using System;
using System.Windows.Forms;
using agsXMPP.protocol.client;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Services;

namespace AlvaLix.Main
{
    /// <summary>
    /// 个性签名：单击编辑，回车或离开时保存到名片（vCard）并随在线状态发给其他人
    /// </summary>
    public class SignatureControl1 : UserControl
    {
        private readonly Label lblSignature = new Label { Dock = DockStyle.Fill, AutoEllipsis = true, Cursor = Cursors.Hand };
        private readonly TextBox txtSignature = new TextBox { Dock = DockStyle.Fill, Visible = false, MaxLength = 100 };
        private string signature = string.Empty;
        private MyselfChatter myself;

        public SignatureControl1()
        {
            Controls.Add(txtSignature);
            Controls.Add(lblSignature);
            lblSignature.Click += delegate
            {
                txtSignature.Text = signature;
                lblSignature.Visible = false;
                txtSignature.Visible = true;
                txtSignature.Focus();
            };
            txtSignature.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
                {
                    txtSignature.Text = e.KeyCode == Keys.Escape ? signature : txtSignature.Text;
                    EndEdit();
                }
            };
            txtSignature.Leave += delegate { EndEdit(); };
        }

        /// <summary>
        /// A label takes no focus, so Enter ends the edit here rather than through Leave.
        /// </summary>
        private void EndEdit()
        {
            if (!txtSignature.Visible)
            {
                return;
            }
            txtSignature.Visible = false;
            lblSignature.Visible = true;
            if (txtSignature.Text.Trim() != signature)
            {
                Save(txtSignature.Text.Trim());
            }
        }

        public string Signature
        {
            get { return signature; }
            set
            {
                signature = value ?? string.Empty;
                lblSignature.Text = signature.Length == 0 ? "编辑个性签名" : signature;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            myself = DesignMode ? null : ManagerFacade.SessionManager.Myself;
            if (myself != null)
            {
                Signature = myself.Signature;
                myself.OnSignatureChanged += Myself_OnSignatureChanged;
            }
        }

        private void Myself_OnSignatureChanged(object sender, EventArgs e)
        {
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(delegate { Signature = myself.Signature; }));
            }
        }

        private void Save(string text)
        {
            ManagerFacade.MyProfileManager.SetSignature(text, delegate(object sender, IQ iq, object data)
            {
                if (iq.Type != IqType.result)
                {
                    return;
                }
                myself.Signature = text;
                if (myself.OnlineState != OnlineStatus.Offline)
                {
                    ManagerFacade.SessionManager.SendMyPresence(myself.OnlineState, true);
                }
            });
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (myself != null)
            {
                myself.OnSignatureChanged -= Myself_OnSignatureChanged;
            }
            base.OnHandleDestroyed(e);
        }
    }
}
