/*
 * A server-side entity with a long Id and a read-only agsXMPP XML element.
 */
using agsXMPP.Xml.Dom;
using AlvaLix.Entities.Base;

namespace AlvaLix.Entities.Help
{
    public interface IServerEntityBase : IEntity
    {
        long Id { get; set; }

        Element Element { get; }
    }
}
