/*
 * Looks up friends by string key in a dictionary that is passed in and kept by reference, using
 * the key exactly as given. ContactType reports Friend.
 */
using AlvaLix.Entities.Contact;
using AlvaLix.Entities.Help;

namespace AlvaLix.Entities.Contact.Impl
{
    public class FriendPool : IContactObjectPool
    {
        private System.Collections.Generic.Dictionary<string, IFriend> dict;
        public FriendPool(System.Collections.Generic.Dictionary<string, IFriend> dict)
        {
            this.dict = dict;
        }

        public IContactObject GetObject(string key)
        {
            // A missing key gives null, but a null key makes ContainsKey throw
            // ArgumentNullException.
            if (dict.ContainsKey(key))
            {
                return dict[key];
            }
            return null;
        }

        public ContactType ContactType
        {
            get { return ContactType.Friend; }
        }
    }
}
