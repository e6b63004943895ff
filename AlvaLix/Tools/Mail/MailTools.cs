/*
 * Opens the system mail client through a mailto: address. The contact overload keeps only contacts
 * that have an email and passes their addresses to the string overload. That overload joins them
 * with commas and hands the mailto address to Open.
 */
using System;
using System.Diagnostics;
using System.Linq;
using AlvaLix.Common;
using AlvaLix.Entities;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;

namespace AlvaLix.Tools.Mail
{
    /// <summary>
    /// 用本机的邮件客户端（mailto:）给联系人写邮件
    /// </summary>
    public static class MailTools
    {
        /// <summary>
        /// 没有邮件地址的联系人被略过；只有一个联系人且没有地址时给出提示
        /// </summary>
        public static void SendMailForClient(params IContactObject[] contacts)
        {
            if (contacts.Length == 1 && !contacts[0].HaveEmail)
            {
                MessageBoxHelper.ShowWarning(null, string.Format(AppMessage.GetMessage(Resources.MSG222), contacts[0].Name));
                return;
            }
            // With several contacts, those without an email are dropped without notice, and if
            // none has one nothing opens at all.
            SendMailForClient(contacts.Where(c => c.HaveEmail).Select(c => c.Email).ToArray());
        }

        public static void SendMailForClient(params string[] addresses)
        {
            if (addresses.Length > 0)
            {
                Open("mailto:" + string.Join(",", addresses));
            }
        }

        /// <summary>
        /// 用本机为地址登记的程序打开（mailto:、http:）；Mono 不能按 shell 打开地址，那里交给 xdg-open
        /// </summary>
        public static void Open(string address)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // On Unix the address is quoted as one argument for xdg-open; elsewhere
                // Process.Start opens it through the shell.
                Process.Start("xdg-open", "\"" + address + "\"");
            }
            else
            {
                Process.Start(address);
            }
        }
    }
}
