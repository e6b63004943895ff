/*
 * Converts an imported cell to bool. A required column must parse as true or false, while an empty
 * cell in an optional column becomes false.
 */
namespace AlvaLix.Entities.Import
{
    public class BoolColumnInfo : ColumnInfo<bool>
    {
        public BoolColumnInfo(string name, bool isNecessary) : base(name, isNecessary)
        {
        }

        protected override bool Cast(object value)
        {
            if (IsNecessary)
            {
                return bool.Parse(value.ToString());
            }
            return string.IsNullOrEmpty(value.ToString()) ? false : bool.Parse(value.ToString());
        }
    }
}
