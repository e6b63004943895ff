/*
 * Base for classes that wrap an enum T, where the subclass E supplies the display text through
 * DoToString. All builds one E per enum name on first use and keeps that array for later calls.
 * ToString(T) wraps a single value in a new E to reach the same text.
 */
using System;
namespace AlvaLix.Util
{
    /// <summary>
    /// T has to be an enum type, or Enum.GetNames throws. E needs a public parameterless
    /// constructor because instances are created with new E().
    /// </summary>
    public abstract class EnumClass<T,E> where E:EnumClass<T,E>,new()
    {
        private T enumObject;
        public T EnumObject
        {
            get { return enumObject; }
        }

        /// <summary>
        /// A static field in a generic class, so each T,E pair has its own cache.
        /// </summary>
        private static E[] all;

        public override string ToString()
        {
            return DoToString(enumObject);
        }

        protected abstract string DoToString(T enumObject);

        private static E[] GetAll()
        {
            Type enumType=typeof(T);
            
            string[] names = Enum.GetNames(enumType);

            E[] result = new E[names.Length];

            for (int i = 0; i < names.Length; i++)
            {
                T enumObject = (T)Enum.Parse(enumType, names[i]);
                result[i] = new E();
                // The private field of another instance can be set here because the code runs
                // inside EnumClass itself.
                result[i].enumObject = enumObject;
                
            }

            return result;
        }

        public static E[] All
        {
            get 
            { 
                if(all==null)
                {
                    all = GetAll();
                }
                // Returns the same array on every call, so every caller sees the same E instances.
                return all; 
            }
        }

        public static string ToString(T enumObj)
        {
            E obj= new E();
            obj.enumObject = enumObj;
            return obj.ToString();
        }

        protected EnumClass()
        {

        }
    }
}
