/*
 * Pools that look up contacts by an id given as a string. The base parses the key as a long and
 * searches the dictionary it was given; each subclass only names its ContactType.
 */
using System.Collections.Generic;
using AlvaLix.Entities.Help;
using AlvaLix.Entities.Impl;

namespace AlvaLix.Entities.Contact.Impl
{
    /// <summary>
    /// 按Id（字符串形式）取联系人的池
    /// </summary>
    public abstract class IdContactPool<T> : IContactObjectPool where T : IContactObject
    {
        private Dictionary<long, T> dict;

        protected IdContactPool(Dictionary<long, T> dict)
        {
            // The dictionary reference is kept rather than copied, so entries the owner adds or
            // removes later show up in lookups.
            this.dict = dict;
        }

        public IContactObject GetObject(string key)
        {
            long k;
            T value;
            // Example: "42" returns entry 42. "abc", null, or a number with no entry returns null.
            if (long.TryParse(key, out k) && dict.TryGetValue(k, out value))
            {
                return value;
            }
            return null;
        }

        public abstract ContactType ContactType { get; }
    }

    public class PrivateContactPool : IdContactPool<PrivateContact>
    {
        public PrivateContactPool(Dictionary<long, PrivateContact> dict) : base(dict) { }

        public override ContactType ContactType
        {
            get { return ContactType.PrivateContact; }
        }
    }

    public class PublicContactPool : IdContactPool<PublicContact>
    {
        public PublicContactPool(Dictionary<long, PublicContact> dict) : base(dict) { }

        public override ContactType ContactType
        {
            get { return ContactType.PublicContact; }
        }
    }
}
