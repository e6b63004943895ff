/*
 * Represents the second leg of a call transfer, keeping the original call it was started from.
 */
using System;

namespace AlvaLix.ControlLib.Tools.VOIP
{
    public class TransferCall : OneToOneCall
    {
        private OneToOneCall mainCall;
        public OneToOneCall MainCall
        {
            set { mainCall = value; }
            get { return mainCall; }
        }

        /// <summary>
        /// The original call is stored as is; nothing here checks that it or its line is still
        /// active.
        /// </summary>
        public TransferCall(OneToOneCall call, CallObject callObject)
        {
            mainCall = call;
            this.CallObject = callObject;
        }

        public void SubmitTransferCall()
        {

            // The transfer goes ahead only if the original call's line still holds a call with the
            // same call number and this leg is not in LINK status; in every other case HangupCall
            // is called with no line argument.
            OneToOneCall call = SoftPhone.Instance.CallList[mainCall.LineNo] as OneToOneCall;
            if (call!=null && call.CallObject.CallNo.Equals(mainCall.CallObject.CallNo) && this.CallStatus != Enums.PhoneStatus.CallStatus.LINK)
                SoftPhone.Instance.TransferCall(mainCall.LineNo, this.LineNo);
            else
                SoftPhone.Instance.HangupCall();
        }

    }
}
