/*
 * Shows a pop-up card with either a colleague's or a company's details, kept as a lazily built
 * singleton reached only through Instance. Assigning ContactPerson or ContactCompany fills one
 * shared set of labels and points the call, SMS and e-mail buttons at that contact, so whichever
 * was assigned later owns them. The constructor subscribes to colleague updates, which refresh the
 * header photo on the UI thread, and to the user's own state changes, which close the card. Hiding
 * keeps the instance, while closing removes both subscriptions, disposes the card and clears the
 * singleton so the next access starts fresh. A 400 ms timer hides the card once the cursor is
 * outside it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.ControlLib;
using AlvaLix.Entities;
using AlvaLix.Entities.Contact;
using AlvaLix.Entities.Help;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Impl.Base;
using AlvaLix.Enums;
using SyviZo.Interface;
using AlvaLix.Main;
using AlvaLix.Resource.Properties;
using AlvaLix.Services;
using AlvaLix.Skin;
using AlvaLix.Tools;
using AlvaLix.Xmpp.Protocol.Iq.Sys;
using ContactButton = AlvaLix.Common.ContactButton;
using AlvaLix.Resource;
using AlvaLix.Tools.VOIP;
namespace AlvaLix.Common.ContactPerson
{

    public partial class ContactCompanyCardForm : CardFormBase
    {
        /// <summary>
        /// Cleared on mouse leave, on loss of visibility, on the detail click, by SetFormHide and
        /// in OnClosed.
        /// </summary>
        private bool popUp = false; //当前弹出窗口的状态
        public bool PopUp
        {
            get { return popUp; }
            set { popUp = value; }
        }
        /// <summary>
        /// Delegate over LoadApp, created in the constructor before RefreshApplicationPlugins runs.
        /// </summary>
        private LoadAppHandler InvokeLoadApp;
        /// <summary>
        /// Shared click handler for plugin buttons; btn_ClickApp runs the IApplication held in the
        /// clicked control's Tag.
        /// </summary>
        private System.EventHandler app;
        private ContactCompanyCardForm()
        {
            InitializeComponent();
             // The timer is not started here; its Tick handler turns it off again once the cursor
             // has left the card.
             cardCloseDelayTimer = new System.Windows.Forms.Timer();
            cardCloseDelayTimer.Interval = 400;
            cardCloseDelayTimer.Tick += new System.EventHandler(cardCloseDelayTimer_Tick);
            ServerArgs serverArgs = ManagerFacade.SystemManager.ServerArgs;

            // Colleague.All is reached through the type, so this subscription keeps the card
            // reachable until OnClosed removes it.
            Colleague.All.DicChanged += new DicChangedEventHandler<Int64, IColleague>(All_DicChanged);
            // Any change of the user's own online state closes the card. Events raised off the UI
            // thread are marshalled with BeginInvoke before Close is called.
            ManagerFacade.SessionManager.Myself.OnStateChanged += this.Myself_OnStateChanged;

            this.MouseLeave += new System.EventHandler(this.ContactCompanyCardForm_MouseLeave);
            // Runs after InitializeComponent, so the controls it localizes already exist.
            LanguageManager.SetLanguage(LanguageManager.CurrentLanguage, this, this.GetType());


            this.app = new System.EventHandler(this.btn_ClickApp);
            InvokeLoadApp = new LoadAppHandler(LoadApp);
            RefreshApplicationPlugins();
        }
        private void Myself_OnStateChanged(object sender, OnlineStatusEventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Re-enters this handler on the UI thread, where InvokeRequired is false and Close
                // runs.
                BeginInvoke(new EventHandler<OnlineStatusEventArgs>(this.Myself_OnStateChanged), sender, e);
            }
            else
            {
                this.Close();
            }
        }
        /// <summary>
        /// Built lazily on first access. The constructor is private, so this is the only way to get
        /// a card.
        /// </summary>
        static ContactCompanyCardForm instance = null;
        /// <summary>
        /// There is no locking around the check-and-create, so it is meant to be used from the UI
        /// thread, the thread that will own the card's controls.
        /// </summary>
        public static ContactCompanyCardForm Instance
        {
            get
            {
                if (instance == null)
                    instance = new ContactCompanyCardForm();
                return ContactCompanyCardForm.instance;
            }
        }
        /// <summary>
        /// Public; the Tick handler clears Enabled once the cursor is outside the card's bounds.
        /// </summary>
        public System.Windows.Forms.Timer cardCloseDelayTimer;
        IContact contactPerson;
        public IContact ContactPerson
        {
            set
            {
                // Assigning the same reference again does not rebind, so fresh data for the same
                // object needs a different value assigned first.
                if (value == this.contactPerson)
                    return;
                this.contactPerson = value;
                
                // Only colleagues get their labels filled. Every assignment still re-points the
                // call, SMS and e-mail buttons.
                if (contactPerson is IColleague)
                    BindData(contactPerson as IColleague);
                ;
                // Reads the field assigned above, so it has to come after that assignment.
                SetCommunicationButtonStatus();
            }
            get { return contactPerson; }
        }
        IContact contactCompany;
        public IContact ContactCompany
        {
            set
            {
                if (value == this.contactCompany)
                    return;
                this.contactCompany = value;
                // A company value that is not ISearchCompany leaves the labels showing whatever
                // was bound before.
                if (contactCompany is ISearchCompany)
                    BindCompanyData(contactCompany as ISearchCompany);
                ;
                // The buttons are shared with ContactPerson, so whichever of the two was assigned
                // last owns them.
                SetCompanyCommunicationButtonStatus();
            }
            get { return contactCompany; }
        }
        private void All_DicChanged(object sender, DicChangedEventArgs<Int64, IColleague> e)
        {
            // Only an ItemChanged for the colleague currently shown, with a photo present,
            // refreshes the picture. Other colleagues and removals are ignored.
            if (e.ChangedType == System.ComponentModel.ListChangedType.ItemChanged && contactPerson != null && e.Value.Id == contactPerson.Id)
            {
                // Only the event's value is tested here; the image actually shown comes from
                // GetHeaderPhoto(contactPerson).
                if (e.Value.PhotoBinval != null)
                {

                    if (this.InvokeRequired)
                    {
                        // The delegate reads contactPerson when it runs, not when it is queued, so
                        // if the card was switched to another contact in between, that contact's
                        // photo is shown.
                        MethodInvoker method = delegate()
                        {
                            // The old image is disposed before it is replaced. This is sound only
                            // because GetHeaderPhoto always hands back a copy.
                            if (this.picHeaderPhoto.Image != null)
                                this.picHeaderPhoto.Image.Dispose();
                            this.picHeaderPhoto.Image = GetHeaderPhoto(contactPerson);
                        };
                        this.BeginInvoke(method);
                    }
                    else
                    {
                        if (this.picHeaderPhoto.Image != null)
                            this.picHeaderPhoto.Image.Dispose();
                        this.picHeaderPhoto.Image = GetHeaderPhoto(contactPerson);
                    }
                }
            }
        }

        public Image GetHeaderPhoto(IContact chatter)
        {
            Image result = null;
            if (chatter is IColleague)
            {
                result = (chatter as IColleague).PhotoBinval;
            }
            else if (chatter is IFriend)
            {
                // A friend's photo is taken from the colleague wrapper of its Chatter.
                IColleague colleague = (chatter as IFriend).Chatter.GetWrapper<IColleague>();
                result = colleague.PhotoBinval;
            }
            // With no photo, a placeholder is chosen by sex (an unset sex counts as male) and the
            // real photo or vCard is requested so a later update can replace it.
            if (result == null)
            {
                if (chatter.Sex == AlvaLix.Enums.Sex.Male || chatter.Sex == null)
                    result = AlvaLix.Resource.Properties.Resources.HeaderPhoto;
                else
                    result = AlvaLix.Resource.Properties.Resources.HeaderPhotoFemale;
                // A contact that is neither colleague nor friend gets the placeholder, and no
                // request is sent.
                if (chatter is IColleague)
                {
                 
                    ManagerFacade.StructureManager.RequestPhoto(chatter as IColleague);
                }
                else if (chatter is IFriend)
                {
                    ManagerFacade.ChatManager.RequestVcard((chatter as IFriend).Chatter);
                }
            }
            // A clone is returned so the caller owns it and may dispose it without touching the
            // colleague's PhotoBinval or the shared resource image.
            return result.Clone() as Image;
        }

        private void SetCommunicationButtonStatus()
        {
            btnCallMobile.Contact = contactPerson;
            btnEmail.Contact = contactPerson;
            btnSms.Contact = contactPerson;
            // Read once here and reused for the message button below.
            bool myIsOnLine = ManagerFacade.SessionManager.Myself.IsOnline;
            if (myIsOnLine && ManagerFacade.SessionManager.Myself.SipAccount != null && ManagerFacade.PermissionManager.CanContact(ContactToolType.Video))
            {
                PhoneStatus.SipRegisterState registerState = SIPForm2.Instance.RegisterState;
            }
            // For a contact that is not an IChatterWrapper, btnMsg keeps whatever Enabled state it
            // had before.
            if (contactPerson is IChatterWrapper)
            {
                IChatterWrapper wrapper = contactPerson as IChatterWrapper;
                if (wrapper.Chatter == null)
                {
                    this.btnMsg.Enabled = false;
                }
                else
                {
                    // Messaging is allowed only while online and never to oneself, compared by
                    // bare JID.
                    this.btnMsg.Enabled = myIsOnLine && wrapper.Chatter.Jid.Bare != ((Chatter)SessionManager.Instance.Myself).Jid.Bare;

                }
            }
        }

        private void SetCompanyCommunicationButtonStatus()
        {
            // btnMsg is not touched here, so it keeps the state from the last person assigned.
            btnCallMobile.Contact = contactCompany;
            btnEmail.Contact = contactCompany;
            btnSms.Contact = contactCompany;
        }
        /// <summary>
        /// 当窗体关闭时，在内存中释放
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // A new delegate instance still removes the earlier subscription, because delegate
            // removal matches on target and method.
            Colleague.All.DicChanged -= new DicChangedEventHandler<Int64, IColleague>(All_DicChanged);
            ManagerFacade.SessionManager.Myself.OnStateChanged -= this.Myself_OnStateChanged;
            DisposeUi();
            popUp = false;
            // The singleton is disposed and cleared after every close, so the next Instance access
            // builds a fresh card with its own subscriptions and timer.
            if (instance != null)
            {
                // Calls the override below directly, which also stops and releases the delay
                // timer.
                instance.Dispose(true);
                instance = null;
            }
            
        }
        private void BindData(IColleague colleague)
        {//加载名片的信息
            // The title shows the JID user in brackets only when the colleague has a chat account.
            if (colleague.Chatter != null)
                this.Text = string.Format("{0}({1})的名片", colleague.Name, colleague.Chatter.Jid.User);
            else
                this.Text = string.Format("{0}的名片", colleague.Name);
            // Only tested for null; the header picture itself is set by the colleague update
            // handler.
            Image image = colleague.PhotoBinval;
            if (image == null)
            {
                // The photo is requested at most once per colleague, and only while online.
                if (!colleague.VcardRequested && ManagerFacade.SessionManager.Myself.IsOnline)
                {
                    ManagerFacade.StructureManager.RequestPhoto(colleague);
                }
            }

            // A colleague without a department shows an empty label.
            this.lblDepartment.Text = colleague.Department == null ? string.Empty : colleague.Department.Name;
            this.lblPosition.Text = colleague.PositionNames;
            // When HaveMobile is false, the label is cleared instead of keeping the previous
            // contact's number.
            this.lblMobile.Text = colleague.HaveMobile ? colleague.Mobile : string.Empty;
            // For example, a Chatter whose ShortNO is "" or null gives an empty label, and so does
            // a colleague with no Chatter.
            this.lblShortNo.Text = colleague.Chatter == null || string.IsNullOrEmpty(colleague.Chatter.ShortNO) ? string.Empty : colleague.Chatter.ShortNO;
            this.txbEmail.Text = colleague.HaveEmail ? colleague.Email : string.Empty;
            // The type label comes from a message resource, not from the colleague.
            this.lbType.Text = AppMessage.GetMessage(AlvaLix.Resource.Properties.Resources.MSG163);
            this.lbNikename.Text = colleague.Name;
            
        }
        private void BindCompanyData(ISearchCompany company)
        {
          // Company fields go into the same labels the colleague card uses. For example,
          // lblDepartment carries the description and lblShortNo the address.
          this.Text = string.Format("{0}的名片", company.CompanyName);
          
            // picHeaderPhoto is not changed here, so it keeps whatever image it last showed.
            Image image = company.PhotoBinval;
            this.lblDepartment.Text = company.Description;
            this.lblPosition.Text = company.Telephone;
            this.lblMobile.Text = company.Photo;
            this.lblShortNo.Text = company.CompanyAddress;
            this.txbEmail.Text = company.Email;
            // lbType, which a colleague card fills from a message resource, shows the company's
            // DepartmentName here.
            this.lbType.Text = company.DepartmentName;
            this.lbNikename.Text = company.Name;

        }



        private void picClose_Click(object sender, EventArgs e)
        {//关闭名片
            // Closing rather than hiding ends this instance; see OnClosed.
            this.Close();
        }

       
        private void ContactCompanyCardForm_MouseLeave(object sender, EventArgs e)
        {
            popUp = false;
        }

      

        private void btnCall_Click(object sender, EventArgs e)
        {
            this.SetFormHide();
            // Dials the person's Telephone, not the Mobile shown in lblMobile, and hides the card
            // first.
            ContactTools.Call(contactPerson, contactPerson.Telephone);
        }
        private void btnMsg_Click(object sender, EventArgs e)
        {
            this.SetFormHide();
        }
        private void lbDetail_Click(object sender, EventArgs e)
        {
            popUp = false;
            // Contacts that are not IChatterWrapper do nothing beyond clearing popUp.
            if (this.contactPerson is IChatterWrapper)
            {
                IChatterWrapper wrapper = this.contactPerson as IChatterWrapper;
                IChatter chatter = wrapper.Chatter;
                MyselfChatter myself = ManagerFacade.SessionManager.Myself;
                // Opening the details of oneself shows the own-profile form instead of the contact
                // detail form.
                if (chatter.Jid.Bare.Equals(myself.Jid.Bare))
                {
                    MyselfDetailForm.Show();
                }
                else
                {
                    SingletonFormManager<ContactPeronDetailForm>.Show(wrapper);
                }
            }
        }
        /// <summary>
        /// Hides rather than closes, so the singleton and its subscriptions stay alive for the next
        /// pop-up.
        /// </summary>
        private void SetFormHide()
        {
            this.Hide();
            this.popUp = false;
        }

        private void SetButtonEnable(IContact contact)
        {
        }

        private void ContactCompanyCardForm_VisibleChanged(object sender, EventArgs e)
        {
            // Covers every hide path, including the delay timer's, which does not touch popUp
            // itself.
            if (!this.Visible)
                popUp = false;
        }

        private void btn_ClickApp(object sender, EventArgs e)
        {
            // Controls whose Tag is not an IApplication are ignored.
            IApplication plugin = ((Control)sender).Tag as IApplication;
            if (plugin != null)
                plugin.Action();
        }
        #region 应用插件

        #region 接口属性
        public void RefreshApplicationPlugins()
        {
            
        }
        public void LoadApp(SyviZo.Interface.IApplication plugin)
        {

        }

        #endregion

        #region 接口方法
        /// <summary>
        /// Expands the first {...} token, then recurses for the rest. For example,
        /// "a={MyJidBare}&amp;b={TargetJidBare}" has both tokens filled in. An unknown first token,
        /// or a "}" before the first "{", stops expansion and returns the text unchanged from that
        /// point.
        /// </summary>
        private string ExplainVar(string arg)
        {
            string strReturn = arg;
            int varBegIndex = arg.IndexOf("{");
            int varEndIndex = arg.IndexOf("}");
            if (varBegIndex > -1 && varEndIndex > varBegIndex)
            {
                // Example: "x{MyJidBare}y" gives varBegIndex 1 and varEndIndex 11, so strPre is
                // "x", strSuf is Substring(12, 1) = "y" and arg is Substring(1, 11) =
                // "{MyJidBare}".
                string strPre = arg.Substring(0, varBegIndex);
                string strSuf = arg.Substring(varEndIndex + 1, arg.Length - varEndIndex - 1);
                arg = arg.Substring(varBegIndex, varEndIndex - varBegIndex + 1);
                if (arg == "{TargetJidBare}")
                {
                    // {TargetJidBare} requires ContactPerson to be set and to map to a colleague
                    // with a Chatter.
                    strReturn = strPre + Colleague.GetColleague(this.ContactPerson.Id).Chatter.Jid.Bare + strSuf;
                    // The whole result is scanned again, substituted text included, so later
                    // tokens are expanded one per call.
                    strReturn = this.ExplainVar(strReturn);
                }
                else if (arg == "{MyJidBare}")
                {
                    strReturn = strPre + ManagerFacade.SessionManager.Myself.Jid.Bare + strSuf;
                    strReturn = this.ExplainVar(strReturn);
                }
            }
            return strReturn;
        }
        public void AddApplicationPlugins(string appName, string pluginKey, object pluginObj, Image image = null)
        {
           
        }



        public void DisposeUi() { }


        #endregion

        #endregion
        

        private List<SyviZo.Interface.IApplication> acs;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Polled every 400 ms. The card hides only once the cursor is outside its bounds, and the
        /// timer then stops itself.
        /// </summary>
        private void cardCloseDelayTimer_Tick(object sender, EventArgs e)
        {
            // Bounds of a top-level form and Cursor.Position are both in screen coordinates, so
            // they compare directly.
            if (!Instance.Bounds.Contains(Cursor.Position))
            {
                cardCloseDelayTimer.Enabled = false;
                Instance.Hide();
            }
        }

        /// <summary>
        /// Same photo refresh as the update handler, disposing the displayed image first. It must
        /// run on the UI thread.
        /// </summary>
        void cs()
        {
            if (this.picHeaderPhoto.Image != null)
                this.picHeaderPhoto.Image.Dispose();
            this.picHeaderPhoto.Image = GetHeaderPhoto(contactPerson);
        }


        #region 组件设计器生成的代码

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The timer is created in the constructor rather than through components, so it is
            // stopped and released here separately.
            if (cardCloseDelayTimer != null)
            {
                cardCloseDelayTimer.Stop();
                cardCloseDelayTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the sample texts set here are replaced by BindData or BindCompanyData,
        /// and btnMsg starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactCompanyCardForm));
            this.lblDepartment = new System.Windows.Forms.Label();
            this.lblMobile = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblPosition = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txbEmail = new System.Windows.Forms.Label();
            this.lbNikename = new System.Windows.Forms.Label();
            this.lbType = new System.Windows.Forms.Label();
            this.btnMsg = new AlvaLix.Skin.ButtonBase();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnEmail = new ContactButton.SendEmailButton();
            this.btnCallMobile = new ContactButton.CallByMobileButton();
            this.btnSms = new ContactButton.SendSmsButtuon();
            this.lblShortNo = new System.Windows.Forms.Label();
            this.lblShortNoName = new System.Windows.Forms.Label();
            this.picHeaderPhoto = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHeaderPhoto)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDepartment
            // 
            this.lblDepartment.AutoSize = true;
            this.lblDepartment.BackColor = System.Drawing.Color.Transparent;
            this.lblDepartment.Font = new System.Drawing.Font("宋体", 9F);
            this.lblDepartment.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDepartment.Location = new System.Drawing.Point(71, 79);
            this.lblDepartment.Name = "lblDepartment";
            this.lblDepartment.Size = new System.Drawing.Size(41, 12);
            this.lblDepartment.TabIndex = 2;
            this.lblDepartment.Text = "研发部";
            // 
            // lblMobile
            // 
            this.lblMobile.AutoSize = true;
            this.lblMobile.BackColor = System.Drawing.Color.Transparent;
            this.lblMobile.Font = new System.Drawing.Font("宋体", 9F);
            this.lblMobile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMobile.Location = new System.Drawing.Point(71, 121);
            this.lblMobile.Name = "lblMobile";
            this.lblMobile.Size = new System.Drawing.Size(71, 12);
            this.lblMobile.TabIndex = 2;
            this.lblMobile.Text = "13800000000";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(14, 79);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "部门：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label4.Location = new System.Drawing.Point(14, 121);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 5;
            this.label4.Text = "手机：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(14, 163);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 5;
            this.label5.Text = "邮件：";
            // 
            // lblPosition
            // 
            this.lblPosition.AutoSize = true;
            this.lblPosition.BackColor = System.Drawing.Color.Transparent;
            this.lblPosition.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPosition.Location = new System.Drawing.Point(71, 100);
            this.lblPosition.Name = "lblPosition";
            this.lblPosition.Size = new System.Drawing.Size(65, 12);
            this.lblPosition.TabIndex = 12;
            this.lblPosition.Text = "研发工程师";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(14, 100);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 11;
            this.label6.Text = "职务：";
            // 
            // txbEmail
            // 
            this.txbEmail.AutoSize = true;
            this.txbEmail.BackColor = System.Drawing.Color.Transparent;
            this.txbEmail.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.txbEmail.Location = new System.Drawing.Point(71, 163);
            this.txbEmail.Name = "txbEmail";
            this.txbEmail.Size = new System.Drawing.Size(77, 12);
            this.txbEmail.TabIndex = 13;
            this.txbEmail.Text = "user@mail.example";
            // 
            // lbNikename
            // 
            this.lbNikename.AutoSize = true;
            this.lbNikename.BackColor = System.Drawing.Color.Transparent;
            this.lbNikename.ForeColor = System.Drawing.Color.FromArgb(0, 92, 177);
            this.lbNikename.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbNikename.Location = new System.Drawing.Point(67, 22);
            this.lbNikename.Name = "lbNikename";
            this.lbNikename.Size = new System.Drawing.Size(29, 12);
            this.lbNikename.TabIndex = 39;
            this.lbNikename.Text = "李四";
            // 
            // lbType
            // 
            this.lbType.AutoSize = true;
            this.lbType.BackColor = System.Drawing.Color.Transparent;
            this.lbType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbType.Location = new System.Drawing.Point(68, 49);
            this.lbType.Name = "lbType";
            this.lbType.Size = new System.Drawing.Size(11, 12);
            this.lbType.TabIndex = 40;
            this.lbType.Text = " ";
            // 
            // btnMsg
            // 
            this.btnMsg.BackColor = System.Drawing.Color.Transparent;
            this.btnMsg.Image = ((System.Drawing.Image)(resources.GetObject("btnMsg.Image")));
            this.btnMsg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMsg.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnMsg.Location = new System.Drawing.Point(225, 46);
            this.btnMsg.Name = "btnMsg";
            this.btnMsg.Size = new System.Drawing.Size(60, 20);
            this.btnMsg.TabIndex = 44;
            this.btnMsg.Text = "   消息  ";
            this.btnMsg.UseVisualStyleBackColor = false;
            this.btnMsg.Visible = false;
            this.btnMsg.Click += new System.EventHandler(this.btnMsg_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox1.Location = new System.Drawing.Point(9, 73);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(288, 1);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 46;
            this.pictureBox1.TabStop = false;
            // 
            // btnEmail
            // 
            this.btnEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEmail.BackColor = System.Drawing.Color.Transparent;
            this.btnEmail.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.btnEmail.FlatAppearance.BorderSize = 0;
            this.btnEmail.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnEmail.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(194, 224, 255);
            this.btnEmail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEmail.Image = ((System.Drawing.Image)(resources.GetObject("btnEmail.Image")));
            this.btnEmail.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnEmail.Location = new System.Drawing.Point(274, 162);
            this.btnEmail.Name = "btnEmail";
            this.btnEmail.Size = new System.Drawing.Size(17, 16);
            this.btnEmail.TabIndex = 9;
            this.btnEmail.TabStop = false;
            this.btnEmail.UseVisualStyleBackColor = false;
            // 
            // btnCallMobile
            // 
            this.btnCallMobile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCallMobile.BackColor = System.Drawing.Color.Transparent;
            this.btnCallMobile.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.btnCallMobile.FlatAppearance.BorderSize = 0;
            this.btnCallMobile.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCallMobile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(194, 224, 255);
            this.btnCallMobile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCallMobile.Image = ((System.Drawing.Image)(resources.GetObject("btnCallMobile.Image")));
            this.btnCallMobile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCallMobile.Location = new System.Drawing.Point(245, 117);
            this.btnCallMobile.Name = "btnCallMobile";
            this.btnCallMobile.Size = new System.Drawing.Size(16, 16);
            this.btnCallMobile.TabIndex = 6;
            this.btnCallMobile.TabStop = false;
            this.toolTip1.SetToolTip(this.btnCallMobile, "拨打手机");
            this.btnCallMobile.UseVisualStyleBackColor = false;
            // 
            // btnSms
            // 
            this.btnSms.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSms.BackColor = System.Drawing.Color.Transparent;
            this.btnSms.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.btnSms.FlatAppearance.BorderSize = 0;
            this.btnSms.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSms.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(194, 224, 255);
            this.btnSms.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSms.Image = ((System.Drawing.Image)(resources.GetObject("btnSms.Image")));
            this.btnSms.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSms.Location = new System.Drawing.Point(274, 118);
            this.btnSms.Name = "btnSms";
            this.btnSms.Size = new System.Drawing.Size(16, 16);
            this.btnSms.TabIndex = 7;
            this.btnSms.TabStop = false;
            this.toolTip1.SetToolTip(this.btnSms, "发送短信息");
            this.btnSms.UseVisualStyleBackColor = false;
            // 
            // lblShortNo
            // 
            this.lblShortNo.AutoSize = true;
            this.lblShortNo.BackColor = System.Drawing.Color.Transparent;
            this.lblShortNo.Font = new System.Drawing.Font("宋体", 9F);
            this.lblShortNo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblShortNo.Location = new System.Drawing.Point(71, 142);
            this.lblShortNo.Name = "lblShortNo";
            this.lblShortNo.Size = new System.Drawing.Size(23, 12);
            this.lblShortNo.TabIndex = 2;
            this.lblShortNo.Text = "888";
            // 
            // lblShortNoName
            // 
            this.lblShortNoName.AutoSize = true;
            this.lblShortNoName.BackColor = System.Drawing.Color.Transparent;
            this.lblShortNoName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblShortNoName.Location = new System.Drawing.Point(14, 142);
            this.lblShortNoName.Name = "lblShortNoName";
            this.lblShortNoName.Size = new System.Drawing.Size(53, 12);
            this.lblShortNoName.TabIndex = 5;
            this.lblShortNoName.Text = "联系人：";
            // 
            // picHeaderPhoto
            // 
            this.picHeaderPhoto.BackColor = System.Drawing.Color.Transparent;
            this.picHeaderPhoto.Location = new System.Drawing.Point(12, 17);
            this.picHeaderPhoto.Name = "picHeaderPhoto";
            this.picHeaderPhoto.Size = new System.Drawing.Size(50, 50);
            this.picHeaderPhoto.TabIndex = 47;
            this.picHeaderPhoto.TabStop = false;
            // 
            // ContactCompanyCardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(19, 174, 233);
            this.BacklightLTRB = new System.Drawing.Rectangle(10, 90, 10, 80);
            this.ClientSize = new System.Drawing.Size(305, 190);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnMsg);
            this.Controls.Add(this.lbType);
            this.Controls.Add(this.lbNikename);
            this.Controls.Add(this.txbEmail);
            this.Controls.Add(this.lblPosition);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btnEmail);
            this.Controls.Add(this.btnCallMobile);
            this.Controls.Add(this.btnSms);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblShortNoName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblShortNo);
            this.Controls.Add(this.lblMobile);
            this.Controls.Add(this.lblDepartment);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IconLocation = new System.Drawing.Point(12, 8);
            this.MaximumSize = new System.Drawing.Size(0, 0);
            this.Name = "ContactCompanyCardForm";
            this.ShowInTaskbar = false;
            this.TitleLocation = new System.Drawing.Point(30, 10);
            this.TopMost = true;
            this.VisibleChanged += new System.EventHandler(this.ContactCompanyCardForm_VisibleChanged);
            this.Controls.SetChildIndex(this.lblDepartment, 0);
            this.Controls.SetChildIndex(this.lblMobile, 0);
            this.Controls.SetChildIndex(this.lblShortNo, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.lblShortNoName, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.btnSms, 0);
            this.Controls.SetChildIndex(this.btnCallMobile, 0);
            this.Controls.SetChildIndex(this.btnEmail, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.lblPosition, 0);
            this.Controls.SetChildIndex(this.txbEmail, 0);
            this.Controls.SetChildIndex(this.lbNikename, 0);
            this.Controls.SetChildIndex(this.lbType, 0);
            this.Controls.SetChildIndex(this.btnMsg, 0);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHeaderPhoto)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblDepartment;
        private System.Windows.Forms.Label lblMobile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private ContactButton.SendEmailButton btnEmail;
        private ContactButton.CallByMobileButton btnCallMobile;
        private ContactButton.SendSmsButtuon btnSms;
        private System.Windows.Forms.Label lblPosition;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label txbEmail;
        private System.Windows.Forms.Label lbNikename;
        private System.Windows.Forms.Label lbType;
        private AlvaLix.Skin.ButtonBase btnMsg;
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// Shows the colleague's short number, or the company address on a company card.
        /// </summary>
        private System.Windows.Forms.Label lblShortNo;
        private System.Windows.Forms.Label lblShortNoName;
        /// <summary>
        /// Its image is replaced at run time by the photo refresh, with the previous Image disposed
        /// first; that relies on GetHeaderPhoto returning a clone.
        /// </summary>
        private System.Windows.Forms.PictureBox picHeaderPhoto;
        private AlvaLix.Skin.ButtonBase video;

        #endregion
    }
}
