/*
 * Creates the four presence menu items (online, left, offline and busy), each with its status
 * description as text, a status icon and the same click handler. Each item's Tag carries its
 * OnlineStatus value, so the shared handler can read from the sender which status was picked. The
 * items are built once in the constructor and exposed through read-only properties.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

using AlvaLix.Entities;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
using AlvaLix.Services;
using AlvaLix.Entities.Impl;
using AlvaLix.Enums;
using AlvaLix.Common.Nodes;
using AlvaLix.Common.Trees;
using AlvaLix.ControlLib;

namespace AlvaLix.Common.MenuItems
{
    public class OnlineStatusMenuItems
    {

        public ToolStripMenuItem OnlineMenuItem
        {
            get
            {
                return this.onlineMenuItem;
            }
        }

        ToolStripMenuItem onlineMenuItem;
        public ToolStripMenuItem LeftMenuItem
        {
            get
            {
                return this.leftMenuItem;
            }
        }
        ToolStripMenuItem leftMenuItem;

        public ToolStripMenuItem OfflineMenuItem
        {
            get
            {
                return this.offlineMenuItem;
            }
        }
        ToolStripMenuItem offlineMenuItem;

        public ToolStripMenuItem BusyMenuItem
        {
            get
            {
                return this.busyMenuItem;
            }
        }
        ToolStripMenuItem busyMenuItem;

        public OnlineStatusMenuItems(EventHandler handler)
        {
            // Sets the calling thread's UI culture before the descriptions are fetched; the change
            // stays on that thread after the constructor returns.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(LanguageManager.CurrentLanguageName);
            this.onlineMenuItem = new ToolStripMenuItem(OnlineStatus.Online.GetDescription(), Resources.status_online, handler);
            // The Tag is the status value itself; for example, clicking this item gives a sender
            // whose Tag is OnlineStatus.Online.
            this.onlineMenuItem.Tag = OnlineStatus.Online;

            this.leftMenuItem = new ToolStripMenuItem(OnlineStatus.Left.GetDescription(), Resources.status_left, handler);
            this.leftMenuItem.Tag = OnlineStatus.Left;

            this.offlineMenuItem = new ToolStripMenuItem(OnlineStatus.Offline.GetDescription(), Resources.status_offline, handler);
            this.offlineMenuItem.Tag = OnlineStatus.Offline;

            this.busyMenuItem = new ToolStripMenuItem(OnlineStatus.Busy.GetDescription(), Resources.status_busy, handler);
            this.busyMenuItem.Tag = OnlineStatus.Busy;
        }
    }
}
