/*
 * Builds the main window: a search box, status bar, panel strip, menu bar and an ActivePanel whose
 * content is swapped when PanelManager reports a panel change. Panels are made through
 * panelFactories the first time they are selected and then cached in panels, so each type is built
 * once per window and keeps its state when the user switches away. OnLoad selects the Department
 * panel. ResetSystem records how the window closes and which account to keep, and OnFormClosed
 * unhooks from PanelManager and disposes the notifier manager and the timer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.Components.Panel;
using AlvaLix.ControlLib.Main;
using AlvaLix.ControlLib.Main.Workspace;
using AlvaLix.Enums;
using AlvaLix.Login;
using AlvaLix.Main;
using AlvaLix.Main.Search;
using AlvaLix.Services;
using AlvaLix.Skin;
using AlvaLix.States;

namespace AlvaLix.Forms
{
    /// <summary>
    /// 主窗口：个人状态栏、面板切换条、当前面板和底部菜单栏
    /// </summary>
    public class MainForm : NormalFormBase
    {
        /// <summary>
        /// Set in the constructor and not cleared on close.
        /// </summary>
        public static MainForm Instance { get; private set; }

        /// <summary>
        /// 主窗口（或登录窗口）是怎样关闭的
        /// </summary>
        public static CloseType mainFormCloseType;

        /// <summary>
        /// 各面板在第一次切换到时创建
        /// </summary>
        private readonly Dictionary<PanelType, Func<Control>> panelFactories = new Dictionary<PanelType, Func<Control>>
        {
            { PanelType.Department, () => new DepartmentPanel() },
            // The strip's "通信组" column selects Contact: friends, the own department and the work groups.
            { PanelType.Contact, () => Stack(new FriendPanel(), new DepartGroupPanel(), new WorkGroupPanel()) },
            { PanelType.Lately, () => Stack(new FrequentContactPanel(), new RecentContactPanel()) },
            { PanelType.Public, () => Stack(new PrivateContactPanel(), new PublicContactPanel()) },
            { PanelType.Business, () => new CompanyPanel() },
        };
        /// <summary>
        /// Cache of panels already built, one per panel type.
        /// </summary>
        private readonly Dictionary<PanelType, Control> panels = new Dictionary<PanelType, Control>();
        private readonly ActivePanel activePanel = new ActivePanel();
        private readonly NotifierManager notifierManager;
        private readonly SystemTimer systemTimer = new SystemTimer();

        public MainForm()
        {
            Instance = this;
            // Plain closing counts as the window closing itself unless ResetSystem overrides it.
            mainFormCloseType = CloseType.ClickSelfFormClose;
            Text = ApplicationInfo.Title;
            BackColor = Color.FromArgb(19, 174, 233);
            FormSystemBtnSet = FormSystemBtn.btnMiniAndbtnClose;
            Padding = new Padding(2, 28, 2, 2);
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            StartPosition = FormStartPosition.Manual;
            // Wide enough for the status bar's parts (name, status, message box) under Mono's larger font scale.
            Bounds = new Rectangle(area.Right - 370, area.Top + 40, 350, Math.Min(640, area.Height - 80));

            // Docking runs from the last added control: status bar on top, then the panel strip.
            activePanel.Dock = DockStyle.Fill;
            // Added first with Fill, the active panel takes whatever space the docked bars leave.
            Controls.Add(activePanel);
            Controls.Add(new WorkspacePane { Dock = DockStyle.Top, Height = 30 });
            // The search box floats over the panels when its result list opens; a row keeps its place.
            AutoCompleteComboBox search = new AutoCompleteComboBox { Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            // Four pixels taller than the search box, leaving a 2-pixel margin above and below.
            Panel searchRow = new Panel { Dock = DockStyle.Top, Height = search.Height + 4 };
            // Only location and width follow the row; leaving Height out of BoundsSpecified keeps
            // the box's own height.
            searchRow.Layout += delegate { search.SetBounds(searchRow.Left + 2, searchRow.Top + 2, searchRow.Width - 4, 0, BoundsSpecified.Location | BoundsSpecified.Width); };
            Controls.Add(searchRow);
            // Added to the form rather than to the row, so its dropdown is not clipped by the row.
            Controls.Add(search);
            Controls.Add(new AlvaLix.Main.StatusBar { Dock = DockStyle.Top });
            Controls.Add(new JMenuBar { Dock = DockStyle.Bottom });

            // Subscribed before OnLoad so the first SetCurrentPanel reaches the handler.
            PanelManager.CurrentPanelChange += PanelManager_CurrentPanelChange;
            notifierManager = new NotifierManager(this);
        }

        /// <summary>
        /// 几个面板上下排列，最后一个占满余下的高度，中间的分隔条可拖动
        /// </summary>
        private static Control Stack(params Control[] parts)
        {
            Panel stack = new Panel();
            // The last part fills and is added first; the loop then adds the others from the
            // second-to-last back to the first. For three parts A, B, C the top-to-bottom layout
            // is A, splitter, B, splitter, C.
            parts[parts.Length - 1].Dock = DockStyle.Fill;
            stack.Controls.Add(parts[parts.Length - 1]);
            for (int i = parts.Length - 2; i >= 0; i--)
            {
                parts[i].Dock = DockStyle.Top;
                // Parts above the last start 130 pixels high until a splitter is dragged.
                parts[i].Height = 130;
                stack.Controls.Add(new Splitter { Dock = DockStyle.Top });
                stack.Controls.Add(parts[i]);
            }
            return stack;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            PanelManager.SetCurrentPanel(PanelType.Department, false);
        }

        private void PanelManager_CurrentPanelChange(PanelType currentPanelType, bool isMouseClick)
        {
            Func<Control> factory;
            // A panel type without a factory leaves the current content in place.
            if (!panelFactories.TryGetValue(currentPanelType, out factory))
            {
                return;
            }
            Control panel;
            if (!panels.TryGetValue(currentPanelType, out panel))
            {
                // Built on first selection and kept for later switches.
                panels[currentPanelType] = panel = factory();
            }
            activePanel.ReplaceContent(panel);
        }

        /// <summary>
        /// 注销（true：回到登录窗口，帐号保留）或退出（false）
        /// </summary>
        public void ResetSystem(bool isLogOff)
        {
            // Set before Close so closing code can tell an ordered close from the user closing the
            // window.
            mainFormCloseType = CloseType.OrderFormClose;
            // Log off keeps the account for the login window; exit clears it.
            IsLogForm.LastLoginAccount = isLogOff ? ManagerFacade.SessionManager.Account : null;
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Unsubscribing keeps the PanelManager event from calling into a closed form.
            PanelManager.CurrentPanelChange -= PanelManager_CurrentPanelChange;
            notifierManager.Dispose();
            systemTimer.Dispose();
            base.OnFormClosed(e);
        }
    }
}
