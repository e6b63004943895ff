/*
 * Represents the outgoing leg of an automatic conference as a OneToOneCall identified by a
 * supplied CallObject. It can be paired with a related call, which HangupRelationCall ends through
 * SoftPhone using that call's line number.
 */
using AlvaLix.Entities;
using static AlvaLix.Enums.PhoneStatus;
using AlvaLix.Setting;
namespace AlvaLix.ControlLib.Tools.VOIP
{
    /// <summary>
    /// 自动会议呼出通话（通话会议通道）
    /// </summary>
    public class AutoMeetingCall : OneToOneCall
    {
        private OneToOneCall relationCall;

        public OneToOneCall RelationCall
        {
            get { return relationCall; }
            set { relationCall = value; }
        }
               
        /// <summary>
        /// The implicit base constructor runs first and loads the speaker and microphone volumes
        /// from the phone settings.
        /// </summary>
        public AutoMeetingCall(CallObject callObject)
        {
            CallObject = callObject;//自动会议呼出通话 由传入CallObject来标识
        }

        #region -- 控制 --
     


        /// <summary>
        /// 挂断相关联的通话
        /// </summary>
        public void HangupRelationCall()
        {
            if (relationCall != null)
            {
                SoftPhone.Instance.HangupCall(relationCall.LineNo);
            }
        }
        #endregion

      
    }
}
