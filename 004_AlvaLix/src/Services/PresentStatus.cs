using AlvaLix.Entities;

namespace AlvaLix.Services
{
    public static class PresentStatus
    {
        /// <summary>
        /// Converts a protocol show value to a client status. Types not listed here fall through to
        /// Available.
        /// </summary>
        public static OnlineStatus ToOnlineStatus(agsXMPP.protocol.client.ShowType showType)
        {
            OnlineStatus status = OnlineStatus.Available;

            // A plain presence with no show value counts as QMe, not Available.
            if (showType == agsXMPP.protocol.client.ShowType.chat || showType == agsXMPP.protocol.client.ShowType.NONE)
                status = OnlineStatus.QMe;
            else if (showType == agsXMPP.protocol.client.ShowType.dnd)
                status = OnlineStatus.Busy;
            else if (showType == agsXMPP.protocol.client.ShowType.away)
                status = OnlineStatus.Hidden;
            return status;
        }

        /// <summary>
        /// Inverse mapping. Available and any other unlisted status send NONE. A round trip of
        /// Available therefore comes back as QMe.
        /// </summary>
        public static agsXMPP.protocol.client.ShowType ToShowType(OnlineStatus status)
        {
            switch (status)
            {
                case OnlineStatus.QMe:
                    return agsXMPP.protocol.client.ShowType.chat;
                case OnlineStatus.Hidden:
                    return agsXMPP.protocol.client.ShowType.away;
                case OnlineStatus.Busy:
                    return agsXMPP.protocol.client.ShowType.dnd;
                default:
                    return agsXMPP.protocol.client.ShowType.NONE;
            }
        }
    }
}
