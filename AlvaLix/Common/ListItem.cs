/*
 * Pairs a bound value with its display text. ToString returns the text, which list controls show
 * when no display member is set.
 */
namespace AlvaLix.Common
{
    /// <summary>
    /// 列表项：Value 为绑定的数据，Label 为显示的文字
    /// </summary>
    public class ListItem
    {
        public ListItem(object value, string label)
        {
            Value = value;
            Label = label;
        }

        public object Value { get; set; }

        public string Label { get; set; }

        public override string ToString()
        {
            return Label;
        }
    }
}
