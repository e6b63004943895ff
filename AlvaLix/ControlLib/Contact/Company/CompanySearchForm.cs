/*
 * A modal picker that loads every company on a background thread, then lets the user narrow the
 * list by keyword and confirm one entry. The constructor wires events and creates the loader
 * thread, which starts on Load. The loader fills companies and companyManager, then runs the
 * text-changed handler on the UI thread. That handler filters, binds a name-sorted list and
 * updates the record count. OK stores the selected company in Company and closes with
 * DialogResult.OK, and closing aborts a still-running loader.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AlSkin.AlControl;
using AlvaLix.Common;
using AlvaLix.Entities.Impl;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
using AlvaLix.Services;
using AlvaLix.Services.Contact;
using AlvaLix.Skin;
using AlvaLix.WinFormControl;
using ButtonBase = AlvaLix.Skin.ButtonBase;

namespace AlvaLix.ControlLib.Contact.Company
{
    public class CompanySearchForm : BottomBarFormBase
    {
        #region "Forms Variables"

        private IContainer components;
        private AlTextBox keyWordTextBox;
        private Label label1;
        private Label recCountLabel;
        private ListBoxEx companyListView;
        private ColumnHeader columnHeader1;
        private ButtonBase btnCancel;
        private ButtonBase btnOk;

        #endregion

        #region "Private Variables"

        /// <summary>
        /// Stays null until the loader thread assigns it, and the keyword handler returns early
        /// while it is null.
        /// </summary>
        private IEnumerable<Entities.Impl.Company> companies;
        private ICompanyManager companyManager;
        /// <summary>
        /// Marked as a background thread, so it does not keep the process alive after the form is
        /// gone.
        /// </summary>
        private Thread loadDataThread;

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof (CompanySearchForm));
            keyWordTextBox = new AlTextBox();
            label1 = new Label();
            recCountLabel = new Label();
            companyListView = new ListBoxEx();
            columnHeader1 = new ColumnHeader();
            btnCancel = new ButtonBase();
            btnOk = new ButtonBase();
            SuspendLayout();
            // 
            // keyWordTextBox
            // 
            keyWordTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            keyWordTextBox.BackColor = Color.Transparent;
            keyWordTextBox.DefaultString = "";
            keyWordTextBox.Ico = null;
            keyWordTextBox.IcoPadding = new Padding(3, 3, 0, 0);
            keyWordTextBox.Isico = false;
            keyWordTextBox.Lines = new string[0];
            keyWordTextBox.Location = new Point(97, 43);
            keyWordTextBox.MaxLength = 32767;
            keyWordTextBox.Multiline = true;
            keyWordTextBox.Name = "keyWordTextBox";
            keyWordTextBox.PasswordChar = '\0';
            keyWordTextBox.ReadOnly = false;
            keyWordTextBox.ScrollBars = ScrollBars.None;
            keyWordTextBox.SetDefaultString = false;
            keyWordTextBox.Size = new Size(265, 25);
            keyWordTextBox.TabIndex = 39;
            keyWordTextBox.UseSystemPasswordChar = false;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.BackColor = Color.Transparent;
            label1.Location = new Point(20, 49);
            label1.Name = "label1";
            label1.Size = new Size(77, 12);
            label1.TabIndex = 40;
            label1.Text = "检索关键字：";
            // 
            // recCountLabel
            // 
            recCountLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            recCountLabel.AutoSize = true;
            recCountLabel.BackColor = Color.Transparent;
            recCountLabel.Location = new Point(18, 412);
            recCountLabel.Name = "recCountLabel";
            recCountLabel.Size = new Size(95, 12);
            recCountLabel.TabIndex = 44;
            recCountLabel.Text = "检索到{0}条记录";
            // 
            // companyListView
            // 
            companyListView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            companyListView.Location = new Point(12, 73);
            companyListView.Name = "companyListView";
            companyListView.DrawMode = DrawMode.OwnerDrawVariable;
            companyListView.Size = new Size(348, 325);
            companyListView.TabIndex = 45;
            // 
            // columnHeader1
            // 
            columnHeader1.Text = "往来单位";
            columnHeader1.Width = 120;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            btnCancel.BackColor = Color.Transparent;
            btnCancel.Location = new Point(287, 407);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 47;
            btnCancel.Text = "取消(&C)";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += btnCancel_Click;
            // 
            // btnOk
            // 
            btnOk.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            btnOk.BackColor = Color.Transparent;
            btnOk.Location = new Point(206, 407);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(75, 23);
            btnOk.TabIndex = 46;
            btnOk.Text = "确定(&O)";
            btnOk.UseVisualStyleBackColor = false;
            btnOk.Click += btnOk_Click;
            // 
            // CompanySearchForm
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(374, 441);
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(companyListView);
            Controls.Add(recCountLabel);
            Controls.Add(label1);
            Controls.Add(keyWordTextBox);
            Icon = ((Icon) (resources.GetObject("$this.Icon")));
            Name = "CompanySearchForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = @"往来单位检索";
            Controls.SetChildIndex(keyWordTextBox, 0);
            Controls.SetChildIndex(label1, 0);
            Controls.SetChildIndex(recCountLabel, 0);
            Controls.SetChildIndex(companyListView, 0);
            Controls.SetChildIndex(btnOk, 0);
            Controls.SetChildIndex(btnCancel, 0);
            ResumeLayout(false);
            PerformLayout();
        }

        public CompanySearchForm()
        {
            InitializeComponent();
            keyWordTextBox.TextChanged += keyWordTextBox_TextChanged;
            FormClosed += CompanySearchForm_FormClosed;
            // Double-clicking a row goes through btnOk_Click, so it passes the same selection
            // check as the OK button.
            companyListView.DoubleClick += (a, c) => btnOk.PerformClick();
            loadDataThread = new Thread(InitialDataSouce);
            loadDataThread.IsBackground = true;
            // Started once the window exists: the thread hands its result over through Invoke.
            Load += delegate { loadDataThread.Start(); };
        }

        /// <summary>
        /// 初始化数据源
        /// </summary>
        private void InitialDataSouce()
        {
            ContactManagerFacade.CompanyGroupManager.FindAll();
            ContactManagerFacade.CompanyManager.FindAll();
            companyManager = ContactManagerFacade.CompanyManager;
            companies = companyManager.GetAll();
            // Runs on the loader thread, so list and label updates are marshalled through Invoke.
            // A closed form aborts this thread first. The list is bound through the keyword
            // typed so far, which also sets the record count.
            companyListView.Invoke(new EventHandler(keyWordTextBox_TextChanged), new object[] {keyWordTextBox, EventArgs.Empty});
        }

        private void keyWordTextBox_TextChanged(object sender, EventArgs e)
        {
            // The keyword is trimmed and lower-cased, and each field is lower-cased before the
            // substring test. For example, " AB " becomes "ab" and matches a ShortName of "ABC
            // Ltd" even when Name lacks it.
            string txtInput = keyWordTextBox.Text.Trim().ToLower();
            // Until the loader has the companies, there is nothing to search; it binds the
            // keyword typed by then.
            if (companies == null)
            {
                return;
            }

            IEnumerable<Entities.Impl.Company> result = null;
            if (txtInput.Length > 0)
            {
                // Deferred query: it runs during BindDataToListView.
                result = from cp in companies
                         where ((!string.IsNullOrEmpty(cp.QuickSearchCode) && cp.QuickSearchCode.ToLower().Contains(txtInput)) ||
                                (!string.IsNullOrEmpty(cp.ShortName) && cp.ShortName.ToLower().Contains(txtInput)) || cp.Name.ToLower().Contains(txtInput))
                         select cp;
            }
            else
            {
                // An empty keyword shows every company from a fresh GetAll call rather than the
                // cached companies sequence.
                result = companyManager.GetAll();
            }

            BindDataToListView(result);
            SetLabelRecCount();
        }

        private void BindDataToListView(IEnumerable<Entities.Impl.Company> companies)
        {
            // Redraw is suspended while the list is cleared and refilled, and EndUpdate restores
            // it once all items are added.
            companyListView.BeginUpdate();
            companyListView.Items.Clear();
            //需要按单位名称顺序排序
            IEnumerable<Entities.Impl.Company> tmpCompanies = from c in companies orderby c.Name select c;
            foreach (Entities.Impl.Company cp in tmpCompanies)
            {
                // Each item keeps the Company object as its value and the name as its text, and
                // btnOk_Click reads the object back from the value.
                var li = new ListItem(cp, cp.Name);
                companyListView.Items.Add(li);
            }
            companyListView.EndUpdate();
        }

        /// <summary>
        /// 设置检索到的记录数
        /// </summary>
        private void SetLabelRecCount()
        {
            // The message from MSG159 is used as a format string, and its {0} receives the item
            // count now in the list, which replaces the designer placeholder text.
            recCountLabel.Text = string.Format(AppMessage.GetMessage(Resources.MSG159), companyListView.Items.Count);
        }

        private Entities.Impl.Company company;

        /// <summary>
        /// Null until OK succeeds, and it stays null after Cancel or a plain close.
        /// </summary>
        public Entities.Impl.Company Company
        {
            get { return company; }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // With no row selected, an information message is shown and the dialog stays open.
            if (companyListView.SelectedItem == null)
            {
                MessageBoxHelper.ShowInformation(this, AppMessage.GetMessage(Resources.MSG160));
                return;
            }
            var li = companyListView.SelectedItem as ListItem;
            company = li.Value as Entities.Impl.Company;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void CompanySearchForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The IsAlive check leaves a loader that has already finished untouched.
            if (loadDataThread != null && loadDataThread.IsAlive)
                loadDataThread.Abort();
        }

    }
}
