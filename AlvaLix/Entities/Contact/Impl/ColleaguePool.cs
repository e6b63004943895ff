/*
 * Looks up colleagues by numeric id in a dictionary that is passed in and kept by reference.
 * ContactType reports Colleague.
 */
using AlvaLix.Entities.Contact;
using AlvaLix.Entities.Help;

namespace AlvaLix.Entities.Contact.Impl
{
    public class ColleaguePool : IContactObjectPool
    {
        private System.Collections.Generic.Dictionary<long, IColleague> dict;
        public ColleaguePool(System.Collections.Generic.Dictionary<long, IColleague> dict)
        {
            this.dict = dict;
        }

        public IContactObject GetObject(string key)
        {
            long k = 0;
            // A key that does not parse as a long, such as "abc", returns null, and so does an id
            // that is not in the dictionary; neither case throws.
            if (long.TryParse(key, out k))
            {
                if (dict.ContainsKey(k))
                {
                    return dict[k];
                }
            }
            return null;
        }

        public ContactType ContactType
        {
            get { return ContactType.Colleague; }
        }
    }
}
