/*
 * Dialog for a company record. One loop lays out nine labelled text boxes and a group checklist,
 * and the boxes are filled from the company when one is given. An existing company's fields and
 * groups stay editable only under ModifyItem. Saving first checks the connection and the full
 * name. It then creates or saves through CompanyManager, passing the trimmed texts in label order
 * and the checked groups, and closes only on success.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Security;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
using AlvaLix.Services;
using AlvaLix.Services.Contact;
using AlvaLix.Skin;
using AlvaLix.Util;
using AlvaLix.WinFormControl;
using AlvaLix.Xmpp.Exceptions;
using ButtonBase = AlvaLix.Skin.ButtonBase;

namespace AlvaLix.ControlLib.Contact.Company
{
    /// <summary>
    /// 新建（company 为 null）、查看或修改往来单位；修改需有该单位的修改权限，新建只能放入有添加权限的分组
    /// </summary>
    public class CompanyForm : BottomBarFormBase, ISingletonForm
    {
        /// <summary>
        /// Order matters here: boxes[i] and the values passed to Create and Save follow these
        /// labels, so index 0 is the full name and index 2 the quick search code.
        /// </summary>
        private static readonly string[] labels = { "单位全称:", "单位简称:", "速查码:", "电话:", "邮件地址:", "传真:", "地址:", "网址:", "描述:" };
        private readonly TextBox[] boxes = new TextBox[labels.Length];
        private readonly CheckBoxComboBox groupComboBox = new CheckBoxComboBox();
        private readonly ICompany company;

        public CompanyForm(ICompany company)
        {
            this.company = company;
            Text = company == null ? AppMessage.GetMessage(Resources.MenuItemText26) : AppMessage.GetMessage(Resources.MenuItemText28) + "-->" + company.Name;
            // There is one 28 px row per label plus the group row: 80 + 10 × 28 = 360 px high.
            ClientSize = new Size(360, 80 + (labels.Length + 1) * 28);
            StartPosition = FormStartPosition.CenterScreen;
            // The loop runs one past the last label, and that extra row holds the group checklist
            // instead of a text box.
            for (int i = 0; i <= labels.Length; i++)
            {
                Controls.Add(new Label { Text = i < labels.Length ? labels[i] : "所属分组:", AutoSize = true, BackColor = Color.Transparent, Location = new Point(20, 44 + i * 28) });
                Control box = i < labels.Length ? boxes[i] = new TextBox() : (Control)groupComboBox;
                box.SetBounds(100, 40 + i * 28, 240, 22);
                Controls.Add(box);
            }
            boxes[0].LostFocus += delegate
            {
                // Fills the quick search code from the full name's Chinese spelling only when that
                // box is editable and still blank, so typed codes are kept.
                if (!boxes[2].ReadOnly && boxes[2].Text.Trim().Length == 0)
                {
                    boxes[2].Text = CNSpellTranslator.GetChineseSpell(boxes[0].Text.Trim());
                }
            };
            List<CompanyGroup> groups = ContactManagerFacade.CompanyGroupManager.GetAll();
            groupComboBox.DisplayMemberSingleItem = "Name";
            groupComboBox.DataSource = new ListSelectionWrapper<CompanyGroup>(company == null ? groups.Where(g => g.CheckPermission(FunctionWeight.AddItem)) : groups, "Name");
            // Both buttons sit 32 px above the bottom edge, which is y 328 for the 360 px height.
            ButtonBase btnSave = new ButtonBase { Text = "保存(&S)", Bounds = new Rectangle(180, ClientSize.Height - 32, 75, 24) };
            ButtonBase btnClose = new ButtonBase { Text = "关闭(&C)", Bounds = new Rectangle(265, ClientSize.Height - 32, 75, 24) };
            btnSave.Click += btnSave_Click;
            btnClose.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { btnSave, btnClose });
            if (company != null)
            {
                string[] values = { company.Name, company.ShortName, company.QuickSearchCode, company.Telephone, company.Email, company.Fax, company.Address, company.Website, company.Description };
                for (int i = 0; i < values.Length; i++)
                {
                    boxes[i].Text = values[i] ?? string.Empty;
                    boxes[i].ReadOnly = !company.CheckPermission(FunctionWeight.ModifyItem);
                }
                foreach (CompanyGroup g in ((Entities.Impl.Company)company).GroupsProxy.GetValues())
                {
                    SetGroupChecked(g, true);
                }
                // The first box's read-only state stands for the ModifyItem check, which is the
                // same for every box.
                groupComboBox.Enabled = btnSave.Visible = !boxes[0].ReadOnly;
            }
        }

        public ISingletonObject SingletonObject
        {
            get { return company; }
        }

        /// <summary>
        /// 只勾选指定的分组
        /// </summary>
        public void SetSelectedContactGroup(CompanyGroup g)
        {
            foreach (CheckBoxComboBoxItem item in groupComboBox.CheckBoxItems)
            {
                item.Checked = false;
            }
            SetGroupChecked(g, true);
        }

        private void SetGroupChecked(CompanyGroup g, bool check)
        {
            // Matches by reference, so a group missing from the checklist is left unchecked. On a
            // new form, that includes any group without AddItem.
            CheckBoxComboBoxItem item = groupComboBox.CheckBoxItems.FirstOrDefault(i => i.ComboBoxItem == g);
            if (item != null)
            {
                item.Checked = check;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (SessionManager.Instance.Disconnected)
            {
                MessageBoxHelper.ShowError(this, AppMessage.GetMessage(Resources.MSG236));
                return;
            }
            string[] v = boxes.Select(b => b.Text.Trim()).ToArray();
            if (v[0].Length == 0)
            {
                MessageBoxHelper.ShowError(this, string.Format(Resources.MSG151, "单位全称"));
                return;
            }
            // If no group is checked, the list passed on is empty.
            List<CompanyGroup> groups = groupComboBox.CheckBoxItems.Where(i => i.Checked).Select(i => (CompanyGroup)i.ComboBoxItem).ToList();
            try
            {
                if (company == null)
                {
                    ContactManagerFacade.CompanyManager.Create(v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7], v[8], groups);
                }
                else
                {
                    ContactManagerFacade.CompanyManager.Save(company.Id, v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7], v[8], groups);
                }
                Close();
            }
            catch (IqError err)
            {
                // Conflict means a company with this name already exists, and Forbidden means a
                // missing permission. In every error case the form stays open.
                if (err.Type == IqErrorType.Conflict)
                {
                    MessageBoxHelper.ShowError(this, string.Format("【{0}】信息已经存在，保存失败！", v[0]));
                }
                else if (err.Type == IqErrorType.Forbidden)
                {
                    MessageBoxHelper.ShowWarning(this, "您没有该操作的权限！");
                }
                else
                {
                    MessageBoxHelper.ShowError(this, err.Message);
                }
            }
        }
    }
}
