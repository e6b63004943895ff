/*
 * Wraps a one-to-one call around a CallObject and links it to a second call held in RelationCall,
 * so the SoftPhone singleton can connect that call to this call's line or hang it up.
 */
using AlvaLix.Enums;
using System.Windows.Forms;
namespace AlvaLix.ControlLib.Tools.VOIP
{
    public class AutoTransferCall : OneToOneCall
    {
        private OneToOneCall relationCall = null;

        public OneToOneCall RelationCall
        {
            get { return relationCall; }
            set { relationCall = value; }
        }

        public AutoTransferCall(CallObject callObject)
        {
            CallObject = callObject;
        }


        /// <summary>
        /// 連合先チャンネルの遠話先にこちらのチャンネルをつなげる
        /// </summary>
        public void TransferCall()
        {
            // RelationCall must be set before this runs. The transfer happens only while the
            // related call is CALLING; in any other state nothing is done.
            if (relationCall.CallStatus == PhoneStatus.CallStatus.CALLING)
            {
                SoftPhone.Instance.TransferCall(relationCall.LineNo, LineNo);
            }

        }

        /// <summary>
        /// 連合先チャンネルの通話先を切る
        /// </summary>
        public void HangupRelationCall()
        {
            if (relationCall != null)
            {
                SoftPhone.Instance.HangupCall(relationCall.LineNo);
            }
        }
    }
}
