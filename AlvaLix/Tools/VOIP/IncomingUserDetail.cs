/*
 * Holds the details of one call as plain mutable state: ids, numbers, line numbers, names, timing,
 * recording data and flags. Every property reads and writes its field directly, with no validation
 * and no change notification. Anything that displays these values must read them again after a
 * change. Nothing ties the flags together; IsHold and IsConference, for example, may both be true.
 */
namespace AlvaLix.Tools.VOIP
{
    using AlvaLix.Entities;
    using System;

    public class IncomingUserDetail
    {
        /// <summary>
        /// Numbers start at 0 and strings at null; this class assigns none of them.
        /// </summary>
        private long id;
        private string callId;
        private string callNo;
        private int lineNo;
        /// <summary>
        /// Kept apart from lineNo, and nothing here links the two.
        /// </summary>
        private int deskExtLineNo;
        /// <summary>
        /// An int with no unit fixed here, unlike talkDateTime, which holds a point in time.
        /// </summary>
        private int talkTime;
        private string displayName;
        private string companyName;
        private string transferNo;
        private string conferenceId;
        private string recordName;
        /// <summary>
        /// A long, so sizes beyond int range fit.
        /// </summary>
        private long recordSize;
        /// <summary>
        /// isRecord and autoRecord are separate flags, and setting one leaves the other alone.
        /// </summary>
        private bool isRecord;
        private bool isHold;
        private bool isTransfer;
        private bool isConference;
        private bool isLinkMan;
        private bool isLocalMobile;
        private bool saveMobileMemory;
        private bool muteSound;
        private bool autoRecord;
        /// <summary>
        /// Starts as the enum member with value 0 until assigned.
        /// </summary>
        private CallType callType;
        /// <summary>
        /// Starts as DateTime.MinValue until assigned.
        /// </summary>
        private DateTime talkDateTime;
        /// <summary>
        /// Links to another record of the same type. It starts null, and this class never follows
        /// it, so a cycle, even one pointing back to itself, causes no recursion here.
        /// </summary>
        private IncomingUserDetail conferenceState;
        /// <summary>
        /// A plain int with no named values or range check.
        /// </summary>
        private int state;

        public long Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        /// <summary>
        /// A string, like the callId parameters of IPhoneSdkFun.AcceptCall and RejectCall.
        /// </summary>
        public string CallId
        {
            get
            {
                return this.callId;
            }
            set
            {
                this.callId = value;
            }
        }

        public string CallNo
        {
            get
            {
                return this.callNo;
            }
            set
            {
                this.callNo = value;
            }
        }

        public int LineNo
        {
            get
            {
                return this.lineNo;
            }
            set
            {
                this.lineNo = value;
            }
        }

        public int DeskExtLineNo
        {
            get
            {
                return this.deskExtLineNo;
            }
            set
            {
                this.deskExtLineNo = value;
            }
        }

        public int TalkTime
        {
            get
            {
                return this.talkTime;
            }
            set
            {
                this.talkTime = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return this.displayName;
            }
            set
            {
                this.displayName = value;
            }
        }

        public string CompanyName
        {
            get
            {
                return this.companyName;
            }
            set
            {
                this.companyName = value;
            }
        }

        public string TransferNo
        {
            get
            {
                return this.transferNo;
            }
            set
            {
                this.transferNo = value;
            }
        }

        public string ConferenceId
        {
            get
            {
                return this.conferenceId;
            }
            set
            {
                this.conferenceId = value;
            }
        }

        public string RecordName
        {
            get
            {
                return this.recordName;
            }
            set
            {
                this.recordName = value;
            }
        }

        public long RecordSize
        {
            get
            {
                return this.recordSize;
            }
            set
            {
                this.recordSize = value;
            }
        }

        public bool IsRecord
        {
            get
            {
                return this.isRecord;
            }
            set
            {
                this.isRecord = value;
            }
        }

        public bool IsHold
        {
            get
            {
                return this.isHold;
            }
            set
            {
                this.isHold = value;
            }
        }

        public bool IsTransfer
        {
            get
            {
                return this.isTransfer;
            }
            set
            {
                this.isTransfer = value;
            }
        }

        public bool IsConference
        {
            get
            {
                return this.isConference;
            }
            set
            {
                this.isConference = value;
            }
        }

        public bool IsLinkMan
        {
            get
            {
                return this.isLinkMan;
            }
            set
            {
                this.isLinkMan = value;
            }
        }

        public bool IsLocalMobile
        {
            get
            {
                return this.isLocalMobile;
            }
            set
            {
                this.isLocalMobile = value;
            }
        }

        public bool SaveMobileMemory
        {
            get
            {
                return this.saveMobileMemory;
            }
            set
            {
                this.saveMobileMemory = value;
            }
        }

        public bool MuteSound
        {
            get
            {
                return this.muteSound;
            }
            set
            {
                this.muteSound = value;
            }
        }

        public bool AutoRecord
        {
            get
            {
                return this.autoRecord;
            }
            set
            {
                this.autoRecord = value;
            }
        }

        public CallType CallType
        {
            get
            {
                return this.callType;
            }
            set
            {
                this.callType = value;
            }
        }

        /// <summary>
        /// An unset value equals DateTime.MinValue, which is how a missing time can be detected.
        /// </summary>
        public DateTime TalkDateTime
        {
            get
            {
                return this.talkDateTime;
            }
            set
            {
                this.talkDateTime = value;
            }
        }

        /// <summary>
        /// Returns the stored reference, so changes made through it show up in the linked record.
        /// </summary>
        public IncomingUserDetail ConferenceState
        {
            get
            {
                return this.conferenceState;
            }
            set
            {
                this.conferenceState = value;
            }
        }

        public int State
        {
            get
            {
                return this.state;
            }
            set
            {
                this.state = value;
            }
        }
    }
}
