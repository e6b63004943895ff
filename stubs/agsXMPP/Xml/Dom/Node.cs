// Stands in for the agsXMPP library part Xml.Dom (nodes and child lists), written from this project's callers.
using System.Collections.ObjectModel;

namespace agsXMPP.Xml.Dom
{
    /// <summary>
    /// Nodes write themselves as XML; a NodeList insert sets the node's Parent to its owner.
    /// </summary>
    public abstract class Node
    {
        public Node Parent { get; internal set; }

        internal abstract void Write(System.Text.StringBuilder sb, string parentNs);
    }

    public class Text : Node
    {
        public Text(string value) { Value = value; }

        public string Value { get; set; }

        internal override void Write(System.Text.StringBuilder sb, string parentNs)
        {
            sb.Append(System.Security.SecurityElement.Escape(Value));
        }
    }

    public class NodeList : Collection<Node>
    {
        private readonly Node owner;

        internal NodeList(Node owner) { this.owner = owner; }

        protected override void InsertItem(int index, Node item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }
    }
}
