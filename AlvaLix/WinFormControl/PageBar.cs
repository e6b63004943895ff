using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace AlvaLix.WinFormControl
{
    /// <summary>
    /// 分页数据：数据列表、每页条数、总页数、总条数
    /// </summary>
    public class PageData
    {
        public PageData(IList data, int pageSize, int pageCount, int recordCount)
        {
            Data = data;
            PageSize = pageSize;
            PageCount = pageCount;
            RecordCount = recordCount;
        }

        public IList Data { get; private set; }
        public int PageSize { get; private set; }
        public int PageCount { get; private set; }
        public int RecordCount { get; private set; }
    }

    /// <summary>
    /// 分页栏：首页、上一页、下一页、尾页，翻页时触发 PageChanged
    /// </summary>
    public class PageBar : UserControl
    {
        private readonly Label lblInfo = new Label();
        private readonly LinkLabel[] links = new LinkLabel[4];
        private PageData dataSource;
        private int curPage = 1;
        private bool isEnabled = true;

        public event EventHandler PageChanged;

        public PageBar()
        {
            FlowLayoutPanel flow = new FlowLayoutPanel();
            flow.Dock = DockStyle.Fill;
            flow.FlowDirection = FlowDirection.RightToLeft;
            flow.WrapContents = false;
            string[] texts = { "尾页", "下一页", "上一页", "首页" };
            for (int i = 0; i < links.Length; i++)
            {
                int index = i;
                links[i] = new LinkLabel();
                links[i].AutoSize = true;
                links[i].Text = texts[i];
                links[i].Margin = new Padding(3, 6, 3, 0);
                links[i].LinkClicked += delegate { GoTo(index); };
                flow.Controls.Add(links[i]);
            }
            lblInfo.AutoSize = true;
            lblInfo.Margin = new Padding(3, 6, 3, 0);
            flow.Controls.Add(lblInfo);
            Controls.Add(flow);
            PageSize = 10;
            UpdateState();
        }

        public int PageSize { get; set; }

        public int CurPage
        {
            get { return curPage; }
            set { curPage = value; UpdateState(); }
        }

        public PageData DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                int count = PageCount;
                if (curPage > count) curPage = Math.Max(1, count);
                UpdateState();
            }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; UpdateState(); }
        }

        private int PageCount
        {
            get { return dataSource == null ? 0 : dataSource.PageCount; }
        }

        private void GoTo(int link)
        {
            int count = PageCount;
            int page = link == 0 ? count : link == 1 ? curPage + 1 : link == 2 ? curPage - 1 : 1;
            if (page < 1 || page > count || page == curPage) return;
            curPage = page;
            UpdateState();
            if (PageChanged != null) PageChanged(this, EventArgs.Empty);
        }

        private void UpdateState()
        {
            int count = PageCount;
            lblInfo.Text = string.Format("共{0}条 第{1}/{2}页", dataSource == null ? 0 : dataSource.RecordCount, count == 0 ? 0 : curPage, count);
            links[0].Enabled = links[1].Enabled = isEnabled && curPage < count;
            links[2].Enabled = links[3].Enabled = isEnabled && curPage > 1;
        }
    }
}
