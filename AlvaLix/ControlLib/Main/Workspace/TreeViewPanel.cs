/*
 * Hosts one borderless, owner-drawn tree view of type T that fills the panel, with full-row
 * selection, hot tracking, 25-pixel rows and no lines or plus/minus glyphs. The constructor
 * creates and adds the tree, and the tree fills itself only when the panel loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using AlvaLix.Common;
using AlvaLix.Common.Trees;

namespace AlvaLix.ControlLib.Main.Workspace
{
    public abstract class TreeViewPanel<T> : UserControl where T : TreeViewBase, ITreeViewBulider, new()
    {
        protected T treeView = null;
        public TreeViewPanel()
        {
            treeView = CreateTreeView();
            treeView.Dock = DockStyle.Fill;
            // A forwarder is attached to the tree view with message code 0x20A, and the object
            // itself is not kept.
            new MessageForwarder(treeView, 0x20A);
            this.Controls.Add(treeView);
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Nodes are built at load time, after base.OnLoad, rather than in the constructor.
            treeView.BuildTree();
        }
        private T CreateTreeView()
        {
            T treeView = new T();
            treeView.BorderStyle = BorderStyle.None;
            treeView.Dock = DockStyle.Fill;
            treeView.DrawMode = TreeViewDrawMode.OwnerDrawAll;
            treeView.FullRowSelect = true;
            treeView.HideSelection = false;
            treeView.HotTracking = true;
            treeView.ImageIndex = 0;
            treeView.Indent = 15;
            treeView.ItemHeight = 25;
            treeView.Location = new Point(0, 25);
            // The check is made on T, so only ChatterTreeView types get message notification and
            // the cast cannot yield null.
            if (typeof(ChatterTreeView).IsAssignableFrom(typeof(T)))
            {
                (treeView as ChatterTreeView).NeedMessageNotify = true;
            }
            treeView.SelectedImageIndex = 0;
            treeView.ShowLines = false;
            treeView.ShowPlusMinus = false;
            treeView.ShowRootLines = false;
            treeView.Size = new Size(218, 193);
            treeView.TabIndex = 2;
            return treeView;
        }
    }
}
