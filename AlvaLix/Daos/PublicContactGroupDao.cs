/*
 * Creates public contact groups that all share the collection of every public contact.
 * GetDefaultGroup builds a new PublicContactDefaultGroup over that same collection on every call,
 * and the group is not kept here.
 */
using AlvaLix.Daos.Base;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Proxy;
using AlvaLix.Xmpp.Exceptions;
using AlvaLix.Xmpp.Protocol.Iq.Contact;
using AlvaLix.Xmpp;

namespace AlvaLix.Daos
{
	/// <summary>
	/// Dao 对象
	/// </summary>
	public class PublicContactGroupDao : XmppDaoBase<PublicContactGroup, PublicContactGroupQuery, PublicContactGroupS>
	{
		public PublicContactGroup GetDefaultGroup()
		{
            PublicContactGroup defaultGroup = new PublicContactDefaultGroup(XmppDaoBase<PublicContact, PublicContactQuery, PublicContactS>.All);
			return defaultGroup;
		}

		protected override PublicContactGroup NewInstance()
		{
			return new PublicContactGroup(XmppDaoBase<PublicContact, PublicContactQuery, PublicContactS>.All);
		}
	}
}
