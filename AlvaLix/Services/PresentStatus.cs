using AlvaLix.Entities;

namespace AlvaLix.Services
{
    public static class PresentStatus
    {
        /// <summary>
        /// Converts a protocol show value to a client status. Types not listed here fall through to
        /// Online.
        /// </summary>
        public static OnlineStatus ToOnlineStatus(agsXMPP.protocol.client.ShowType showType)
        {
            OnlineStatus status = OnlineStatus.Online;

            if (showType == agsXMPP.protocol.client.ShowType.chat || showType == agsXMPP.protocol.client.ShowType.NONE)
                status = OnlineStatus.Online;
            else if (showType == agsXMPP.protocol.client.ShowType.dnd)
                status = OnlineStatus.Busy;
            else if (showType == agsXMPP.protocol.client.ShowType.away)
                status = OnlineStatus.Left;
            return status;
        }

        /// <summary>
        /// Inverse mapping. Online is sent as chat and any other unlisted status as NONE.
        /// </summary>
        public static agsXMPP.protocol.client.ShowType ToShowType(OnlineStatus status)
        {
            switch (status)
            {
                case OnlineStatus.Online:
                    return agsXMPP.protocol.client.ShowType.chat;
                case OnlineStatus.Left:
                    return agsXMPP.protocol.client.ShowType.away;
                case OnlineStatus.Busy:
                    return agsXMPP.protocol.client.ShowType.dnd;
                default:
                    return agsXMPP.protocol.client.ShowType.NONE;
            }
        }
    }
}
