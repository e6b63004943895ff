/*
 * Implements a search box user control that, as the user types, looks up matches in the background
 * and shows them as a drop-down list of rows inside the control itself. Contact rows come first,
 * followed by web search rows. A text change goes to RaiseGetDataSourceHandler. Its callback sets
 * DataSource, which rebuilds resultPanel through AutoFillItemsOnMouseDown; the control grows to
 * show the panel and shrinks back in CloseListPanel. Keyboard, mouse-over and click handling share
 * selectedIndex, and the raisedEvent flag lets the code write text without starting a new lookup.
 * Input handlers are attached in OnLoad, so no lookup runs before the control has loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using AlvaLix.Entities.Help;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Hook;
using AlvaLix.Common.ContactPerson;
using AlvaLix.Services;
using AlvaLix.Services.Contact;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
using AlvaLix.ControlLib.Contact.Public;

namespace AlvaLix.Main.Search
{
    /// <summary>
    /// Makes GetDataSourceHandler the event the designer opens on double-click.
    /// </summary>
    [DefaultEvent("GetDataSourceHandler")]
    public class AutoCompleteComboBox : UserControl
    {
        /// <summary>
        /// 回车或点击Item后是否引发事件
        /// </summary>
        private bool raisedEvent = true;
        private bool showCard = true;
        private bool showWebSearch = true;
        /// <summary>
        /// Current results. The first objList.Count rows of the panel are built from it, in the
        /// same order.
        /// </summary>
        private List<SearchResultObject> objList = new List<SearchResultObject>();
        private Bitmap bmp;
        private SearchResultObject selectItem;
        /// <summary>
        /// Number of web search rows counted after the contact rows for list height, key navigation
        /// bounds and styling. Stays 0 when ShowWebSearch is false at load.
        /// </summary>
        private int webSearchUriCount;
        /// <summary>
        /// Web rows created once in OnLoad and re-added after the contact rows on every fill.
        /// </summary>
        private List<WebSearchItem> webSearchItems = new List<WebSearchItem>();

        private IContainer components;
        private PictureBox picClear;
        protected TextBox textBox1;
        private PictureBox picSearch;
        private ToolTip toolTip1;

        /// <summary>
        /// 当文本发生改变，获取数据源的代理
        /// </summary>
        public event GetDataSourceDelegate GetDataSourceHandler;

        /// <summary>
        /// 数据源获取的回调委托。供用户调用,返回一个List
        /// </summary>
        public delegate List<SearchResultObject> GetDataSourceDelegate(string accountInfo);

        //触发事件后通知代理执行方法
        private void RaiseGetDataSourceHandler(string accountInfo)
        {
            // Reads the event into a local so the null check and the call see the same delegate.
            GetDataSourceDelegate handler = GetDataSourceHandler;
            if (handler != null)
            {
                // Runs the handler through the delegate's asynchronous pattern so the UI thread is
                // not blocked. The delegate itself is passed as state so the callback can end the
                // call.
                handler.BeginInvoke(accountInfo, new AsyncCallback(GetDataSourceCallBack), handler);
            }
        }

        /// <summary>
        /// Runs off the UI thread. EndInvoke returns the handler's list or rethrows what the
        /// handler threw. The DataSource setter then reaches AutoFillItemsOnMouseDown, which
        /// reposts itself to the UI thread.
        /// </summary>
        private void GetDataSourceCallBack(IAsyncResult target)
        {
            GetDataSourceDelegate del = (GetDataSourceDelegate)target.AsyncState;

            this.DataSource = del.EndInvoke(target);
        }

        /// <summary>
        /// 回车事件
        /// </summary>
        public event EventHandler AfterPressedEnterKey;

        private void RaiseAfterPressedEnterKey()
        {
            EventHandler handler = this.AfterPressedEnterKey;
            // Raised synchronously on the caller's thread.
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// 回车或点击后
        /// </summary>
        public event EventHandler AfterSelectedItemClick;

        private void RaiseAfterSelectedItemClick()
        {
            EventHandler handler = this.AfterSelectedItemClick;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Index into the panel's rows. 0 to objList.Count-1 are contacts, and the next
        /// webSearchUriCount are web rows. Key handling can briefly push it to -1 or past the end
        /// before clamping.
        /// </summary>
        private int selectedIndex = 0;
        /// <summary>
        /// 选择的行
        /// </summary>
        [Browsable(false)]
        public int SelectIndex
        {
            get { return selectedIndex; }
            private set
            {
                if (selectedIndex == value)
                {
                    return;
                }
                selectedIndex = value;
            }
        }

        [Browsable(false)]
        public SearchResultObject SelectItem
        {
            get { return selectItem; }
            // Writing the text raises TextChanged, so setting an item starts a lookup for its name
            // unless raisedEvent is false. Setting null empties the box, which closes the list and
            // clears the results.
            set
            {
                if (value != null)
                {
                    this.selectItem = value;                  

                    this.textBox1.Text = this.selectItem.Contact.Name;
                }
                else
                {

                    this.selectItem = value;

                    this.textBox1.Text = string.Empty;
                }
            }
        }


        /// <summary>
        /// Non-null only while selectedIndex is in the web range. Example: with 3 results and 2 web
        /// rows, indexes 3 and 4 return the URI of panel rows 3 and 4; index 1 returns null.
        /// </summary>
        public WebSearchUri WebSearchUri
        {
            get
            {
                if (selectedIndex >= objList.Count && selectedIndex < objList.Count + webSearchUriCount)
                {
                    //这个索引一定是从ACB的列表开始（这样我们就可以区分agdCards里面的项与Uris中的项）
                    int wsuIndex = selectedIndex;
                    // The panel index is used directly, because web rows follow the contact rows
                    // in the panel.
                    WebSearchItem wsi = resultPanel.Controls[wsuIndex] as WebSearchItem;
                    return wsi.WebSearchUri;
                }
                return null;
            }
        }

        /// <summary>
        /// Icon shown while the box is empty or holds the prompt.
        /// </summary>
        private Image imgSearchBegin = Resources.main_search;
        /// <summary>
        /// Icon shown while a query is typed.
        /// </summary>
        private Image imgSearch = Resources.search_select;

        /// <summary>
        /// Gray placeholder text. TextChanged and GotFocus compare the trimmed text with it and
        /// treat a match as an empty box.
        /// </summary>
        private string promptMessage = AppMessage.GetMessage(Resources.DefaultSearch);
        /// <summary>
        /// 提示消息
        /// </summary>
        [Category("Appearance"), Description("检索提示消息")]
        public string PromptMessage
        {
            get { return promptMessage; }
            set
            {
                if (promptMessage.Equals(value))
                {
                    return;
                }
                this.promptMessage = value;
                // Goes through TextChanged, which treats the prompt as empty and closes the list.
                textBox1.Text = value;

                Invalidate();
            }
        }

        /// <summary>
        /// Last query passed to the lookup. Rows display it, and a web search appends it to the
        /// chosen URI.
        /// </summary>
        private string searchInfo = string.Empty;

        private Panel resultPanel;
        /// <summary>
        /// Creates the panel on first use. It is added to Controls only when a list is filled.
        /// </summary>
        private Panel ResultPanel
        {
            get
            {
                if (resultPanel == null)
                {
                    resultPanel = new Panel();
                }
                return resultPanel;
            }
        }

        /// <summary>
        /// 外边键盘输入
        /// </summary>
        [Browsable(false)]
        public string ExternalInputText
        {
            // Inserts outside input at the caret. A null or empty value puts the gray prompt back
            // instead. Each write to Text raises TextChanged and so may start a lookup.
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    this.Focus();//获得焦点，检查光标位置

                    // Appends when the caret is at the end, which includes an empty box. Otherwise
                    // it inserts at the caret.
                    if ((this.textBox1.SelectionStart == this.textBox1.Text.Length)
                         || (this.textBox1.SelectionStart == 0 && this.textBox1.Text.Length == 0))
                    {
                        this.textBox1.Text += value;
                        this.textBox1.SelectionStart = this.textBox1.Text.Length;
                    }
                    else
                    {
                        // The caret position is computed before the write, because replacing Text
                        // moves the caret. Example: "abcd" with the caret at 2 and value "x" gives
                        // "abxcd" with the caret at 3.
                        int start = this.textBox1.SelectionStart + 1;
                        this.textBox1.Text = this.textBox1.Text.Insert(this.textBox1.SelectionStart, value);
                        this.textBox1.SelectionStart = start;
                    }
                }
                else
                {
                    // TextChanged treats this prompt write as empty and closes the list.
                    this.textBox1.Text = promptMessage;
                    this.SetPromptMessageColor = Color.Gray;
                }
            }
            get
            {
                return this.textBox1.Text;
            }
        }

        //删除Char
        public void DelExternalInputText()
        {
            // Works like Backspace. Does nothing when the box is empty or holds the MSG132
            // message.
            if (!String.IsNullOrEmpty(this.textBox1.Text) && this.textBox1.Text != AppMessage.GetMessage(Resources.MSG132))
            {
                if ((this.textBox1.SelectionStart == this.textBox1.Text.Length)
                         || (this.textBox1.SelectionStart == 0 && this.textBox1.Text.Length == 0))
                {
                    // Caret at the end: drops the last character. Example: "abc" becomes "ab" with
                    // the caret at 2.
                    this.textBox1.Text = this.textBox1.Text.Substring(0, this.textBox1.Text.Length - 1);
                    this.textBox1.SelectionStart = this.textBox1.Text.Length;
                }
                else if (this.textBox1.SelectionStart > 0)
                {
                    // Caret inside: removes the character left of the caret; a caret at 0 deletes
                    // nothing. Example: "abc" with the caret at 2 becomes "ac" with the caret at
                    // 1.
                    int start = this.textBox1.SelectionStart - 1;
                    this.textBox1.Text = this.textBox1.Text.Remove(start, 1);
                    this.textBox1.SelectionStart = start;
                }
            }
        }

        /// <summary>
        ///  设置提示颜色
        /// </summary>
        [Browsable(false)]
        public Color SetPromptMessageColor
        {
            set { this.textBox1.ForeColor = value; }
        }

        /// <summary>
        /// When true, choosing a contact row pops up its card form.
        /// </summary>
        public bool ShowCard
        {
            get { return this.showCard; }
            set { this.showCard = value; }
        }

        /// <summary>
        /// Read in OnLoad to decide whether web rows are built. cmbSearch_SelectedItemClick checks
        /// it again before opening a URI.
        /// </summary>
        public bool ShowWebSearch
        {
            get { return this.showWebSearch; }
            set { this.showWebSearch = value; }
        }

        /// <summary>
        /// 数据源
        /// </summary>
        public List<SearchResultObject> DataSource
        {
            get { return objList; }
            // Set only from the lookup callback. A null list becomes empty, so the rebuild then
            // shows just the web rows.
            private set
            {
                objList = value;

                if (objList == null)
                {
                    objList = new List<SearchResultObject>();
                }
                selectedIndex = 0;//前一条记录的光标
                AutoFillItemsOnMouseDown();
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public AutoCompleteComboBox()
        {
            InitializeComponent();
            // UserPaint with double buffering lets OnPaint draw the whole background, without
            // flicker while the control resizes.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.UserPaint, true);
            this.UpdateStyles();

            // Border image that OnPaint slices into nine parts.
            bmp = Resources.main_search_border;
        }

        #region 事件处理

        /// <summary>
        /// 内容发生改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Empty text and the prompt text are treated alike: the panel closes, the results, their
            // rows and the selection are cleared, and no lookup starts.
            if ((textBox1.Text.Trim().Equals(string.Empty) ||
                textBox1.Text.Trim().Equals(PromptMessage)))
            {
                this.picClear.Visible = false;
                if (imgSearchBegin != null)
                {
                    this.picSearch.BackgroundImage = imgSearchBegin;
                    this.picSearch.BackgroundImageLayout = ImageLayout.Center;
                    toolTip1.SetToolTip(this.picSearch, AppMessage.GetMessage(Resources.ToolTip06));
                }
                // With the clear icon hidden, the text box widens over its space.
                this.textBox1.Width = this.Width - this.picSearch.Width + 1;
                CloseListPanel(false);
                this.objList.Clear();
                ResultPanel.Controls.Clear();
                this.selectedIndex = 0;
                this.selectItem = null;
            }
            else
            {
                // Typed text turns black, replacing the gray prompt color.
                textBox1.ForeColor = Color.Black;

                // A code-written value skips the lookup once. The icons and width below are also
                // left as they were.
                if (!this.raisedEvent)
                {
                    this.raisedEvent = !raisedEvent;
                    return;
                }

                this.picClear.Visible = true;
                if (imgSearch != null)
                {
                    this.picSearch.BackgroundImage = imgSearch;
                    this.picSearch.BackgroundImageLayout = ImageLayout.Stretch;
                    toolTip1.SetToolTip(this.picSearch, AppMessage.GetMessage(Resources.ToolTip07));
                }

                // Example: at the designer width of 251 with 24-pixel icons, the box becomes 251 -
                // 24 - 24 - 1 = 202.
                textBox1.Width = this.Width - picSearch.Width - picClear.Width - 1;
                // The query is trimmed. Results arrive later through GetDataSourceCallBack.
                RaiseGetDataSourceHandler(textBox1.Text.Trim());
            }
        }


        /// <summary>
        /// 上下键移动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape acts like the clear icon.
            if (e.KeyCode == Keys.Escape)
            {
                this.picClear_Click(sender, e);
                return;
            }
            // Only Up, Down and Enter are handled here; other keys reach the text box normally.
            if (e.KeyCode != Keys.Up && e.KeyCode != Keys.Down && e.KeyCode != Keys.Enter)
            {
                return;
            }

            // move stays Down for Enter, so the Up clamp below cannot fire on Enter.
            MoveDirection move = MoveDirection.Down;
            switch (e.KeyCode)
            {
                case Keys.Down:
                    this.selectedIndex++;
                    move = MoveDirection.Down;
                    e.Handled = true;
                    break;
                case Keys.Up:
                    this.selectedIndex--;
                    move = MoveDirection.Up;
                    e.Handled = true;
                    break;
                case Keys.Enter:
                    // Commits the row at selectedIndex, contact or web. The panel count check
                    // covers a list that has not been filled yet.
                    if (selectedIndex > -1 && selectedIndex < objList.Count + webSearchUriCount && selectedIndex < ResultPanel.Controls.Count)
                    {
                        ComboBoxItemBase cb = ResultPanel.Controls[selectedIndex] as ComboBoxItemBase;
                        // A contact row writes its name with raisedEvent false, so no new lookup
                        // starts. A web row leaves the text as it is.
                        SetValueForTextBox(cb);
                        CloseListPanel(false);
                        // Listeners include cmbSearch_SelectedItemClick, attached in OnLoad, which
                        // opens a card or a web search.
                        RaiseAfterPressedEnterKey();
                    }
                    e.Handled = true;
                    break;
                case Keys.Right:
                    break;
            }

            // Up from row 0 clamps to 0 and returns before restyling.
            if (this.selectedIndex < 0 && move == MoveDirection.Up)
            {
                this.selectedIndex = 0;
                return;
            }

            // Down past the last row clamps to it. Example: 3 results and 2 web rows give a last
            // index of 4.
            if (this.selectedIndex > (objList.Count + webSearchUriCount - 1) && move == MoveDirection.Down)
            {
                this.selectedIndex = objList.Count + webSearchUriCount - 1;
                return;
            }

            // The highlight follows selectedIndex. selectItem tracks only contact rows and is null
            // on a web row.
            SetSelectedItemStyle();
            if (selectedIndex >= 0 && selectedIndex < objList.Count)
            {
                selectItem = objList[selectedIndex];
            }
            else
            {
                selectItem = null;
            }
        }

        private void textBox1_GotFocus(object sender, EventArgs e)
        {
            // Resets raisedEvent so that typing after focus always looks up.
            this.raisedEvent = true;
            // Clears the prompt so typing does not append to it. The clear goes through
            // TextChanged as an empty box.
            if (textBox1.Text.Trim().Equals(PromptMessage))
            {
                objList.Clear();
                textBox1.Text = string.Empty;
                selectItem = null;
            }
        }

        private void textBox1_LostFocus(object sender, EventArgs e)
        {
            if (textBox1.Text.Length <= 0)
            {
                // Stays false until GotFocus sets it again, because the prompt branch of
                // TextChanged does not touch it.
                this.raisedEvent = false;
                textBox1.Text = PromptMessage;
                textBox1.ForeColor = Color.Gray;
                selectItem = null;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            bmp = Resources.main_search_border;
            toolTip1.SetToolTip(this.picClear, AppMessage.GetMessage(Resources.ToolTip05));
            BringToFront();

            picClear.Visible = false;
            // The prompt is written before TextChanged is attached below, so this write starts
            // nothing.
            textBox1.Text = this.promptMessage;
            textBox1.ForeColor = Color.Gray;

            picSearch.Click += new EventHandler(picSearch_Click);
            picClear.Click += new EventHandler(picClear_Click);
            textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            textBox1.LostFocus += new EventHandler(textBox1_LostFocus);
            textBox1.GotFocus += new EventHandler(textBox1_GotFocus);

            if (ShowWebSearch)
            {
                // The count drives layout and navigation, while webSearchItems supplies the rows
                // themselves.
                webSearchUriCount = WebUriManager.GetWebSearchUriCount();
                webSearchItems.Add(CreateWebSearchItem(WebUriManager.GetWebSearchUriByKey("baidu")));
                webSearchItems.Add(CreateWebSearchItem(WebUriManager.GetWebSearchUriByKey("google")));
            }

            toolTip1.SetToolTip(this.picClear, AppMessage.GetMessage(Resources.ToolTip05));

            //AutoCompleteComboBox 事件
            GetDataSourceHandler += new GetDataSourceDelegate(cmbSearch_GetDataSourceHandler);
            // Enter and a row click both go to the same handler, which acts on the current
            // selection.
            AfterPressedEnterKey += new EventHandler(cmbSearch_SelectedItemClick);
            AfterSelectedItemClick += new EventHandler(cmbSearch_SelectedItemClick);
        }

        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            int size = 5;
            // Nine-slice frame: the 5-pixel corners are copied as is, the edges stretch along one
            // axis and the centre fills the rest, so the border keeps its shape at any size.
            // Example: at 251 by 28, the top edge spans x 5 to 246.
            g.DrawImage(bmp, new Rectangle(0, 0, size, size), 0, 0, size, size, GraphicsUnit.Pixel);
            g.DrawImage(bmp, new Rectangle(size, 0, this.Width - size * 2, size), size, 0, bmp.Width - size * 2, size, GraphicsUnit.Pixel);
            g.DrawImage(bmp, new Rectangle(this.Width - size, 0, size, size), bmp.Width - size, 0, size, size, GraphicsUnit.Pixel);
            g.DrawImage(bmp, new Rectangle(0, size, size, this.Height - size * 2), 0, size, size, bmp.Height - size * 2, GraphicsUnit.Pixel);
            g.DrawImage(bmp, new Rectangle(size, size, this.Width - size * 2, this.Height - size * 2), size, size, bmp.Width - size * 2, bmp.Height - size * 2, GraphicsUnit.Pixel);
            g.DrawImage(bmp, new Rectangle(this.Width - size, size, size, this.Height - size * 2), bmp.Width - size, size, size, bmp.Height - size * 2, GraphicsUnit.Pixel);
            g.DrawImage(bmp, new Rectangle(0, this.Height - size, size, size), 0, bmp.Height - size, size, size, GraphicsUnit.Pixel);
            g.DrawImage(bmp, new Rectangle(size, this.Height - size, this.Width - size * 2, size), size, bmp.Height - size, bmp.Width - size * 2, size, GraphicsUnit.Pixel);
            g.DrawImage(bmp, new Rectangle(this.Width - size, this.Height - size, size, size), bmp.Width - size, bmp.Height - size, size, size, GraphicsUnit.Pixel);
            // When the control is taller than the box, the list is open, and its area below the
            // box is outlined with a one-pixel line.
            if (this.Height > ItemConsts.CMB_HEIGHT)
            {
                g.DrawRectangle(new Pen(Brushes.DodgerBlue, 1), 0, ItemConsts.CMB_HEIGHT, this.Width - 2, this.Height - ItemConsts.CMB_HEIGHT - 2);
            }
        }

        #region  AutoCompleteComboBox 事件
        private void cmbSearch_SelectedItemClick(object sender, EventArgs e)
        {
            // For a person entry, the card form is chosen by contact type. Types not listed open
            // nothing.
            if (SelectItem != null && ShowCard && !SelectItem.IsCompany)
            {
                IContact ict = SelectItem.Contact;

                CloseListPanel(false);
                // The next text write then skips its lookup.
                this.raisedEvent = false;
                if (ict is IChatterWrapper)
                {
                    // The form from Instance is reused, and each choice replaces the contact it
                    // shows.
                    ContactPersonCardForm form = ContactPersonCardForm.Instance;

                    form.PopUp = true;
                    form.ContactPerson = ict;
                    form.WindowState = FormWindowState.Normal;

                    // The card goes left of the parent form if it would pass the right edge of the
                    // primary screen's working area, otherwise right; both sides overlap the
                    // parent by 10 pixels. Example: parent x 900, width 300, card 400, screen
                    // 1440: 1600 > 1440, so x = 900 - 400 + 10 = 510.
                    if ((ParentForm.Location.X + ParentForm.Width + form.Width) > Screen.PrimaryScreen.WorkingArea.Width)
                    {
                        form.Location = new Point(ParentForm.Location.X - form.Width + 10, ParentForm.Location.Y);
                    }
                    else
                    {
                        form.Location = new Point(ParentForm.Location.X + ParentForm.Width - 10, ParentForm.Location.Y);
                    }
                    form.Show();
                    form.Activate();
                }
                else
                {
                    if (ict is PrivateContact || ict is PublicContact)
                    {
                        ConatctCardForm form = ConatctCardForm.Instance;

                        form.PopUp = true;
                        form.Contact = ict;
                        form.WindowState = FormWindowState.Normal;

                        if ((ParentForm.Location.X + ParentForm.Width + form.Width) > Screen.PrimaryScreen.WorkingArea.Width)
                        {
                            form.Location = new Point(ParentForm.Location.X - form.Width + 10, ParentForm.Location.Y);
                        }
                        else
                        {
                            form.Location = new Point(ParentForm.Location.X + ParentForm.Width - 10, ParentForm.Location.Y);
                        }
                        form.Show();
                        form.Activate();
                    }
                }
            }
            else if (SelectItem != null && ShowCard && SelectItem.IsCompany)
            {
                // A company entry opens a card only for an IChatterWrapper contact.
                IContact ict = SelectItem.Contact;
                CloseListPanel(false);
                this.raisedEvent = false;
                if (ict is IChatterWrapper)
                {
                    ContactCompanyCardForm form = ContactCompanyCardForm.Instance;
                    form.PopUp = true;
                    form.ContactCompany = ict;
                    form.WindowState = FormWindowState.Normal;

                    if ((ParentForm.Location.X + ParentForm.Width + form.Width) > Screen.PrimaryScreen.WorkingArea.Width)
                    {
                        form.Location = new Point(ParentForm.Location.X - form.Width + 10, ParentForm.Location.Y);
                    }
                    else
                    {
                        form.Location = new Point(ParentForm.Location.X + ParentForm.Width - 10, ParentForm.Location.Y);
                    }
                    form.Show();
                    form.Activate();
                }
            }
            // WebSearchUri is non-null only while selectedIndex points at a web row.
            if (this.WebSearchUri != null && ShowWebSearch)
            {
                // Appends the query, encoded with UrlEncodeUnicode, to the stored URI text.
                string encodedUrl = this.WebSearchUri.Uri + HttpUtility.UrlEncodeUnicode(searchInfo);
                AlvaLix.Tools.Mail.MailTools.Open(encodedUrl);  //执行查找的动作

            }
        }

        /// <summary>
        /// 检索策略实体
        /// </summary>
        private List<SearchResultObject> cmbSearch_GetDataSourceHandler(string searchInfo)
        {
            //检索策略
            List<SearchResultObject> objList = new List<SearchResultObject>();
            // Runs off the UI thread. Stores the query for row display and web search.
            this.searchInfo = searchInfo;
            // Matching is done on the lowercased query.
            string condition = searchInfo.ToLower();

            List<SearchResultObject> list = ManagerFacade.StructureManager.FindByCondition(condition);
            // Structure results come first, then private and then public contacts. This order
            // becomes the row order.
            objList = objList.Concat(list)
                .Concat(ContactManagerFacade.PrivateContactManager.FindByCondition(condition))
                .Concat(ContactManagerFacade.PublicContactManager.FindByCondition(condition)).ToList();

            // Keeps only the first ITEM_COUNT results, so later sources may be cut off entirely.
            objList = (from res in objList
                                    select res).Take(ItemConsts.ITEM_COUNT).ToList();
            return objList;
        }

        #endregion

        #region AutoCompleteComboBox
        /// <summary>
        /// 向资质浮动框中添加节点查找指定的节点
        /// </summary>
        private void AutoFillItemsOnMouseDown()
        {
            // Reposts itself to the UI thread when called from the lookup callback, since the
            // rebuild touches controls.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(AutoFillItemsOnMouseDown));
                return;
            }
            // Attached once however many fills come before a close, which takes it off.
            HookManager.MouseDown -= new MouseEventHandler(HookManager_MouseDown);
            HookManager.MouseDown += new MouseEventHandler(HookManager_MouseDown);
            if (ResultPanel != null)
            {
                ResultPanel.Controls.Clear();
            }
            // The panel sits 2 pixels inside, just under the box, and its height fits every row.
            // Example: 4 results and 2 web rows give 6 × ITEM_HEIGHT.
            ResultPanel.Left = 2;
            ResultPanel.Top = ItemConsts.CMB_HEIGHT + 2;
            ResultPanel.Width = this.Width - 5;
            ResultPanel.Height = ItemConsts.ITEM_HEIGHT * (objList.Count + webSearchUriCount);
            ResultPanel.AutoScroll = true;
            // Horizontal scrolling is off, and one small scroll step moves one row.
            ResultPanel.HorizontalScroll.Enabled = false;
            ResultPanel.VerticalScroll.SmallChange = ItemConsts.ITEM_HEIGHT;

            int i;

            for (i = 0; i < this.objList.Count; i++)
            {
                ResultPanel.Controls.Add(CreateContactItem(i));
            }
            // Web rows follow the contact rows, so a panel index equals selectedIndex.
            AddWebSearchItems();

            // Fresh results start with row 0 highlighted.
            selectedIndex = 0;
            SetSelectedItemStyle();

            // The control grows to hold the box, the panel and 5 pixels of border.
            this.Height = ItemConsts.CMB_HEIGHT + ResultPanel.Height + 5;
            Form frm = this.FindForm();
            int locY = this.Location.Y;
            // Adds container offsets up to the form to get the control's top in form coordinates.
            for (Control parent = this.Parent; parent != null && !(parent is Form); parent = parent.Parent)
            {
                locY += parent.Location.Y;
            }

            // If the list would reach past the form's bottom, the control is cut to end 10 pixels
            // above it and the panel shrinks. Rows then narrow by 18 pixels to leave room for the
            // vertical scroll bar.
            if ((locY + this.Height) > frm.Height)
            {
                this.Height = frm.Height - locY - 10;
                ResultPanel.Height = this.Height - ItemConsts.CMB_HEIGHT - 5;
                //滚动条
                foreach (Control cc in ResultPanel.Controls)
                {
                    cc.Width -= 18;
                }
            }
            this.Controls.Add(ResultPanel);
            // Puts the panel above the text box and icons.
            ResultPanel.BringToFront();
            Invalidate();
        }

        /// <summary>
        /// 点击其他地方关闭弹出框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HookManager_MouseDown(object sender, MouseEventArgs e)
        {
            // The hook's screen point is tested in client coordinates against the control, which
            // holds the open list panel.
            Point pt = this.PointToClient(e.Location);
            Rectangle rect = this.ClientRectangle;

            // A press outside the control closes the list. Presses inside, including on rows, are
            // left to the row handlers.
            if (!rect.Contains(pt))
            {
                CloseListPanel(false);
            }
        }

        /// <summary>
        /// 生成新的搜索信息行
        /// </summary>
        /// <param name="index">第几行</param>
        /// <returns>创建出来的Item</returns>
        private ContactItem CreateContactItem(int index)
        {
            // Rows stack by index at ITEM_HEIGHT each. The same index is read back as
            // selectedIndex on hover and click.
            ContactItem acbItem = new ContactItem();
            acbItem.Index = index;
            //Item设置自定义默认属性
            acbItem.Name = "comboBoxItem_" + index;
            acbItem.SearchInfo = searchInfo;
            acbItem.Left = 0;
            acbItem.Top = ItemConsts.ITEM_HEIGHT * index;
            acbItem.Height = ItemConsts.ITEM_HEIGHT;
            acbItem.Width = ResultPanel.Width;
            acbItem.MouseClick += new MouseEventHandler(item_MouseClick);
            acbItem.MouseEnter += new EventHandler(item_MouseEnter);
            // The row shows objList[index].
            acbItem.DataSouce = objList[index];
            return acbItem;
        }

        /// <summary>
        /// Handlers are attached only here. The rows are reused on every fill and only repositioned
        /// by AddWebSearchItems.
        /// </summary>
        private WebSearchItem CreateWebSearchItem(WebSearchUri webUri)
        {
            WebSearchItem webSearchItem = new WebSearchItem();
            webSearchItem.MouseClick += new MouseEventHandler(item_MouseClick);
            webSearchItem.MouseEnter += new EventHandler(item_MouseEnter);
            webSearchItem.Height = ItemConsts.ITEM_HEIGHT;
            webSearchItem.WebSearchUri = webUri;
            return webSearchItem;
        }
        private void AddWebSearchItems()
        {
            // Numbers web rows from objList.Count on. Example: with 3 results, the rows get
            // indexes 3 and 4 and tops of 3 and 4 times ITEM_HEIGHT.
            int i = objList.Count;
            foreach (WebSearchItem wsItem in webSearchItems)
            {
                wsItem.Index = i;
                //Item设置自定义默认属性
                wsItem.Name = "comboBoxItem_" + i;
                wsItem.Left = 0;
                wsItem.Top = ItemConsts.ITEM_HEIGHT * i;
                wsItem.Width = ResultPanel.Width;
                wsItem.SearchInfo = searchInfo;
                // Controls.Clear in the fill removes these rows without disposing them, so they
                // can be added again.
                ResultPanel.Controls.Add(wsItem);
                i++;
            }
        }
        /// <summary>
        /// 设置选择Item的风格
        /// </summary>
        private void SetSelectedItemStyle()
        {
            // Assumes the panel holds exactly objList.Count plus webSearchUriCount rows, in index
            // order. Rows not yet added to the panel are skipped.
            for (int i = 0; i < Math.Min(objList.Count + webSearchUriCount, ResultPanel.Controls.Count); i++)
            {
                ComboBoxItemBase cb = ResultPanel.Controls[i] as ComboBoxItemBase;
                if (i == selectedIndex)
                {
                    cb.BackColor = ItemConsts.ITEM_ACTIVED_BACK_COLOR;
                    cb.FontColor = ItemConsts.ITEM_ACTIVED_FORE_COLOR;
                }
                else
                {
                    cb.BackColor = ItemConsts.ITEM_DEFAULT_BACK_COLOR;
                    cb.FontColor = ItemConsts.ITEM_DEFAULT_FORE_COLOR;
                }
            }
        }

        /// <summary>
        /// 文本框赋值
        /// </summary>
        /// <param name="acb">ComboBoxItemBase</param>
        private void SetValueForTextBox(ComboBoxItemBase acb)
        {
            // Only contact rows write text; for a web row, the query stays in the box.
            if (acb is ContactItem)
            {
                IContact ict = acb.DataSouce.Contact;  //数据源,代表资质名称
                // Set false right before the write, so this name does not start a new lookup.
                this.raisedEvent = false;
                textBox1.Text = ict.Name;
                textBox1.Focus();  //焦点设置到文本框
                // Sends End so the caret lands after the name. SendKeys goes to the focused
                // window, which is why Focus comes first.
                SendKeys.Send("{END}"); //按下END键，模拟人为的操作
            }
        }

        /// <summary>
        /// 关闭ResultPanel
        /// </summary>
        /// <param name="disposed">true,释放对象，false,仅仅是隐藏</param>
        public void CloseListPanel(bool disposed)
        {

            // Reposts itself to the UI thread when called off it.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<bool>(CloseListPanel), disposed);
                return;
            }
            // Shrinking to the box height hides the panel by clipping; it stays in Controls. Only
            // disposed true destroys it.
            this.Height = ItemConsts.CMB_HEIGHT;
            if (disposed && ResultPanel != null)
            {
                ResultPanel.Dispose();
            }
            // Paints the shrink without pumping input: a button-up handled here, before the
            // control that took the press captures the mouse, would leave the capture on.
            this.Update();
            // Outside clicks are no longer watched until the next fill.
            HookManager.MouseDown -= new MouseEventHandler(HookManager_MouseDown);
            this.Invalidate();
        }

        /// <summary>
        /// 点击Item事件
        /// </summary>
        /// <param name="sender">ComboBoxItemBase</param>
        /// <param name="e">MouseEventArgs</param>
        private void item_MouseClick(object sender, MouseEventArgs e)
        {
            // The name is written and the list closed first; then the clicked row is recorded, so
            // listeners see the final selection.
            ComboBoxItemBase cb = sender as ComboBoxItemBase;
            SetValueForTextBox(cb);
            CloseListPanel(false);
            this.selectedIndex = cb.Index;
            // A web row leaves selectItem null, and WebSearchUri then resolves from selectedIndex.
            if (selectedIndex >= 0 && selectedIndex < objList.Count)
            {
                selectItem = objList[selectedIndex];
            }
            else
            {
                this.selectItem = null;
            }
            RaiseAfterSelectedItemClick();
        }

        /// <summary>
        /// 鼠标移上Item
        /// </summary>
        /// <param name="sender">ComboBoxItemBase</param>
        /// <param name="e">null</param>
        private void item_MouseEnter(object sender, EventArgs e)
        {
            ComboBoxItemBase cb = sender as ComboBoxItemBase;
            // Hover moves the keyboard selection too, so Enter afterwards commits the hovered row.
            this.selectedIndex = cb.Index;
            SetSelectedItemStyle();
        }

        /// <summary>
        /// 移动方向
        /// </summary>
        public enum MoveDirection
        {
            Down, Up
        }
        #endregion

        /// <summary>
        /// 点击清除输入框的内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picClear_Click(object sender, EventArgs e)
        {
            this.selectedIndex = 0;
            CloseListPanel(false);
            this.objList.Clear();
            // Goes through TextChanged, which sees empty text and hides the clear icon.
            // raisedEvent is reset afterwards, so typing starts lookups.
            this.textBox1.Clear();
            this.textBox1.Focus();
            this.raisedEvent = true;
        }

        /// <summary>
        /// 点击检索图标查找数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picSearch_Click(object sender, EventArgs e)
        {
            // Acts only when a contact row is selected; a web row does nothing here.
            if (selectedIndex > -1 && selectedIndex < objList.Count)
            {
                this.RaiseAfterPressedEnterKey();
                // Stops watching outside clicks without changing the list height.
                HookManager.MouseDown -= HookManager_MouseDown;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Besides components, disposes the images and the tooltip held in fields.
            if (bmp != null) bmp.Dispose();
            if (imgSearch != null) imgSearch.Dispose();
            if (imgSearchBegin != null) imgSearchBegin.Dispose();
            if (toolTip1 != null) toolTip1.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the icons are anchored top-right at x 200 and 225 in a 251 by 28
        /// control, and the text box stretches from left to right. Handlers are attached in OnLoad,
        /// not here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AutoCompleteComboBox));
            this.toolTip1 = new ToolTip(this.components);
            this.picSearch = new PictureBox();
            this.picClear = new PictureBox();
            this.textBox1 = new TextBox();
            ((ISupportInitialize)(this.picSearch)).BeginInit();
            ((ISupportInitialize)(this.picClear)).BeginInit();
            this.SuspendLayout();
            // 
            // picSearch
            // 
            this.picSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.picSearch.BackColor = Color.Transparent;
            this.picSearch.BackgroundImage = (Image)resources.GetObject("picSearch.BackgroundImage");
            this.picSearch.BackgroundImageLayout = ImageLayout.Center;
            this.picSearch.Location = new Point(225, 2);
            this.picSearch.Margin = new Padding(3, 3, 10, 3);
            this.picSearch.Name = "picSearch";
            this.picSearch.Size = new Size(24, 24);
            this.picSearch.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picSearch.TabIndex = 80;
            this.picSearch.TabStop = false;
            // 
            // picClear
            // 
            this.picClear.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.picClear.BackColor = Color.Transparent;
            this.picClear.BackgroundImage = (Image)resources.GetObject("picClear.BackgroundImage");
            this.picClear.BackgroundImageLayout = ImageLayout.Zoom;
            this.picClear.Location = new Point(200, 2);
            this.picClear.Name = "picClear";
            this.picClear.Size = new Size(24, 24);
            this.picClear.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picClear.TabIndex = 79;
            this.picClear.TabStop = false;
            // 
            // textBox1
            // 
            this.textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox1.BackColor = Color.White;
            this.textBox1.BorderStyle = BorderStyle.None;
            this.textBox1.Cursor = Cursors.Default;
            this.textBox1.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.textBox1.ForeColor = SystemColors.ControlText;
            this.textBox1.Location = new Point(3, 5);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(220, 14);
            this.textBox1.TabIndex = 78;
            this.textBox1.WordWrap = false;
            // 
            // AutoCompleteComboBox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this.picSearch);
            this.Controls.Add(this.picClear);
            this.Controls.Add(this.textBox1);
            this.Name = "AutoCompleteComboBox";
            this.Size = new Size(251, 28);
            ((ISupportInitialize)(this.picSearch)).EndInit();
            ((ISupportInitialize)(this.picClear)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
