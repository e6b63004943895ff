using System.Drawing;
using System.Windows.Forms;

namespace AlvaLix.Main.Search
{
    /// <summary>
    /// 搜索框下拉列表中的网页搜索行
    /// </summary>
    public class WebSearchItem : ComboBoxItemBase
    {
        public WebSearchUri WebSearchUri { get; set; }

        public override void DoPaint(PaintEventArgs e)
        {
            base.DoPaint(e);
            using (Brush brush = new SolidBrush(foreColor))
            {
                e.Graphics.DrawString(string.Format("在{0}中搜索“{1}”", WebSearchUri.CompanyName, SearchInfo), font, brush, new Point(22, 3));
            }
        }
    }
}
