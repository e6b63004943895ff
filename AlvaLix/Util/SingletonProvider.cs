/*
 * Creates one T per closed type the first time Instance is read and returns that object
 * afterwards; Destory drops it so the next read creates a new one.
 */
namespace AlvaLix.Util
{
    public class SingletonProvider<T> where T:new()
    {
        private static T instance = default(T);
        private SingletonProvider() 
        { }
        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                }
                return instance;
            }
        }
        public static void Destory()
        {
            instance = default(T);
        }

    }
}
