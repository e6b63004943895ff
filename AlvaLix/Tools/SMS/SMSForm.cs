/*
 * Single window for sending text messages to contacts that have a mobile number. It keeps the
 * receivers in the contacts list, which a read-only ContactTextBox displays. On opening it loads
 * SMS templates on a pool thread and the balance through a callback. It sends the trimmed content
 * once permission, receivers and content are all present. Server replies come back through IQ
 * callbacks that switch to the UI thread, record the result in the local SMS log, show it and
 * refresh the balance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using agsXMPP;
using agsXMPP.protocol.client;
using AlvaLix.BusinessControl;
using AlvaLix.Common;
using AlvaLix.Common.Select;
using AlvaLix.ControlLib.Contact.Select;
using AlvaLix.Entities;
using AlvaLix.Entities.Help;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Tools.SMS;
using AlvaLix.Entities.Tools.SMS.Impl;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
using AlvaLix.Services;
using AlvaLix.Skin;
using AlvaLix.Xmpp.Protocol.Iq.Sms;
using ButtonBase = AlvaLix.Skin.ButtonBase;

namespace AlvaLix.Tools.SMS
{
    /// <summary>
    /// 发送短信：收信人（有手机号的联系人）、短信模板、内容、余额；经服务器发送，结果记入本地短信记录
    /// </summary>
    public class SMSForm : NormalFormBase
    {
        /// <summary>
        /// Shared instance behind Instance; it is recreated when missing or disposed, and
        /// DeleteInstance clears it.
        /// </summary>
        private static SMSForm instance;
        private List<IContact> contacts = new List<IContact>();
        private readonly ContactTextBox receiverTextBox = new ContactTextBox { ReadOnly = true, BackColor = SystemColors.Window };
        private readonly ComboBox templateComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Label" };
        private readonly TextBox contentTextBox = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical };
        private readonly Label balanceLabel = new Label { AutoSize = true, BackColor = Color.Transparent };
        private readonly Label resultLabel = new Label { AutoSize = true, BackColor = Color.Transparent };
        private readonly ButtonBase btnSend = new ButtonBase { Text = "发送(&S)" };

        public static SMSForm Instance
        {
            get
            {
                // A disposed form cannot be shown again, so the IsDisposed check gives the next
                // caller a fresh window instead of a dead one.
                if (instance == null || instance.IsDisposed)
                {
                    instance = new SMSForm();
                }
                return instance;
            }
        }

        public static void DeleteInstance()
        {
            if (instance != null)
            {
                instance.Dispose();
                instance = null;
            }
        }

        private SMSForm()
        {
            Text = AppMessage.GetMessage(Resources.MenuItemText14);
            ClientSize = new Size(420, 360);
            StartPosition = FormStartPosition.CenterScreen;
            ButtonBase btnSelect = new ButtonBase { Text = "选择...", Bounds = new Rectangle(340, 40, 66, 24) };
            ButtonBase btnClose = new ButtonBase { Text = "关闭(&C)", Bounds = new Rectangle(331, 326, 75, 24) };
            btnSend.Bounds = new Rectangle(246, 326, 75, 24);
            receiverTextBox.SetBounds(80, 40, 254, 22);
            templateComboBox.SetBounds(80, 72, 326, 22);
            contentTextBox.SetBounds(80, 104, 326, 180);
            balanceLabel.Location = new Point(80, 294);
            resultLabel.Location = new Point(16, 330);
            Controls.AddRange(new Control[] { NewLabel("收信人:", 44), NewLabel("短信模板:", 76), NewLabel("内容:", 108),
                receiverTextBox, btnSelect, templateComboBox, contentTextBox, balanceLabel, resultLabel, btnSend, btnClose });
            btnSelect.Click += delegate { SelectContacts(); };
            btnSend.Click += delegate { Send(); };
            btnClose.Click += delegate { Close(); };
            // Picking a template replaces the whole content with the template's text, discarding
            // whatever was typed.
            templateComboBox.SelectedIndexChanged += delegate
            {
                ListItem item = templateComboBox.SelectedItem as ListItem;
                if (item != null)
                {
                    contentTextBox.Text = ((ISmsTemplate)item.Value).Content;
                }
            };
            // SetDataSource takes the list by ref, and SetContactList passes it again each time
            // contacts is replaced by a new list.
            receiverTextBox.SetDataSource(ref contacts);
        }

        private static Label NewLabel(string text, int top)
        {
            return new Label { Text = text, AutoSize = true, BackColor = Color.Transparent, Location = new Point(16, top) };
        }

        public void SetContact(IContact contact)
        {
            SetContactList(new List<IContact> { contact });
        }

        /// <summary>
        /// 只收下有手机号的联系人
        /// </summary>
        public void SetContactList(IList<IContact> contactList)
        {
            // Contacts without a mobile number are dropped here, including one passed to
            // SetContact, which then leaves no receivers.
            contacts = contactList.Where(c => c.HaveMobile).ToList();
            receiverTextBox.SetDataSource(ref contacts);
        }

        public string SetSmsContent
        {
            set { contentTextBox.Text = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            RequestBalance();
            // RequestSmsTemplate runs on a pool thread. The combo box is filled afterwards on the
            // UI thread, and only if the window still has a handle and is not disposed.
            ThreadPool.QueueUserWorkItem(delegate
            {
                ManagerFacade.SmsManager.RequestSmsTemplate();
                if (IsHandleCreated && !IsDisposed)
                {
                    BeginInvoke(new MethodInvoker(delegate
                    {
                        templateComboBox.Items.Clear();
                        // Each item wraps a template with its Title shown (DisplayMember is
                        // Label), and the selection handler unwraps Value as ISmsTemplate.
                        templateComboBox.Items.AddRange(SmsTemplate.All.Values.Select(t => (object)new ListItem(t, t.Title)).ToArray());
                    }));
                }
            });
        }

        private void RequestBalance()
        {
            ManagerFacade.SmsManager.GetSmsBalance(BalanceCallback, null);
        }

        private void BalanceCallback(object sender, IQ iq, object data)
        {
            // Callbacks may arrive off the UI thread, so the method posts itself with the same
            // arguments to the UI thread and returns.
            if (InvokeRequired)
            {
                BeginInvoke(new IqCB(BalanceCallback), sender, iq, data);
                return;
            }
            SmsCountQuery query = iq.Query as SmsCountQuery;
            // The label changes only when the reply carries a count; otherwise the previous
            // balance stays.
            if (query != null && query.SmsCount != null)
            {
                balanceLabel.Text = "短信余额：" + query.SmsCount.UserBalance;
            }
        }

        private void SelectContacts()
        {
            using (SelectContactForm form = new SelectContactForm())
            {
                form.Conditions = new FilterConditions { HasMobile = true };
                if (DialogFormManager.ShowDialog(form, this) == DialogResult.OK)
                {
                    string errMsg = null;
                    // Union keeps the current receivers and adds new ones without duplicates by
                    // the contacts' equality; SetContactList then filters again by mobile number.
                    SetContactList(contacts.Union(form.GetResults(ref errMsg).OfType<IContact>()).ToList());
                }
            }
        }

        private void Send()
        {
            // Checks run in this order: permission, receivers, content. Only the first one that
            // fails is reported.
            string content = contentTextBox.Text.Trim();
            if (!ManagerFacade.PermissionManager.CanContact(ContactToolType.SMS))
            {
                MessageBoxHelper.ShowWarning(this, "您没有发送短信的权限！");
            }
            else if (contacts.Count == 0)
            {
                MessageBoxHelper.ShowWarning(this, AppMessage.GetMessage(Resources.MSG078));
            }
            else if (content.Length == 0)
            {
                MessageBoxHelper.ShowWarning(this, string.Format(Resources.MSG151, "短信内容"));
            }
            else
            {
                // The button stays disabled until SendCallback runs, so this window sends one
                // message at a time.
                btnSend.Enabled = false;
                resultLabel.Text = string.Empty;
                // The log gets its own copy of the receiver list, so later changes to contacts
                // don't alter what was recorded.
                SmsLog smsLog = new SmsLog(content, null, new List<IContact>(contacts));
                // The log is also passed as state so SendCallback can save it together with the
                // outcome.
                ManagerFacade.SmsManager.Send(smsLog, SendCallback, smsLog);
            }
        }

        private void SendCallback(object sender, IQ iq, object data)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new IqCB(SendCallback), sender, iq, data);
                return;
            }
            bool sent = iq.Type == IqType.result;
            // For example, an error reply with a condition and text gives the condition, a space,
            // then the text; a success, or an error without details, gives null.
            string errMsg = sent || iq.Error == null ? null : iq.Error.Condition + " " + iq.Error.ErrorText;
            ManagerFacade.SmsManager.SaveSmsLog((SmsLog)data, sent, errMsg);
            resultLabel.Text = sent ? "短信已发送。" : "短信发送失败：" + errMsg;
            btnSend.Enabled = true;
            // The balance is requested again after every reply, so the label is refreshed after
            // each send attempt.
            RequestBalance();
        }
    }
}
