/*
 * Keeps one T per id in a static dictionary, one dictionary for each T. GetInstance creates the
 * object with new T() the first time an id is asked for. Destroy forgets an id, and an unknown id
 * is ignored.
 */
using System.Collections.Generic;

namespace AlvaLix.Util
{
    public class MultitonProvider<T> where T:new()
    {
        private static IDictionary<long, T> instanceDic = new Dictionary<long, T>();
        public static T GetInstance(long id)
        {
            T instance = default(T);
            if (!instanceDic.TryGetValue(id, out instance))
            {
                instance = default(T);
                if (instance == null)
                {
                    instance = new T();
                }
                instanceDic.Add(id, instance);
            }
            return instance;
        }
        private MultitonProvider() { }

        public static void Destroy(long id)
        {
            instanceDic.Remove(id);
        }

    }
}
