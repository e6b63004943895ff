/*
 * Builds a fixed-size read-only profile window for one chatter wrapper, made of a photo box and a
 * single label of labelled lines. The photo falls back from the colleague's vCard photo, to the
 * chatter's head photo, to a default chosen by sex. Only colleagues trigger a request to the
 * server for their photo. The wrapper is also handed out as the form's singleton object.
 */
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.ControlLib;
using AlvaLix.Entities;
using AlvaLix.Services;
using AlvaLix.Skin;

namespace AlvaLix.Common.ContactPerson
{
    /// <summary>
    /// 同事、好友的详细资料（只读）：头像、姓名、签名、部门、职位和联系方式
    /// </summary>
    public class ContactPeronDetailForm : NormalFormBase, ISingletonForm
    {
        private readonly IChatterWrapper wrapper;

        public ContactPeronDetailForm(IChatterWrapper wrapper)
        {
            this.wrapper = wrapper;
            Text = wrapper.Name + " - " + AlvaLix.Resource.AppMessage.GetMessage(AlvaLix.Resource.Properties.Resources.MenuItemText16);
            ClientSize = new Size(360, 330);
            StartPosition = FormStartPosition.CenterScreen;
            // This is null for wrappers that are not colleagues. The colleague-only fields below
            // then fall back to the wrapper's own values.
            IColleague colleague = wrapper as IColleague;
            IChatter chatter = wrapper.Chatter;
            Image photo = colleague == null ? null : colleague.PhotoBinval;
            if (photo == null && chatter != null)
            {
                photo = chatter.HeadPhoto;
            }
            if (photo == null)
            {
                photo = wrapper.Sex == AlvaLix.Enums.Sex.Female ? AlvaLix.Resource.Properties.Resources.HeaderPhotoFemale : AlvaLix.Resource.Properties.Resources.HeaderPhoto;
                // Only colleagues have a photo requested. This window keeps showing the default
                // image it has now.
                if (colleague != null)
                {
                    ManagerFacade.StructureManager.RequestPhoto(colleague);
                }
            }
            PictureBox picPhoto = new PictureBox { Image = photo, SizeMode = PictureBoxSizeMode.StretchImage, Bounds = new Rectangle(16, 40, 80, 80) };
            Label info = new Label { BackColor = Color.Transparent, Bounds = new Rectangle(110, 40, 234, 274) };
            // The lines are joined with CRLF into one label. A missing chatter leaves the account
            // and signature lines empty, and a sex other than female or male leaves that line
            // empty.
            info.Text = string.Join("\r\n", new[] {
                "姓名：" + wrapper.Name,
                "性别：" + (wrapper.Sex == AlvaLix.Enums.Sex.Female ? "女" : wrapper.Sex == AlvaLix.Enums.Sex.Male ? "男" : string.Empty),
                "帐号：" + (chatter == null ? string.Empty : chatter.Jid.Bare),
                "签名：" + (chatter == null ? string.Empty : chatter.Signature),
                "部门：" + (colleague != null && colleague.Department != null ? colleague.Department.Name : wrapper.DepartmentName),
                "职位：" + (colleague != null ? colleague.PositionNames : wrapper.Position),
                "电话：" + wrapper.FullTelphoneNo,
                "手机：" + wrapper.Mobile,
                "传真：" + wrapper.Fax,
                "邮件：" + wrapper.Email,
                "地址：" + wrapper.Address,
                "描述：" + wrapper.Description });
            Controls.AddRange(new Control[] { picPhoto, info });
        }

        public ISingletonObject SingletonObject
        {
            get { return wrapper; }
        }
    }
}
