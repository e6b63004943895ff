/*
 * Shows one private contact in a form that can create a new one or view and then edit an existing
 * one. The constructor loads the contact groups into the check-box combobox first, then either
 * clears the fields for a new contact or fills them from the given contact, and sets them editable
 * or read-only through SetContrlEdit. The Edit button unlocks a read-only form. Save passes three
 * gates (session connected, Validate, user not offline), builds BaseInfo, ContactInfo and
 * PositionInfo plus the checked groups, and calls Create or Save on the contact manager, closing
 * only on success. Group handling depends on allGroups and the combobox items being in the same
 * order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.Enums;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Resource;
using AlvaLix.Services;
using AlvaLix.Services.Contact;
using AlvaLix.Skin;
using AlvaLix.Util;
using AlvaLix.WinFormControl;
using AlvaLix.Resource.Properties;

namespace AlvaLix.ControlLib.Contact.Private
{
    public partial class PrivateConatctForm : BottomBarFormBase,ISingletonForm
    {
        /// <summary>
        /// Base window title, resolved per instance from the message resources; for an existing
        /// contact the constructor appends "--&gt;" and the contact's name.
        /// </summary>
        private string FORM_TITLE = AppMessage.GetMessage(Resources.Title08);
        /// <summary>
        /// 联系人组列表
        /// </summary>
        List<PrivateContactGroup> allGroups;
        /// <summary>
        /// 联系人组管理
        /// </summary>
        IPrivateContactGroupManager groupManager;
        /// <summary>
        /// 联系人管理
        /// </summary>
        IPrivateContactManager contactManager;
        /// <summary>
        /// 是否是编辑
        /// </summary>
        bool isEdited;
        /// <summary>
        /// Null means the form is creating a new contact; otherwise this contact is shown, updated
        /// by Save through its Id, and returned as SingletonObject.
        /// </summary>
        IPrivateContact contact;
        /// <summary>
        /// 是否是编辑状态
        /// </summary>
        public bool IsEdited
        {
            // Fixed in the constructor: true when an existing contact was passed, false for a new
            // one. Clicking Edit does not change it.
            get { return isEdited; }
        }

        public IPrivateContact PrivateContact
        {
            get
            {
                return contact;
            }
        }

        /// <summary>
        /// 联系人详细页面
        /// </summary>
        public PrivateConatctForm(IPrivateContact contact)
        {
            // Controls must exist before anything below touches them.
            InitializeComponent();
            this.contact = contact;
            // Managers are fetched and the group list is loaded before BindData or ClearData run,
            // because both check or uncheck combobox items looked up by group name.
            if (!DesignMode)
            {
                groupManager = Services.Contact.ContactManagerFacade.PrivateContactGroupManager;
                contactManager = Services.Contact.ContactManagerFacade.PrivateContactManager;
                SetGroupComboBoxDataSource();
            }
            // New contact: Edit is hidden, fields are reset (male, no groups, no birthday) and
            // everything is editable at once.
            if (contact == null)
            {
                isEdited = false;
                this.Text = FORM_TITLE;
                btnEdit.Visible = false;
                ClearData();
                SetContrlEdit(true);
            }
            else
            {
                // Existing contact: fields are filled from it and stay read-only until Edit is
                // clicked.
                isEdited = true;
                this.Text = FORM_TITLE + "-->" + contact.Name;
                BindData();
                SetContrlEdit(false);
            }
            // Fills the quick search code from the name when the user leaves the name box.
            nameTextBox.LostFocus += new EventHandler(nameTextBox_LostFocus);
            nameTextBox.Select();
        }

        /// <summary>
        /// 根据姓名生成速查码
        /// </summary>
        private void nameTextBox_LostFocus(object sender, EventArgs e)
        {
            // Runs only while the code box is editable and blank (whitespace counts as blank), so
            // a code typed by the user or loaded from the contact is never overwritten. The name
            // is trimmed before CNSpellTranslator converts it.
            if (!this.quickSearchCodeTextBox.ReadOnly && this.quickSearchCodeTextBox.Text.Trim().Length <= 0)
            {
                this.quickSearchCodeTextBox.Text = CNSpellTranslator.GetChineseSpell(this.nameTextBox.Text.Trim());
            }
        }

        #region 设置组
        /// <summary>
        /// 设置组
        /// </summary>
        private void SetGroupComboBoxDataSource()
        {
            // The order of this list becomes the order of the combobox items; GetSelectedGroups
            // maps item i back to allGroups[i], so the two must stay aligned.
            allGroups = groupManager.GetAll();
            // Groups are wrapped so each one becomes a check-box item shown by its Name; the
            // closed combobox text uses NameConcatenated.
            groupComboBox.DataSource = new ListSelectionWrapper<PrivateContactGroup>(allGroups, "Name"); ;
            groupComboBox.DisplayMemberSingleItem = "Name";
            groupComboBox.DisplayMember = "NameConcatenated";
            groupComboBox.ValueMember = "Selected";

        }

        /// <summary>
        /// 根据数据源中的值设置组combobox中的值
        /// </summary>
        private void SetGroupComboBoxValue()
        {
            // Requires the contact to be the concrete PrivateContact type, whose GroupsProxy holds
            // its groups; each of those groups is then checked by name.
            ICollection<PrivateContactGroup> values = (contact as PrivateContact).GroupsProxy.GetValues();
            foreach (PrivateContactGroup g in values)
            {
                groupComboBox.CheckBoxItems[g.Name].Checked = true;
            }
        }

        /// <summary>
        /// 清除组combobox中的值
        /// </summary>
        private void ClearGroupComboBoxValue()
        {
            // Unchecks every loaded group by name, so allGroups must already be set.
            foreach (PrivateContactGroup g in allGroups)
            {
                groupComboBox.CheckBoxItems[g.Name].Checked = false;
            }
        }


        #endregion 设置组

       
        /// <summary>
        /// Lets a caller preselect one group. All groups are cleared first, so afterwards only g is
        /// checked; passing null just clears them.
        /// </summary>
        public void SetSelectedContactGroup(PrivateContactGroup g)
        {
            if (allGroups!=null)
            {
                ClearGroupComboBoxValue();
            }
            if (g!=null)
            {
                groupComboBox.CheckBoxItems[g.Name].Checked = true;
            }
        }

        /// <summary>
        /// Prefills the mobile number; like every field, it is checked only when Save runs
        /// Validate.
        /// </summary>
        public void SetContactMobile(string mobileNumber)
        {
            mobileTextBox.Text = mobileNumber;
        }

        /// <summary>
        /// Prefills the telephone control; checked only when Save runs Validate.
        /// </summary>
        public void SetContactTelephone(string telephoneNumber)
        {
            telephoneTextBox.Text = telephoneNumber;
        }
        #region 数据绑定
        void BindData()
        {
            nameTextBox.Text = contact.Name;
            quickSearchCodeTextBox.Text = contact.QuickSearchCode ?? string.Empty;
            // Both radio buttons are set from Sex.Value, so a value other than Male or Female
            // leaves both unchecked, and CreateBaseInfo would then record Female.
            rbMale.Checked = contact.Sex.Value == Sex.Male;
            rbFemale.Checked = contact.Sex.Value == Sex.Female;
            SetGroupComboBoxValue();
            // The picker accepts the nullable birthday directly; ClearData sets it to null for a
            // new contact.
            birthdayDateTimePicker.DateTime = contact.Birthday;
            birthplaceTextBox.Text = contact.Birthplace ?? string.Empty;
            descriptionTextBox.Text = contact.Description ?? string.Empty;
            departmentTextBox.Text = contact.DepartmentName ?? string.Empty;
            positionTextBox.Text = contact.Position ?? string.Empty;
            companyNameTextBox.Text = contact.CompanyName ?? string.Empty;
            companyShortNameTextBox.Text = contact.CompanyShortName ?? string.Empty;
            companyWebSiteTextBox.Text = contact.CompanyWebSite ?? string.Empty;
            companyAddressTextBox.Text = contact.CompanyAddress ?? string.Empty;
            mobileTextBox.Text = contact.Mobile ?? string.Empty;
            telephoneTextBox.Text = contact.Telephone ?? string.Empty;
            telephoneExTextBox.Text = contact.TelephoneExt ?? string.Empty;
            faxTextBox.Text = contact.Fax ?? string.Empty;
            emailTextBox.Text = contact.Email ?? string.Empty;
        }

        /// <summary>
        /// Resets the form for a new contact. The group reset relies on allGroups having been
        /// loaded first.
        /// </summary>
        void ClearData()
        {
            nameTextBox.Text = string.Empty;
            quickSearchCodeTextBox.Text = string.Empty;
            rbMale.Checked = true;
            rbFemale.Checked = false;
            ClearGroupComboBoxValue();
            birthdayDateTimePicker.DateTime = null;
            birthplaceTextBox.Text = string.Empty;
            descriptionTextBox.Text = string.Empty;
            positionTextBox.Text = string.Empty;
            companyNameTextBox.Text = string.Empty;
            companyShortNameTextBox.Text = string.Empty;
            companyWebSiteTextBox.Text = string.Empty;
            companyAddressTextBox.Text = string.Empty;
            mobileTextBox.Text = string.Empty; 
            telephoneTextBox.Text = string.Empty; 
            telephoneExTextBox.Text = string.Empty;
            faxTextBox.Text = string.Empty;
            emailTextBox.Text = string.Empty;
        }
        #endregion 数据绑定

        /// <summary>
        /// 设置控件可编辑状态
        /// </summary>
        /// <param name="canEdited"></param>
        void SetContrlEdit(bool canEdited)
        {
            // Text boxes become read-only rather than disabled. The radio buttons and group
            // combobox have no read-only mode here, so they are disabled instead. Save is usable
            // only while editing.
            nameTextBox.ReadOnly = !canEdited;
            quickSearchCodeTextBox.ReadOnly = !canEdited;
            rbMale.Enabled = canEdited;
            rbFemale.Enabled = canEdited;
            groupComboBox.Enabled = canEdited;
            positionTextBox.ReadOnly = !canEdited;
            birthdayDateTimePicker.Readonly = !canEdited;
            birthplaceTextBox.ReadOnly = !canEdited;
            descriptionTextBox.ReadOnly = !canEdited;
            mobileTextBox.ReadOnly = !canEdited;
            telephoneTextBox.ReadOnly = !canEdited;
            faxTextBox.ReadOnly = !canEdited;
            telephoneExTextBox.ReadOnly = !canEdited;
            emailTextBox.ReadOnly = !canEdited;
            departmentTextBox.ReadOnly = !canEdited;
            companyNameTextBox.ReadOnly = !canEdited;
            companyShortNameTextBox.ReadOnly = !canEdited;
            companyWebSiteTextBox.ReadOnly = !canEdited;
            companyAddressTextBox.ReadOnly = !canEdited;

            btnSave.Enabled = canEdited;
        }

        void radioButtion_Click(object sender, EventArgs e)
        {
            RadioButton btn = sender as RadioButton;
            if (btn == rbMale)
            {
                rbFemale.Checked = !rbMale.Checked;
            }
            else
            {
                rbMale.Checked = !rbFemale.Checked;
            }
        }

        /// <summary>
        /// Closes without saving; edits on screen are dropped.
        /// </summary>
        void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        void btnSave_Click(object sender, EventArgs e)
        {
            // Three gates run in order (disconnected session, invalid input, offline user); each
            // one shows a message and returns without saving.
            if (SessionManager.Instance.Disconnected)
            {
                MessageBoxHelper.ShowError(this, AppMessage.GetMessage(Resources.MSG236));
                return;
            }

            string errorMsg;
            // Validate reports every failing field at once in one message, not just the first.
            if (!Validate(out errorMsg))
            {
                MessageBoxHelper.ShowError(this, errorMsg);
                return;
            }
            if (ManagerFacade.SessionManager.Myself.OnlineState == OnlineStatus.Offline)
            {
                MessageBoxHelper.ShowWarning(this, "您处于离线状态，不能保存数据！");
                return;
            }
            // Inputs are collected before the try block; only the manager call's failure is
            // caught.
            List<PrivateContactGroup> selectedGroups = GetSelectedGroups();
            BaseInfo baseInfo = CreateBaseInfo();
            PositionInfo positionInfo = CreatePositionInfo();
            ContactInfo contactInfo = CreateContactInfo();
            try
            {
                // A null contact means create; otherwise the existing record is saved under its
                // Id.
                if (contact == null)
                {
                    contactManager.Create(baseInfo, contactInfo, positionInfo, selectedGroups);
                }
                else
                {
                    contactManager.Save(contact.Id, baseInfo, contactInfo, positionInfo, selectedGroups);
                }
                this.Close();
            }
            catch (Exception ex)
            {
                // On failure the exception message is logged and shown, and the form stays open with
                // the user's input intact.
                LogManager.AddError(ex.Message);
                MessageBoxHelper.ShowError(this, ex.Message);
            }
        }

        /// <summary>
        /// 获取选中的组
        /// </summary>
        /// <returns></returns>
        private List<PrivateContactGroup> GetSelectedGroups()
        {
            // Walks the combobox items by index and takes the group at the same index in
            // allGroups. Example: groups [A, B, C] with items 1 and 2 checked gives [B, C]. If no
            // groups are loaded, the result is an empty list.
            List<PrivateContactGroup> result = new List<PrivateContactGroup>();
            if (allGroups.Count <= 0)
            {
                return result;
            }
            for (int i = 0; i < groupComboBox.CheckBoxItems.Count; i++)
            {
                CheckBoxComboBoxItem item = groupComboBox.CheckBoxItems[i];
                if (item.Checked)
                {
                    result.Add(allGroups[i]);
                }
            }
            return result;
        }

        #region Validate
        /// <summary>
        /// 验证数据是否有效
        /// </summary>
        bool Validate(out string errorMsg)
        {
            StringBuilder sb = new StringBuilder();
            // Name is required (blank after trimming gives MSG151). The 45-character limit counts
            // the untrimmed text, so trailing spaces count toward it.
            if (nameTextBox.Text.Trim().Length <= 0)
            {
                sb.AppendLine(string.Format(Resources.MSG151, "姓名", 45));
            }
            else if (nameTextBox.TextLength > 45)
            {
                sb.AppendLine(string.Format(Resources.MSG148, "姓名", 45));
            }
            // Lengths use TextLength, the raw untrimmed length, here and in every check below.
            if (quickSearchCodeTextBox.TextLength > 45)//如果不为空且字串长度大于45个字符
            {
                sb.AppendLine(string.Format(Resources.MSG148, "速查码", 45));
            }
            // DateTime.MinValue from the picker is treated as no birthday, the same mapping
            // CreateBaseInfo uses.
            DateTime? birthday = birthdayDateTimePicker.DateTime == DateTime.MinValue ? null : birthdayDateTimePicker.DateTime;
            // A birthday, if given, must lie between exactly 100 years before now (time of day
            // included) and the start of today. Example: a date 100 years and one day back fails,
            // and so does any time after midnight today.
            if (birthday != null && (birthday < ControlLib.Main.SystemTimer.Now.AddYears(-100) || birthday > ControlLib.Main.SystemTimer.Now.Date))//如果生日有效，则必须在当前日期100前到当前日期之间
            {
                // The message states the allowed range using the same bounds as the check above,
                // formatted as yyyy/MM/dd.
                sb.AppendLine(string.Format(Resources.MSG149, "出生日期", ControlLib.Main.SystemTimer.Now.AddYears(-100).ToString("yyyy/MM/dd"), ControlLib.Main.SystemTimer.Now.Date.ToString("yyyy/MM/dd")));
            }
            if (birthplaceTextBox.TextLength > 45)//如果长度大于45个字符
            {
                sb.AppendLine(string.Format(Resources.MSG148, "籍贯", 45));
            }
            if (descriptionTextBox.TextLength > 100)//如果描述不为空且字串长度大于100个字符
            {
                sb.AppendLine(string.Format(Resources.MSG148, "描述", 100));
            }
            if (companyAddressTextBox.TextLength > 100)//如果公司地址长度大于100个字符
            {
                sb.AppendLine(string.Format(Resources.MSG148, "公司地址", 100));
            }
            // Optional contact fields are checked only when non-empty. Being too long is reported
            // instead of, not as well as, a format error. Format checks run on the trimmed text.
            if (mobileTextBox.TextLength > 0)//如果手机号不为空
            {
                if (mobileTextBox.TextLength > 45)//如果不为空且字串长度大于45个字符
                {
                    sb.AppendLine(string.Format(Resources.MSG148, "手机", 45));
                }
                else if (!StringUtils.ValidateMobileNumber(mobileTextBox.Text.Trim()))
                {
                    sb.AppendLine(string.Format(Resources.MSG150, "手机"));
                }
            }
            if (telephoneTextBox.TextLength > 0)//如果电话不为空
            {
                if (telephoneTextBox.TextLength > 45)//如果不为空且字串长度大于45个字符
                {
                    sb.AppendLine(string.Format(Resources.MSG148, "电话", 45));
                }
                else if (!StringUtils.ValidateTelephoneNumber(telephoneTextBox.Text.Trim()))
                {
                    sb.AppendLine(string.Format(Resources.MSG150, "电话"));
                }
            }
            if (telephoneExTextBox.TextLength > 0)//如果分机号不为空
            {
                if (telephoneExTextBox.TextLength > 45)//如果不为空且字串长度大于45个字符
                {
                    sb.AppendLine(string.Format(Resources.MSG148, "分机号", 45));
                }
                else if (!StringUtils.ValidateTelephoneExt(telephoneExTextBox.Text.Trim()))
                {
                    sb.AppendLine(string.Format(Resources.MSG150, "分机号"));
                }
            }
            if (faxTextBox.TextLength > 0)//如果传真不为空
            {
                if (faxTextBox.TextLength > 45)//如果不为空且字串长度大于45个字符
                {
                    sb.AppendLine(string.Format(Resources.MSG148, "传真", 45));
                }
                else if (!StringUtils.ValidateTelephoneNumber(faxTextBox.Text.Trim()))
                {
                    sb.AppendLine(string.Format(Resources.MSG150, "传真"));
                }
            }
            if (emailTextBox.TextLength > 0)//如果邮件地址不为空
            {
                if (emailTextBox.TextLength > 45)//如果不为空且字串长度大于45个字符
                {
                    sb.AppendLine(string.Format(Resources.MSG148, "邮件地址", 45));
                }
                else if (!StringUtils.ValidateEmail(emailTextBox.Text.Trim()))
                {
                    sb.AppendLine(string.Format(Resources.MSG150, "邮件地址"));
                }
            }
            if (departmentTextBox.TextLength > 45)//如果长度大于45个字符
            {
                sb.AppendLine(string.Format(Resources.MSG148, "部门", 45));
            }
            if (positionTextBox.TextLength > 45)//如果长度大于45个字符
            {
                sb.AppendLine(string.Format(Resources.MSG148, "职务", 45));
            }
            if (companyNameTextBox.TextLength > 100)//如果长度大于100个字符
            {
                sb.AppendLine(string.Format(Resources.MSG148, "公司全称", 100));
            }
            if (companyShortNameTextBox.TextLength > 45)//如果长度大于45个字符
            {
                sb.AppendLine(string.Format(Resources.MSG148, "公司简称", 45));
            }
            if (companyWebSiteTextBox.TextLength > 45)//如果长度大于45个字符
            {
                sb.AppendLine(string.Format(Resources.MSG148, "公司网址", 45));
            }
            // errorMsg is null when nothing failed, and the method returns true only in that case.
            errorMsg = sb.Length == 0 ? null : sb.ToString();
            return sb.Length == 0;
        }
        #endregion Validate

        #region Create info
        /// <summary>
        /// 创建基本信息
        /// </summary>
        /// <returns></returns>
        private BaseInfo CreateBaseInfo()
        {
            // All text is trimmed before saving, so stored values can be shorter than the lengths
            // Validate measured.
            string name = nameTextBox.Text.Trim();
            string quickSearch = quickSearchCodeTextBox.Text.Trim();
            // Sex is Male only when rbMale is checked; any other state saves Female.
            Sex sex = rbMale.Checked ? Sex.Male : Sex.Female;
            // MinValue becomes a null birthday, matching Validate.
            DateTime? birthday = birthdayDateTimePicker.DateTime == DateTime.MinValue ? null : birthdayDateTimePicker.DateTime;
            string birthplace = birthplaceTextBox.Text.Trim();
            string description = descriptionTextBox.Text.Trim();

            return new BaseInfo(name, quickSearch, sex, birthday, birthplace, description);
        }

        /// <summary>
        /// 创建联系信息
        /// </summary>
        /// <returns></returns>
        private ContactInfo CreateContactInfo()
        {
            string mobile = mobileTextBox.Text.Trim();
            string tel = telephoneTextBox.Text.Trim();
            string telEx = telephoneExTextBox.Text.Trim();
            string fax = faxTextBox.Text.Trim();
            string email = emailTextBox.Text.Trim();
            // The constructor takes email, fax, telephone, extension, mobile, an order unlike the
            // form's layout; keep it when adding fields.
            return new ContactInfo(email, fax, tel, telEx, mobile);
        }

        /// <summary>
        /// 创建工作信息
        /// </summary>
        /// <returns></returns>
        private PositionInfo CreatePositionInfo()
        {
            string position = positionTextBox.Text.Trim();
            string companyName = companyNameTextBox.Text.Trim();
            string shortName = companyShortNameTextBox.Text.Trim();
            string department = departmentTextBox.Text.Trim();
            string website = companyWebSiteTextBox.Text.Trim();
            string address = companyAddressTextBox.Text.Trim();
            // Argument order is position, department, company name, short name, web site, address;
            // department comes second, not where it sits in the form.
            return new PositionInfo(position, department, companyName, shortName, website, address);
        }
        #endregion Create info
       

        /// <summary>
        /// Exposes the shown contact as this form's singleton key, and null while creating a new
        /// one.
        /// </summary>
        public AlvaLix.Entities.ISingletonObject SingletonObject
        {
            get { return this.contact; }
        }

        void btnEdit_Click(object sender, EventArgs e)
        {
            // Unlocks every field and enables Save. Nothing switches the form back to read-only
            // except closing it.
            SetContrlEdit(true);
            nameTextBox.Focus();
        }


        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Cascades windows: the form starts centered on the primary screen's working area,
            // then moves 22 pixels right and down for each form of this type that
            // SingletonFormManager lists. Example: a 1600-wide area, a 560-wide form and 2 listed
            // forms give x = 800 - 280 + 44 = 564.
            int count = SingletonFormManager<PrivateConatctForm>.AllForms.Count;
            int offset = count * 22;
            Rectangle screenRec = Screen.PrimaryScreen.WorkingArea;
            Point currPoint = new Point(screenRec.Width / 2 - this.Width / 2 + offset,
                screenRec.Height / 2 - this.Height / 2 + offset);
            this.Location = currPoint;
        }
    }
}
