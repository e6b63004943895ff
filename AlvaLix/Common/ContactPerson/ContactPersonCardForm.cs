/*
 * Shows a small, always-on-top card for one colleague without taking focus, through a single
 * lazily created instance. Setting ContactPerson fills the name, the info lines, the photo and the
 * call buttons at once. The form listens to the static colleague dictionary and rebinds when the
 * shown colleague changes, which is how a photo requested by BindData appears later. Dispose
 * removes the subscription made in the constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Impl.Base;
using AlvaLix.Services;
using AlvaLix.Skin;

namespace AlvaLix.Common.ContactPerson
{
    /// <summary>
    /// 同事名片：头像（vCard 照片，没有时按性别的默认头像并向服务器请求）、姓名、签名、部门、职位、电话、邮箱，拨打电话、手机的按钮
    /// </summary>
    public class ContactPersonCardForm : CardFormBase
    {
        /// <summary>
        /// This is the shared card. Instance replaces it once the previous one has been disposed.
        /// </summary>
        private static ContactPersonCardForm instance;
        private readonly PictureBox picHeaderPhoto = new PictureBox();
        private readonly Label lblName = new Label();
        private readonly Label lblInfo = new Label();
        private readonly ContactButton.CallByTelButton btnTelephone = new ContactButton.CallByTelButton();
        private readonly ContactButton.CallByMobileButton btnMobile = new ContactButton.CallByMobileButton();
        private IContact contactPerson;

        private ContactPersonCardForm()
        {
            BackColor = Color.White;
            ClientSize = new Size(280, 180);
            ShowInTaskbar = false;
            TopMost = true;
            picHeaderPhoto.SetBounds(10, 10, 60, 60);
            picHeaderPhoto.SizeMode = PictureBoxSizeMode.StretchImage;
            lblName.SetBounds(80, 10, 190, 36);
            lblName.Font = new Font(Font, FontStyle.Bold);
            lblInfo.SetBounds(10, 76, 260, 100);
            // The two call buttons sit at the right edge: 250 + 20 = 270, which is inside the
            // 280-pixel client width.
            btnTelephone.SetBounds(226, 50, 20, 20);
            btnMobile.SetBounds(250, 50, 20, 20);
            Controls.AddRange(new Control[] { picHeaderPhoto, lblName, lblInfo, btnTelephone, btnMobile });
            Colleague.All.DicChanged += All_DicChanged;
        }

        public static ContactPersonCardForm Instance
        {
            get
            {
                if (instance == null || instance.IsDisposed)
                {
                    instance = new ContactPersonCardForm();
                }
                return instance;
            }
        }

        /// <summary>
        /// 获取或设置确定窗体是否会弹出
        /// </summary>
        public bool PopUp { get; set; }

        /// <summary>
        /// Every assignment rebinds at once, even when the same contact is set again.
        /// </summary>
        public IContact ContactPerson
        {
            get { return contactPerson; }
            set
            {
                contactPerson = value;
                BindData();
            }
        }

        /// <summary>
        /// The card is shown without activation so it does not take focus from the window the user
        /// is in.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        private void BindData()
        {
            IColleague colleague = contactPerson as IColleague;
            // Only colleagues are bound. Any other contact leaves the previous name, info, photo
            // and buttons in place, while ContactPerson already holds the new value.
            if (colleague == null)
            {
                return;
            }
            IChatter chatter = colleague.Chatter;
            // The signature goes on a second line only when the colleague has a chatter.
            lblName.Text = colleague.Name + (chatter == null ? string.Empty : Environment.NewLine + chatter.Signature);
            lblInfo.Text = string.Format("部门：{0}\r\n职位：{1}\r\n电话：{2}  手机：{3}\r\n邮箱：{4}",
                colleague.Department == null ? string.Empty : colleague.Department.Name, colleague.PositionNames,
                colleague.FullTelphoneNo, colleague.Mobile, colleague.Email);
            Image photo = colleague.PhotoBinval;
            if (photo == null)
            {
                photo = colleague.Sex == AlvaLix.Enums.Sex.Female ? AlvaLix.Resource.Properties.Resources.HeaderPhotoFemale : AlvaLix.Resource.Properties.Resources.HeaderPhoto;
                // Each bind that still finds no photo sends a new request, and the reply comes
                // back through All_DicChanged.
                ManagerFacade.StructureManager.RequestPhoto(colleague);
            }
            picHeaderPhoto.Image = photo;
            btnTelephone.Contact = colleague;
            btnMobile.Contact = colleague;
        }

        private void All_DicChanged(object sender, DicChangedEventArgs<long, IColleague> e)
        {
            // The photo answer arrives off the UI thread as an ItemChanged of the colleague shown.
            if (e.ChangedType != ListChangedType.ItemChanged || contactPerson == null || e.Value.Id != contactPerson.Id || !IsHandleCreated)
            {
                return;
            }
            // BeginInvoke needs a created handle, hence that check. It returns without waiting for
            // BindData to run.
            BeginInvoke(new MethodInvoker(BindData));
        }

        protected override void Dispose(bool disposing)
        {
            // Without this, the static event would keep this form reachable and would keep calling
            // BindData on a disposed instance.
            Colleague.All.DicChanged -= All_DicChanged;
            base.Dispose(disposing);
        }
    }
}
