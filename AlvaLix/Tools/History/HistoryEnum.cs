namespace AlvaLix.Tools.History
{
    /// <summary>
    /// Fixed integer codes for history categories and for the subtypes within the SMS, IM and VOIP
    /// categories. Every member has an explicit value, and each subtype enum starts with ALL = 0.
    /// </summary>
    public static class HistoryEnum
    {
        
        /// <summary>
        /// This mutable static field starts at 0, and nothing in this class assigns it.
        /// </summary>
        public static int NONE;

        public enum HistoryType
        {
            SMS = 0,
            VOIP = 1,
            IM = 2,
            FILE = 3
        }

        public enum IMType
        {
            ALL = 0,
            DEPARTMENT = 1,
            EMPLOYEE = 2,
            FRIENDGROUP = 3,
            FRIEND = 4,
            WORKGROUPROOT = 5,
            WORKGROUP = 6,
            SYSTEM = 7,
        }

        public enum SMSType
        {
            ALL = 0,
            SMS_DRAFT = 1,
            SMS_OUTBOX = 2,
            SMS_INBOX = 3,
            SMS_SENT = 4,
            SMS_SEND_SUCCESS = 5,
            SMS_SEND_FAILED = 6
        }

        public enum VOIPType
        {
            ALL = 0,   
            CALL_ALL = 1,
            CALL_NO_ANSWER = 2,    
            CALL_YES_ANSWER =3,
            CALL_DIAL =4,
            CALL_RECORD=5,
        }
    }
}
