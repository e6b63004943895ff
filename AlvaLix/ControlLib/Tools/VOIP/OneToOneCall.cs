/*
 * Holds the per-line state of one call, such as status, hold, recording, mute, volumes, talk time
 * and recording file, and drives the call through the static SoftPhone.SdkFun wrapper using its
 * line number. Most control methods call the SDK first and change local flags and CallStatus only
 * when the SDK returns true, but the mute toggles flip their flag before calling. Every CallStatus
 * assignment notifies SoftPhone with the current line number, so LineNo has to be set before
 * status changes point at the right line. After a call, InsertCallData combines the call object,
 * talk date and length, and the recording name and size saved by StopRecord into one call log
 * record.
 */
using System;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using static AlvaLix.Enums.PhoneStatus;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
using AlvaLix.Services;
using AlvaLix.Services.Log;
using AlvaLix.Setting;
using AlvaLix.Util;

namespace AlvaLix.ControlLib.Tools.VOIP
{
    /// <summary>
    /// 通话相关的控制类接口
    /// </summary>
    public class OneToOneCall
    {
        private CallObject callObject;
        private CallType callType;
        private CallStatus callStatus;
        private CallProgress callProgress;

        private bool isRecord;
        private bool isHold;
        private bool muteSpk;

        /// <summary>
        /// Defaults used when the phone setting is 0; the constructor replaces them only with a
        /// stored non-zero value.
        /// </summary>
        private int spkVol = 15;
        private int micVol = 25;

        private bool muteMic;
        private bool isMeeting;


        private string dtmf;

        /// <summary>
        /// Index of the SDK line this call occupies; every SdkFun call and every status
        /// notification is addressed by it.
        /// </summary>
        private int lineNo;
        private DateTime talkDate;
        private int talkTime;
        private String recordName;
        private long recordSize;

        public CallObject CallObject
        {
            get { return callObject; }
            set { callObject = value; }
        }

        public CallType CallType
        {
            get { return callType; }
            set { callType = value; }
        }

        public CallStatus CallStatus
        {
            get { return callStatus; }
            set
            {
                // The field is stored before SoftPhone.CallStatusChange runs, so the new status is
                // already in place when the notification happens.
                callStatus = value;
                SoftPhone.Instance.CallStatusChange(lineNo);
            }
        }

        public CallProgress CallProgress
        {
            get { return callProgress; }
            set { callProgress = value; }
        }

        public bool IsRecord
        {
            get { return isRecord; }
            set { isRecord = value; }
        }

        public bool IsHold
        {
            get { return isHold; }
            set { isHold = value; }
        }

        public bool MuteSpk
        {
            get { return muteSpk; }
            set { muteSpk = value; }
        }

        public int SpkVol
        {
            get { return spkVol; }
            set { spkVol = value; }
        }

        public bool MuteMic
        {
            get { return muteMic; }
            set { muteMic = value; }
        }

        public int MicVol
        {
            get { return micVol; }
            set { micVol = value; }
        }

        public bool IsMeeting
        {
            get { return isMeeting; }
            set { isMeeting = value; }
        }

        public string Dtmf
        {
            get { return dtmf; }
            set { dtmf = value; }
        }

        public int LineNo
        {
            get { return lineNo; }
            set { lineNo = value; }
        }

        public DateTime TalkDate
        {
            get { return talkDate; }
            set { talkDate = value; }
        }

        public int TalkTime
        {
            get { return talkTime; }
            set { talkTime = value; }
        }

        public string RecordName
        {
            get { return recordName; }
            set { recordName = value; }
        }

        public long RecordSize
        {
            get { return recordSize; }
            set { recordSize = value; }
        }


        public OneToOneCall()
        {
            // A stored volume of 0 counts as unset and leaves the default, while a value outside 0
            // to 25 falls back to 15, so a stored 30 gives SpkVol 15 and a stored 20 gives 20.
            if (PhoneSetting.Instance.PhoneSpkVolume != 0)
            {
                SpkVol = PhoneSetting.Instance.PhoneSpkVolume;
                if (SpkVol < 0 || SpkVol > 25)//音量范围异常
                {
                    SpkVol = 15;
                }
            }
            // The microphone follows the same rule, but its fallback is 15 even though the field
            // default is 25, so a stored -3 gives 15 while a stored 0 keeps 25.
            if (PhoneSetting.Instance.PhoneMicVolume != 0)
            {
                MicVol = PhoneSetting.Instance.PhoneMicVolume;
                if (MicVol < 0 || MicVol > 25)//音量范围异常
                {
                    MicVol = 15;
                }
            }

        }

        /// <summary>
        /// 开始通话录音
        /// </summary>
        /// <returns></returns>
        public bool StartRecord()
        {
            if (SoftPhone.SdkFun.StartRecord(lineNo))
            {
                // RECORD replaces CALLING or HOLD as the shown status, and isHold is left
                // unchanged so StopRecord can restore the right one.
                isRecord = true;
                CallStatus = CallStatus.RECORD;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 停止通话录音
        /// </summary>
        /// <returns></returns>
        public bool StopRecord()
        {
            if (SoftPhone.SdkFun.StopRecord(lineNo))
            {
                // The file is saved only after the SDK stops recording, and conference recordings
                // use the fixed label meeting instead of a phone number in the file name.
                if (!IsMeeting)
                    SaveRecordFile(callObject.CallNo);
                else
                    SaveRecordFile("meeting");
                isRecord = false;
                // A conference keeps its MEETING status after recording; otherwise the call goes back
                // to hold or talk depending on IsHold.
                if (CallStatus != CallStatus.MEETING)
                {
                    if (IsHold)
                    {
                        CallStatus = CallStatus.HOLD;
                    }
                    else
                    {
                        CallStatus = CallStatus.CALLING;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 通话挂机
        /// </summary>
        /// <returns></returns>
        public bool Hangup()
        {
            return SoftPhone.SdkFun.Hangup(lineNo);
        }

        /// <summary>
        /// 通话DTMF输入
        /// </summary>
        /// <param name="dtmf"></param>
        public void InputDtmf(string dtmf)
        {
            SoftPhone.SdkFun.DigitDTMF(lineNo, dtmf);
        }

        /// <summary>
        /// 通话转接
        /// </summary>
        /// <param name="callObject"></param>
        public void Transfer(CallObject callObject)
        {
        }

        /// <summary>
        /// 保持通话
        /// </summary>
        /// <returns></returns>
        public bool Hold()
        {
            // isHold is kept alongside CallStatus because StopRecord reads it to choose between
            // HOLD and CALLING once recording ends.
            if (SoftPhone.SdkFun.HoldLine(lineNo))
            {
                isHold = true;
                CallStatus = CallStatus.HOLD;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 取消保持
        /// </summary>
        /// <returns></returns>
        public bool UnHold()
        {
            if (SoftPhone.SdkFun.UnHoldLine(lineNo))
            {
                isHold = false;
                // Leaving hold returns to RECORD while recording continues and to CALLING
                // otherwise; unlike in StopRecord, a MEETING status is not preserved here.
                if (IsRecord)
                {
                    CallStatus = CallStatus.RECORD;
                }
                else
                {
                    CallStatus = CallStatus.CALLING;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 静音麦克风
        /// </summary>
        /// <returns></returns>
        public bool MicMute()
        {
            // Toggle: the flag is flipped first and the SDK is then told the new state, so the
            // return value is the SDK's result for that state.
            if (muteMic)
            {
                MuteMic = false;
                return SoftPhone.SdkFun.MuteLineMIC(lineNo, false);
            }
            MuteMic = true;
            return SoftPhone.SdkFun.MuteLineMIC(lineNo, true);
        }

        /// <summary>
        /// 静音听筒
        /// </summary>
        /// <returns></returns>
        public bool SpkMute()
        {
            if (muteSpk)
            {
                MuteSpk = false;
            }
            else
            {
                MuteSpk = true;
            }
            // MuteSpk already holds the new state, and that state is what the SDK receives.
            return SoftPhone.SdkFun.MuteLineSPK(lineNo, MuteSpk);

        }


        /// <summary>
        /// Any status not listed, such as MEETING, keeps the MSG135 default text.
        /// </summary>
        public string GetStatusLengStr()
        {
            var statusStr = AppMessage.GetMessage(Resources.MSG135); 
            switch (CallStatus)
            {
                case CallStatus.DIALING:
                    statusStr = AppMessage.GetMessage(Resources.MSG144); 
                    break;
                case CallStatus.CALLING:
                    statusStr = AppMessage.GetMessage(Resources.MSG137); 
                    break;
                case CallStatus.HOLD:
                    statusStr = AppMessage.GetMessage(Resources.MSG136); 
                    break;
                case CallStatus.RECORD:
                    statusStr = AppMessage.GetMessage(Resources.MSG138); 
                    break;
            }
            return statusStr;
        }

        public string GetStatusStr()
        {
            // Uses a second set of messages, separate from GetStatusLengStr, for the same four
            // statuses; any other status, such as MEETING, keeps the MSG168 default.
            var statusStr = AppMessage.GetMessage(Resources.MSG168);
            switch (CallStatus)
            {
                case CallStatus.DIALING:
                    statusStr = AppMessage.GetMessage(Resources.MSG169); 
                    break;
                case CallStatus.CALLING:
                    statusStr = AppMessage.GetMessage(Resources.MSG170); 
                    break;
                case CallStatus.HOLD:
                    statusStr = AppMessage.GetMessage(Resources.MSG171); 
                    break;
                case CallStatus.RECORD:
                    statusStr = AppMessage.GetMessage(Resources.MSG172);
                    break;
            }
            return statusStr;
        }


        public void StopDialTone()
        {
            SoftPhone.Instance.StopDialTone();
        }

        public void InsertCallData()
        {
            var callLogManager = LogManagerFacade.CallLogManager;
            var sipExt = SoftPhone.Instance.SipAccount.Ext;
            var sipUserName = SoftPhone.Instance.SipAccount.UserName;
            var sipServer = SoftPhone.Instance.SipAccount.Server;

            // A blank name is replaced with the number on the shared CallObject itself, so later
            // readers of CallName also see the number.
            if (string.IsNullOrEmpty(callObject.CallName))
            {
                callObject.CallName = callObject.CallNo;
            }

            // TalkDate supplies the log's TalkTime and TalkTime supplies its TalkTimeLength;
            // RecordName and RecordSize come from the last SaveRecordFile and stay null and 0 when
            // nothing was recorded.
            ICallLog callLog = new CallLog
            {
                ContactName = callObject.CallName,
                ContactPhone = callObject.CallNo,
                EventId = callObject.EventId,
                TalkTime = TalkDate,
                TalkTimeLength = TalkTime,
                CallType = CallType,
                AudioFile = RecordName,
                AudioFileSize = RecordSize,
                TalkDescription = "",
                SipExt = sipExt,
                SipServer = sipServer,
                SipUserName = sipUserName

            };
            // The id returned by VoipManager.SaveCallLog is stored on the record before it is
            // added to the call log manager, so the in-memory entry carries its saved id.
            callLog.SId = AlvaLix.Services.ManagerFacade.VoipManager.SaveCallLog(callLog);
            callLogManager.AddCallLog(callLog);
        }


        private void SaveRecordFile(string recordFileName)
        {
            // Recordings go to a record folder under SessionManager.Myself's directory, and the
            // trailing separator is part of the path passed to the SDK.
            String path = System.IO.Path.Combine(ManagerFacade.SessionManager.Myself.DirectoryPath, "record\\");
            // The name is the current time to milliseconds followed by the label in brackets, so a
            // call to 1001 gives the timestamp then (1001).wav, which keeps recordings of one
            // number apart by time.
            String localrecordname = CommonUtil.builderFormatDate(DateTime.Now, CommonUtil.DateFormat.YYYYMMDDHHMMSSMS) +
                                     "(" + recordFileName + ").wav";
            // The size returned by the SDK is stored as is, together with the name, and
            // InsertCallData later writes both to the call log.
            Int64 size = SoftPhone.SdkFun.SaveRecordingToWaveFile(lineNo, localrecordname, path);
            recordName = localrecordname;
            recordSize = size;

        }
    }
}
