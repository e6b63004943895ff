/*
 * Copies a private contact into the public contact list. The user checks one or more public groups
 * they may add to, can pick a company through a search dialog, and confirms. btnOK_Click then
 * builds base, contact and position info from the private contact and passes them, with the
 * checked groups and the company, to the public contact manager's Create. On success the form
 * closes; on an IqError it stays open and shows a message. A static Instance keeps one shared
 * form, which the FormClosed handler disposes and clears.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using AlvaLix.Common;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Security;
using AlvaLix.Resource;
using AlvaLix.Services.Contact;
using AlvaLix.WinFormControl;
using AlvaLix.Xmpp.Exceptions;
using AlvaLix.Skin;
namespace AlvaLix.ControlLib.Contact.Private
{
    public class ShareContactForm : AlvaLix.Skin.BottomBarFormBase
    {
        /// <summary>
        /// Shared instance for Instance; rebuilt once the previous form has been disposed.
        /// </summary>
        private static ShareContactForm instance;
        public static ShareContactForm Instance
        {
            get
            {
                if (instance == null || instance.IsDisposed)
                {
                    instance = new ShareContactForm();
                }
                return instance;
            }
        }
        /// <summary>
        /// 分享联系人
        /// </summary>
        private String FORM_TITLE = AppMessage.GetMessage(Resource.Properties.Resources.Title10);

        /// <summary>
        /// Set only by a confirmed company search. It stays null if no search is confirmed and is
        /// passed to Create as it stands.
        /// </summary>
        PublicContact shareContact = null;
        PrivateContact privateContact;
        Entities.Impl.Company company;

        private System.ComponentModel.IContainer components = null;
        private AlvaLix.WinFormControl.CheckBoxComboBox comboBox1;
        private AlvaLix.Skin.ButtonBase btnOK;
        private AlvaLix.Skin.ButtonBase btnCancel;
        private AlSkin.AlControl.AlTextBox alTextBox1;
        private AlSkin.AlControl.AlButton btnSearch;

        public ShareContactForm()
        {
            InitializeComponent();
            // Skipped in design mode, so the designer does not call the contact group manager.
            if (!DesignMode)
            {
                // Only groups the user may add to are offered, as for a new public contact.
                comboBox1.DisplayMemberSingleItem = "Name";
                comboBox1.DataSource = new ListSelectionWrapper<PublicContactGroup>(ContactManagerFacade.PublicContactGroupManager.GetAll()
                    .Where(g => g.CheckPermission(FunctionWeight.AddItem)), "Name");
            }
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="privateContact"></param>
        public ShareContactForm(PrivateContact privateContact)
            : this()
        {
            //联系人名称
            this.Text = FORM_TITLE + "--> " + privateContact.Name;
            // Only this constructor appends the contact name to the title. Forms from Instance
            // keep the designer title and have no privateContact.
            this.privateContact = privateContact;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // A new search form is made on each click and disposed as soon as
            // DialogFormManager.ShowDialog returns.
            AlvaLix.ControlLib.Contact.Company.CompanySearchForm f = new AlvaLix.ControlLib.Contact.Company.CompanySearchForm();
            // Only an OK result changes company and the text box. Cancelling keeps any earlier
            // choice.
            if (DialogFormManager.ShowDialog(f, this) == DialogResult.OK)
            {
                company = f.Company;
                alTextBox1.Text = company.Name;
            }
            f.Dispose();
        }

        /// <summary>
        /// 把私人联系人作为公共联系人保存到所选的公共分组和往来单位下，所有同事都能看到
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Each checked combo entry holds a PublicContactGroup in ComboBoxItem. With none
            // checked, a warning is shown and nothing is saved.
            List<PublicContactGroup> groups = comboBox1.CheckBoxItems.Where(i => i.Checked).Select(i => (PublicContactGroup)i.ComboBoxItem).ToList();
            if (groups.Count == 0)
            {
                MessageBoxHelper.ShowWarning(this, AppMessage.GetMessage(Resource.Properties.Resources.MSG180));
                return;
            }
            PrivateContact pc = privateContact;
            try
            {
                ContactManagerFacade.PublicContactManager.Create(
                    new BaseInfo(pc.Name, pc.QuickSearchCode, pc.Sex.Value, pc.Birthday, pc.Birthplace, pc.Description),
                    new ContactInfo(pc.Email, pc.Fax, pc.Telephone, pc.TelephoneExt, pc.Mobile),
                    new PositionInfo(pc.Position, pc.DepartmentName, pc.CompanyName, pc.CompanyShortName, pc.CompanyWebSite, pc.CompanyAddress),
                    groups, company);
                // Reached only after Create returns. When it throws an IqError, the form stays
                // open so the choices can be changed and tried again.
                this.Close();
            }
            catch (IqError err)
            {
                // A Conflict error shows a message naming the contact; any other IqError shows its
                // own message. Exceptions of other types are not caught here.
                if (err.Type == IqErrorType.Conflict)
                {
                    MessageBoxHelper.ShowError(this, string.Format("【{0}】信息已经存在，保存失败！", pc.Name));
                }
                else
                {
                    MessageBoxHelper.ShowError(this, err.Message);
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Closing the shared instance disposes and clears it, so the next
        /// Instance call builds a fresh form.
        /// </summary>
        private void ShareContactForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // A form built with the PrivateContact constructor is not the shared instance unless
            // assigned to it, so this check leaves such a form alone.
            if (instance != null && instance == this)
            {
                instance.Dispose(true);
                instance = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The company text box is read-only, so its text comes only from btnSearch_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            AlvaLix.WinFormControl.CheckBoxProperties checkBoxProperties1 = new AlvaLix.WinFormControl.CheckBoxProperties();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShareContactForm));
            this.comboBox1 = new AlvaLix.WinFormControl.CheckBoxComboBox();
            this.btnOK = new AlvaLix.Skin.ButtonBase();
            this.btnCancel = new AlvaLix.Skin.ButtonBase();
            this.alTextBox1 = new AlSkin.AlControl.AlTextBox();
            this.btnSearch = new AlSkin.AlControl.AlButton();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.BackColor = System.Drawing.Color.Transparent;
            label1.Location = new System.Drawing.Point(21, 50);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(95, 12);
            label1.TabIndex = 33;
            label1.Text = "公共联系人分组:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.BackColor = System.Drawing.Color.Transparent;
            label2.Location = new System.Drawing.Point(21, 99);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(83, 12);
            label2.TabIndex = 33;
            label2.Text = "所属往来单位:";
            // 
            // comboBox1
            // 
            checkBoxProperties1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.comboBox1.CheckBoxProperties = checkBoxProperties1;
            this.comboBox1.DisplayMemberSingleItem = "";
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "原料供应商",
            "委托商",
            "销售客户"});
            this.comboBox1.Location = new System.Drawing.Point(23, 72);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(324, 20);
            this.comboBox1.TabIndex = 34;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.Location = new System.Drawing.Point(176, 168);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 22);
            this.btnOK.TabIndex = 39;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.Location = new System.Drawing.Point(275, 168);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 22);
            this.btnCancel.TabIndex = 39;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // alTextBox1
            // 
            this.alTextBox1.BackColor = System.Drawing.Color.Transparent;
            this.alTextBox1.DefaultString = "";
            this.alTextBox1.Ico = null;
            this.alTextBox1.IcoPadding = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.alTextBox1.Isico = false;
            this.alTextBox1.Lines = new string[0];
            this.alTextBox1.Location = new System.Drawing.Point(23, 118);
            this.alTextBox1.MaxLength = 32767;
            this.alTextBox1.Multiline = false;
            this.alTextBox1.Name = "alTextBox1";
            this.alTextBox1.PasswordChar = '\0';
            this.alTextBox1.ReadOnly = true;
            this.alTextBox1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.alTextBox1.SetDefaultString = false;
            this.alTextBox1.Size = new System.Drawing.Size(327, 22);
            this.alTextBox1.TabIndex = 41;
            this.alTextBox1.UseSystemPasswordChar = false;
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.AutoEllipsis = true;
            this.btnSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnSearch.Location = new System.Drawing.Point(322, 120);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(25, 17);
            this.btnSearch.TabIndex = 39;
            this.btnSearch.Text = "...";
            this.btnSearch.UseVisualStyleBackColor = false;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // ShareContactForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 200);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.alTextBox1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(label2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(0, 0);
            this.Name = "ShareContactForm";
            this.Text = "分享联系人";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ShareContactForm_FormClosed);
            this.Controls.SetChildIndex(label1, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(label2, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.comboBox1, 0);
            this.Controls.SetChildIndex(this.alTextBox1, 0);
            this.Controls.SetChildIndex(this.btnSearch, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
