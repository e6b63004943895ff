/*
 * Declares two parallel managers, one for private and one for public contacts. Each creates and
 * saves a contact from BaseInfo, ContactInfo and PositionInfo plus its own group type, searches by
 * a single string and lists everything. Only the public one also takes a Company.
 */
namespace AlvaLix.Services.Contact
{
    using agsXMPP;
    using agsXMPP.protocol.Base;
    using AlvaLix.Entities;
    using AlvaLix.Entities.Help;
    using AlvaLix.Entities.Impl;
    using System.Collections.Generic;

    public interface IPrivateContactManager : IServerEntityManager<PrivateContact>
    {
        void Create(BaseInfo baseInfo, ContactInfo contactFields, PositionInfo positionInfo, IEnumerable<PrivateContactGroup> groups);
        /// <summary>
        /// Same arguments as Create, preceded by the id of the contact to update.
        /// </summary>
        void Save(long id, BaseInfo baseInfo, ContactInfo contactFields, PositionInfo positionInfo, IEnumerable<PrivateContactGroup> groups);
        List<SearchResultObject> FindByCondition(string searchInfo);
        ICollection<PrivateContact> GetAll();
    }

    public interface IPublicContactManager : IServerEntityManager<PublicContact>
    {
        /// <summary>
        /// The company argument is the only difference from the private Create signature.
        /// </summary>
        void Create(BaseInfo baseInfo, ContactInfo contactFields, PositionInfo positionInfo, IEnumerable<PublicContactGroup> groups, Company company);
        void Save(long id, BaseInfo baseInfo, ContactInfo contactFields, PositionInfo positionInfo, IEnumerable<PublicContactGroup> groups, Company company);
        List<SearchResultObject> FindByCondition(string searchInfo);
        ICollection<PublicContact> GetAll();
    }
}
