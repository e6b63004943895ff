/*
 * A user control that shows the signed-in user's avatar beside a status panel and a signature
 * control. On load it sizes the avatar from the server arguments, takes the current user from the
 * session, draws the avatar for that user's online state and subscribes to the user's photo and
 * status change events. Status changes are moved to the UI thread, then redraw the avatar and
 * select the matching status menu item. Both handlers are removed when the window handle is
 * destroyed. Clicking the avatar opens or activates the shared setup window.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities;
using AlvaLix.Enums;
using AlvaLix.Common.Setup;
using AlvaLix.Resource.Properties;
using static AlvaLix.Services.ManagerFacade;
using System.Drawing;
using AlvaLix.Tools;

namespace AlvaLix.Main
{
    public class StatusBar : UserControl
    {
        #region 初始化变量

        private MyselfChatter myselfchatter;
       private PictureBox picHeaderPhoto;
        private SignatureControl1 signatureControl1;
       private AlvaLix.Main.Header.StatusPanel1 statusPanel;
       private IContainer components;
        #endregion

        #region 构造器

        public StatusBar()
        {
            this.InitializeComponent();
        }

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // In the designer nothing below runs, so the control keeps only its designed layout.
            if (this.DesignMode)
            {
                return;
            }

            //头像图片大小
            AlvaLix.Xmpp.Protocol.Iq.Sys.ServerArgs args = SystemManager.ServerArgs;
            if (args != null)
            {
                // Replaces the 50x50 size set in InitializeComponent.
                picHeaderPhoto.Size = args.SmallPhotoSize;
            }

            this.myselfchatter = SessionManager.Myself;

            // When there is no current user, no events are subscribed and the avatar stays empty.
            if (myselfchatter != null)
            {
                SetChatterHeadPhoto(myselfchatter.OnlineState);
                myselfchatter.OnHeadPhotoChanged += Myself_OnPhotoChanged;
                myselfchatter.OnStatusChanged += Myself_OnStatusChanged;
            }
     
            return;
        }

        private void Myself_OnStatusChanged(object sender, OnlineStatusEventArgs e)
        {
            //当前是否正在UI线程中执行
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the update and returns at once, so the handler finishes
                // before the UI changes.
                this.BeginInvoke(new Action<OnlineStatus>(this.UpdateUIWhenStatusChanged), e.NewStatus);
                return;
            }
            this.UpdateUIWhenStatusChanged(e.NewStatus);
        }

       private void UpdateUIWhenStatusChanged(OnlineStatus status)
        {
            //更新头像
            SetChatterHeadPhoto(status);

            //更新状态菜单
            this.statusPanel.SelectStatusMenuItem(status);

            // Processes queued window messages so the new avatar and menu repaint before this
            // returns.
            Application.DoEvents();
        }

       private void SetChatterHeadPhoto(OnlineStatus currStatus)
        {
            //获取原始头像 
            Image image = GetHeaderPhoto(currStatus);

            // BackgroundImage holds the photo and Image holds a status badge drawn over it; any
            // status not listed here leaves both images as they were.
            switch (currStatus)
            {
                case OnlineStatus.Busy:
                    picHeaderPhoto.BackgroundImage = image;
                    picHeaderPhoto.Image = Resources.chat_busy;
                    break;
                case OnlineStatus.Left:
                    picHeaderPhoto.BackgroundImage = image;
                    picHeaderPhoto.Image = Resources.chat_left;
                    break;
                case OnlineStatus.Offline:
                    // The photo is copied into a new Bitmap and that copy is grayed.
                    picHeaderPhoto.BackgroundImage = ImageGrayClass.ImageToGray(new Bitmap(image));
                    picHeaderPhoto.Image = null;
                    break;
                case OnlineStatus.Online:
                    picHeaderPhoto.BackgroundImage = image;
                    picHeaderPhoto.Image = null;
                    break;
                default:
                    break;
            }
        }
   
        /// <summary>
       /// 获取头像图片
        /// </summary>
       public Image GetHeaderPhoto(OnlineStatus currStatus)
        {
            // Relies on myselfchatter, which is set in OnLoad.
            Image image = myselfchatter.HeadPhoto;
            if (image == null)
            {
                //默认头像
                if (myselfchatter.Sex.HasValue)
                {
                    Sex? sex = myselfchatter.Sex;
                    // Only Sex.Male gets the male default; any other set value gets the female one.
                    image = (sex.GetValueOrDefault() == Sex.Male) && sex.HasValue ? Resources.HeaderPhoto : Resources.HeaderPhotoFemale;
                }
                else
                {
                    // With no sex set, the male default is used.
                    image = Resources.HeaderPhoto;
                }

                // The vCard is requested only when not offline, and again on every redraw while no
                // photo is set.
                if (currStatus != OnlineStatus.Offline)
                {
                    //请求自己头像
                    ChatManager.RequestVcard(myselfchatter);
                }
            }
            return image;
        }


        //用户头像发生变更
        private void Myself_OnPhotoChanged(object sender, System.EventArgs e)
        {
            // Redraws with the current state, because the badge and the graying depend on it.
            SetChatterHeadPhoto(myselfchatter.OnlineState);
        }

        private void picHeaderPhoto_Click(object sender, EventArgs e)
        {
            // A hidden window is switched to the SELF panel and shown; a visible one is only
            // brought to the front, keeping its panel.
            SetupForm setupform = SetupForm.GetInstance();
            if (!setupform.Visible)
            {
                setupform.ChangePanel(SetupForm.SetupFormType.SELF);
                setupform.Show();
            }
            else
            {
                setupform.Activate();
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Undoes the OnLoad subscriptions so the current user object stops calling this
            // control once its handle is gone.
            if (this.myselfchatter != null)
            {
                this.myselfchatter.OnHeadPhotoChanged -= this.Myself_OnPhotoChanged;
                this.myselfchatter.OnStatusChanged -= this.Myself_OnStatusChanged;
            }
            base.OnHandleDestroyed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The avatar sits at the left; the status panel and the signature sit to its right, and
        /// the signature is anchored on all sides so it resizes with the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.picHeaderPhoto = new System.Windows.Forms.PictureBox();
            this.statusPanel = new AlvaLix.Main.Header.StatusPanel1();
            this.signatureControl1 = new AlvaLix.Main.SignatureControl1();
            ((System.ComponentModel.ISupportInitialize)(this.picHeaderPhoto)).BeginInit();
            this.SuspendLayout();
            // 
            // picHeaderPhoto
            // 
            this.picHeaderPhoto.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picHeaderPhoto.Location = new System.Drawing.Point(6, 5);
            this.picHeaderPhoto.Name = "picHeaderPhoto";
            this.picHeaderPhoto.Size = new System.Drawing.Size(50, 50);
            this.picHeaderPhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picHeaderPhoto.TabIndex = 0;
            this.picHeaderPhoto.TabStop = false;
            this.picHeaderPhoto.Click += new System.EventHandler(this.picHeaderPhoto_Click);
            // 
            // statusPanel
            // 
            this.statusPanel.BackColor = System.Drawing.Color.Transparent;
            this.statusPanel.Location = new System.Drawing.Point(65, 3);
            this.statusPanel.Margin = new System.Windows.Forms.Padding(0);
            this.statusPanel.Name = "statusPanel";
            this.statusPanel.Size = new System.Drawing.Size(229, 23);
            this.statusPanel.TabIndex = 4;
            // 
            // signatureControl1
            // 
            this.signatureControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.signatureControl1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.signatureControl1.Location = new System.Drawing.Point(66, 32);
            this.signatureControl1.Name = "signatureControl1";
            this.signatureControl1.Signature = "";
            this.signatureControl1.Size = new System.Drawing.Size(240, 21);
            this.signatureControl1.TabIndex = 3;
            // 
            // StatusBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.statusPanel);
            this.Controls.Add(this.signatureControl1);
            this.Controls.Add(this.picHeaderPhoto);
            this.Name = "StatusBar";
            this.Size = new System.Drawing.Size(317, 60);
            ((System.ComponentModel.ISupportInitialize)(this.picHeaderPhoto)).EndInit();
            this.ResumeLayout(false);
        }


    }
}
