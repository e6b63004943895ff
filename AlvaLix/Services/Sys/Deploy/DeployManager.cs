/*
 * Starts regPhone.bat once, when the settings show SIP as unregistered and the file exists in the
 * working directory.
 */
namespace AlvaLix.Services.Sys.Deploy
{
    using System.IO;
    using System.Diagnostics;
    using AlvaLix.Setting;

    /// <summary>
    /// 部署管理器
    /// </summary>
    public static class DeployManager
    {
        public static void Check()
        {
            bool b = InitialSettings.Instance.SIPHaveRegist;
            if (b == false && File.Exists("regPhone.bat"))
            {
                Process.Start("regPhone.bat");
                // Set right after Process.Start without waiting for the batch result, so later
                // checks do not run it again.
                InitialSettings.Instance.SIPHaveRegist = true;
            }
        }

    }
}
