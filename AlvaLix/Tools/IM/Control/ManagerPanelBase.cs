/*
 * Hosts tab pages in one control: a strip of index buttons on top and a content area that shows
 * one page at a time. The generic ShowTab overloads reuse an open page assignable to T or create
 * one, then append it to tabPageSet and its button to the strip. They display it through
 * ShowTab(ITabPage), which tracks the widest page and, when IsAdjustParentWidth is set, widens the
 * host form by the difference. CloseTab narrows back to the widest remaining page, raises
 * HistoryPanelRemoved for chat-history pages and ends with the overridable ShowTabWhenRemoved.
 * ShowInfo shows the subclass-supplied defaultCtrl and sets the starting width bounds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;
using AlvaLix.ControlLib.Tools.IM.Control;
using AlvaLix.Entities;
using AlvaLix.Tools.IM.Tab;
using AlvaLix.Tools.IM.Control.Group;
using AlvaLix.Common;

namespace AlvaLix.Tools.IM.Control
{
    /// <summary>
    /// 管理界面基类
    /// </summary>
    [ToolboxItem(false)]
    public partial class ManagerPanelBase : UserControl, ITabManager
    {
        public ManagerPanelBase()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Open pages in the order they were added; lookups by type scan it front to back, and
        /// closing recomputes the width from what is left in it.
        /// </summary>
        protected LinkedList<ITabPage> tabPageSet = new LinkedList<ITabPage>();
        public event EventHandler HistoryPanelRemoved;
        /// <summary>
        /// 当前的个数
        /// </summary>
        public int TabCount
        {
            get
            {
                return this.tabPageSet.Count;
            }
        }
        /// <summary>
        ///     获取Tab，并显示
        /// </summary>
        public T ShowTab<T>() where T : class, ITabPage, new()
        {
            lock (this)
            {
                // OfType<T> also matches subclasses of T, so the first open page assignable to T
                // is reused instead of a second one being created.
                ITabPage tabPage = this.tabPageSet.OfType<T>().FirstOrDefault() as ITabPage;

                if (tabPage == null)
                {
                    tabPage = new T();
                    tabPage.TabContainer = this;
                    // The designed size is recorded before the page is shown, because
                    // ShowTab(ITabPage) docks it with Fill and its Size then follows the content
                    // panel; all width arithmetic uses this OriginalSize.
                    tabPage.OriginalSize = (tabPage as UserControl).Size;
                    this.tabPageSet.AddLast(tabPage);
                    this.navigatePanel.Controls.Add((tabPage.IndexControl as UserControl));
                }
                else
                {
                    if (tabPage is FileTabPage)
                    {
                        var fileTabPage = (tabPage as FileTabPage);
                        var fileControlSet = fileTabPage.FileControlDictionary;
                        if (fileControlSet.Count > 0)
                        {
                        }
                    }
                }
                this.ShowTab(tabPage);
                return tabPage as T;
            }
        }
        /// <summary>
        ///     获取部门Tab，并显示
        /// </summary>
        /// <param name="department">部门</param>
        public T ShowTab<T>(IDepartment department)
            where T : DepartmentPageBase,new()
        {
            lock (this)
            {
                // A null department is rejected before any lookup, even when a page of type T is
                // already open.
                if (department == null)
                    throw new ArgumentNullException("部门不能为空");
                // An open page of type T is returned as it is; the department argument is only
                // used when a new page has to be built.
                T tabPage = this.tabPageSet.OfType<T>().FirstOrDefault() as T;
                if (tabPage == null)
                {
                    lock (this)
                    {
                        // Activator needs a public constructor of T that takes the department; if
                        // T lacks one, CreateInstance throws MissingMethodException.
                        tabPage = Activator.CreateInstance(typeof(T), department) as T;
                        tabPage.TabContainer = this;
                        tabPage.OriginalSize = tabPage.Size;
                        this.tabPageSet.AddLast(tabPage);
                        this.navigatePanel.Controls.Add((tabPage.IndexControl as UserControl));
                    }
                }
                this.ShowTab(tabPage);
                return tabPage;
            }
        }

        /// <summary>
        ///    获取工作组Tab，并显示
        /// </summary>
        /// <param name="wg">工作组</param>
        public T ShowTab<T>(IWorkGroup wg)
            where T : WorkGroupPageBase,new()
        {
            lock (this)
            {
                if (wg == null)
                    throw new ArgumentNullException("工作组不能为空");

                T tabPage = this.tabPageSet.OfType<T>().FirstOrDefault() as T;
                if (tabPage == null)
                {
                    // Same as the department overload: T needs a constructor taking the work
                    // group.
                    tabPage = Activator.CreateInstance(typeof(T), wg) as T;
                    tabPage.TabContainer = this;
                    tabPage.OriginalSize = tabPage.Size;
                    this.tabPageSet.AddLast(tabPage);
                    this.navigatePanel.Controls.Add((tabPage.IndexControl as UserControl));
                }
                this.ShowTab(tabPage);
                return tabPage;
            }

        }

        /// <summary>
        ///  显示面板
        /// </summary>
        public void ShowTab(ITabPage tabPage)
        {
            lock (this)
            {
                // The previous page is only detached from the content area; it is not disposed and
                // stays in tabPageSet for a later switch.
                this.contentPanel.Controls.Clear();
                var pageControl = tabPage as UserControl;
                LanguageManager.SetLanguage(LanguageManager.CurrentLanguage, pageControl);
                this.SuspendLayout();
                int widthTabIndexMore = 0;
                // The panel only grows here: with maxTabWidth 330 and a page designed 450 wide,
                // widthTabIndexMore is 120 and maxTabWidth becomes 450; a page 300 wide leaves
                // both unchanged and adds 0.
                if (tabPage.OriginalSize.Width > this.maxTabWidth)
                {
                    // 计算差值
                    widthTabIndexMore = tabPage.OriginalSize.Width - this.maxTabWidth;
                    // 记录最大值
                    this.maxTabWidth = tabPage.OriginalSize.Width;
                }
                // 当需要调整父窗口宽度时，增加差值
                if (this.isAdjustParentWidth)
                {
                    // The top-level control is cast to Form; its width grows only when it is not
                    // maximized, but its minimum width always grows by the same amount, so it
                    // cannot be resized narrower than the widened content.
                    Form form = this.TopLevelControl as Form;
                    if (form.WindowState != FormWindowState.Maximized)//如果窗口不是最大化状态
                    {
                        // 调整父窗口宽度
                        this.TopLevelControl.Width += widthTabIndexMore;
                    }
                    // 调整父窗口最小宽度
                    form.MinimumSize = new Size(form.MinimumSize.Width + widthTabIndexMore,form.MinimumSize.Height);
                }
                // 显示最大宽度
                this.Width = this.maxTabWidth;
                this.contentPanel.Width = this.maxTabWidth;
                pageControl.Dock = DockStyle.Fill;
                this.contentPanel.Controls.Add(pageControl);
                // 如果切换之后tab集合中的个数为0，则隐藏
                if (this.navigatePanel.Controls.Count == 0)
                {
                    // With no index buttons there is nothing to switch to, so the strip is hidden;
                    // otherwise the shown page's button is marked selected.
                    this.navigatePanel.Hide();
                }
                // 否则控制切换按钮
                else
                {
                    this.SelectNavigateButton(tabPage.IndexControl as TabPageIndexControl);
                    this.navigatePanel.Show();
                }
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// 选中切换按扭
        /// </summary>
        /// <param name="tabIndexCtrl"></param>
        private void SelectNavigateButton(TabPageIndexControl tabIndexCtrl)
        {
            // Only the passed button is set to selected and every other one is reset; passing null
            // or a button not in the strip leaves all unselected.
            foreach (TabPageIndexControl indexControl in this.navigatePanel.Controls.OfType<TabPageIndexControl>())
            {
                indexControl.SetControlStatus(indexControl == tabIndexCtrl);
            }
        }
        #region GetTab

        /// <summary>
        /// 获取Tab
        /// </summary>
        /// <typeparam name="T">Tab类型</typeparam>
        /// <returns></returns>
        public T GetTab<T>() where T : ITabPage
        {
            // Gives default(T), null for reference types, when no page assignable to T is open.
            return this.tabPageSet.OfType<T>().FirstOrDefault();
        }
        #endregion
        #region CloseTab
        /// <summary>
        /// Tab关掉之后，title panel、集合中移除该Tab，其余的tab标题集合个数为0，则显示’搜索‘Tab；
        /// Tab关掉之后，title panel、集合中移除该Tab，其余的tab标题集合个数为1，则显示其余的Tab；
        /// Tab关掉之后，title panel、集合中移除该Tab，其余的tab标题集合个数大于1，则显示其余的Tab标题集合的最后一个Tab；
        /// </summary>
        /// <typeparam name="T">要关闭的Tab的类型</typeparam>
        public void CloseTab<T>() where T : ITabPage
        {
            lock (this)
            {
                T tabPage = this.GetTab<T>();
                if (tabPage != null)
                {
                    // Mask forms attached to the page are hidden before the page leaves the set.
                    if (tabPage.MaskFormContainerList != null)
                    {
                        foreach (MaskFormContainer maskFormcontainer in tabPage.MaskFormContainerList)
                            maskFormcontainer.HideMaskForm();
                    }
                    this.tabPageSet.Remove(tabPage);
                    this.navigatePanel.Controls.Remove((tabPage.IndexControl as UserControl));
                    this.SuspendLayout();
                    int widthTabIndexLess = 0;
                    // 获取Tab最大宽度
                    int maxWidth = this.minTabWidth;
                    // New width is the widest remaining page, never below minTabWidth; e.g.
                    // minTabWidth 330 and remaining pages 330 and 400 give 400, and if maxTabWidth
                    // was 450 the difference is 50.
                    foreach (var page in this.tabPageSet)
                    {
                        if (page.OriginalSize.Width > maxWidth)
                            maxWidth = page.OriginalSize.Width;
                    }
                    // 计算差值
                    if (this.maxTabWidth > maxWidth)
                    {
                        widthTabIndexLess = this.maxTabWidth - maxWidth;
                    }
                    else
                    {
                        widthTabIndexLess = 0;
                    }
                    // 显示最大宽度
                    this.Width = maxWidth;
                    //记录最大值
                    this.maxTabWidth = maxWidth;
                    // 当需要调整父窗口宽度时，增加差值
                    if (this.isAdjustParentWidth)
                    {
                        // Only a positive difference shrinks the form; the minimum width is
                        // lowered first, so the following width decrease is not clamped by the old
                        // minimum.
                        if (widthTabIndexLess > 0)
                        {
                            Form form = this.TopLevelControl as Form;
                            form.MinimumSize = new Size(form.MinimumSize.Width - widthTabIndexLess, form.MinimumSize.Height);
                            form.Width -= widthTabIndexLess;
                        }
                    }
                    this.ResumeLayout();
                    // Both calls come after the width is settled, so the event handlers and
                    // ShowTabWhenRemoved see the updated maxTabWidth.
                    this.TabRemove(tabPage);
                    this.ShowTabWhenRemoved();
                }
            }
        }

        /// <summary>
        /// Tab关掉之后，title panel、集合中移除该Tab，其余的tab标题集合个数为0，则显示’搜索‘Tab；
        /// Tab关掉之后，title panel、集合中移除该Tab，其余的tab标题集合个数为1，则显示其余的Tab；
        /// Tab关掉之后，title panel、集合中移除该Tab，其余的tab标题集合个数大于1，则显示其余的Tab标题集合的最后一个Tab；
        /// </summary>
        /// <param name="tabPage">要关闭的Tab</param>
        public void CloseTab(ITabPage tabPage)
        {
            // Same steps as CloseTab<T> for a page already in hand; a null page does nothing.
            if (tabPage != null)
            {
                if (tabPage.MaskFormContainerList != null)
                {
                    foreach (MaskFormContainer maskFormcontainer in tabPage.MaskFormContainerList)
                        maskFormcontainer.HideMaskForm();
                }
                this.tabPageSet.Remove(tabPage);
                this.navigatePanel.Controls.Remove((tabPage.IndexControl as UserControl));
                this.SuspendLayout();
                int widthTabIndexLess = 0;
                // 获取Tab最大宽度
                int maxWidth = this.minTabWidth;
                foreach (var page in this.tabPageSet)
                {
                    if (page.OriginalSize.Width > maxWidth)
                        maxWidth = page.OriginalSize.Width;
                }
                // 计算差值
                if (this.maxTabWidth > maxWidth)
                {
                    widthTabIndexLess = this.maxTabWidth - maxWidth;
                }
                else
                {
                    widthTabIndexLess = 0;
                }
                // 显示最大宽度
                this.Width = maxWidth;
                this.maxTabWidth = maxWidth;
                // 当需要调整父窗口宽度时，增加差值
                if (this.isAdjustParentWidth)
                {
                    if (widthTabIndexLess > 0)
                    {
                        Form form = this.TopLevelControl as Form;
                        form.MinimumSize = new Size(form.MinimumSize.Width - widthTabIndexLess, form.MinimumSize.Height);
                        form.Width -= widthTabIndexLess;
                    }
                }
                this.ResumeLayout();
                this.TabRemove(tabPage);
                this.ShowTabWhenRemoved();
            }
        }

        /// <summary>
        /// 移除聊天记录Tab时触发事件
        /// </summary>
        private void TabRemove(ITabPage tabPage)
        {
            // Only chat-history pages raise the event, and only when a handler is attached.
            if (tabPage is IChatHistoryTabPage && this.HistoryPanelRemoved != null)
            {
                this.HistoryPanelRemoved(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Called last by both CloseTab overloads; the base does nothing, so a subclass chooses
        /// what to show after a close.
        /// </summary>
        protected virtual void ShowTabWhenRemoved()
        {
        }
        #endregion

        #region Show



        /// <summary>
        /// Widest OriginalSize width among shown pages: ShowTab raises it, CloseTab recomputes it
        /// and ShowInfo resets it to the default page's width.
        /// </summary>
        private int maxTabWidth = 0;   // 记录tab最大宽度
        private int minTabWidth = 0;   // 记录tab最小宽度
        protected TabPageBase defaultCtrl = null;
        /// <summary>
        /// When true, ShowTab and CloseTab also change the host form's width and minimum width by
        /// the same difference as this panel.
        /// </summary>
        private bool isAdjustParentWidth = false;//是否调整父窗口
        [
        Description("主窗口需要调整的宽度"),
        Browsable(true),
        DefaultValue(false),
        Category("外观")
        ]
        public bool IsAdjustParentWidth
        {
            get { return isAdjustParentWidth; }
            set { isAdjustParentWidth = value; }
        }

        public TabPageBase DefaultCtrl
        {
            get { return defaultCtrl; }
        }
        /// <summary>
        /// Shows defaultCtrl alone with the strip hidden, so a subclass must set defaultCtrl before
        /// calling it; a call from another thread is posted to the UI thread with BeginInvoke and
        /// returns at once.
        /// </summary>
        protected virtual void ShowInfo()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(
                    new MethodInvoker(ShowInfo)
                    );
                return;
            }
            lock (this)
            {
                this.navigatePanel.Hide();
                this.contentPanel.Controls.Clear();

                this.defaultCtrl.Dock = DockStyle.Fill;
                // A recorded width is kept and the current Size is used only while the width is
                // still 0, so later calls do not pick up the size the control got from being
                // docked.
                this.defaultCtrl.OriginalSize = this.defaultCtrl.OriginalSize.Width > 0 ? this.defaultCtrl.OriginalSize : this.defaultCtrl.Size;
                // Both bounds start at the default page's width, e.g. 330, so a wider page grows
                // the panel and closing it shrinks the panel back to no less than 330.
                this.minTabWidth = this.maxTabWidth = this.defaultCtrl.OriginalSize.Width;

                this.contentPanel.Controls.Add(this.defaultCtrl);
                this.Width = this.contentPanel.Width;
            }
        }
        #endregion

    }
}
