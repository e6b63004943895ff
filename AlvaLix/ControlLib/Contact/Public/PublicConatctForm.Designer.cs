namespace AlvaLix.ControlLib.Contact.Public
{
    partial class PublicConatctForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Label departmentLabel;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label positionLabel;
            System.Windows.Forms.Label birthdayLabel;
            System.Windows.Forms.Label nameLabel;
            System.Windows.Forms.Label birthplaceLabel;
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label descriptionLabel;
            System.Windows.Forms.Label telephoneLabel;
            System.Windows.Forms.Label mobileLabel;
            System.Windows.Forms.Label faxLabel;
            System.Windows.Forms.Label emailLabel;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.Label label7;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label6;
            System.Windows.Forms.Label companyWebSiteLabel;
            System.Windows.Forms.Label companyNameLabel;
            System.Windows.Forms.Label label8;
            AlvaLix.WinFormControl.CheckBoxProperties checkBoxProperties1 = new AlvaLix.WinFormControl.CheckBoxProperties();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PublicConatctForm));
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnClose = new AlvaLix.Skin.ButtonBase();
            this.btnSave = new AlvaLix.Skin.ButtonBase();
            this.btnEdit = new AlvaLix.Skin.ButtonBase();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.departmentTextBox = new System.Windows.Forms.TextBox();
            this.rbFemale = new System.Windows.Forms.RadioButton();
            this.rbMale = new System.Windows.Forms.RadioButton();
            this.groupComboBox = new AlvaLix.WinFormControl.CheckBoxComboBox();
            this.birthdayDateTimePicker = new AlvaLix.WinFormControl.DateTimePickerExt();
            this.positionTextBox = new System.Windows.Forms.TextBox();
            this.quickSearchCodeTextBox = new System.Windows.Forms.TextBox();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.birthplaceTextBox = new System.Windows.Forms.TextBox();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.faxTextBox = new AlvaLix.WinFormControl.TelNumUserControl();
            this.telephoneTextBox = new AlvaLix.WinFormControl.TelNumUserControl();
            this.mobileTextBox = new System.Windows.Forms.TextBox();
            this.telephoneExTextBox = new System.Windows.Forms.TextBox();
            this.emailTextBox = new System.Windows.Forms.TextBox();
            this.gpCompany = new System.Windows.Forms.GroupBox();
            this.companyAddressTextBox = new System.Windows.Forms.TextBox();
            this.companyShortNameTextBox = new System.Windows.Forms.TextBox();
            this.companyWebSiteTextBox = new System.Windows.Forms.TextBox();
            this.companyNameTextBox = new System.Windows.Forms.TextBox();
            label4 = new System.Windows.Forms.Label();
            departmentLabel = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            positionLabel = new System.Windows.Forms.Label();
            birthdayLabel = new System.Windows.Forms.Label();
            nameLabel = new System.Windows.Forms.Label();
            birthplaceLabel = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            descriptionLabel = new System.Windows.Forms.Label();
            telephoneLabel = new System.Windows.Forms.Label();
            mobileLabel = new System.Windows.Forms.Label();
            faxLabel = new System.Windows.Forms.Label();
            emailLabel = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            companyWebSiteLabel = new System.Windows.Forms.Label();
            companyNameLabel = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gpCompany.SuspendLayout();
            this.SuspendLayout();
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.ForeColor = System.Drawing.Color.Red;
            label4.Location = new System.Drawing.Point(268, 24);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(11, 12);
            label4.TabIndex = 39;
            label4.Text = "*";
            // 
            // departmentLabel
            // 
            departmentLabel.AutoSize = true;
            departmentLabel.Location = new System.Drawing.Point(7, 78);
            departmentLabel.Name = "departmentLabel";
            departmentLabel.Size = new System.Drawing.Size(41, 12);
            departmentLabel.TabIndex = 48;
            departmentLabel.Text = "部门：";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(6, 52);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(41, 12);
            label2.TabIndex = 42;
            label2.Text = "性别：";
            // 
            // positionLabel
            // 
            positionLabel.AutoSize = true;
            positionLabel.Location = new System.Drawing.Point(284, 75);
            positionLabel.Name = "positionLabel";
            positionLabel.Size = new System.Drawing.Size(41, 12);
            positionLabel.TabIndex = 33;
            positionLabel.Text = "职务：";
            // 
            // birthdayLabel
            // 
            birthdayLabel.AutoSize = true;
            birthdayLabel.Location = new System.Drawing.Point(284, 47);
            birthdayLabel.Name = "birthdayLabel";
            birthdayLabel.Size = new System.Drawing.Size(65, 12);
            birthdayLabel.TabIndex = 3;
            birthdayLabel.Text = "出生日期：";
            // 
            // nameLabel
            // 
            nameLabel.AutoSize = true;
            nameLabel.Location = new System.Drawing.Point(6, 27);
            nameLabel.Name = "nameLabel";
            nameLabel.Size = new System.Drawing.Size(41, 12);
            nameLabel.TabIndex = 31;
            nameLabel.Text = "姓名：";
            // 
            // birthplaceLabel
            // 
            birthplaceLabel.AutoSize = true;
            birthplaceLabel.Location = new System.Drawing.Point(284, 107);
            birthplaceLabel.Name = "birthplaceLabel";
            birthplaceLabel.Size = new System.Drawing.Size(41, 12);
            birthplaceLabel.TabIndex = 5;
            birthplaceLabel.Text = "籍贯：";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(5, 107);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(65, 12);
            label1.TabIndex = 31;
            label1.Text = "所属分组：";
            // 
            // descriptionLabel
            // 
            descriptionLabel.AutoSize = true;
            descriptionLabel.Location = new System.Drawing.Point(5, 134);
            descriptionLabel.Name = "descriptionLabel";
            descriptionLabel.Size = new System.Drawing.Size(41, 12);
            descriptionLabel.TabIndex = 9;
            descriptionLabel.Text = "描述：";
            // 
            // telephoneLabel
            // 
            telephoneLabel.AutoSize = true;
            telephoneLabel.Location = new System.Drawing.Point(8, 23);
            telephoneLabel.Name = "telephoneLabel";
            telephoneLabel.Size = new System.Drawing.Size(65, 12);
            telephoneLabel.TabIndex = 37;
            telephoneLabel.Text = "电话号码：";
            // 
            // mobileLabel
            // 
            mobileLabel.AutoSize = true;
            mobileLabel.Location = new System.Drawing.Point(8, 51);
            mobileLabel.Name = "mobileLabel";
            mobileLabel.Size = new System.Drawing.Size(65, 12);
            mobileLabel.TabIndex = 29;
            mobileLabel.Text = "移动电话：";
            // 
            // faxLabel
            // 
            faxLabel.AutoSize = true;
            faxLabel.Location = new System.Drawing.Point(284, 53);
            faxLabel.Name = "faxLabel";
            faxLabel.Size = new System.Drawing.Size(41, 12);
            faxLabel.TabIndex = 13;
            faxLabel.Text = "传真：";
            // 
            // emailLabel
            // 
            emailLabel.AutoSize = true;
            emailLabel.Location = new System.Drawing.Point(8, 79);
            emailLabel.Name = "emailLabel";
            emailLabel.Size = new System.Drawing.Size(47, 12);
            emailLabel.TabIndex = 11;
            emailLabel.Text = "Email：";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(284, 24);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(41, 12);
            label5.TabIndex = 11;
            label5.Text = "分机：";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(284, 21);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(53, 12);
            label7.TabIndex = 31;
            label7.Text = "速查码：";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(7, 81);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(65, 12);
            label3.TabIndex = 53;
            label3.Text = "公司地址：";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(8, 51);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(65, 12);
            label6.TabIndex = 54;
            label6.Text = "公司简称：";
            // 
            // companyWebSiteLabel
            // 
            companyWebSiteLabel.AutoSize = true;
            companyWebSiteLabel.Location = new System.Drawing.Point(284, 54);
            companyWebSiteLabel.Name = "companyWebSiteLabel";
            companyWebSiteLabel.Size = new System.Drawing.Size(41, 12);
            companyWebSiteLabel.TabIndex = 55;
            companyWebSiteLabel.Text = "网址：";
            // 
            // companyNameLabel
            // 
            companyNameLabel.AutoSize = true;
            companyNameLabel.Location = new System.Drawing.Point(5, 25);
            companyNameLabel.Name = "companyNameLabel";
            companyNameLabel.Size = new System.Drawing.Size(65, 12);
            companyNameLabel.TabIndex = 48;
            companyNameLabel.Text = "公司全称：";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.ForeColor = System.Drawing.Color.Red;
            label8.Location = new System.Drawing.Point(268, 109);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(11, 12);
            label8.TabIndex = 39;
            label8.Text = "*";
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(483, 19);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(27, 23);
            this.btnSearch.TabIndex = 41;
            this.btnSearch.TabStop = false;
            this.btnSearch.Text = "...";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.Location = new System.Drawing.Point(461, 467);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "关闭(&C)";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.Location = new System.Drawing.Point(370, 467);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "保存(&S)";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEdit.BackColor = System.Drawing.Color.Transparent;
            this.btnEdit.Location = new System.Drawing.Point(280, 467);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 0;
            this.btnEdit.Text = "编辑(&E)";
            this.btnEdit.UseVisualStyleBackColor = false;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(label8);
            this.groupBox2.Controls.Add(label4);
            this.groupBox2.Controls.Add(departmentLabel);
            this.groupBox2.Controls.Add(this.departmentTextBox);
            this.groupBox2.Controls.Add(this.rbFemale);
            this.groupBox2.Controls.Add(this.rbMale);
            this.groupBox2.Controls.Add(label2);
            this.groupBox2.Controls.Add(this.groupComboBox);
            this.groupBox2.Controls.Add(this.birthdayDateTimePicker);
            this.groupBox2.Controls.Add(this.positionTextBox);
            this.groupBox2.Controls.Add(positionLabel);
            this.groupBox2.Controls.Add(this.quickSearchCodeTextBox);
            this.groupBox2.Controls.Add(this.nameTextBox);
            this.groupBox2.Controls.Add(label7);
            this.groupBox2.Controls.Add(birthdayLabel);
            this.groupBox2.Controls.Add(nameLabel);
            this.groupBox2.Controls.Add(birthplaceLabel);
            this.groupBox2.Controls.Add(label1);
            this.groupBox2.Controls.Add(this.birthplaceTextBox);
            this.groupBox2.Controls.Add(this.descriptionTextBox);
            this.groupBox2.Controls.Add(descriptionLabel);
            this.groupBox2.Location = new System.Drawing.Point(12, 47);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(521, 174);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "基本信息";
            // 
            // departmentTextBox
            // 
            this.departmentTextBox.Location = new System.Drawing.Point(89, 75);
            this.departmentTextBox.MaxLength = 50;
            this.departmentTextBox.Name = "departmentTextBox";
            this.departmentTextBox.Size = new System.Drawing.Size(177, 21);
            this.departmentTextBox.TabIndex = 5;
            // 
            // rbFemale
            // 
            this.rbFemale.AutoSize = true;
            this.rbFemale.BackColor = System.Drawing.Color.Transparent;
            this.rbFemale.Location = new System.Drawing.Point(192, 50);
            this.rbFemale.Name = "rbFemale";
            this.rbFemale.Size = new System.Drawing.Size(35, 16);
            this.rbFemale.TabIndex = 3;
            this.rbFemale.Text = "女";
            this.rbFemale.UseVisualStyleBackColor = false;
            // 
            // rbMale
            // 
            this.rbMale.AutoSize = true;
            this.rbMale.BackColor = System.Drawing.Color.Transparent;
            this.rbMale.Checked = true;
            this.rbMale.Location = new System.Drawing.Point(91, 50);
            this.rbMale.Name = "rbMale";
            this.rbMale.Size = new System.Drawing.Size(35, 16);
            this.rbMale.TabIndex = 2;
            this.rbMale.TabStop = true;
            this.rbMale.Text = "男";
            this.rbMale.UseVisualStyleBackColor = false;
            // 
            // groupComboBox
            // 
            checkBoxProperties1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupComboBox.CheckBoxProperties = checkBoxProperties1;
            this.groupComboBox.DisplayMemberSingleItem = "";
            this.groupComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.groupComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupComboBox.FormattingEnabled = true;
            this.groupComboBox.Items.AddRange(new object[] {
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "亲戚",
            "朋友",
            "同学",
            "工作"});
            this.groupComboBox.Location = new System.Drawing.Point(89, 104);
            this.groupComboBox.Name = "groupComboBox";
            this.groupComboBox.Size = new System.Drawing.Size(177, 20);
            this.groupComboBox.TabIndex = 7;
            // 
            // birthdayDateTimePicker
            // 
            this.birthdayDateTimePicker.BackColor = System.Drawing.SystemColors.Window;
            this.birthdayDateTimePicker.Location = new System.Drawing.Point(356, 47);
            this.birthdayDateTimePicker.MinimumSize = new System.Drawing.Size(122, 21);
            this.birthdayDateTimePicker.Name = "birthdayDateTimePicker";
            this.birthdayDateTimePicker.Readonly = false;
            this.birthdayDateTimePicker.Size = new System.Drawing.Size(155, 21);
            this.birthdayDateTimePicker.TabIndex = 4;
            // 
            // positionTextBox
            // 
            this.positionTextBox.Location = new System.Drawing.Point(356, 75);
            this.positionTextBox.MaxLength = 50;
            this.positionTextBox.Name = "positionTextBox";
            this.positionTextBox.Size = new System.Drawing.Size(155, 21);
            this.positionTextBox.TabIndex = 6;
            // 
            // quickSearchCodeTextBox
            // 
            this.quickSearchCodeTextBox.Location = new System.Drawing.Point(356, 18);
            this.quickSearchCodeTextBox.MaxLength = 36;
            this.quickSearchCodeTextBox.Name = "quickSearchCodeTextBox";
            this.quickSearchCodeTextBox.Size = new System.Drawing.Size(155, 21);
            this.quickSearchCodeTextBox.TabIndex = 1;
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(89, 21);
            this.nameTextBox.MaxLength = 20;
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(177, 21);
            this.nameTextBox.TabIndex = 0;
            // 
            // birthplaceTextBox
            // 
            this.birthplaceTextBox.Location = new System.Drawing.Point(356, 103);
            this.birthplaceTextBox.MaxLength = 100;
            this.birthplaceTextBox.Name = "birthplaceTextBox";
            this.birthplaceTextBox.Size = new System.Drawing.Size(155, 21);
            this.birthplaceTextBox.TabIndex = 8;
            // 
            // descriptionTextBox
            // 
            this.descriptionTextBox.Location = new System.Drawing.Point(89, 131);
            this.descriptionTextBox.Multiline = true;
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.descriptionTextBox.Size = new System.Drawing.Size(423, 37);
            this.descriptionTextBox.TabIndex = 9;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.faxTextBox);
            this.groupBox1.Controls.Add(this.telephoneTextBox);
            this.groupBox1.Controls.Add(telephoneLabel);
            this.groupBox1.Controls.Add(this.mobileTextBox);
            this.groupBox1.Controls.Add(mobileLabel);
            this.groupBox1.Controls.Add(faxLabel);
            this.groupBox1.Controls.Add(this.telephoneExTextBox);
            this.groupBox1.Controls.Add(label5);
            this.groupBox1.Controls.Add(this.emailTextBox);
            this.groupBox1.Controls.Add(emailLabel);
            this.groupBox1.Location = new System.Drawing.Point(12, 352);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(522, 103);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "联系信息";
            // 
            // faxTextBox
            // 
            this.faxTextBox.Location = new System.Drawing.Point(353, 49);
            this.faxTextBox.Name = "faxTextBox";
            this.faxTextBox.ReadOnly = false;
            this.faxTextBox.Size = new System.Drawing.Size(157, 21);
            this.faxTextBox.TabIndex = 3;
            // 
            // telephoneTextBox
            // 
            this.telephoneTextBox.Location = new System.Drawing.Point(89, 20);
            this.telephoneTextBox.Name = "telephoneTextBox";
            this.telephoneTextBox.ReadOnly = false;
            this.telephoneTextBox.Size = new System.Drawing.Size(177, 21);
            this.telephoneTextBox.TabIndex = 0;
            // 
            // mobileTextBox
            // 
            this.mobileTextBox.Location = new System.Drawing.Point(89, 49);
            this.mobileTextBox.MaxLength = 20;
            this.mobileTextBox.Name = "mobileTextBox";
            this.mobileTextBox.Size = new System.Drawing.Size(177, 21);
            this.mobileTextBox.TabIndex = 2;
            // 
            // telephoneExTextBox
            // 
            this.telephoneExTextBox.Location = new System.Drawing.Point(353, 20);
            this.telephoneExTextBox.MaxLength = 8;
            this.telephoneExTextBox.Name = "telephoneExTextBox";
            this.telephoneExTextBox.Size = new System.Drawing.Size(157, 21);
            this.telephoneExTextBox.TabIndex = 1;
            // 
            // emailTextBox
            // 
            this.emailTextBox.Location = new System.Drawing.Point(89, 76);
            this.emailTextBox.MaxLength = 100;
            this.emailTextBox.Name = "emailTextBox";
            this.emailTextBox.Size = new System.Drawing.Size(422, 21);
            this.emailTextBox.TabIndex = 4;
            // 
            // gpCompany
            // 
            this.gpCompany.BackColor = System.Drawing.Color.Transparent;
            this.gpCompany.Controls.Add(label3);
            this.gpCompany.Controls.Add(label6);
            this.gpCompany.Controls.Add(companyWebSiteLabel);
            this.gpCompany.Controls.Add(this.companyAddressTextBox);
            this.gpCompany.Controls.Add(this.companyShortNameTextBox);
            this.gpCompany.Controls.Add(this.btnSearch);
            this.gpCompany.Controls.Add(this.companyWebSiteTextBox);
            this.gpCompany.Controls.Add(companyNameLabel);
            this.gpCompany.Controls.Add(this.companyNameTextBox);
            this.gpCompany.Location = new System.Drawing.Point(12, 232);
            this.gpCompany.Name = "gpCompany";
            this.gpCompany.Size = new System.Drawing.Size(522, 107);
            this.gpCompany.TabIndex = 1;
            this.gpCompany.TabStop = false;
            this.gpCompany.Text = "公司信息";
            // 
            // companyAddressTextBox
            // 
            this.companyAddressTextBox.Location = new System.Drawing.Point(89, 78);
            this.companyAddressTextBox.MaxLength = 100;
            this.companyAddressTextBox.Name = "companyAddressTextBox";
            this.companyAddressTextBox.Size = new System.Drawing.Size(423, 21);
            this.companyAddressTextBox.TabIndex = 3;
            // 
            // companyShortNameTextBox
            // 
            this.companyShortNameTextBox.Location = new System.Drawing.Point(89, 48);
            this.companyShortNameTextBox.MaxLength = 100;
            this.companyShortNameTextBox.Name = "companyShortNameTextBox";
            this.companyShortNameTextBox.Size = new System.Drawing.Size(177, 21);
            this.companyShortNameTextBox.TabIndex = 1;
            // 
            // companyWebSiteTextBox
            // 
            this.companyWebSiteTextBox.Location = new System.Drawing.Point(356, 51);
            this.companyWebSiteTextBox.MaxLength = 50;
            this.companyWebSiteTextBox.Name = "companyWebSiteTextBox";
            this.companyWebSiteTextBox.Size = new System.Drawing.Size(155, 21);
            this.companyWebSiteTextBox.TabIndex = 2;
            // 
            // companyNameTextBox
            // 
            this.companyNameTextBox.Location = new System.Drawing.Point(89, 21);
            this.companyNameTextBox.MaxLength = 100;
            this.companyNameTextBox.Name = "companyNameTextBox";
            this.companyNameTextBox.Size = new System.Drawing.Size(422, 21);
            this.companyNameTextBox.TabIndex = 0;
            // 
            // PublicConatctForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(547, 500);
            this.Controls.Add(this.gpCompany);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnSave);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(0, 0);
            this.MinimizeBox = false;
            this.Name = "PublicConatctForm";
            this.Text = "公共联系人资料";
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnEdit, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.gpCompany, 0);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gpCompany.ResumeLayout(false);
            this.gpCompany.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnSearch;
        private AlvaLix.Skin.ButtonBase btnClose;
        private AlvaLix.Skin.ButtonBase btnSave;
        private AlvaLix.Skin.ButtonBase btnEdit;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox departmentTextBox;
        private System.Windows.Forms.RadioButton rbFemale;
        private System.Windows.Forms.RadioButton rbMale;
        private AlvaLix.WinFormControl.CheckBoxComboBox groupComboBox;
        private AlvaLix.WinFormControl.DateTimePickerExt birthdayDateTimePicker;
        private System.Windows.Forms.TextBox positionTextBox;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.TextBox birthplaceTextBox;
        private System.Windows.Forms.TextBox descriptionTextBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private AlvaLix.WinFormControl.TelNumUserControl faxTextBox;
        private AlvaLix.WinFormControl.TelNumUserControl telephoneTextBox;
        private System.Windows.Forms.TextBox mobileTextBox;
        private System.Windows.Forms.TextBox emailTextBox;
        private System.Windows.Forms.TextBox telephoneExTextBox;
        private System.Windows.Forms.TextBox quickSearchCodeTextBox;
        private System.Windows.Forms.GroupBox gpCompany;
        private System.Windows.Forms.TextBox companyAddressTextBox;
        private System.Windows.Forms.TextBox companyShortNameTextBox;
        private System.Windows.Forms.TextBox companyWebSiteTextBox;
        private System.Windows.Forms.TextBox companyNameTextBox;
    }
}
