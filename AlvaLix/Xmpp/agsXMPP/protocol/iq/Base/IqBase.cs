using System.Collections.Generic;
using agsXMPP.protocol.client;
using agsXMPP.Xml.Dom;

namespace agsXMPP.protocol.iq.Base
{
    /// <summary>
    /// An IQ whose payload is a new T, attached with a fresh id by the constructor.
    /// </summary>
    public class IqBase<T> : IQ where T : Element, new()
    {
        public IqBase()
        {
            base.Query = new T();
            GenerateId();
        }

        public IqBase(IqType type) : this()
        {
            Type = type;
        }

        public new T Query
        {
            get { return SelectSingleElement<T>(); }
        }
    }

    /// <summary>
    /// A &lt;query&gt; holding items of one kind; the namespace is set by the derived query.
    /// </summary>
    public class QueryBase<T> : Element where T : Element
    {
        public QueryBase()
        {
            TagName = "query";
        }

        public void AddItem(T item)
        {
            AddChild(item);
        }

        /// <summary>
        /// The first item, or null.
        /// </summary>
        public T GetItem()
        {
            return SelectSingleElement<T>();
        }

        public List<T> GetItemList()
        {
            return SelectElements<T>();
        }
    }

    /// <summary>
    /// A named &lt;group&gt;.
    /// </summary>
    public class GroupBase : Element
    {
        public GroupBase()
        {
            TagName = "group";
        }

        public string Name
        {
            get { return GetAttribute("name"); }
            set { SetAttribute("name", value); }
        }
    }

    /// <summary>
    /// An element the DAOs keep by id.
    /// </summary>
    public interface IDmo
    {
        long Id { get; set; }
    }
}
