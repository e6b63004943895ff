/*
 * Supplies the parts of a contact picker: a search box, a contact-type combo, a list of candidate
 * contacts and a list of chosen contacts. The combo's SelectChanged carries a ContactType, which
 * ContactListControl.ChangeType loads and filters with the shared FilterConditions. Text from the
 * search box then narrows that cached set through Search. Both lists derive from ContactListBase,
 * which wraps a ListBox of ListItem entries whose Value is the IContact.
 * SelectedContactListControl keeps only one chosen contact when the conditions require just one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.Common.Select;
using AlvaLix.Entities;
using AlvaLix.Entities.Help;
using AlvaLix.Entities.Impl;
using AlvaLix.Services.Contact;

namespace AlvaLix.ControlLib.Contact.Select
{
    /// <summary>
    /// 查找输入框：文字改变时触发 TextValueChanged
    /// </summary>
    public class InputTextBox : TextBox
    {
        public event EventHandler TextValueChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Raised after the base handler, so subscribers already see the updated Text.
            if (TextValueChanged != null) TextValueChanged(this, e);
        }
    }

    /// <summary>
    /// 选择范围：按筛选条件列出可选的联系人类型
    /// </summary>
    public class ContactTypeListBox : ComboBox
    {
        public delegate void SelectChangedHandler(ContactType type);

        public event SelectChangedHandler SelectChanged;

        private FilterConditions conditions;

        public ContactTypeListBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public FilterConditions Conditions
        {
            get { return conditions; }
            set
            {
                // Replacing the conditions rebuilds the type list, and null leaves it empty. The
                // checks run in order, so IsColleague or IsChatterColleague wins over IsChatter:
                // IsChatter alone yields Colleague and Friend, and no flag set yields all five
                // entries with "全部" first.
                conditions = value;
                Items.Clear();
                if (value == null) return;
                if (value.IsColleague || value.IsChatterColleague)
                    Add(ContactType.Colleague, "同事");
                else if (value.IsChatter)
                {
                    Add(ContactType.Colleague, "同事");
                    Add(ContactType.Friend, "好友");
                }
                else if (value.IsPublicContact)
                    Add(ContactType.PublicContact, "外部联系人");
                else
                {
                    Add(ContactType.ColleagueAndPublicAndAddress, "全部");
                    Add(ContactType.Colleague, "同事");
                    Add(ContactType.Friend, "好友");
                    Add(ContactType.PrivateContact, "私人联系人");
                    Add(ContactType.PublicContact, "外部联系人");
                }
                // Before the handle exists, OnHandleCreated selects the first entry instead, so
                // SelectChanged fires once the control is live.
                if (IsHandleCreated) SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 窗体有了窗口句柄后才选中第一类（窗体用 BeginInvoke 响应选择）
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (Items.Count > 0 && SelectedIndex < 0) SelectedIndex = 0;
        }

        private void Add(ContactType type, string label)
        {
            Items.Add(new ListItem(type, label));
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            ListItem item = SelectedItem as ListItem;
            // Passes the ContactType stored in the item's Value to listeners; nothing is raised
            // when no item is selected.
            if (item != null && SelectChanged != null) SelectChanged((ContactType)item.Value);
        }
    }

    /// <summary>
    /// 联系人列表的公共部分
    /// </summary>
    public class ContactListBase : UserControl, IResultList
    {
        protected readonly ListBox listBox = new ListBox();
        private FilterConditions conditions;

        public event EventHandler SelectItemChanged;
        public event EventHandler SelectItemDoubleClick;

        public ContactListBase()
        {
            listBox.Dock = DockStyle.Fill;
            listBox.IntegralHeight = false;
            listBox.SelectionMode = SelectionMode.MultiExtended;
            listBox.SelectedIndexChanged += delegate { if (SelectItemChanged != null) SelectItemChanged(this, EventArgs.Empty); };
            listBox.DoubleClick += delegate { if (SelectItemDoubleClick != null) SelectItemDoubleClick(this, EventArgs.Empty); };
            Controls.Add(listBox);
        }

        public FilterConditions Conditions
        {
            get { return conditions; }
            set
            {
                conditions = value;
                // IsOnlyOne switches the list to single selection; null conditions allow extended
                // multi-selection.
                listBox.SelectionMode = value != null && value.IsOnlyOne ? SelectionMode.One : SelectionMode.MultiExtended;
            }
        }

        public IContact SelectItem
        {
            // Each item is a ListItem whose Value is an IContact, as built by ToItem; this returns
            // the first selected contact, or null.
            get { return listBox.SelectedItem == null ? null : (IContact)((ListItem)listBox.SelectedItem).Value; }
        }

        public List<IContact> SelectItemList
        {
            get { return listBox.SelectedItems.Cast<ListItem>().Select(i => (IContact)i.Value).ToList(); }
        }

        protected List<IContact> AllContacts
        {
            // A snapshot of every item in the list, selected or not.
            get { return listBox.Items.Cast<ListItem>().Select(i => (IContact)i.Value).ToList(); }
        }

        protected static ListItem ToItem(IContact contact)
        {
            return new ListItem(contact, contact.Name);
        }
    }

    /// <summary>
    /// 待选联系人列表：按类型列出符合筛选条件的联系人，可按姓名、速查码或手机号查找
    /// </summary>
    public class ContactListControl : ContactListBase, ISelectContactControl
    {
        private List<IContact> contacts = new List<IContact>();
        private string searchText = string.Empty;

        public TreeView CurrTree { get; set; }

        public ScrollBar VScrollBarEx { get; set; }

        public IEnumerable<IContact> SelectedContacts
        {
            get { return SelectItemList; }
        }

        public void ChangeType(ContactType type)
        {
            string error;
            // Contacts that fail Conditions.Validate are dropped, its error text is ignored, and
            // the rest are sorted by Name. The current search text is then applied again, so
            // switching type keeps the filter.
            contacts = Load(type).Where(c => Conditions == null || Conditions.Validate(c, out error)).OrderBy(c => c.Name).ToList();
            Search(searchText);
        }

        public void Search(string text)
        {
            // Null becomes empty and surrounding spaces are trimmed. BeginUpdate and EndUpdate
            // stop the list from redrawing after each added item.
            searchText = (text ?? string.Empty).Trim();
            listBox.BeginUpdate();
            listBox.Items.Clear();
            foreach (IContact c in contacts.Where(Matches))
            {
                listBox.Items.Add(ToItem(c));
            }
            listBox.EndUpdate();
        }

        private bool Matches(IContact c)
        {
            // Empty text matches every contact. Name and quick-search code match
            // case-insensitively anywhere, so "zh" matches a code "ZHS". The mobile number needs
            // an exact, case-sensitive substring, and null fields count as empty.
            return searchText.Length == 0
                || (c.Name ?? string.Empty).IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0
                || (c.QuickSearchCode ?? string.Empty).IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0
                || (c.Mobile ?? string.Empty).Contains(searchText);
        }

        private static IEnumerable<IContact> Load(ContactType type)
        {
            switch (type)
            {
                case ContactType.Colleague:
                    // Colleagues appear only when their department exists and allows access;
                    // friends appear only when Visible.
                    return Colleague.All.Values.Where(c => c.Department != null && c.Department.AllowAccess).Cast<IContact>();
                case ContactType.Friend:
                    return Friend.All.Values.Where(f => f.Visible).Cast<IContact>();
                case ContactType.PrivateContact:
                    return ContactManagerFacade.PrivateContactManager.GetAll().Cast<IContact>();
                case ContactType.PublicContact:
                    return ContactManagerFacade.PublicContactManager.GetAll().Cast<IContact>();
                case ContactType.ColleagueAndPublicAndAddress:
                    // The combined entry lists colleagues followed by public contacts, each
                    // filtered as in their own cases.
                    return Load(ContactType.Colleague).Concat(Load(ContactType.PublicContact));
                default:
                    return Enumerable.Empty<IContact>();
            }
        }
    }

    /// <summary>
    /// 已选联系人列表；只能选一人时新加入的替换原有的
    /// </summary>
    public class SelectedContactListControl : ContactListBase
    {
        public List<IContact> ContactList
        {
            get { return AllContacts; }
        }

        public void AddContact(IContact contact)
        {
            // Null and contacts already in the list are ignored. The duplicate check runs before
            // the single-choice clear, so adding the current choice again keeps it.
            if (contact == null || ContactList.Contains(contact)) return;
            // With IsOnlyOne the new contact replaces whatever was chosen before.
            if (Conditions != null && Conditions.IsOnlyOne) listBox.Items.Clear();
            listBox.Items.Add(ToItem(contact));
        }

        public void AddContacts(IEnumerable<IContact> contacts)
        {
            // The source is turned into a list first, then each contact goes through AddContact's
            // null, duplicate and single-choice rules.
            foreach (IContact contact in contacts.ToList())
            {
                AddContact(contact);
            }
        }

        public void RemoveSelected()
        {
            // Selected items are copied first because removing items changes SelectedItems while
            // it is being enumerated.
            foreach (object item in listBox.SelectedItems.Cast<object>().ToList())
            {
                listBox.Items.Remove(item);
            }
        }

        public void RemoveAll()
        {
            listBox.Items.Clear();
        }
    }
}
