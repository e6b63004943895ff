using System.Drawing;
using System.Resources;

namespace Update.Properties
{
    /// <summary>
    /// Strings and skin images of the updater (Properties/Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Update.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        private static string S(string name) { return ResourceManager.GetString(name); }
        private static Bitmap B(string name) { return (Bitmap)ResourceManager.GetObject(name); }

        internal static Bitmap btn_close { get { return B("btn_close"); } }
        internal static Bitmap btn_max { get { return B("btn_max"); } }
        internal static Bitmap btn_mini { get { return B("btn_mini"); } }
        internal static Bitmap btn_restore { get { return B("btn_restore"); } }
        internal static Bitmap InCall_Bg { get { return B("InCall_Bg"); } }
        internal static string close { get { return S("close"); } }
        internal static string max { get { return S("max"); } }
        internal static string mini { get { return S("mini"); } }
        internal static string restore { get { return S("restore"); } }
        internal static string MSG01 { get { return S("MSG01"); } }
        internal static string MSG02 { get { return S("MSG02"); } }
        internal static string MSG03 { get { return S("MSG03"); } }
        internal static string MSG07 { get { return S("MSG07"); } }
        internal static string Title03 { get { return S("Title03"); } }
    }
}
