/*
 * Shows one public contact for viewing, editing or creating, and saves it through the contact
 * manager. OnLoad picks the mode from whether a contact was passed: with none, all fields are
 * editable and the group list holds only groups allowing AddItem; with one, the fields are filled
 * by BindData and locked until Edit is pressed. The contact, the chosen company and the listed
 * groups (allGroups) are kept as form state and read again when Save builds the info objects. Save
 * runs several checks in order before calling Create or Save and closes the form only on success.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.ControlLib.Contact.Company;
using AlvaLix.ControlLib.Main;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Security;
using AlvaLix.Enums;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
using AlvaLix.Services;
using AlvaLix.Services.Contact;
using AlvaLix.Skin;
using AlvaLix.Util;
using AlvaLix.WinFormControl;
using AlvaLix.Xmpp.Exceptions;

namespace AlvaLix.ControlLib.Contact.Public
{
    public partial class PublicConatctForm : BottomBarFormBase, ISingletonForm
    {
        #region Fields

        /// <summary>
        /// Read once per form instance; the load step adds the contact's name after "--&gt;" when
        /// one is shown.
        /// </summary>
        private string FORM_TITLE = AppMessage.GetMessage(Resources.Title11);
        /// <summary>
        /// Groups currently bound to the combo box; GetSelectedGroups pairs combo box item i with
        /// allGroups[i], so this list and the items must stay in the same order.
        /// </summary>
        private List<PublicContactGroup> allGroups;
        /// <summary>
        /// Set in OnLoad only outside design mode, so every method that calls it needs the form to
        /// have loaded first.
        /// </summary>
        private IPublicContactGroupManager groupManager;
        private IPublicContactManager contactManager;
        /// <summary>
        /// Company passed to Create or Save; set from the shown contact, the search dialog or
        /// SetSelectedCompany, and null when none of these has run.
        /// </summary>
        private AlvaLix.Entities.Impl.Company company;
        /// <summary>
        /// True when the form was opened on an existing contact, false for a new one.
        /// </summary>
        private bool isEdited;
        /// <summary>
        /// Null means the form creates a new contact; otherwise it is the contact being viewed or
        /// edited.
        /// </summary>
        private IPublicContact contact;
        #endregion

        #region Constructors
        /// <summary>
        /// Only stores the contact; data binding waits for OnLoad, where the managers are
        /// available.
        /// </summary>
        public PublicConatctForm(IPublicContact contact)
        {
            InitializeComponent();
            this.contact = contact;
        }

        #endregion

        /// <summary>
        /// Exposes the mode flag set in OnLoad; the setter changes only the flag, not the controls.
        /// </summary>
        public bool IsEdited
        {
            get
            {
                return isEdited;
            }
            set
            {
                isEdited = value;
            }
        }

        #region Event Handlers
        /// <summary>
        /// The group data source must be set before BindData or ClearData, because both check or
        /// clear combo box items by group name.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignMode)
            {
                groupManager = ContactManagerFacade.PublicContactGroupManager;
                contactManager = ContactManagerFacade.PublicContactManager;
                SetGroupComboBoxDataSource();
            }

            // A new contact: no Edit button, empty fields, and editing enabled from the start.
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
                isEdited = true;
                this.Text = FORM_TITLE + "-->" + contact.Name;
                // Both Edit and Save are hidden when the user lacks ModifyItem on this contact, so
                // the form is view-only.
                bool editable = contact.CheckPermission(FunctionWeight.ModifyItem);
                btnEdit.Visible = editable;
                btnSave.Visible = editable;
                BindData();
                SetContrlEdit(false);
            }
            // The handler is attached on each load, after the fields are filled, so binding data
            // does not trigger it.
            this.nameTextBox.LostFocus += new EventHandler(nameTextBox_LostFocus);
            this.nameTextBox.Select();
        }

        /// <summary>
        /// Fills the quick search code from the spelling of the trimmed name, but only while the
        /// code box is editable and blank, so a code the user typed or one loaded from the contact
        /// is kept.
        /// </summary>
        private void nameTextBox_LostFocus(object sender, EventArgs e)
        {
            if (!this.quickSearchCodeTextBox.ReadOnly && this.quickSearchCodeTextBox.Text.Trim().Length <= 0)
            {
                this.quickSearchCodeTextBox.Text = CNSpellTranslator.GetChineseSpell(this.nameTextBox.Text.Trim());
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// A new contact may only go into groups allowing AddItem; an existing contact is shown
        /// against all groups, since the form opens read-only.
        /// </summary>
        private void SetGroupComboBoxDataSource()
        {
            List<PublicContactGroup> pgs = groupManager.GetAll();
            if (this.contact == null)
            {
                allGroups = (from pg in pgs
                             where pg.CheckPermission(FunctionWeight.AddItem)
                             select pg).ToList();
            }
            else
            {
                allGroups = pgs;
            }
            // The wrapper exposes "NameConcatenated" for the closed combo box text and a
            // "Selected" flag per item; Validate reads that text to require at least one group.
            groupComboBox.DataSource = new ListSelectionWrapper<PublicContactGroup>(allGroups, "Name");
            groupComboBox.DisplayMemberSingleItem = "Name";
            groupComboBox.DisplayMember = "NameConcatenated";
            groupComboBox.ValueMember = "Selected";
        }

        /// <summary>
        /// Used when switching to edit mode: groups allowing AddItem or ModifyItem are listed, and
        /// any other groups of the contact are added back in GetSelectedGroups.
        /// </summary>
        private void SetModifyGroupComboBoxDataSource()
        {
            List<PublicContactGroup> pgs = groupManager.GetAll();

            allGroups = (from pg in pgs
                         where pg.CheckPermission(FunctionWeight.AddItem) ||
                         pg.CheckPermission(FunctionWeight.ModifyItem)
                         select pg).ToList();
            groupComboBox.DataSource = new ListSelectionWrapper<PublicContactGroup>(allGroups, "Name");
            groupComboBox.DisplayMemberSingleItem = "Name";
            groupComboBox.DisplayMember = "NameConcatenated";
            groupComboBox.ValueMember = "Selected";
        }

        /// <summary>
        /// Called after a data source is set, since a new data source replaces the items and their
        /// checks.
        /// </summary>
        private void SetGroupComboBoxValue()
        {
            ICollection<PublicContactGroup> groups = (contact as PublicContact).GroupsProxy.GetValues();

            foreach (PublicContactGroup g in groups)
            {
                // Each group the contact belongs to is looked up by its Name. A group with no item
                // in the combo box is skipped; in edit mode, groups without QuckInsert or Edit
                // permission are dropped from allGroups.
                CheckBoxComboBoxItem item = groupComboBox.CheckBoxItems.FirstOrDefault(i => i.Text == g.Name);
                if (item != null)
                    item.Checked = true;
            }
        }

        /// <summary>
        /// Unchecks by looking each listed group up by Name, so it relies on allGroups and the
        /// items matching by name.
        /// </summary>
        private void ClearGroupComboBoxValue()
        {
            foreach (PublicContactGroup g in allGroups)
            {
                groupComboBox.CheckBoxItems[g.Name].Checked = false;
            }
        }

        /// <summary>
        /// Lets a caller preselect one group; other checks are cleared first only once a group list
        /// is bound, and the group is found by Name.
        /// </summary>
        public void SetSelectedContactGroup(PublicContactGroup g)
        {
            if (allGroups != null)
                ClearGroupComboBoxValue();
            if (g != null)
                groupComboBox.CheckBoxItems[g.Name].Checked = true;
        }

        /// <summary>
        /// Only the full company name box is filled here; short name, website and address are left
        /// as they are.
        /// </summary>
        public void SetSelectedCompany(AlvaLix.Entities.Impl.Company cp)
        {
            this.company = cp;
            this.companyNameTextBox.Text = cp.Name;
        }

        /// <summary>
        /// A null number becomes an empty box.
        /// </summary>
        public void SetContactMobile(string mobileNumber)
        {
            this.mobileTextBox.Text = mobileNumber == null ? string.Empty : mobileNumber;
        }
        public void SetContactTelephone(string telephoneNumber)
        {
            this.telephoneTextBox.Text = telephoneNumber == null ? string.Empty : telephoneNumber;
        }
        #endregion

        #region IObjectForm Members
        /// <summary>
        /// Copies the contact into the controls, turning each null text into an empty string; the
        /// sex radios are both set from the one Sex value.
        /// </summary>
        private void BindData()
        {
            nameTextBox.Text = contact.Name;
            quickSearchCodeTextBox.Text = contact.QuickSearchCode == null ?
                string.Empty : contact.QuickSearchCode;
            rbMale.Checked = contact.Sex.Value == Sex.Male;
            rbFemale.Checked = contact.Sex.Value == Sex.Female;
            // Runs after OnLoad has bound the group list, so the contact's groups can be checked
            // by name.
            SetGroupComboBoxValue();
            birthdayDateTimePicker.DateTime = contact.Birthday;
            birthplaceTextBox.Text = contact.Birthplace == null ? 
                string.Empty : contact.Birthplace;
            descriptionTextBox.Text = contact.Description == null ?
                string.Empty : contact.Description;
            departmentTextBox.Text = contact.DepartmentName == null ? 
                string.Empty : contact.DepartmentName;
            positionTextBox.Text = contact.Position == null ?
                string.Empty : contact.Position;
            // The contact's company is kept too, so a save that picks no other one leaves it linked.
            company = (contact as PublicContact).CompanyProxy.Entity;
            companyNameTextBox.Text = contact.CompanyName == null ?
               string.Empty : contact.CompanyName;
            companyShortNameTextBox.Text = contact.CompanyShortName == null ?
                string.Empty : contact.CompanyShortName;
            companyWebSiteTextBox.Text =contact.CompanyWebSite == null ?
                string.Empty : contact.CompanyWebSite;
            companyAddressTextBox.Text = contact.CompanyAddress == null ?
                string.Empty : contact.CompanyAddress;
            mobileTextBox.Text =  contact.Mobile == null ?
                string.Empty : contact.Mobile;
            telephoneTextBox.Text = contact.Telephone == null ? 
                string.Empty : contact.Telephone;
            telephoneExTextBox.Text = contact.TelephoneExt == null ?
                string.Empty : contact.TelephoneExt;
            faxTextBox.Text = contact.Fax == null ? 
                string.Empty : contact.Fax;
            emailTextBox.Text = contact.Email == null ? 
                string.Empty : contact.Email;
        }

        /// <summary>
        /// Resets the fields for a new contact, with Male checked and no birthday.
        /// </summary>
        private void ClearData()
        {
            nameTextBox.Text = string.Empty;
            quickSearchCodeTextBox.Text = string.Empty;
            rbMale.Checked = true;
            rbFemale.Checked = false;
            ClearGroupComboBoxValue();
            positionTextBox.Text = string.Empty;
            birthdayDateTimePicker.DateTime = null;
            birthplaceTextBox.Text = string.Empty;
            companyNameTextBox.Text = string.Empty;
            companyShortNameTextBox.Text = string.Empty;
            descriptionTextBox.Text = string.Empty;
            mobileTextBox.Text = string.Empty;
            telephoneTextBox.Text = string.Empty;
            telephoneExTextBox.Text = string.Empty;
            faxTextBox.Text = string.Empty;
            emailTextBox.Text = string.Empty;
        }
        #endregion

        #region Other Methods
        /// <summary>
        /// One switch for read-only mode: text boxes become ReadOnly, radio buttons, group box,
        /// company search and Save become disabled. The Edit button is not changed here.
        /// </summary>
        private void SetContrlEdit(bool canEdited)
        {
            this.nameTextBox.ReadOnly = !canEdited;
            this.quickSearchCodeTextBox.ReadOnly = !canEdited;
            this.rbMale.Enabled = canEdited;
            this.rbFemale.Enabled = canEdited;
            this.groupComboBox.Enabled = canEdited;
            this.positionTextBox.ReadOnly = !canEdited;
            this.birthdayDateTimePicker.Readonly = !canEdited;
            this.birthplaceTextBox.ReadOnly = !canEdited;
            this.btnSearch.Enabled = canEdited;
            this.descriptionTextBox.ReadOnly = !canEdited;
            this.mobileTextBox.ReadOnly = !canEdited;
            this.telephoneTextBox.ReadOnly = !canEdited;
            this.telephoneExTextBox.ReadOnly = !canEdited;
            this.faxTextBox.ReadOnly = !canEdited;
            this.emailTextBox.ReadOnly = !canEdited;
            this.departmentTextBox.ReadOnly = !canEdited;
            this.companyNameTextBox.ReadOnly = !canEdited;
            this.companyShortNameTextBox.ReadOnly = !canEdited;
            this.companyWebSiteTextBox.ReadOnly = !canEdited;
            this.companyAddressTextBox.ReadOnly = !canEdited;
            this.btnSave.Enabled = canEdited;
        }
        #endregion

        /// <summary>
        /// The chosen company replaces the stored one and fills the company boxes; its fax also
        /// overwrites the contact's fax box. Nothing changes when the dialog is not closed with OK.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            using (CompanySearchForm s = new CompanySearchForm())
            {
                if (DialogFormManager.ShowDialog(s, this) == DialogResult.OK)
                {
                    this.company = s.Company;
                    this.companyNameTextBox.Text = company.Name;
                    this.companyShortNameTextBox.Text = company.ShortName == null ? string.Empty : company.ShortName;
                    this.faxTextBox.Text = company.Fax == null ? string.Empty : company.Fax;
                    this.companyAddressTextBox.Text = company.Address == null ? string.Empty : company.Address;
                    this.companyWebSiteTextBox.Text = company.Website == null ? string.Empty : company.Website;
                }
            }
        }

        /// <summary>
        /// Checks run in this order and each stops the save with a message: no session connection,
        /// no ModifyItem on an existing contact, failed validation, then an offline state of the
        /// current user.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (SessionManager.Instance.Disconnected)
            {
                MessageBoxHelper.ShowError(this, AppMessage.GetMessage(Resources.MSG236));
                return;
            }
            if (contact != null)
            {
                if (!contact.CheckPermission(FunctionWeight.ModifyItem))
                {
                    MessageBoxHelper.ShowWarning(this, AppMessage.GetMessage(Resources.MSG153));
                    return;
                }
            }
            string errorMessage;
            if (!Validate(out errorMessage))
            {
                MessageBoxHelper.ShowError(this, errorMessage);
                return;
            }
            if (ManagerFacade.SessionManager.Myself.OnlineState == OnlineStatus.Offline)
            {
                MessageBoxHelper.ShowWarning(this, "您处于离线状态，不能保存数据！");
                return;
            }
            // The groups and the three info objects are built from the controls before the server
            // call, so they reflect the fields as validated.
            List<PublicContactGroup> groupList = GetSelectedGroups();
            BaseInfo baseinfo = CreateBaseInfo();
            PositionInfo PositionInfo = CreatePositionInfo();
            ContactInfo contactinfo = CreateContactInfo();
            try
            {
                // No contact means a create; otherwise the contact is saved by its Id with the
                // same arguments.
                if (contact == null)
                {
                    contactManager.Create(baseinfo, contactinfo, PositionInfo, groupList, company); 
                }
                else
                {
                    contactManager.Save(contact.Id, baseinfo, contactinfo, PositionInfo, groupList, company);
                }
                // The form closes only after Create or Save returns without an exception.
                this.Close();
            }
            catch (IqError err)
            {
                // A Conflict IqError is reported as a duplicate by contact name. Any other IqError
                // shows its own message.
                if (err.Type == IqErrorType.Conflict)
                {
                    MessageBoxHelper.ShowError(this, string.Format("【{0}】信息已经存在，保存失败！", baseinfo.Name));
                }
                else
                {
                    MessageBoxHelper.ShowError(this, err.Message);
                }
            }
            catch (Exception ex)
            {
                // Other exceptions are logged and shown, and the form stays open.
                LogManager.AddError(ex.Message);
                MessageBoxHelper.ShowError(this, ex.Message);
            }
        }

        /// <summary>
        /// Keeps the two sex radio buttons opposite: whichever was clicked sets the other to its
        /// inverse.
        /// </summary>
        private void radioButtion_Click(object sender, EventArgs e)
        {
            RadioButton btn = sender as RadioButton;
            if (btn == this.rbMale)
                this.rbFemale.Checked = !this.rbMale.Checked;
            else
                this.rbMale.Checked = !this.rbFemale.Checked;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Builds the group list for the save. Item i of the combo box maps to allGroups[i]; for
        /// example, with groups A, B, C listed and the second and third checked, the result is B
        /// and C. With no listed groups, an empty list is returned before the kept-group step runs.
        /// </summary>
        private List<PublicContactGroup> GetSelectedGroups()
        {
            List<PublicContactGroup> list = new List<PublicContactGroup>();

            if (allGroups.Count <= 0)
            {
                return list;
            }

            for (int i = 0; i < this.groupComboBox.CheckBoxItems.Count; i++)
            {
                CheckBoxComboBoxItem cb = this.groupComboBox.CheckBoxItems[i];
                if (cb.Checked)
                {
                    list.Add(allGroups[i]);
                }
            }
            // An edited contact keeps the groups that the combo box does not list.
            if (contact != null)
            {
                list.AddRange((contact as PublicContact).GroupsProxy.GetValues().Where(g => !allGroups.Any(a => a.Id == g.Id)));
            }
            return list;
        }

        /// <summary>
        /// Collects every failure as one line instead of stopping at the first, and returns null
        /// text when all checks pass.
        /// </summary>
        private bool Validate(out string errorMsg)
        {
            StringBuilder errMsg = new StringBuilder();
            // A blank or all-space name fails as missing; otherwise the untrimmed length is
            // compared with 45.
            if (this.nameTextBox.Text.Trim().Length <= 0)
            {
                errMsg.AppendLine(string.Format(Resources.MSG151, "姓名", 45));
            }
            else if (this.nameTextBox.TextLength > 45)
            {
                errMsg.AppendLine(string.Format(Resources.MSG148, "姓名", 45));
            }

            if (this.quickSearchCodeTextBox.TextLength > 45)
            {
                errMsg.AppendLine(string.Format(Resources.MSG148, "速查码", 45));
            }

            // The combo box text is the joined names of the checked groups, so an empty text means
            // no group is checked.
            if (this.groupComboBox.Text.Length <= 0)
            {
                errMsg.AppendLine(Resources.MSG180);
            }

            // The picker's MinValue is treated as no birthday, which skips the range check.
            DateTime? dt = (this.birthdayDateTimePicker.DateTime == DateTime.MinValue) ? null : this.birthdayDateTimePicker.DateTime;
            if (dt.HasValue)
            {
                // The lower bound is 100 years before now, the upper bound is today's date; a
                // birthday 101 years back fails.
                if (dt < SystemTimer.Now.AddYears(-100) || dt > SystemTimer.Now.Date)
                {
                    errMsg.AppendLine(string.Format(Resources.MSG149, "出生日期", SystemTimer.Now.AddYears(-100).ToString("yyyy/MM/dd"), SystemTimer.Now.Date.ToString("yyyy/MM/dd")));
                }
            }
            if (this.birthplaceTextBox.TextLength > 45)
            {
                errMsg.AppendLine(string.Format(Resources.MSG148, "籍贯", 45));
            }

            if (this.descriptionTextBox.TextLength > 100)
            {
                errMsg.AppendLine(string.Format(Resources.MSG148, "描述", 100));
            }

            // Phone, extension, fax and email are checked only when filled; an over-long value
            // reports the length error and skips the format check.
            if (this.mobileTextBox.TextLength > 0)
            {
                if (this.mobileTextBox.TextLength > 45)
                {
                    errMsg.AppendLine(string.Format(Resources.MSG148, "手机", 45));
                }
                else if (!StringUtils.ValidateMobileNumber(this.mobileTextBox.Text.Trim()))
                {
                    errMsg.AppendLine(string.Format(Resources.MSG150, "手机"));
                }
            }


            if (this.telephoneTextBox.TextLength > 0)
            {
                if (this.telephoneTextBox.TextLength > 45)
                {
                    errMsg.AppendLine(string.Format(Resources.MSG148, "电话", 45));
                }
                else if (!StringUtils.ValidateTelephoneNumber(this.telephoneTextBox.Text.Trim()))
                {
                    errMsg.AppendLine(string.Format(Resources.MSG150, "电话"));
                }
            }

            if (this.telephoneExTextBox.TextLength > 0)
            {
                if (this.telephoneExTextBox.TextLength > 45)
                {
                    errMsg.AppendLine(string.Format(Resources.MSG148, "分机号", 45));
                }
                else if (!StringUtils.ValidateTelephoneExt(this.telephoneExTextBox.Text.Trim()))
                {
                    errMsg.AppendLine(string.Format(Resources.MSG150, "分机号"));
                }
            }


            if (this.faxTextBox.TextLength > 0)
            {
                if (this.faxTextBox.TextLength > 45)
                {
                    errMsg.AppendLine(string.Format(Resources.MSG148, "传真", 45));
                }
                else if (!StringUtils.ValidateTelephoneNumber(this.faxTextBox.Text.Trim()))
                {
                    errMsg.AppendLine(string.Format(Resources.MSG150, "传真"));
                }
            }

            if (this.emailTextBox.TextLength > 0)
            {
                if (this.emailTextBox.TextLength > 45)
                {
                    errMsg.AppendLine(string.Format(Resources.MSG148, "邮件地址", 45));
                }
                else if (!StringUtils.ValidateEmail(this.emailTextBox.Text.Trim()))
                {
                    errMsg.AppendLine(string.Format(Resources.MSG150, "邮件地址"));
                }
            }

            if (this.departmentTextBox.TextLength > 45)
            {
                errMsg.AppendLine(string.Format(Resources.MSG148, "部门", 45));
            }

            if (this.positionTextBox.TextLength > 45)
            {
                errMsg.AppendLine(string.Format(Resources.MSG148, "职务", 45));
            }
            if (this.companyWebSiteTextBox.TextLength > 45)
            {
                errMsg.AppendLine(string.Format(Resources.MSG148, "公司网址", 45));
            }

            if (this.companyNameTextBox.TextLength > 100)
            {
                errMsg.AppendLine(string.Format(Resources.MSG148, "公司全称", 100));
            }

            if (this.companyShortNameTextBox.TextLength > 45)
            {
                errMsg.AppendLine(string.Format(Resources.MSG148, "公司简称", 45));
            }

            if (this.companyAddressTextBox.TextLength > 100)
            {
                errMsg.AppendLine(string.Format(Resources.MSG148, "公司地址", 100));
            }
            // The same StringBuilder length decides both the message and the result, so they
            // always agree.
            errorMsg = errMsg.Length == 0 ? null : errMsg.ToString();
            return errMsg.Length == 0;
        }

        #region 获取基本信息
        private BaseInfo CreateBaseInfo()
        {
            string name = this.nameTextBox.Text.Trim();
            string quickSearchCode = this.quickSearchCodeTextBox.Text.Trim();
            // Female is chosen whenever Male is not checked.
            Sex sex = this.rbMale.Checked ? Sex.Male : Sex.Female;
            DateTime? birthday = this.birthdayDateTimePicker.DateTime;
            string birthPlace = this.birthplaceTextBox.Text.Trim();
            string description = this.descriptionTextBox.Text.Trim();
            return new BaseInfo(name, quickSearchCode, sex, birthday, birthPlace, description);
        }

        private ContactInfo CreateContactInfo()
        {
            string mobile = this.mobileTextBox.Text.Trim();
            string teleExt = this.telephoneExTextBox.Text.Trim();
            string tele = this.telephoneTextBox.Text.Trim();
            string fax = this.faxTextBox.Text.Trim();
            string email = this.emailTextBox.Text.Trim();
            // The constructor takes email, fax, telephone, extension, mobile in that order, which
            // differs from the order read above.
            return new ContactInfo(email, fax, tele, teleExt, mobile);
        }

        private PositionInfo CreatePositionInfo()
        {
            string position = this.positionTextBox.Text.Trim();
            string companyName = this.companyNameTextBox.Text.Trim();
            string shortName = this.companyShortNameTextBox.Text.Trim();
            string department = this.departmentTextBox.Text.Trim();
            string companyWebSite = this.companyWebSiteTextBox.Text.Trim();
            string address = this.companyAddressTextBox.Text.Trim();
            // Argument order is position, department, full name, short name, website, address.
            return new PositionInfo(position, department, companyName, shortName, companyWebSite,address);
        }
        #endregion

        #region ISingletonForm 成员
        /// <summary>
        /// The open contact identifies this form to the singleton manager; it is null for a form
        /// creating a new contact.
        /// </summary>
        public ISingletonObject SingletonObject
        {
            get
            {
                return this.contact;
            }
        }
        #endregion

        /// <summary>
        /// The group list is rebuilt for edit permissions first, then the contact's groups are
        /// checked again because the new data source replaces the items, and only then are the
        /// controls unlocked.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            SetModifyGroupComboBoxDataSource();
            SetGroupComboBoxValue();
            SetContrlEdit(true);
            this.nameTextBox.Focus();
        }

        /// <summary>
        /// Cascades the window from the screen center by 22 pixels per form the manager lists. For
        /// example, with a working area of 1600 by 900, a form of 560 by 540 and 3 listed forms,
        /// the location is (800 - 280 + 66, 450 - 270 + 66) = (586, 246).
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            int repira = SingletonFormManager<PublicConatctForm>.AllForms.Count;
            int fact = repira * 22;
            System.Drawing.Rectangle scRec = Screen.PrimaryScreen.WorkingArea;
            Point pt = new Point((scRec.Width / 2 - this.Width / 2) + fact, (scRec.Height / 2 - this.Height / 2) + fact);
            this.Location = pt;
        }
    }
}
