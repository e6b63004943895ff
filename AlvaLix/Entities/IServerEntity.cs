/*
 * Entity backed by an XML element of type S, readable as XmlObj and loaded with CopyFrom.
 */
using agsXMPP.Xml.Dom;
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Help;

namespace AlvaLix.Entities
{
    public interface IServerEntity<S> :IServerEntityBase, IEntity where S : Element
    {
        S XmlObj { get; }

        void CopyFrom(S xmlObj);
    }
}
