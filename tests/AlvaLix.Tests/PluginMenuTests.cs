/*
 * Checks that right-clicking a colleague in the contact tree adds the plug-in menu item configured
 * in the program's own App.config. The test copies the example plug-in next to the test assembly
 * and rewrites the config's plug-in path to point at that copy. It then runs RightClickBob in a
 * fresh AppDomain that uses the rewritten config, and the result comes back as AppDomain data.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlvaLix.Common.Nodes;
using AlvaLix.Common.Trees;
using AlvaLix.Entities.Impl;
using PluginImplUtil;
using Xunit;

namespace AlvaLix.Tests
{
    /// <summary>
    /// The program's App.config and the example plug-in plugins/Hello.dll, read in an AppDomain whose
    /// configuration is the program's.
    /// </summary>
    public class PluginMenuTests
    {
        [Fact]
        public void RightClickOnAColleagueAddsTheConfiguredPluginItemForThatColleague()
        {
            string bin = Path.GetDirectoryName(typeof(PluginMenuTests).Assembly.Location) + "/";
            // The program's build output is found relative to the test assembly's folder.
            string program = Path.GetFullPath(bin + "../../../../AlvaLix/bin/Debug/");
            Directory.CreateDirectory(bin + "plugins");
            File.Copy(program + "plugins/Hello.dll", bin + "plugins/Hello.dll", true);
            // The plug-in's path in App.config is relative to the program's folder, where the program runs.
            string config = Path.GetTempFileName();
            // Replacing the relative plugins path with the test folder's absolute path lets the
            // plug-in load from the copy made above.
            File.WriteAllText(config, File.ReadAllText(program + "AlvaLix.exe.config").Replace(".\\plugins\\", bin + "plugins\\"));
            AppDomain domain = AppDomain.CreateDomain("program", null, new AppDomainSetup { ApplicationBase = bin, ConfigurationFile = config });
            // RightClickBob runs inside the new domain under the rewritten config and leaves its
            // result as domain data under "item".
            domain.DoCallBack(RightClickBob);
            Assert.Equal("Say hello|Bob Li", domain.GetData("item"));
            AppDomain.Unload(domain);
            File.Delete(config);
        }

        private static void RightClickBob()
        {
            DepartAndEmpTreeView tree = new DepartAndEmpTreeView();
            tree.Nodes.Add(new ContactNode { Entity = new Colleague(null) { Name = "Bob Li" } });
            tree.SelectedNode = tree.Nodes[0];
            // BuildContextMenu is private, so it is invoked by reflection. Single then requires
            // exactly one plug-in item in the resulting menu.
            typeof(DepartAndEmpTreeView).GetMethod("BuildContextMenu", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, null);
            PluginToolStripItem item = tree.ContextMenuStrip.Items.OfType<PluginToolStripItem>().Single();
            // Text and Contactor are joined with a pipe into one string, which crosses the domain
            // boundary through SetData.
            AppDomain.CurrentDomain.SetData("item", item.Text + "|" + item.Contactor);
        }

        /// <summary>
        /// A minimal node that gives the tree one ordinary menu item and carries the colleague as
        /// its Entity.
        /// </summary>
        private class ContactNode : TreeNode, IBindContextMenuNode
        {
            public ToolStripItem[] GetMenuItems() { return new ToolStripItem[] { new ToolStripMenuItem("chat") }; }
            public object Entity { get; set; }
        }
    }
}
