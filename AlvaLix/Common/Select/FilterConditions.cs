/*
 * Holds a set of independent requirement flags for picking contacts and checks a single contact,
 * or a whole collection, against them. Each flag is set through its property. Validate tests only
 * the enabled flags, in a fixed order, and stops at the first one the contact fails, returning
 * false with a message that names the contact. The collection overload reuses the single-contact
 * check, and GetConferencePhone supplies the number that the conference check depends on. Flags
 * left false impose nothing, so a fresh instance accepts any contact.
 */
using System.Collections.Generic;
using AlvaLix.Entities;
using AlvaLix.Util;
using AlvaLix.Resource.Properties;
using AlvaLix.Entities.Impl;
namespace AlvaLix.Common.Select
{
    public class FilterConditions
    {
        /// <summary>
        /// 过滤规则：是否可以自己把自己选入。
        /// </summary>
        private bool canSelectSelf = true;

        public bool CanSelectSelf
        {
            get { return canSelectSelf; }
            set { canSelectSelf = value; }
        }
        
        /// <summary>
        /// When set, Validate accepts only a contact that is an IChatterWrapper with a non-null
        /// Chatter.
        /// </summary>
        private bool isChatter;

        /// <summary>
        /// 有传真
        /// </summary>
        private bool hasFax;

        /// <summary>
        /// 能加入会议
        /// </summary>
        private bool canJoinConference;

        /// <summary>
        /// When set, Validate rejects any contact that is not an IColleague.
        /// </summary>
        private bool isColleague;

        public bool HasFax
        {
            get { return hasFax; }
            set { hasFax = value; }
        }

        /// <summary>
        /// When set, the contact must be an IColleague and also have a linked Chatter. A failure
        /// reports the same message as the IsChatter check.
        /// </summary>
        private bool isChatterColleague;

        /// <summary>
        /// 外部联系人
        /// </summary>
        private bool isPublicContact;

        public bool IsPublicContact
        {
            get { return isPublicContact; }
            set { isPublicContact = value; }
        }

        public bool IsChatterColleague
        {
            get { return isChatterColleague; }
            set { isChatterColleague = value; }
        }
        public bool IsColleague
        {
            get { return isColleague; }
            set { isColleague = value; }
        }

        public bool IsChatter
        {
            get { return isChatter; }
            set { isChatter = value; }
        }

        public bool HasMobile
        {
            get { return hasMobile; }
            set { hasMobile = value; }
        }

        private bool hasMobile;

        public bool HasPhone
        {
            get { return hasPhone; }
            set { hasPhone = value; }
        }
        private bool hasPhone;

        public bool IsOnlyOne
        {
            get { return isOnlyOne; }
            set { isOnlyOne = value; }
        }

        public bool HasEmail
        {
            get { return hasEmail; }
            set { hasEmail = value; }
        }
        /// <summary>
        /// 是否只能选择一个人
        /// </summary>
        private bool isOnlyOne;

        /// <summary>
        /// 邮件
        /// </summary>
        private bool hasEmail;

        /// <summary>
        /// 能加入会议
        /// </summary>
        public bool CanJoinConference
        {
            get { return canJoinConference; }
            set { canJoinConference = value; }
        }

        /// <summary>
        /// 验证选择的联系人是否符合条件
        /// </summary>
        /// <param name="contact">联系人</param>
        /// <param name="errorMsg">错误消息</param>
        /// <returns><c>true</c> 符合</returns>
        public bool Validate(IContact contact,out string errorMsg)
        {
            errorMsg = string.Empty;
            // The checks run in this fixed order and return at the first failure, so a contact
            // that breaks several rules gets only the earliest message. For example, with
            // IsColleague and HasEmail both set, a non-colleague without email gets the colleague
            // message.
            if (isColleague && (!(contact is IColleague)))
            {
                 errorMsg = "不是同事！";
                return false;
            }
            if (isChatterColleague)
            {
                if ((!(contact is IColleague)) || ((contact as IChatterWrapper).Chatter == null))
                {
                    errorMsg = string.Format(Resources.MSG221, contact.Name);
                    return false;
                }
            }
            // A contact that is not a chatter wrapper fails exactly like one whose Chatter is
            // null, with the same message.
            if (isChatter)
            {
                if (contact is IChatterWrapper)
                {
                    if ((contact as IChatterWrapper).Chatter==null)
                    {
                        errorMsg = string.Format(Resources.MSG221, contact.Name);
                        return false;
                    }
                }
                else
                {
                    errorMsg = string.Format(Resources.MSG221, contact.Name);
                    return false;
                }
            }
            if (hasEmail && (string.IsNullOrEmpty(contact.Email)))
            {
                errorMsg = string.Format(Resources.MSG222, contact.Name);
                return false;
            }
            if (hasMobile && (string.IsNullOrEmpty(contact.Mobile)))
            {
                errorMsg = string.Format(Resources.MSG223, contact.Name);
                return false;
            }
            // HasPhone needs either number. Mobile empty and Telephone "123" passes, and only both
            // empty fails.
            if (hasPhone && (string.IsNullOrEmpty(contact.Mobile) && string.IsNullOrEmpty(contact.Telephone)))
            {
                errorMsg = string.Format(Resources.MSG224, contact.Name);
                return false;
            }
            // This uses GetConferencePhone, so a contact passes with either a SIP extension or a
            // mobile number.
            if (canJoinConference)
            {
                string phone = GetConferencePhone(contact);
                if (string.IsNullOrEmpty(phone))
                {
                    errorMsg = string.Format(Resources.MSG225, contact.Name);
                    return false;
                }
            }
            if (isPublicContact && (!(contact is IPublicContact)))
            {
                errorMsg = "不是外部联系人！";
                return false;
            }
            if (hasFax && (string.IsNullOrEmpty(contact.Fax)))
            {
                errorMsg = string.Format("{0}没有传真号码！", contact.Name);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Picks a dialable number: the chatter's SipExt when the contact wraps a chatter that has
        /// one, otherwise Mobile, otherwise null. For example, a chatter with an empty SipExt but a
        /// Mobile set returns the mobile, and a non-chatter with no mobile returns null.
        /// </summary>
        public string GetConferencePhone(IContact contact)
        {
            if (contact is IChatterWrapper)
            {
                IChatterWrapper cw = contact as IChatterWrapper;
                if (cw.Chatter != null && !string.IsNullOrEmpty(cw.Chatter.SipExt))
                {
                    return cw.Chatter.SipExt;
                }
            }
            if (!string.IsNullOrEmpty(contact.Mobile))
            {
                return contact.Mobile;
            }
            return null;
        }

        /// <summary>
        /// 验证集合中的联系人是否全部符合条件
        /// </summary>
        /// <param name="contacts">联系人集合</param>
        /// <param name="errorMsg">错误消息</param>
        /// <returns><c>true</c> 符合</returns>
        public bool Validate(ICollection<IContact> contacts, out string errorMsg)
        {
            // Stops at the first failing contact and leaves that contact's message in errorMsg. An
            // empty collection returns true with an empty message, and a null collection throws at
            // the foreach.
            errorMsg = "";
            foreach (var item in contacts)
            {
                if (!this.Validate(item, out errorMsg))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
