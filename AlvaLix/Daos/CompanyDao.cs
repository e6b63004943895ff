/*
 * Provides Company objects from an XMPP-backed base DAO. Each new Company is given the shared
 * collections of all public contacts and all company groups. Group member lists are refreshed
 * whenever a company is built or released.
 */
using System.Collections.Generic;

using AlvaLix.Daos.Base;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Impl.Base;
using AlvaLix.Entities.Proxy;
using AlvaLix.Xmpp.Protocol.Iq.Contact;
using AlvaLix.Xmpp;
using AlvaLix.Xmpp.Exceptions;

namespace AlvaLix.Daos
{
	/// <summary>
	/// Dao 对象
	/// </summary>
	public class CompanyDao : XmppDaoBase<Company, CompanyQuery, CompanyS>
	{
		protected override Company NewInstance()
		{
			var publicContacts = XmppDaoBase<PublicContact, PublicContactQuery, PublicContactS>.All;
			// The cast needs the company-group collection to be a Dictionary<long, CompanyGroup>
			// at run time; any other type throws InvalidCastException.
			var companyGroups = (Dictionary<long, CompanyGroup>)XmppDaoBase<CompanyGroup, CompanyGroupQuery, CompanyGroupS>.All;
			return new Company(companyGroups, publicContacts);
		}

		/// <summary>
		/// A new or changed company makes every group read its members again.
		/// </summary>
		protected override void BuildEntityAssociation(Company entity, CompanyS entityS)
		{
			foreach (CompanyGroup group in CompanyGroupDao.All.Values) {
				group.ItemsProxy.Refresh();
			}
		}

		protected override void ReleaseEntityAssociation(Company entity)
		{
			// The base release runs first. Then only groups that are ContactGroupBase<Company,
			// CompanyGroupS> are refreshed, and the as/null check skips the rest.
			base.ReleaseEntityAssociation(entity);
			var groups = entity.GroupsProxy.GetValues();
			foreach (var group in groups) {
				ContactGroupBase<Company, CompanyGroupS> temp = group as ContactGroupBase<Company, CompanyGroupS>;
				if (temp != null) {
					temp.ItemsProxy.Refresh();
				}
			}
		}
	}
}
