/*
 * Holds the data for one phone call: the dialed number, the chosen out line, the display name and
 * remark, and the contact the call belongs to. A call built from a bare number asks ContactManager
 * for its contact and passes itself as the IContactOwner. SetContact later fills the display
 * fields and raises CallObjectChangeEvent so listeners can refresh. ValidateMobile and
 * GetOutLineNo check callNo, and as side effects they set IsMobile, IsLocalMobile,
 * SaveMobileMemory and OutNo.
 */
using agsXMPP.protocol.Base;
using AlvaLix.Entities;
using AlvaLix.Entities.Help;
using AlvaLix.Entities.Impl;
using AlvaLix.Services;
using AlvaLix.Util;

namespace AlvaLix.ControlLib.Tools.VOIP
{
    public class CallObject : IContactOwner
    {
        private string callNo;//call命令のNo
        private string outNo;//出線No
        private string eventId;
        private bool isMobile;
        private bool isLocalMobile;
        /// <summary>
        /// Only ValidateMobile sets this to true, when the mobile-memory lookup returns null for
        /// this number.
        /// </summary>
        private bool saveMobileMemory = false;
        private string callName;
        private string callRemark;
        private IContactObject contact;
        /// <summary>
        /// SetContact raises this with this object as the argument, after it has replaced the
        /// display fields and the contact.
        /// </summary>
        public event CallObjectChangeHandler CallObjectChangeEvent;

        #region Public Method

        public string CallNo
        {
            get { return callNo; }
            set { callNo = value; }
        }

        public string OutNo
        {
            get { return outNo; }
            set { outNo = value; }
        }

        public string EventId
        {
            get { return eventId; }
            set { eventId = value; }
        }

        public bool IsMobile
        {
            get { return isMobile; }
            set { isMobile = value; }
        }

        public bool IsLocalMobile
        {
            get { return isLocalMobile; }
            set { isLocalMobile = value; }
        }

        public bool SaveMobileMemory
        {
            get { return saveMobileMemory; }
            set { saveMobileMemory = value; }
        }

        public string CallName
        {
            get { return callName; }
            set { callName = value; }
        }

        /// <summary>
        /// 会社名または、組織名
        /// </summary>
        public string CallRemark
        {
            get { return callRemark; }
            set { callRemark = value; }
        }

        /// <summary>
        /// 社員オブジェクト
        /// </summary>
        public IContactObject Contact
        {
            get { return contact; }
            set { contact = value; }
        }

        #endregion

        #region Method
        /// <summary>
        /// キャンセルなどの場合、発信のみ実行されるので
        /// 最初にCallNoのみ設定する
        /// </summary>
        /// <param name="phoneNo"></param>
        public CallObject(string phoneNo)
        {
            callNo = phoneNo;
            // The lookup receives this object as the owner, so callName, callRemark and contact
            // keep their defaults until a later step, such as SetContact, fills them.
            FindContact();
        }

        /// <summary>
        /// CallNameとCallRemarkは表示のみなので
        /// AddressBookから切ら去れる時REMOVEされても
        /// COMPANYオブジェクトから参照させる
        /// </summary>
        /// <param name="contactObj"></param>
        /// <param name="phoneNo"></param>
        public CallObject(IContactObject contactObj, string phoneNo)
        {
            contact = contactObj;
            callName = contact.Name;
            callNo = phoneNo;
            // Remark precedence: a plain IContact shows its company name. An IChatterWrapper whose
            // chatter also has an IColleague wrapper shows the server's company short name
            // instead. A contact object that is not an IContact shows its own name in both
            // CallName and CallRemark.
            if (contactObj is IContact)
            {
                IContact c = contactObj as IContact;
                callRemark = c.CompanyName;
                if (c is IChatterWrapper)
                {
                    IChatterWrapper chatterWrap = c as IChatterWrapper;
                    IColleague colleague = chatterWrap.Chatter.GetWrapper<IColleague>();
                    if (colleague != null)
                    {
                        callRemark = ManagerFacade.SystemManager.ServerArgs.CompanyShortName;
                    }
                }
            }
            else
            {
                callRemark = contactObj.Name;
            }
        }

        /// <summary>
        /// 携帯電話の確認
        /// </summary>
        /// <returns></returns>
        public bool ValidateMobile()
        {
            //　携帯かどうかの確認
            if (StringUtils.ValidateMobileNumber(callNo))
            {
                // Outcomes: a number that fails the mobile check leaves IsMobile untouched and
                // returns false. A mobile number starting with '0' sets only IsMobile and returns
                // false. For any other mobile number, the VoIP manager's memory decides
                // IsLocalMobile.
                isMobile = true;
                if (callNo[0] != '0')
                {
                    bool? isLocal = FindMobileMemory();
                    // A null answer is the only path that returns true, and it leaves
                    // IsLocalMobile as it was.
                    if (isLocal == null)
                    {
                        this.saveMobileMemory = true;
                        return true;
                    }
                    if (isLocal.HasValue && isLocal.Value)
                    {
                        IsLocalMobile = true;
                    }
                    else
                    {
                        IsLocalMobile = false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 协议数据设置
        /// </summary>
        /// <param name="contactS"></param>
        public void SetContact(agsXMPP.protocol.Base.ContactS contactS)
        {
            if (contactS == null)
            {
                return;
            }

            callName = contactS.Name;
            // A server extension shows the company short name as its remark instead of the company
            // name carried in contactS.
            if (contactS.OType == ContactType.ServerExtension)
            {
                callRemark = ManagerFacade.SystemManager.ServerArgs.CompanyShortName;
            }
            else
            {
                callRemark = contactS.CompanyName;
            }
            // The contact is replaced by a TempContact built only from the name, so any earlier
            // IContactObject is dropped.
            TempContact c = new TempContact(contactS.Name);
            contact = c;
            if (CallObjectChangeEvent != null)
            {
                CallObjectChangeEvent(this);
            }
        }

        private bool? FindMobileMemory()
        {
            // Looks the number up by the SIP account's server and the raw callNo. ValidateMobile
            // interprets the answer as true, false or null.
            return ManagerFacade.VoipManager.RequestMobileMemory(SoftPhone.Instance.SipAccount.Server, callNo);
        }

        private void FindContact()
        {
            ManagerFacade.ContactManager.RequestContact(callNo, this);
        }

        public bool GetOutLineNo()
        {
            // Worked cases: a number of 4 or fewer characters, or no free out line, returns true
            // and leaves OutNo unchanged. Exactly one free line copies its No into OutNo and
            // returns true. Two or more free lines return false and leave OutNo unchanged.
            if (callNo.Length > 4 && SoftPhone.Instance.SipAccount.AvailableOutLines.Count > 0)
            {
                //　発信可空き回線が一つしかない場合、その回線で発信する
                if (SoftPhone.Instance.SipAccount.AvailableOutLines.Count == 1)
                {
                    outNo = SoftPhone.Instance.SipAccount.AvailableOutLines[0].No;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        #endregion
    }
}
