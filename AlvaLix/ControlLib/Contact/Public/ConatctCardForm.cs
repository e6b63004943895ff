/*
 * Shows one contact's details in a popup card that hides itself when the mouse leaves it. One
 * shared instance is built lazily through Instance and rebuilt after disposal. Closing the form
 * disposes that instance and clears the static reference. Setting Contact rebinds the photo, the
 * text labels and the communication buttons. The detail label and the website link both hide the
 * card before opening a detail form or passing the address to MailTools.Open.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.Common.ContactButton;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Resource.Properties;
using AlvaLix.Skin;
using LinkLabel = System.Windows.Forms.LinkLabel;
using System.Drawing;
using System.ComponentModel;
using PictureBox=System.Windows.Forms.PictureBox;

#endregion

namespace AlvaLix.ControlLib.Contact.Public
{
    /// <summary>
    /// 公共联系人卡片
    /// </summary>
    public class ConatctCardForm : CardFormBase
    {
        /// <summary>
        /// 确定窗体是否会弹出
        /// </summary>
        private bool popUp;
        /// <summary>
        /// Shared card, created on first use by Instance and cleared in OnClosed so that the next
        /// access builds a fresh form.
        /// </summary>
        private static ConatctCardForm instance;
        private IContact contact;
        private IContainer components;
        private PictureBox picHeaderPhoto;
        private Label txtFax;
        private Label label1;
        private Label label3;
        private Label label5;
        private SendEmailButton btnEmail;
        private Label txtTelephone;
        private Label label6;
        private Label txtEmail;
        private Label txtDepartment;
        private CallByTelButton btnTelephone;
        private Label label2;
        private Label lbDetail;
        private Label txtName;
        private Label lbCompany;
        private Label label4;
        private Label txtPosition;
        private Label label8;
        private Label txtMobile;
        private Label label10;
        private Label txtAddress;
        private Label label12;
        private CallByMobileButton btnMobile;
        private SendSmsButtuon btnSms;
        private SendFaxButton btnFax;
        private LinkLabel lnkWebSite;
        /// <summary>
        /// 获取或设置确定窗体是否会弹出
        /// </summary>
        public bool PopUp
        {
            get { return popUp; }
            set { popUp = value; }
        }

        private ConatctCardForm()
        {
            InitializeComponent();
            // Moving the cursor from the form onto a child also raises MouseLeave, so the card
            // hides only when the cursor is really outside Bounds. The handler is attached to each
            // direct child, so this has to run after InitializeComponent has added them.
            EventHandler hideWhenOutside = delegate { if (!Bounds.Contains(MousePosition)) Hide(); };
            MouseLeave += hideWhenOutside;
            foreach (Control child in Controls) child.MouseLeave += hideWhenOutside;
            LanguageManager.SetLanguage(LanguageManager.CurrentLanguage, this, GetType());
        }

        public static ConatctCardForm Instance
        {
            get
            {
                // The IsDisposed check also covers an instance that was disposed without going
                // through OnClosed.
                if (instance == null || instance.IsDisposed)
                {
                    instance = new ConatctCardForm();
                }
                return instance;
            }
        }

        public IContact Contact
        {
            get { return contact; }
            set
            {
                contact = value;
                // Setting null stores null, but BindData then returns early, so the labels keep
                // showing the previous contact.
                BindData();
            }
        }

        #region 
        private void BindData()
        {
            if (contact == null) return;
            // Any Sex value other than Male gets the female photo.
            picHeaderPhoto.Image = contact.Sex.Value == Enums.Sex.Male
                ? Resources.HeaderPhoto
                : Resources.HeaderPhotoFemale;
            txtName.Text = contact.Name;
            // Missing fields show as empty text. Name is assigned without this fallback.
            lbCompany.Text = contact.CompanyName ?? string.Empty;
            txtDepartment.Text = contact.DepartmentName ?? string.Empty;
            txtPosition.Text = contact.Position ?? string.Empty;
            txtMobile.Text = contact.Mobile ?? string.Empty;
            txtTelephone.Text = contact.Telephone ?? string.Empty;
            txtFax.Text = contact.Fax ?? string.Empty;
            txtEmail.Text = contact.Email ?? string.Empty;
            txtAddress.Text = contact.CompanyAddress ?? string.Empty;
            lnkWebSite.Text = contact.CompanyWebSite ?? string.Empty;
            SetCommunicationButtonStatus();
            // Processes pending window messages so that the new values can paint before the caller
            // carries on.
            Application.DoEvents();
        }

        private void SetCommunicationButtonStatus()
        {
            btnTelephone.Contact = contact;
            btnMobile.Contact = contact;
            btnFax.Contact = contact;
            btnEmail.Contact = contact;
            btnSms.Contact = contact;
        }

        private void lbDetail_Click(object sender, EventArgs e)
        {
            Hide();
            // The card is already hidden. A contact that is neither public nor private opens no
            // form.
            if (contact is PublicContact)
            {
                SingletonFormManager<PublicConatctForm>.Show(contact as PublicContact);
            }
            else if (contact is PrivateContact)
            {
                SingletonFormManager<AlvaLix.ControlLib.Contact.Private.PrivateConatctForm>.Show(contact as PrivateContact);
            }
        }
        #endregion

        #region 事件
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Closing the card disposes the shared instance and nulls it, so Instance builds a new
            // form on its next access.
            popUp = false;
            if (instance != null)
            {
                instance.Dispose();
                instance = null;
            }
        }

        private void lnkWebSite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Hide();
            string url = lnkWebSite.Text.Trim();
            if (url.IndexOf("://", StringComparison.Ordinal) < 0) url = "http://" + url;
            Uri uri;
            // Only absolute http or https addresses are opened. Anything else returns silently,
            // and the card stays hidden.
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)) return;
            AlvaLix.Tools.Mail.MailTools.Open(uri.AbsoluteUri);
        } 
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every control is added and then moved to index 0 in reverse order. Each SetChildIndex
        /// call puts that control at the front of the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConatctCardForm));
            txtFax = new Label();
            picHeaderPhoto = new PictureBox();
            label1 = new Label();
            label3 = new Label();
            label5 = new Label();
            txtTelephone = new Label();
            label6 = new Label();
            txtEmail = new Label();
            txtDepartment = new Label();
            label2 = new Label();
            lbDetail = new Label();
            txtName = new Label();
            lbCompany = new Label();
            label4 = new Label();
            txtPosition = new Label();
            label8 = new Label();
            txtMobile = new Label();
            label10 = new Label();
            txtAddress = new Label();
            label12 = new Label();
            lnkWebSite = new LinkLabel();
            btnFax = new SendFaxButton();
            btnSms = new SendSmsButtuon();
            btnMobile = new CallByMobileButton();
            btnEmail = new SendEmailButton();
            btnTelephone = new CallByTelButton();
            ((ISupportInitialize)picHeaderPhoto).BeginInit();
            SuspendLayout();
            // 
            // txtFax
            // 
            txtFax.BackColor = Color.Transparent;
            txtFax.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            txtFax.Location = new Point(58, 172);
            txtFax.Name = "txtFax";
            txtFax.Size = new Size(142, 14);
            txtFax.TabIndex = 2;
            txtFax.Text = "000-00000001";
            // 
            // picHeaderPhoto
            // 
            picHeaderPhoto.Cursor = Cursors.Hand;
            picHeaderPhoto.Image = (Image)resources.GetObject("picHeaderPhoto.Image");
            picHeaderPhoto.Location = new Point(12, 19);
            picHeaderPhoto.Name = "picHeaderPhoto";
            picHeaderPhoto.Size = new Size(50, 50);
            picHeaderPhoto.SizeMode = PictureBoxSizeMode.StretchImage;
            picHeaderPhoto.TabIndex = 1;
            picHeaderPhoto.TabStop = false;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.BackColor = Color.Transparent;
            label1.Location = new Point(12, 88);
            label1.Name = "label1";
            label1.Size = new Size(41, 12);
            label1.TabIndex = 5;
            label1.Text = "部门：";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.BackColor = Color.Transparent;
            label3.Location = new Point(12, 172);
            label3.Name = "label3";
            label3.Size = new Size(41, 12);
            label3.TabIndex = 5;
            label3.Text = "传真：";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.BackColor = Color.Transparent;
            label5.Location = new Point(12, 193);
            label5.Name = "label5";
            label5.Size = new Size(35, 12);
            label5.TabIndex = 5;
            label5.Text = "邮件:";
            // 
            // txtTelephone
            // 
            txtTelephone.BackColor = Color.Transparent;
            txtTelephone.Location = new Point(58, 151);
            txtTelephone.Name = "txtTelephone";
            txtTelephone.Size = new Size(132, 14);
            txtTelephone.TabIndex = 12;
            txtTelephone.Text = "000-00000000";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.BackColor = Color.Transparent;
            label6.Location = new Point(12, 151);
            label6.Name = "label6";
            label6.Size = new Size(41, 12);
            label6.TabIndex = 11;
            label6.Text = "座机：";
            // 
            // txtEmail
            // 
            txtEmail.BackColor = Color.Transparent;
            txtEmail.Location = new Point(58, 193);
            txtEmail.Name = "txtEmail";
            txtEmail.Size = new Size(159, 14);
            txtEmail.TabIndex = 13;
            txtEmail.Text = "user@mail.example";
            // 
            // txtDepartment
            // 
            txtDepartment.BackColor = Color.Transparent;
            txtDepartment.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            txtDepartment.Location = new Point(58, 88);
            txtDepartment.Name = "txtDepartment";
            txtDepartment.Size = new Size(191, 14);
            txtDepartment.TabIndex = 2;
            txtDepartment.Text = "客户服务部";
            // 
            // label2
            // 
            label2.BackColor = Color.Transparent;
            label2.Image = (Image)resources.GetObject("label2.Image");
            label2.Location = new Point(10, 78);
            label2.Name = "label2";
            label2.Size = new Size(265, 1);
            label2.TabIndex = 42;
            // 
            // lbDetail
            // 
            lbDetail.AutoSize = true;
            lbDetail.BackColor = Color.Transparent;
            lbDetail.Font = new Font("宋体", 9F, FontStyle.Underline, GraphicsUnit.Point, 134);
            lbDetail.ForeColor = Color.FromArgb(0, 92, 177);
            lbDetail.Location = new Point(229, 25);
            lbDetail.Name = "lbDetail";
            lbDetail.Size = new Size(29, 12);
            lbDetail.TabIndex = 44;
            lbDetail.Text = "详情";
            lbDetail.Click += new EventHandler(lbDetail_Click);
            // 
            // txtName
            // 
            txtName.BackColor = Color.Transparent;
            txtName.ForeColor = Color.FromArgb(0, 92, 177);
            txtName.Location = new Point(75, 25);
            txtName.Name = "txtName";
            txtName.Size = new Size(142, 14);
            txtName.TabIndex = 43;
            txtName.Text = "联系人";
            // 
            // lbCompany
            // 
            lbCompany.BackColor = Color.Transparent;
            lbCompany.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            lbCompany.Location = new Point(75, 48);
            lbCompany.Name = "lbCompany";
            lbCompany.Size = new Size(187, 28);
            lbCompany.TabIndex = 45;
            lbCompany.Text = "示例有限公司";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.BackColor = Color.Transparent;
            label4.Location = new Point(12, 109);
            label4.Name = "label4";
            label4.Size = new Size(41, 12);
            label4.TabIndex = 47;
            label4.Text = "职务：";
            // 
            // txtPosition
            // 
            txtPosition.BackColor = Color.Transparent;
            txtPosition.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            txtPosition.Location = new Point(58, 109);
            txtPosition.Name = "txtPosition";
            txtPosition.Size = new Size(159, 14);
            txtPosition.TabIndex = 46;
            txtPosition.Text = "经理";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.BackColor = Color.Transparent;
            label8.Location = new Point(12, 130);
            label8.Name = "label8";
            label8.Size = new Size(41, 12);
            label8.TabIndex = 49;
            label8.Text = "手机：";
            // 
            // txtMobile
            // 
            txtMobile.BackColor = Color.Transparent;
            txtMobile.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            txtMobile.Location = new Point(58, 130);
            txtMobile.Name = "txtMobile";
            txtMobile.Size = new Size(119, 14);
            txtMobile.TabIndex = 48;
            txtMobile.Text = "10000000000";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.BackColor = Color.Transparent;
            label10.Location = new Point(12, 214);
            label10.Name = "label10";
            label10.Size = new Size(41, 12);
            label10.TabIndex = 50;
            label10.Text = "网址：";
            // 
            // txtAddress
            // 
            txtAddress.BackColor = Color.Transparent;
            txtAddress.Location = new Point(58, 235);
            txtAddress.Name = "txtAddress";
            txtAddress.Size = new Size(204, 32);
            txtAddress.TabIndex = 53;
            txtAddress.Text = "北京市";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.BackColor = Color.Transparent;
            label12.Location = new Point(12, 235);
            label12.Name = "label12";
            label12.Size = new Size(41, 12);
            label12.TabIndex = 52;
            label12.Text = "地址：";
            // 
            // lnkWebSite
            // 
            lnkWebSite.AutoSize = true;
            lnkWebSite.BackColor = Color.Transparent;
            lnkWebSite.Location = new Point(58, 213);
            lnkWebSite.Name = "lnkWebSite";
            lnkWebSite.Size = new Size(77, 12);
            lnkWebSite.TabIndex = 57;
            lnkWebSite.TabStop = true;
            lnkWebSite.Text = "www.sina.com";
            lnkWebSite.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkWebSite_LinkClicked);
            // 
            // btnFax
            // 
            btnFax.BackColor = Color.Transparent;
            btnFax.FlatAppearance.BorderColor = Color.FromArgb(51, 153, 255);
            btnFax.FlatAppearance.BorderSize = 0;
            btnFax.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnFax.FlatAppearance.MouseOverBackColor = Color.Transparent;
            btnFax.FlatStyle = FlatStyle.Flat;
            btnFax.Image = (Image)resources.GetObject("btnFax.Image");
            btnFax.Location = new Point(239, 168);
            btnFax.Name = "btnFax";
            btnFax.Size = new Size(20, 20);
            btnFax.TabIndex = 56;
            btnFax.TabStop = false;
            btnFax.UseVisualStyleBackColor = false;
            // 
            // btnSms
            // 
            btnSms.BackColor = Color.Transparent;
            btnSms.FlatAppearance.BorderColor = Color.FromArgb(51, 153, 255);
            btnSms.FlatAppearance.BorderSize = 0;
            btnSms.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnSms.FlatAppearance.MouseOverBackColor = Color.Transparent;
            btnSms.FlatStyle = FlatStyle.Flat;
            btnSms.Image = (Image)resources.GetObject("btnSms.Image");
            btnSms.Location = new Point(239, 126);
            btnSms.Name = "btnSms";
            btnSms.Size = new Size(20, 20);
            btnSms.TabIndex = 55;
            btnSms.TabStop = false;
            btnSms.UseVisualStyleBackColor = false;
            // 
            // btnMobile
            // 
            btnMobile.BackColor = Color.Transparent;
            btnMobile.FlatAppearance.BorderColor = Color.White;
            btnMobile.FlatAppearance.BorderSize = 0;
            btnMobile.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnMobile.FlatAppearance.MouseOverBackColor = Color.Transparent;
            btnMobile.FlatStyle = FlatStyle.Flat;
            btnMobile.Image = (Image)resources.GetObject("btnMobile.Image");
            btnMobile.Location = new Point(213, 126);
            btnMobile.Name = "btnMobile";
            btnMobile.Size = new Size(20, 20);
            btnMobile.TabIndex = 54;
            btnMobile.TabStop = false;
            btnMobile.UseVisualStyleBackColor = false;
            // 
            // btnEmail
            // 
            btnEmail.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnEmail.BackColor = Color.Transparent;
            btnEmail.FlatAppearance.BorderColor = Color.FromArgb(51, 153, 255);
            btnEmail.FlatAppearance.BorderSize = 0;
            btnEmail.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnEmail.FlatAppearance.MouseOverBackColor = Color.FromArgb(194, 224, 255);
            btnEmail.FlatStyle = FlatStyle.Flat;
            btnEmail.Image = (Image)resources.GetObject("btnEmail.Image");
            btnEmail.Location = new Point(239, 189);
            btnEmail.Name = "btnEmail";
            btnEmail.Size = new Size(20, 20);
            btnEmail.TabIndex = 9;
            btnEmail.TabStop = false;
            btnEmail.UseVisualStyleBackColor = false;
            // 
            // btnTelephone
            // 
            btnTelephone.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnTelephone.BackColor = Color.Transparent;
            btnTelephone.FlatAppearance.BorderColor = Color.FromArgb(51, 153, 255);
            btnTelephone.FlatAppearance.BorderSize = 0;
            btnTelephone.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnTelephone.FlatAppearance.MouseOverBackColor = Color.FromArgb(194, 224, 255);
            btnTelephone.FlatStyle = FlatStyle.Flat;
            btnTelephone.Image = (Image)resources.GetObject("btnTelephone.Image");
            btnTelephone.Location = new Point(239, 147);
            btnTelephone.Name = "btnTelephone";
            btnTelephone.Size = new Size(20, 20);
            btnTelephone.TabIndex = 8;
            btnTelephone.TabStop = false;
            btnTelephone.UseVisualStyleBackColor = false;
            // 
            // ConatctCardForm
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(19, 174, 233);
            BacklightLTRB = new Rectangle(10, 50, 10, 50);
            ClientSize = new Size(277, 277);
            Controls.Add(lnkWebSite);
            Controls.Add(btnFax);
            Controls.Add(btnSms);
            Controls.Add(btnMobile);
            Controls.Add(txtAddress);
            Controls.Add(label12);
            Controls.Add(label10);
            Controls.Add(label8);
            Controls.Add(txtMobile);
            Controls.Add(label4);
            Controls.Add(txtPosition);
            Controls.Add(lbCompany);
            Controls.Add(lbDetail);
            Controls.Add(txtName);
            Controls.Add(label2);
            Controls.Add(txtEmail);
            Controls.Add(txtTelephone);
            Controls.Add(label6);
            Controls.Add(btnEmail);
            Controls.Add(label5);
            Controls.Add(label3);
            Controls.Add(txtFax);
            Controls.Add(picHeaderPhoto);
            Controls.Add(btnTelephone);
            Controls.Add(label1);
            Controls.Add(txtDepartment);
            Icon = (Icon)resources.GetObject("$this.Icon");
            IconLocation = new Point(12, 8);
            MaximumSize = new Size(0, 0);
            Name = "ConatctCardForm";
            ShowInTaskbar = false;
            TitleLocation = new Point(30, 10);
            TopMost = true;
            Controls.SetChildIndex(txtDepartment, 0);
            Controls.SetChildIndex(label1, 0);
            Controls.SetChildIndex(btnTelephone, 0);
            Controls.SetChildIndex(picHeaderPhoto, 0);
            Controls.SetChildIndex(txtFax, 0);
            Controls.SetChildIndex(label3, 0);
            Controls.SetChildIndex(label5, 0);
            Controls.SetChildIndex(btnEmail, 0);
            Controls.SetChildIndex(label6, 0);
            Controls.SetChildIndex(txtTelephone, 0);
            Controls.SetChildIndex(txtEmail, 0);
            Controls.SetChildIndex(label2, 0);
            Controls.SetChildIndex(txtName, 0);
            Controls.SetChildIndex(lbDetail, 0);
            Controls.SetChildIndex(lbCompany, 0);
            Controls.SetChildIndex(txtPosition, 0);
            Controls.SetChildIndex(label4, 0);
            Controls.SetChildIndex(txtMobile, 0);
            Controls.SetChildIndex(label8, 0);
            Controls.SetChildIndex(label10, 0);
            Controls.SetChildIndex(label12, 0);
            Controls.SetChildIndex(txtAddress, 0);
            Controls.SetChildIndex(btnMobile, 0);
            Controls.SetChildIndex(btnSms, 0);
            Controls.SetChildIndex(btnFax, 0);
            Controls.SetChildIndex(lnkWebSite, 0);
            ((ISupportInitialize)picHeaderPhoto).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
