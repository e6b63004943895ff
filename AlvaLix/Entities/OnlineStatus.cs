namespace AlvaLix.Entities
{
    public enum OnlineStatus
    {
        /// <summary>
        /// Online is 0, so an OnlineStatus field that was never set reads as Online.
        /// </summary>
        Online = 0,//在线
        Offline = 1,//离线
        Left = 2,//离开
        Busy = 3//忙
    }
}
