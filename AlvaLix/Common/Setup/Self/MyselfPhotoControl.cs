/*
 * Settings page for the user's head photo. A browsed file or a picked system photo goes through
 * SetPhoto, which keeps a 96×96 copy, shows it and marks the page changed. Excute sends that copy
 * to the profile manager and blocks until the reply callback signals or ten seconds pass. It
 * updates mySelfChatter.HeadPhoto only on a result reply.
 */
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using agsXMPP.protocol.client;
using agsXMPP.protocol.iq.vcard;
using AlvaLix.Services;

namespace AlvaLix.Common.Setup.Self
{
    /// <summary>
    /// 头像：从系统头像中选择或打开图片文件，保存到服务器上的名片（vCard）
    /// </summary>
    public class MyselfPhotoControl : SetupPageBase
    {
        private readonly PictureBox picPhoto = new PictureBox();
        /// <summary>
        /// Holds the 96×96 copy awaiting upload; it stays null until SetPhoto runs.
        /// </summary>
        private Image newPhoto;

        /// <summary>
        /// Builds no controls; only the titled constructor lays out the page.
        /// </summary>
        public MyselfPhotoControl()
        {
        }

        public MyselfPhotoControl(string title)
            : base(title)
        {
            picPhoto.SetBounds(20, 46, 80, 80);
            picPhoto.SizeMode = PictureBoxSizeMode.StretchImage;
            picPhoto.BorderStyle = BorderStyle.FixedSingle;
            picPhoto.Image = mySelfChatter.HeadPhoto;
            Button btnBrowse = new Skin.ButtonBase { Text = "浏览...", Location = new Point(115, 103), Size = new Size(75, 23) };
            btnBrowse.Click += delegate
            {
                using (OpenFileDialog dialog = new OpenFileDialog { Filter = "图片文件|*.jpg;*.jpeg;*.png;*.bmp;*.gif" })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        SetPhoto(Image.FromFile(dialog.FileName));
                    }
                }
            };
            Controls.AddRange(new Control[] { picPhoto, btnBrowse });
            // 系统头像在程序旁的 Resources/HeadPhotos 中，没有这个文件夹时只能打开文件
            if (Directory.Exists(Path.Combine(Application.StartupPath, "Resources", "HeadPhotos")))
            {
                SystemPhotoControl systemPhotos = new SystemPhotoControl();
                systemPhotos.SetBounds(20, 136, 380, 200);
                // The image format reported by the picker is not used, because SetPhoto rescales
                // every image the same way.
                systemPhotos.SelectPhotoChanged += (image, format) => SetPhoto(image);
                Controls.Add(systemPhotos);
            }
        }

        private void SetPhoto(Image image)
        {
            // The 96×96 bitmap is shown stretched into the 80×80 box.
            picPhoto.Image = newPhoto = new Bitmap(image, 96, 96);
            IsChanged = true;
        }

        /// <summary>
        /// 在保存线程上等服务器答复，失败时把原因交给设置窗口显示
        /// </summary>
        public override bool Excute(ref string errorMsg)
        {
            if (!IsChanged)
            {
                return true;
            }
            Photo photo = new Photo();
            photo.Image = newPhoto;
            IQ reply = null;
            ManualResetEvent answered = new ManualResetEvent(false);
            // The callback stores the reply before setting the event that WaitOne below waits on.
            ManagerFacade.MyProfileManager.SetHeadPhoto(photo, delegate(object sender, IQ iq, object data) { reply = iq; answered.Set(); });
            answered.WaitOne(10000);
            // A null reply means the wait timed out before the callback ran. Any reply type other
            // than result, such as an error, also counts as failure.
            if (reply == null || reply.Type != IqType.result)
            {
                errorMsg = "设置头像失败！";
                return false;
            }
            mySelfChatter.HeadPhoto = newPhoto;
            IsChanged = false;
            return true;
        }
    }
}
