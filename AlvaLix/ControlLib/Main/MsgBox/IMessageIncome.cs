/*
 * An incoming message that can be either proceeded with or ignored.
 */
namespace AlvaLix.ControlLib.Main.MsgBox
{
    internal interface IMessageIncome
    {
        void ProceedMessage();
        void IgnoreMessage();
    }
}
