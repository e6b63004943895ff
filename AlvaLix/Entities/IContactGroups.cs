/*
 * Marker interfaces for three group kinds. Company and public groups derive from the
 * permission-carrying base; private groups do not.
 */
using AlvaLix.Entities.Base;

namespace AlvaLix.Entities
{
    public interface IPrivateContactGroup : IContactGroupBase
    {
    }

    public interface IPublicContactGroup : IPublicContactGroupBase
    {
    }

    public interface ICompanyGroup : IPublicContactGroupBase
    {
    }
}
