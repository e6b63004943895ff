/*
 * Private default-group tree node; all instances wrap the single group fetched once by the static
 * initializer and show a fixed label instead of the group name.
 */
using AlvaLix.Services.Contact;
using AlvaLix.Entities.Impl;

namespace AlvaLix.ControlLib.Common.Trees.Nodes
{
	public class PrivateContactDefaultGroupNode : PrivateContactGroupNode
    {
		private static PrivateContactGroup defaultGroup = ContactManagerFacade.PrivateContactGroupManager.GetDefaultGroup();

        public PrivateContactDefaultGroupNode() : base(defaultGroup)
        {
            this.Text = "默认分组 (" + defaultGroup.ItemsProxy.Count + ")";
        }

        public override void UpdateText()
        {
            // The count here comes from child tree nodes, not stored items.
            this.Text = "默认分组 (" + this.Nodes.Count + ")";
        }
	}
}
