/*
 * Plain holder pairing a setting name with its string value; both start null and are set without
 * checks.
 */
namespace AlvaLix.Entities.Setting.Impl
{
    public class Property :IProperty
    {
        private string name;
        private string propValue;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string PropValue
        {
            get { return propValue; }
            set { propValue = value; }
        }
    }
}
