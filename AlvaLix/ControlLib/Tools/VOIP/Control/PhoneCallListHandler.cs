using AlvaLix.Entities;
using AlvaLix.Enums;

namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    /// <summary>
    /// 对通话记录的操作
    /// </summary>
    public delegate void PhoneCallListHandler(PhoneKeyBoardEventArgs args);
}
