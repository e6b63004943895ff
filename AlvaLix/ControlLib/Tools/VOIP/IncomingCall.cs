/*
 * Models a ringing incoming call keyed by the SDK's call id. AcceptCall asks the SDK for a line
 * and, on success, moves the call from SoftPhone's incoming list to its active call list.
 * RejectCall drops it from the incoming list only when the SDK accepts the rejection. A related
 * call can be attached and hung up by line number, and MuteSound toggles a local mute flag and
 * stops the dial tone.
 */
using AlvaLix.Entities;
using static AlvaLix.Enums.PhoneStatus;
using AlvaLix.Setting;
namespace AlvaLix.ControlLib.Tools.VOIP
{
    /// <summary>
    /// 来电通话
    /// </summary>
   public class IncomingCall:OneToOneCall
    {
       private string callId;
       private string callNo;

       /// <summary>
       /// Toggled by MuteSound and kept separate from the base class's speaker and microphone mute
       /// flags.
       /// </summary>
       private bool mute;

        private OneToOneCall relationCall;

        public string CallId
        {
            get { return callId; }
            set { callId = value; }
        }

        public bool Mute
        {
            get { return mute; }
            set { mute = value; }
        }

        public OneToOneCall RelationCall
        {
            get { return relationCall; }
            set { relationCall = value; }
        }

       public IncomingCall(string incomingCallId, string incomlingCallNo)
       {
           callId = incomingCallId;
           callNo = incomlingCallNo;
           // The caller number is wrapped in a new CallObject so the base class's recording and
           // logging code can read it.
           var  callObject = new CallObject(callNo);
           CallObject = callObject;
       }

       /// <summary>
       /// 接受来电
       /// </summary>
        public void AcceptCall()
       {
           var agIndex = 0;
           var lineNo = SoftPhone.SdkFun.AcceptCall(agIndex, callId);
           // -1: no idle line or the SDK refused, so the call stays incoming.
           if (lineNo == -1)
           {
               return;
           }
           LineNo = lineNo;

           CallType = CallType.Incoming;
           // LineNo and CallType are set before the call is listed, and the incoming entry is
           // removed by callId so the call is not tracked in both lists.
           SoftPhone.Instance.DelIncomingCall(callId);
           SoftPhone.Instance.AddCallToList(this);
       }

       /// <summary>
       /// 拒绝应答来电
       /// </summary>
        public bool RejectCall()
       {
           if(SoftPhone.SdkFun.RejectCall(callId))
           {
               SoftPhone.Instance.DelIncomingCall(callId);
               return true;
           }
           return false;
       }

        /// <summary>
        /// 挂断 与此相关的通话
        /// </summary>
        public void HangupRelationCall()
       {
           if (RelationCall != null)
           {
               SoftPhone.Instance.HangupCall(relationCall.LineNo);
           }
       }

        /// <summary>
        /// 静音来电的声音
        /// </summary>
        public void MuteSound()
       {
           if (mute)
           {
               mute = false;
           }
           else
           {
               mute = true;
           }
           StopDialTone();
       }

        

    }
}
