/*
 * A two-pane picker dialog. The left list shows contacts of the category chosen in the type box,
 * narrowed by the search text. The add buttons copy contacts into the right list, and the remove
 * buttons take them out. A FilterConditions object must be assigned through Conditions before the
 * dialog is used; it goes to all three child controls and decides which buttons exist, which
 * contacts validate and how duplicates are detected. Every add, remove, click and category change
 * ends in SetButtonEnableStatus, which recomputes the buttons from both lists. On OK, GetResults
 * merges the initial values with the right list, validates, drops duplicates and sorts by Name,
 * and an empty result keeps the dialog open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Imaging;
using AlvaLix.Common;
using AlvaLix.Common.Select;
using AlvaLix.Entities;
using AlvaLix.Entities.Help;
using AlvaLix.Entities.Impl;
using AlvaLix.Skin;
using AlvaLix.Resource;
using AlvaLix.Services.Contact;
using AlvaLix.Services;

namespace AlvaLix.ControlLib.Contact.Select
{
    /// <summary>
    /// The form's public surface is Conditions, ShowDialog and GetResults, plus the explicit
    /// ISelectContactForm.DialogResult. The left list is the available contacts, the right list is
    /// the chosen ones, and the buttons between them move contacts across.
    /// </summary>
    public class SelectContactForm : BottomBarFormBase, ISelectContactForm
    {
        /// <summary>
        /// This records what triggered a recalculation of the add and remove button states.
        /// </summary>
        private enum SelectType
        {
            /// <summary>
            /// Left and right refer to the available list and the selected list. The last five
            /// values name the button actions and the category change.
            /// </summary>
            ClickLeft,
            ClickRight,
            DoubleClickLeft,
            DoubleClickRight,

            Add,
            Remove,
            AddAll,
            RemoveAll,
            ChangeContactType
        }
        private string msg = "";

        /// <summary>
        /// Assigned only by the Conditions setter. It is read by the button-state logic, by
        /// GetResults and by FindContact, so it must be non-null before any child-control event
        /// reaches this form.
        /// </summary>
        private FilterConditions filterConditions;

        /// <summary>
        /// Set only by ShowDialog. When it is null or empty, GetResults returns just the validated
        /// contents of the right list.
        /// </summary>
        private IList initList = null;

        /// <summary>
        /// Until the category box raises SelectChanged, this holds the enum's default value.
        /// </summary>
        private ContactType selectContactType;

        /// <summary>
        /// Child-control events are wired here, after InitializeComponent has created the controls.
        /// The button Click handlers are wired inside InitializeComponent itself.
        /// </summary>
        public SelectContactForm()
        {
            InitializeComponent();

            this.inputTextBox1.TextValueChanged += new System.EventHandler(this.inputTextBox1_TextChanged);
            this.contactTypeListBox1.SelectChanged += new ContactTypeListBox.SelectChangedHandler(this.contactTypeListBox1_SelectChanged);
            this.selectedContactListControl1.SelectItemChanged += new System.EventHandler(this.selectedContactListControl1_SelectItemChanged);
            this.selectedContactListControl1.SelectItemDoubleClick += new System.EventHandler(this.selectedContactListControl1_SelectItemDoubleClick);
            this.contactListControl1.SelectItemChanged += new System.EventHandler(this.contactListControl1_SelectItemChanged);
            this.contactListControl1.SelectItemDoubleClick += new System.EventHandler(this.contactListControl1_SelectItemDoubleClick);

            // Nothing is selected on either side yet, so the single add and remove buttons start
            // disabled.
            this.btnAdd.Enabled = false;
            this.btnRemove.Enabled = false;

            // Tooltip texts come from resource strings, not from the designer.
            this.toolTip1.SetToolTip(this.btnAdd, Resource.Properties.Resources.ToolTip34);
            this.toolTip1.SetToolTip(this.btnAddAll, Resource.Properties.Resources.ToolTip35);
            this.toolTip1.SetToolTip(this.btnRemove, Resource.Properties.Resources.ToolTip36);
            this.toolTip1.SetToolTip(this.btnRemoveAll, Resource.Properties.Resources.ToolTip37);
        }

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base form dispose
        /// its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectContactForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnRemoveAll = new AlvaLix.Skin.ButtonBase();
            this.btnAddAll = new AlvaLix.Skin.ButtonBase();
            this.label2 = new System.Windows.Forms.Label();
            this.btnRemove = new AlvaLix.Skin.ButtonBase();
            this.btnAdd = new AlvaLix.Skin.ButtonBase();
            this.label1 = new System.Windows.Forms.Label();
            this.contactTypeListBox1 = new ContactTypeListBox();
            this.inputTextBox1 = new InputTextBox();
            this.contactListControl1 = new ContactListControl();
            this.selectedContactListControl1 = new SelectedContactListControl();
            this.btnOk = new AlvaLix.Skin.ButtonBase();
            this.btnCancel = new AlvaLix.Skin.ButtonBase();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.btnRemoveAll);
            this.panel1.Controls.Add(this.btnAddAll);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btnRemove);
            this.panel1.Controls.Add(this.btnAdd);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.contactTypeListBox1);
            this.panel1.Controls.Add(this.inputTextBox1);
            this.panel1.Controls.Add(this.contactListControl1);
            this.panel1.Controls.Add(this.selectedContactListControl1);
            this.panel1.Location = new System.Drawing.Point(8, 43);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(490, 331);
            this.panel1.TabIndex = 42;
            // 
            // btnRemoveAll
            // 
            this.btnRemoveAll.BackColor = System.Drawing.Color.Transparent;
            this.btnRemoveAll.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveAll.Image")));
            this.btnRemoveAll.Location = new System.Drawing.Point(232, 255);
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.Size = new System.Drawing.Size(24, 19);
            this.btnRemoveAll.TabIndex = 55;
            this.btnRemoveAll.UseVisualStyleBackColor = false;
            this.btnRemoveAll.Click += new System.EventHandler(this.btnRemoveAll_Click);
            // 
            // btnAddAll
            // 
            this.btnAddAll.BackColor = System.Drawing.Color.Transparent;
            this.btnAddAll.Image = ((System.Drawing.Image)(resources.GetObject("btnAddAll.Image")));
            this.btnAddAll.Location = new System.Drawing.Point(232, 214);
            this.btnAddAll.Name = "btnAddAll";
            this.btnAddAll.Size = new System.Drawing.Size(24, 19);
            this.btnAddAll.TabIndex = 54;
            this.btnAddAll.UseVisualStyleBackColor = false;
            this.btnAddAll.Click += new System.EventHandler(this.btnAddAll_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(284, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 53;
            this.label2.Text = "已选联系人";
            // 
            // btnRemove
            // 
            this.btnRemove.BackColor = System.Drawing.Color.Transparent;
            this.btnRemove.Image = ((System.Drawing.Image)(resources.GetObject("btnRemove.Image")));
            this.btnRemove.Location = new System.Drawing.Point(232, 171);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(24, 19);
            this.btnRemove.TabIndex = 52;
            this.btnRemove.UseVisualStyleBackColor = false;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.BackColor = System.Drawing.Color.Transparent;
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.Location = new System.Drawing.Point(232, 126);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(24, 19);
            this.btnAdd.TabIndex = 51;
            this.btnAdd.UseVisualStyleBackColor = false;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 48;
            this.label1.Text = "选择范围:";
            // 
            // contactTypeListBox1
            // 
            this.contactTypeListBox1.Conditions = null;
            this.contactTypeListBox1.Location = new System.Drawing.Point(86, 28);
            this.contactTypeListBox1.Name = "contactTypeListBox1";
            this.contactTypeListBox1.Size = new System.Drawing.Size(124, 22);
            this.contactTypeListBox1.TabIndex = 47;
            // 
            // inputTextBox1
            // 
            this.inputTextBox1.BackColor = System.Drawing.Color.White;
            this.inputTextBox1.Location = new System.Drawing.Point(2, 0);
            this.inputTextBox1.Name = "inputTextBox1";
            this.inputTextBox1.Size = new System.Drawing.Size(208, 21);
            this.inputTextBox1.TabIndex = 46;
            // 
            // contactListControl1
            // 
            this.contactListControl1.BackColor = System.Drawing.Color.White;
            this.contactListControl1.Conditions = null;
            this.contactListControl1.CurrTree = null;
            this.contactListControl1.Location = new System.Drawing.Point(0, 59);
            this.contactListControl1.Name = "contactListControl1";
            this.contactListControl1.Size = new System.Drawing.Size(208, 268);
            this.contactListControl1.TabIndex = 45;
            this.contactListControl1.VScrollBarEx = null;
            // 
            // selectedContactListControl1
            // 
            this.selectedContactListControl1.Conditions = null;
            this.selectedContactListControl1.Location = new System.Drawing.Point(280, 59);
            this.selectedContactListControl1.Name = "selectedContactListControl1";
            this.selectedContactListControl1.Size = new System.Drawing.Size(208, 268);
            this.selectedContactListControl1.TabIndex = 44;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.BackColor = System.Drawing.Color.Transparent;
            this.btnOk.Location = new System.Drawing.Point(336, 376);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 27);
            this.btnOk.TabIndex = 43;
            this.btnOk.Text = "确定(&O)";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.alButton1_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(417, 376);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 27);
            this.btnCancel.TabIndex = 44;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.alButton2_Click);
            // 
            // SelectContactForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(504, 412);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.panel1);
            this.MaximumSize = new System.Drawing.Size(0, 0);
            this.Name = "SelectContactForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "人员选择";
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// These are designer-created controls: the two contact lists, the category box, the search
        /// box, the four transfer buttons inside panel1, and the OK and Cancel buttons below it.
        /// </summary>
        private AlvaLix.Skin.ButtonBase btnOk;
        private AlvaLix.Skin.ButtonBase btnCancel;
        private SelectedContactListControl selectedContactListControl1;
        private ContactListControl contactListControl1;
        private ContactTypeListBox contactTypeListBox1;
        private InputTextBox inputTextBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private AlvaLix.Skin.ButtonBase btnRemove;
        private AlvaLix.Skin.ButtonBase btnAdd;
        private System.Windows.Forms.Label label2;
        private AlvaLix.Skin.ButtonBase btnRemoveAll;
        private AlvaLix.Skin.ButtonBase btnAddAll;
        private IContainer components;

        #region IFormResult 成员

        /// <summary>
        /// Handles the OK button. This button is also the AcceptButton, so pressing Enter runs the
        /// same check and can leave the dialog open.
        /// </summary>
        void alButton1_Click(object sender, EventArgs e)
        {
            string errMsg = string.Empty;
            // errMsg starts empty. If no contact was ever validated, for example when both lists
            // are empty, it stays empty and the generic message is shown.
            IList list = GetResults(ref errMsg);
            // An empty result keeps the dialog open. The validation message is shown if one was
            // produced; otherwise the generic one is shown.
            if ((list == null) || (list.Count == 0))
            {
                if (string.IsNullOrEmpty(errMsg))
                {
                    MessageBoxHelper.ShowError(this, Resource.AppMessage.GetMessage(Resource.Properties.Resources.MSG078));
                }
                else
                {
                    MessageBoxHelper.ShowError(this, errMsg);
                }
                return;
            }
            // The list built above is not stored. After the dialog returns OK, the result has to
            // be fetched again with GetResults.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// btnCancel also carries DialogResult Cancel and is the form's CancelButton, so Esc ends
        /// the dialog with Cancel as well.
        /// </summary>
        void alButton2_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// This is implemented explicitly so the interface exposes the form's own result.
        /// </summary>
        DialogResult ISelectContactForm.DialogResult
        {
            get
            {
                return base.DialogResult;
            }
        }

        /// <summary>
        /// Conditions must already be set, because the child controls and every button handler read
        /// the shared FilterConditions.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, IList initValues)
        {
            // The initial values are kept so GetResults can merge them when OK is pressed.
            initList = initValues;
            return DialogFormManager.ShowDialog(this, owner);
        }
        /// <summary>
        /// Each Validate call overwrites errMsg, so after the loops it holds the message from the
        /// last contact validated, not the first failure. The result is sorted by Name before it is
        /// returned.
        /// </summary>
        public IList GetResults(ref string errMsg)
        {
            // The result list is rebuilt on every call. initList and the right list are only read,
            // so calling this twice without changes gives equal contents.
            List<IContact> result = new List<IContact>();
            // With no initial values, the selected list is only filtered. FindContact is not
            // consulted, so contacts the list holds twice both pass through.
            if (initList == null || initList.Count == 0)
            {
                foreach (IContact contact in selectedContactListControl1.ContactList)
                {
                    if (filterConditions.Validate(contact, out errMsg))
                    {
                        result.Add(contact);
                    }
                }
            }
            else
            {
                // Initial values go in first and are not checked against each other. Only contacts
                // from the right list are tested against the result with FindContact, so a
                // preselected contact is kept and its selected twin is dropped.
                foreach (IContact contact1 in initList)
                {
                    // Initial values that fail Validate are dropped too. A preselected contact
                    // that no longer fits the conditions is not returned.
                    if (filterConditions.Validate(contact1, out errMsg))
                    {
                        result.Add(contact1);
                    }
                }
                foreach (IContact contact2 in selectedContactListControl1.ContactList)
                {
                    // For example, with HasMobile set and initList holding contact A with mobile
                    // 123, a right-list contact B with mobile 123 is found here and skipped before
                    // Validate is even called for it.
                    bool isContain = FindContact(result, contact2);
                    if (!isContain && filterConditions.Validate(contact2, out errMsg))
                    {
                        result.Add(contact2);
                    }
                }
            }

            // OrderBy is stable, so contacts with equal names keep their insertion order, with
            // initial values ahead of right-list contacts.
            return result.OrderBy(c => c.Name).ToList();
        }

        /// <summary>
        /// 判断联系人列表中是否含有同一联系人。
        /// 如果联系人有手机号，判断手机是否相同；
        /// 如果联系人有邮箱，判断邮箱是否相同；
        /// 如果联系人有座机，判断座机是否相同；
        /// 如果联系人是同事，判断同事的chatter是否相同。
        /// </summary>
        /// <param name="contacts"></param>
        /// <param name="contact"></param>
        /// <returns></returns>
        private bool FindContact(List<IContact> contacts, IContact contact)
        {
            // isContain is false whenever a new contact is checked, because any match breaks out
            // of the loop at once. Each enabled criterion can only set it; a later check never
            // clears an earlier match.
            bool isContain = false;
            foreach (IContact c in contacts)
            {
                if (this.filterConditions.HasMobile)
                {
                    // Only the tested contact's mobile is checked for emptiness. Two contacts both
                    // lacking a mobile never match on this criterion, and an entry in the result
                    // with no mobile simply differs from a non-empty one.
                    isContain = (!string.IsNullOrEmpty(contact.Mobile) && c.Mobile == contact.Mobile);
                }

                if (isContain) { break; }

                if (this.filterConditions.HasEmail)
                {
                    // Email follows the same rule as mobile. An empty email on the tested contact
                    // never counts as a match.
                    isContain = (!string.IsNullOrEmpty(contact.Email) && c.Email == contact.Email);
                }

                if (isContain) { break; }

                if (this.filterConditions.HasPhone)
                {
                    isContain = (!string.IsNullOrEmpty(contact.Telephone) && c.Telephone == contact.Telephone);
                }

                if (isContain) { break; }

                // Colleagues are compared by the bare Jid of their chatters. This happens only
                // when both sides are colleagues and both chatters are non-null; otherwise this
                // criterion never matches.
                if (this.filterConditions.IsChatterColleague)
                {
                    if (c is IColleague && contact is IColleague)
                    {
                        IChatter thisChatter = (c as IColleague).Chatter;
                        IChatter toBeChatter = (contact as IColleague).Chatter;
                        if (thisChatter != null && toBeChatter != null)
                        {
                            isContain = (thisChatter.Jid.Bare == toBeChatter.Jid.Bare);
                        }                        
                       
                    }
                }

                if (isContain) { break; }

            }

            // Returns false for an empty list, and also when no enabled criterion matched any
            // entry.
            return isContain;
        }

        #endregion

        #region IFormCondition 成员

        public FilterConditions Conditions
        {
            // Returns the object last given to the setter, or null if the setter has not run.
            get
            { 
                return filterConditions;
            }
            // This must be set before the dialog is shown. The setter and nearly every handler
            // dereference filterConditions, so a null value throws here. The same object is shared
            // with all three child controls.
            set
            {
                filterConditions = value;

                // In single-selection mode the add-all and remove-all buttons are hidden.
                // SetButtonEnableStatus therefore skips them in every case that checks IsOnlyOne.
                if (filterConditions.IsOnlyOne)
                {
                    btnAddAll.Visible = false;
                    btnRemoveAll.Visible = false;
                }

                contactListControl1.Conditions = value;
                selectedContactListControl1.Conditions = value;

                contactTypeListBox1.Conditions = value;
            }
        }

        #endregion

        #region 双击
        /// <summary>
        /// Double-clicking a selected contact behaves like the Remove button.
        /// </summary>
        private void selectedContactListControl1_SelectItemDoubleClick(object sender, EventArgs e)
        {
            // Removal goes through btnRemove_Click, so the button state is recomputed with the
            // Remove case, not DoubleClickRight.
            btnRemove_Click(sender, e);
        }
        void selectedContactListControl1_SelectItemChanged(object sender, EventArgs e)
        {
            // The ClickRight case recomputes Add and the all-buttons from both lists as well as
            // enabling Remove.
            SetButtonEnableStatus(SelectType.ClickRight);
        }
        void contactTypeListBox1_SelectChanged(ContactType type)
        {
            // The type change is posted with BeginInvoke, so it runs after the list box finishes
            // its own event. selectContactType must be stored before the button state is
            // recomputed, because AddAllStatus reads it.
            this.BeginInvoke(new MethodInvoker(delegate()
            {
                // The left list is switched to the new category before the button recompute, so
                // both panes reflect the same type when the handler ends.
                this.contactListControl1.ChangeType(type);
                this.selectContactType = type;
                SetButtonEnableStatus(SelectType.ChangeContactType);

            })); 
        }
        void inputTextBox1_TextChanged(object sender, EventArgs e)
        {
            // Each text change reruns the search on the left list but does not recompute the
            // buttons, so Add keeps whatever state it had before the search.
            contactListControl1.Search(inputTextBox1.Text);
        }
        void contactListControl1_SelectItemDoubleClick(object sender, EventArgs e)
        {
            // A double-click adds only the single focused item, even in multi-selection mode. It
            // does nothing unless the Add button is currently enabled.
            if (btnAdd.Enabled && contactListControl1.SelectItem != null)
            {
                // Add is disabled here and again by the DoubleClickLeft case. A second
                // double-click before a new left-side selection therefore adds nothing.
                selectedContactListControl1.AddContact(contactListControl1.SelectItem);
                btnAdd.Enabled = false;
            }           
            SetButtonEnableStatus(SelectType.DoubleClickLeft);
        }
        void contactListControl1_SelectItemChanged(object sender, EventArgs e)
        {
            // A left-side selection change recomputes all four buttons, asking AddStatus whether
            // the highlighted contacts include any not yet on the right.
            SetButtonEnableStatus(SelectType.ClickLeft);
        }
        #endregion

        #region 按钮点击
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // In single-selection mode only the focused item is added. Otherwise every highlighted
            // contact on the left is added.
            if (filterConditions.IsOnlyOne)
            {
                // A null focused item leaves the right list unchanged, but the buttons are still
                // recomputed below.
                if (contactListControl1.SelectItem != null)
                {
                    selectedContactListControl1.AddContact(contactListControl1.SelectItem);
                }
            }
            else
            {
                // In multi-selection mode the highlighted set is used, not the focused item. A
                // null set adds nothing.
                IEnumerable<IContact> contacts = contactListControl1.SelectedContacts;
                if (contacts != null)
                {
                    selectedContactListControl1.AddContacts(contacts);
                }
            }


            // The Add case turns Add off, so the same selection cannot be added twice without a
            // new left-side click.
            SetButtonEnableStatus(SelectType.Add);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // RemoveSelected acts on the right list's own selection. The Remove case then reads
            // that selection again to decide whether Remove stays enabled.
            selectedContactListControl1.RemoveSelected();
            SetButtonEnableStatus(SelectType.Remove);
        }

        private void btnAddAll_Click(object sender, EventArgs e)
        {
            
            // Add-all builds its list from the category last reported by the type box, not from
            // the left list's search results. Contacts hidden by the current search text are
            // therefore still passed to AddContacts.
            List<IContact> list = GetSelectContactTypeList(selectContactType);         
            if (list != null)
            {
                selectedContactListControl1.AddContacts(list);
            }
            SetButtonEnableStatus(SelectType.AddAll);
            
        }

        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            // After clearing, the RemoveAll case disables both remove buttons and re-enables
            // add-all.
            selectedContactListControl1.RemoveAll(); 
            SetButtonEnableStatus(SelectType.RemoveAll);
        }

        #endregion

        #region 获取相应的类型列表
        /// <summary>
        /// Builds a fresh list from the global contact stores on every call. AddAllStatus calls it
        /// on most button recomputes, so each click walks all contacts of the current category.
        /// </summary>
        private List<IContact> GetSelectContactTypeList(ContactType contactType)
        {
            
            List<IContact> result = new List<IContact>();
            switch (contactType)
            {
                // The combined category adds public contacts only when no chatter or colleague
                // restriction applies; private contacts are never part of it. Types not listed in
                // the switch yield an empty list, never null.
                case ContactType.ColleagueAndPublicAndAddress:
                    result.AddRange(GetAllColleague());
                    if (!this.filterConditions.IsChatter && !this.filterConditions.IsChatterColleague && !this.filterConditions.IsColleague)
                    {
                        result.AddRange(GetAllPublicContact());
                    }
                     
                    break;
                case ContactType.Colleague:
                    result.AddRange(GetAllColleague());
                    break;
                case ContactType.Friend:
                    result.AddRange(GetAllFriend());
                    break;
                case ContactType.PrivateContact:
                    result.AddRange(GetAllPrivateContact());
                    break;
                case ContactType.PublicContact:
                    result.AddRange(GetAllPublicContact());
                    break;
            }

            return result;
        }

        private List<IContact> GetAllColleague()
        {
            List<IContact> result = new List<IContact>();
            var cs = Colleague.All.Values;
            foreach (IColleague c in cs)
            {
                    // Colleagues without a department, or whose department disallows access, are
                    // left out of the add-all list.
                    if (c.Department != null && c.Department.AllowAccess)
                    {
                        result.Add(c as IContact);
                    }
            }
            return result;
        }

        private List<IContact> GetAllFriend()
        {
            List<IContact> result = new List<IContact>();
            var fs = Friend.All.Values;
            foreach (IFriend f in fs)
            {
                // Only visible friends are offered.
                if (f.Visible)
                {
                    result.Add(f as IContact);
                }
            }
            return result;
        }

        private List<IContact> GetAllPrivateContact()
        {
            List<IContact> result = new List<IContact>();
            // Every private contact is included, with no visibility or department filter, unlike
            // colleagues and friends.
            ICollection<PrivateContact> cs = ContactManagerFacade.PrivateContactManager.GetAll();
            foreach (PrivateContact c in cs)
            {
                result.Add(c as IContact);
            }
            return result;
        }

        /// <summary>
        /// 所有的公共联系人都显示到联系人列表中
        /// </summary>
        /// <returns></returns>
        private List<IContact> GetAllPublicContact()
        {
            List<IContact> result = new List<IContact>();
            ICollection<PublicContact> cs = ContactManagerFacade.PublicContactManager.GetAll();
            foreach (PublicContact c in cs)
            {
                result.Add(c as IContact);
            }
            return result;
        }
        #endregion

        #region 按钮状态设置
        /// <summary>
        /// Each case first settles Add and Remove from the triggering action. Outside
        /// single-selection mode, it then asks RemoveAllStatus and AddAllStatus for the
        /// all-buttons. Actions that have just used up the left selection, namely Add, AddAll, a
        /// left double-click and a category change, switch Add off instead of querying it.
        /// </summary>
        private void SetButtonEnableStatus(SelectType type)
        {
            switch (type)
            {
                case SelectType.Add:                    
                    this.btnAdd.Enabled = false;
                    this.btnRemove.Enabled = RemoveStatus();
                    if (!filterConditions.IsOnlyOne)
                    {
                        this.btnRemoveAll.Enabled = RemoveAllStatus();
                        this.btnAddAll.Enabled = AddAllStatus();
                    }
                    break;
                // The AddAll and RemoveAll cases set the all-buttons without an IsOnlyOne check.
                // Those buttons are hidden in that mode.
                case SelectType.AddAll:                   
                    this.btnAdd.Enabled = false;
                    this.btnAddAll.Enabled = false;
                    this.btnRemove.Enabled = RemoveStatus();
                    this.btnRemoveAll.Enabled = RemoveAllStatus();
                    break;
                // Add stays cleared after a category change until the next left-side selection
                // event recomputes it.
                case SelectType.ChangeContactType:
                    this.btnAdd.Enabled = false;
                    this.btnRemove.Enabled = RemoveStatus();
                    if (!filterConditions.IsOnlyOne)
                    {
                        this.btnRemoveAll.Enabled = RemoveAllStatus();
                        this.btnAddAll.Enabled = AddAllStatus();
                    }

                    break;
                case SelectType.ClickLeft:
                    this.btnAdd.Enabled = AddStatus();
                    this.btnRemove.Enabled = RemoveStatus();
                    if (!filterConditions.IsOnlyOne)
                    {
                        this.btnRemoveAll.Enabled = RemoveAllStatus();
                        this.btnAddAll.Enabled = AddAllStatus();
                    }
                    break;
                case SelectType.ClickRight:
                    // A right-side item was just clicked, so Remove is enabled without querying
                    // the list.
                    this.btnRemove.Enabled = true;
                    this.btnAdd.Enabled = AddStatus();
                    if (!filterConditions.IsOnlyOne)
                    {
                        this.btnRemoveAll.Enabled = RemoveAllStatus();
                        this.btnAddAll.Enabled = AddAllStatus();
                    }
                    break;
                case SelectType.DoubleClickLeft:
                    this.btnAdd.Enabled = false;
                    this.btnRemove.Enabled = RemoveStatus();
                    if (!filterConditions.IsOnlyOne)
                    {
                        this.btnRemoveAll.Enabled = RemoveAllStatus();
                        this.btnAddAll.Enabled = AddAllStatus();
                    }
                    break;
                case SelectType.DoubleClickRight:
                    this.btnRemove.Enabled = false;
                    this.btnAdd.Enabled = AddStatus();
                    if (!filterConditions.IsOnlyOne)
                    {
                        this.btnRemoveAll.Enabled = RemoveAllStatus();
                        this.btnAddAll.Enabled = AddAllStatus();
                    }
                    break;
                case SelectType.Remove:
                    this.btnRemove.Enabled = RemoveStatus();
                    this.btnAdd.Enabled = AddStatus();
                    if (!filterConditions.IsOnlyOne)
                    {
                        this.btnRemoveAll.Enabled = RemoveAllStatus();
                        this.btnAddAll.Enabled = AddAllStatus();
                    }
                    break;
                // Remove and remove-all are both disabled outright, because the right list is now
                // empty.
                case SelectType.RemoveAll:
                    this.btnRemove.Enabled = false;
                    this.btnRemoveAll.Enabled = false;
                    this.btnAdd.Enabled = AddStatus();
                    // After clearing the right list, add-all is enabled without checking whether
                    // the current type has any contacts.
                    this.btnAddAll.Enabled = true;
                    break;                
            }
        }

        private bool AddAllStatus()
        {
            //如果将当前类型下的所有联系人全部添加到右边列表的话,右边为空,则全部添加按钮可用，否则不可用
            List<IContact> lists=GetSelectContactTypeList(this.selectContactType);
            // Except uses the contacts' default equality, not the mobile, email or chatter rules
            // in FindContact. It returns false when every contact of the current type is already
            // on the right, including when the type has none. For example, with 3 colleagues of
            // which 2 are selected, 1 remains and the result is true.
            if (lists.Except(this.selectedContactListControl1.ContactList).ToList().Count == 0)
            {               
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only when the right list exists and holds at least one contact. Its
        /// selection does not matter.
        /// </summary>
        private bool RemoveAllStatus()
        {
            //如果右边列表不为空,可以点击全部移除按钮
            if (this.selectedContactListControl1.ContactList != null && this.selectedContactListControl1.ContactList.Count != 0)
            {
                return true;
            }          
            return false;
        }

        /// <summary>
        /// Depends only on the right list's focused item, not on how many contacts that list holds.
        /// </summary>
        private bool RemoveStatus()
        {
            //右边的列表中有选中的,可以点击移除按钮
            if (selectedContactListControl1.SelectItem != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the left list's highlighted set, not the single focused item. Except uses default
        /// equality and also collapses duplicates. For example, with two highlighted contacts of
        /// which one is already on the right, one remains and Add is enabled; with both already on
        /// the right, the count is 0 and Add is disabled.
        /// </summary>
        private bool AddStatus()
        {
            //左边列表中有选中的并且选中的联系人不等右边列表中的联系人或者完全不包含右边列表中的联系人的时候，可以点击添加按钮
            if (this.contactListControl1.SelectItemList==null || this.contactListControl1.SelectItemList.Except(this.selectedContactListControl1.ContactList).ToList().Count==0)
            {
                return false;
            }
            return true;
        }
        #endregion                      
    }
}
