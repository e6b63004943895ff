/*
 * Holds a DTMF string in a plain get/set property that does no checking.
 */
using AlvaLix.Enums;

namespace AlvaLix.ControlLib.Tools.VOIP
{
    public class PhoneKeyBoard
    {
        private string dtmf;
        public string Dtmf
        {
            get { return dtmf; }
            set { this.dtmf = value; }
        }

    }
}
