/*
 * Abstract base describing one application entry by name, optional image, an IApplicationInfo and
 * whether it needs authentication, with cleanup left to subclasses.
 */
namespace SyviZo.Interface
{
    public abstract class ApplicationAdapter
    {
        /// <summary>
        /// These are static, so a value set through AppInfo or PackAppInfo applies to every
        /// adapter, not one instance.
        /// </summary>
        private static string appInfo = "AppInfo";
        private static string packAppInfo = "PackAppInfo";
       
        public static string AppInfo{ get { return appInfo; } set { appInfo = value; }}
        public static string PackAppInfo{ get { return packAppInfo; } set { packAppInfo = value; } }
        private IApplicationInfo app;
        private bool needAuthentication;
        private string name;
        private System.Drawing.Image image;
        public ApplicationAdapter(string name, IApplicationInfo app, System.Drawing.Image image = null, bool needAuthentication = false)
        {
            this.name = name;
            this.app = app;
            this.image = image;
            this.needAuthentication = needAuthentication;
        }
        public IApplicationInfo Application { get { return app; } set { app = value; } }
        public bool NeedAuthentication { get { return needAuthentication; } set { needAuthentication = value; } }
        public string Name { get { return name; } set { name = value; } }
        public System.Drawing.Image Image { get { return image; } set { image = value; } }
        /// <summary>
        /// The class does not declare IDisposable, so callers must call Dispose directly rather
        /// than through a using block.
        /// </summary>
        public abstract void Dispose();
    }
}
