/*
 * Wraps a picture button around a contact and a session check. Assigning Contact either disables
 * the button, when the session manager reports a disconnection, or hands off to SetButtonStatus so
 * subclasses can set its state. Clicking hides the hosting window when that window is a Form.
 */
using System;
using AlvaLix.Entities;
using AlvaLix.Services;
using AlvaLix.WinFormControl;
using System.Windows.Forms;
using System.ComponentModel;
using AlvaLix.Resource;

namespace AlvaLix.Common.ContactButton {
    /// <summary>
    /// 联系人下面图标基类
    /// </summary>
    public class ContactButtonBase : PictureButton {
        protected IContact contact;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IContact Contact {
            get { return this.contact; }
            // When disconnected, the button is disabled and SetButtonStatus is not called for that
            // contact.
            set {
                this.contact = value;

                if (this.Disconnected) {
                    this.Enabled = false;
                } else {
                    this.SetButtonStatus();
                }
            }
        }

        protected virtual void SetButtonStatus() {

        }


        /// <summary>
        /// Reading this has a side effect: when disconnected it sets the disconnect tooltip, so it
        /// relies on toolTip1 created in InitializeComponent.
        /// </summary>
        private bool Disconnected {
            get {
                if (SessionManager.Instance.Disconnected) {
                    this.toolTip1.SetToolTip(this, AppMessage.GetMessage(Resource.Properties.Resources.ToolTip38));
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Click subscribers run first; only afterwards is the top-level Form hidden.
        /// </summary>
        protected override void OnClick(EventArgs e) {
            base.OnClick(e);
            if (this.TopLevelControl is Form) {
                this.TopLevelControl.Hide();
            }
        }

        public ContactButtonBase() {
            InitializeComponent();
            this.TabStop = false;
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;
        protected ToolTip toolTip1;

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new ToolTip(components);
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
        #endregion
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            if (disposing) {
                this.toolTip1.Dispose();
            }
        }
    }
}
