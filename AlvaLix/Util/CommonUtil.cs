/*
 * Holds static helpers used across the program. They send and read strings between windows with
 * WM_COPYDATA, start and stop sounds through PlaySound, and read the keyboard state. They also
 * check digit and phone-number strings, and turn a count of seconds or a DateTime into fixed text
 * layouts. A sender calls SendMessage with a window handle, and the receiving window passes the
 * Message it gets to ReceiveMessage. Sounds from StartToneLoop or PlayRecord play asynchronously;
 * a looping one keeps going until StopTone halts it.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Globalization;
using static Win32.User32;
using static Win32.Winmm;

namespace AlvaLix.Util
{
    public class CommonUtil
    {
        /// <summary>
        /// Passed as the Msg argument by the public SendMessage, so the receiver must test for this
        /// value before calling ReceiveMessage.
        /// </summary>
        public const int WM_COPYDATA = 0x004A;//该消息为跨进程消息


        [DllImport("user32.dll ")]
        public static extern void SetForegroundWindow(IntPtr hwnd);

        [DllImport("User32.dll ")]
        public static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        [DllImport("User32.dll")]
        /// <summary>   
        /// FindWindow API   
        /// 查找指定的顶层窗口   
        /// </summary>   
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// The handle is taken as an int here. This extern and the public wrapper share a name, and
        /// the ref CopyDataStruct last parameter is what makes the wrapper's call resolve to this
        /// one.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern int SendMessage(
             int hWnd,     // 目标窗口的句柄   
             int Msg,       // 在这里总是0x004A   
             int wParam,    // 第一个消息参数，一般用不上，设置为0   
             ref CopyDataStruct lParam      // 第二个消息参数，是一个CopyDataStruct类型的结构   
        );

        /// <summary>
        /// Fields are laid out sequentially in this order to match the native COPYDATASTRUCT, so
        /// they must not be reordered. dwData carries the caller's message id, cbData the byte
        /// count, and lpData the text marshalled as an ANSI string.
        /// </summary>
        public struct CopyDataStruct
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        } 

        /// <summary>
        /// Does nothing for a null message or a zero handle. Otherwise it blocks until the target
        /// window has handled the message, because SendMessage is synchronous.
        /// </summary>
        public static void SendMessage(Int32 toWindowHandler, Int32 msgID, string strMsg)
        {
            if (strMsg == null)
            {
                return;
            }
            if (toWindowHandler != 0)
            {
                CopyDataStruct cpStruct;
                cpStruct.dwData = (IntPtr)msgID;
                cpStruct.lpData = strMsg;
                // The count covers the encoded bytes plus one for the terminating zero that string
                // marshalling appends; "ab" gives 2 + 1 = 3.
                cpStruct.cbData = Encoding.Default.GetBytes(strMsg).Length + 1;
        
                int i = 0;
                CommonUtil.SendMessage(toWindowHandler, CommonUtil.WM_COPYDATA, i, ref cpStruct);
            }
        }

        /// <summary>
        /// 程序中加入此invoke方法   
        /// 用于接受消息   
        /// </summary>
        /// <param name="m"></param>
        /// <returns>返回的消息字符串</returns>
        public static String ReceiveMessage(ref Message m)
        {
            // Copies the structure that lParam points to and returns its text. The sender's data
            // is only valid while WM_COPYDATA is being handled, so this must be called inside that
            // handler.
            return ((CopyDataStruct)m.GetLParam(typeof(CopyDataStruct))).lpData;
        }
        
        /// <summary>
        /// The name is relative to the application base directory. A missing file returns quietly,
        /// with no sound and no error. SND_NODEFAULT keeps the system from playing its default
        /// sound if the file cannot be played, and SND_LOOP keeps repeating the file until
        /// StopTone.
        /// </summary>
        public static void StartToneLoop(string fileName, bool isLoop)
        {
            //播放铃声
            fileName = AppDomain.CurrentDomain.BaseDirectory + fileName;
            int SND_ASYNC = 0x0001;
            int SND_NODEFAULT = 0x0002;
            int SND_LOOP = 0x0008;
            int SND_FILENAME = 0x20000;
            if (!File.Exists(fileName))
            {
                return;
            }
            if (isLoop)
            {
                PlaySound(fileName, 0, SND_ASYNC | SND_FILENAME | SND_LOOP | SND_NODEFAULT);
            }
            else
            {
                PlaySound(fileName, 0, SND_ASYNC | SND_FILENAME | SND_NODEFAULT);
            }
        }
        /// <summary>
        /// Unlike StartToneLoop, this takes the path exactly as given, without the base directory,
        /// and always plays the file once.
        /// </summary>
        public static void PlayRecord(string fileName)
        {
            //播放铃声
            int SND_ASYNC = 0x0001;
            int SND_NODEFAULT = 0x0002;
            int SND_FILENAME = 0x20000;
            if (!File.Exists(fileName))
            {
                return;
            }
            PlaySound(fileName, 0, SND_ASYNC | SND_FILENAME | SND_NODEFAULT);
           
        }
        public static void StopTone()
        {
            // A null sound name stops whatever sound is currently playing.
            PlaySound(null, 0, 0);
        }

        /// <summary>
        /// 获取系统键盘中的NumLock灯的状态
        /// </summary>
        /// <returns>NumLock灯的状态，打开该灯表示可使用小键盘输入数字；关闭灯则表示使用小键盘实现方向键、翻页键、光标定位键等，而不能使用小键盘输入数字；</returns>
        public static bool NumLockStatus
        {
            get
            {
                // GetKeyboardState fills one byte per virtual key, 256 in all. A new snapshot is
                // taken on each read, and the property is true only when that key's byte is
                // exactly 1.
                byte[] keyState = new byte[256];
                GetKeyboardState(keyState);
                return (int)keyState[(int)0x90] == 1;
            }
        }

        /// <summary>
        /// Char.IsNumber accepts every Unicode number category, so full-width digits and characters
        /// such as '²' also pass. Signs, decimal points and spaces fail.
        /// </summary>
        public static bool IsNumeric(string str)
        {
            if (str == null || str.Length == 0)
                return false;//如果＝null或是长度为０结束
            foreach (Char c in str)
            {
                if (!Char.IsNumber(c))
                    return false;
            }
            return true;
        }

        public static bool PhoneNoMatch(string phoneNo)
        {
            //含有*和#呼叫时的手机号将会搜索出多个拥有相同手机号的用户
            string pattern = @"^[0-9\*#]*$";
            Regex reg = new Regex(pattern);
            if (reg.IsMatch(phoneNo))
            {
                return true;
            }
            return false;
        }

        public static bool MobileNoMatch(string mobile)
        {
            // Needs exactly eleven characters: '1', then one digit from 3 to 8, then nine digits.
            // A second digit of 2 or 9 fails.
            string pattern = @"^[1][3-8]\d{9}$";
            Regex reg = new Regex(pattern);
            if (reg.IsMatch(mobile))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 记录通话时长
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static string CountTalkTime(int time)
        {
            // Splits seconds into hours, minutes and seconds by integer division. For example,
            // 3725 gives minute 62 and hour 1, then second 5 and minute 2, producing "01:02:05".
            int hour, minute, second;
            string strHour, strMinute, strSecond;

            second = time;
            minute = second / 60;
            hour = minute / 60;
            second = second - minute * 60;
            minute = minute - hour * 60;
            if (second < 10)
            {
                strSecond = "0" + second.ToString();
            }
            else
            {
                strSecond = second.ToString();
            }
            if (minute < 10)
            {
                strMinute = "0" + minute.ToString();
            }
            else
            {
                strMinute = minute.ToString();
            }
            if (hour < 10)
            {
                strHour = "0" + hour.ToString();
            }
            else
            {
                strHour = hour.ToString();
            }
            // The hour field is left out when it is zero, so 125 gives "02:05". Hours of 100 or
            // more are printed in full.
            if (hour > 0)
            {
                return strHour + ":" + strMinute + ":" + strSecond;
            }
            return strMinute + ":" + strSecond;

        }

        //日期格式.
        public enum DateFormat
        {
            /// <summary>
            /// Each member selects one branch of the switch in builderFormatDate; any other value
            /// yields an empty string.
            /// </summary>
            YYYYMMDDHHMMSS_CH,
            YYYYMMDDHHMMSS_EN,
            YYYYMMDDHHMM_EN,
            YYYYMMDDHHMMSSMS,
            HHMMSS,
            HHSS,
            YYYYMMDD_CH,
            YYYYMMDD_EN,
            MMDD_CH,
            MMDD_EN,
            MMDD_SN
        }

        //根据日期格式化时间.
        public static string builderFormatDate(DateTime date, DateFormat format)
        {
            // Month, day, hour, minute and second are padded to two digits, while the year is
            // written unpadded. The weekday name comes from the zh-CN culture and is used only by
            // YYYYMMDDHHMMSS_CH.
            StringBuilder sbDate = new StringBuilder("");
            CultureInfo culDate = new CultureInfo("zh-CN");

            int year = date.Year;
            int month = date.Month;
            int day = date.Day;
            string dow = culDate.DateTimeFormat.GetAbbreviatedDayName(date.DayOfWeek);
            int hour = date.Hour;
            int minute = date.Minute;
            int second = date.Second;

            string strYear = "";
            string strMonth = "";
            string strDay = "";
            string strHour = "";
            string strMinute = "";
            string strSecond = "";

            if (month < 10)
            {
                strMonth = "0" + month;
            }
            else
            {
                strMonth = "" + month;
            }

            if (day < 10)
            {
                strDay = "0" + day;
            }
            else
            {
                strDay = "" + day;
            }

            if (hour < 10)
            {
                strHour = "0" + hour;
            }
            else
            {
                strHour = "" + hour;
            }

            if (minute < 10)
            {
                strMinute = "0" + minute;
            }
            else
            {
                strMinute = "" + minute;
            }

            if (second < 10)
            {
                strSecond = "0" + second;
            }
            else
            {
                strSecond = "" + second;
            }
           
            switch(format)
            {
                case DateFormat.YYYYMMDDHHMMSS_CH:
                     sbDate.Append(year.ToString());
                    sbDate.Append("年");
                    sbDate.Append(strMonth);
                    sbDate.Append("月");
                    sbDate.Append(strDay);
                    // This layout puts the abbreviated weekday name between the date and the time.
                    sbDate.Append("日 ");
                    sbDate.Append(dow);
                    sbDate.Append(" ");
                    sbDate.Append(strHour);
                    sbDate.Append(":");
                    sbDate.Append(strMinute);
                    sbDate.Append(":");
                    sbDate.Append(strSecond);
                break;
                case DateFormat.YYYYMMDDHHMMSS_EN:
                    sbDate.Append(year.ToString());
                    sbDate.Append("-");
                    sbDate.Append(strMonth);
                    sbDate.Append("-");
                    sbDate.Append(strDay);
                    sbDate.Append(" ");
                    sbDate.Append(strHour);
                    sbDate.Append(":");
                    sbDate.Append(strMinute);
                    sbDate.Append(":");
                    sbDate.Append(strSecond);
                break;
                case DateFormat.YYYYMMDDHHMM_EN:
                    sbDate.Append(year.ToString());
                    sbDate.Append("-");
                    sbDate.Append(strMonth);
                    sbDate.Append("-");
                    sbDate.Append(strDay);
                    sbDate.Append(" ");
                    sbDate.Append(strHour);
                    sbDate.Append(":");
                    sbDate.Append(strMinute);
                break;
                case DateFormat.YYYYMMDDHHMMSSMS:
                    sbDate.Append(year.ToString());
                    sbDate.Append(strMonth);
                    sbDate.Append(strDay);
                    sbDate.Append(strHour);
                    sbDate.Append(strMinute);
                    sbDate.Append(strSecond);
                    // Milliseconds are appended without padding, so 5 ms adds one digit and 250 ms
                    // adds three. The result's length therefore varies from 15 to 17 characters.
                    sbDate.Append(date.Millisecond);
                break;
                case DateFormat.HHMMSS:
                    sbDate.Append(strHour);
                    sbDate.Append(":");
                    sbDate.Append(strMinute);
                    sbDate.Append(":");
                    sbDate.Append(strSecond);
                break;
                // Despite the member name, this layout writes hour and minute.
                case DateFormat.HHSS:
                    sbDate.Append(strHour);
                    sbDate.Append(":");
                    sbDate.Append(strMinute);
                break;
                case DateFormat.YYYYMMDD_EN:
                    sbDate.Append(year.ToString());
                    sbDate.Append("-");
                    sbDate.Append(strMonth);
                    sbDate.Append("-");
                    sbDate.Append(strDay);
                break;
                case DateFormat.YYYYMMDD_CH:
                    sbDate.Append(year.ToString());
                    sbDate.Append("年");
                    sbDate.Append(strMonth);
                    sbDate.Append("月");
                    sbDate.Append(strDay);
                    // The result ends with a space after "日", as the MMDD_CH layout does too.
                    sbDate.Append("日 ");
                break;
                case DateFormat.MMDD_EN:
                    sbDate.Append(strMonth);
                    sbDate.Append("-");
                    sbDate.Append(strDay);
                break;
                case DateFormat.MMDD_SN:
                    sbDate.Append(strMonth);
                    sbDate.Append("/");
                    sbDate.Append(strDay);
                break;
                case DateFormat.MMDD_CH:
                    sbDate.Append(strMonth);
                    sbDate.Append("月");
                    sbDate.Append(strDay);
                    sbDate.Append("日 ");
                break;
            }
           
            return sbDate.ToString();
        }
    }
}
