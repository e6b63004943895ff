/*
 * Draws one contact row in a search drop-down: an icon from imageList1, the contact's name, and
 * the matched search value aligned to the right edge. The icon key comes from sex and online state
 * for chat-wrapper contacts, and from sex alone for other contacts.
 */
using System.Drawing;
using System.Windows.Forms;

using AlvaLix.Entities;
using AlvaLix.Entities.Impl;

namespace AlvaLix.Main.Search
{
    public class ContactItem : ComboBoxItemBase
    {
        /// <summary>
        /// Chat-wrapper contacts get presence-aware icons, and all other contacts get the plain
        /// contact icons.
        /// </summary>
        private Image GetContactInfo(IContact contact)
        {
            Image headerPhotoPath = null;
            if (contact is IChatterWrapper)
            {
                IChatterWrapper chatterWrapper = contact as IChatterWrapper;
                headerPhotoPath = GetChatterWrapperHeaderPhoto(chatterWrapper);
            }
            else
            {
                headerPhotoPath = GetContactPhoto(contact);
            }
            return headerPhotoPath;
        }


        /// <summary>
        /// Key is sex prefix plus state, so a male Busy chatter gives "maleBusy"; a null Chatter
        /// gives "maleOffline" or "femaleOffline". Any other state leaves just "male" or "female",
        /// and a key missing from imageList1 yields null.
        /// </summary>
        private Image GetChatterWrapperHeaderPhoto(IChatterWrapper chatterWrapper)
        {
            Image photo = null;
            string photoName= string.Empty;
            if (chatterWrapper.Chatter != null)
            {
                photoName = chatterWrapper.Sex == AlvaLix.Enums.Sex.Male ? "male" : "female";
                if (chatterWrapper.Chatter.OnlineState == OnlineStatus.Online)
                {
                    photoName += "Online";
                }
                else if (chatterWrapper.Chatter.OnlineState == OnlineStatus.Busy)
                {
                    photoName += "Busy";
                }
                else if (chatterWrapper.Chatter.OnlineState == OnlineStatus.Left)
                {
                    photoName += "Left";
                }
                else if (chatterWrapper.Chatter.OnlineState == OnlineStatus.Offline)
                {
                    photoName += "Offline";
                }
            }
            else
            {
                photoName = chatterWrapper.Sex == AlvaLix.Enums.Sex.Male ? "maleOffline" : "femaleOffline";
            }
            if (!string.IsNullOrEmpty(photoName))
            {
                int index = imageList1.Images.IndexOfKey(photoName);
                if (index >= 0)
                {
                    photo = imageList1.Images[index];
                }
            }
            return photo;
        }

        /// <summary>
        /// No sex value leaves the key empty and returns null; Male gives "contact_male" and any
        /// other value gives "contact_female".
        /// </summary>
        private Image GetContactPhoto(IContact contact)
        {
            Image photo = null;
            string photoName=string.Empty;
            if (contact.Sex.HasValue)
            {
                if (contact.Sex == AlvaLix.Enums.Sex.Male && contact.Sex.HasValue)
                {
                    photoName = "contact_male";
                }
                else
                {
                    photoName = "contact_female";
                }
            }
            if (!string.IsNullOrEmpty(photoName))
            {
                int index = imageList1.Images.IndexOfKey(photoName);
                photo = imageList1.Images[index];
            }
            return photo;
        }

        /// <summary>
        /// Draws after the base painting, placing the name at x=22 to clear the icon drawn at
        /// (0,2).
        /// </summary>
        public override void DoPaint(PaintEventArgs e)
        {
            base.DoPaint(e);
            System.Drawing.Image img = GetContactInfo(this.DataSouce.Contact);
            string text = this.DataSouce.Contact.Name;
            #region 绘制

            System.Drawing.Graphics g = e.Graphics;
            if (img != null)
            {
                g.DrawImage(img, new System.Drawing.Point(0, 2));
            }
            SolidBrush sbrush = new SolidBrush(this.foreColor);
            g.DrawString(text, this.font, sbrush, new Point(22, 3));
            // The right-to-left flag makes the point at Width-2 the text's right end, so the
            // search value grows leftward from the edge.
            StringFormat sformat = new StringFormat(StringFormatFlags.DirectionRightToLeft);
            g.DrawString(this.dataSouce.SearchValue, this.font, sbrush, new Point(this.Width - 2, 3), sformat);
            g.Dispose();
            sbrush.Dispose();
            if (img != null)
                img.Dispose();
            #endregion
        }
    }
}
