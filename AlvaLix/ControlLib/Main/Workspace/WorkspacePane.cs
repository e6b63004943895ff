/*
 * Drives a workspace pane of five title panels and their context menus for display styles. A click
 * on a panel asks PanelManager to change the current panel, and the CurrentPanelChange handler
 * then marks exactly the matching panel as selected, or none of them. Each context menu works as a
 * radio group: its checked item mirrors one display style field of the userBaseSetting object.
 * That field is loaded from the session at construction, and every menu change writes the chosen
 * style back into it, so it has to be assigned before any menu handler runs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.Enums;
using AlvaLix.Setting;
using AlvaLix.States;
using System.Drawing.Drawing2D;

namespace AlvaLix.ControlLib.Main.Workspace
{
    public partial class WorkspacePane : UserControl
    {

        public WorkspacePane()
        {
            InitializeComponent();

            // Panel titles come from the shared resource assembly rather than designer text, so
            // they follow whatever culture those resources resolve to.
            this.businessPanel.Title = AlvaLix.Resource.Properties.Resources.Title07;
            this.colleaguePanel.Title = AlvaLix.Resource.Properties.Resources.Title13;
            this.contactPanel.Title = AlvaLix.Resource.Properties.Resources.Title12;
            this.lastPanel.Title = AlvaLix.Resource.Properties.Resources.Title14;
            this.publicPanel.Title = AlvaLix.Resource.Properties.Resources.Title15;

            // Localizes the colleague, business and public context menus with this control's own
            // resource manager, and creates a new manager for each call.
            AlvaLix.Common.LanguageManager.SetLanguage(AlvaLix.Common.LanguageManager.CurrentLanguage, this.colleagueContextMenu, new System.ComponentModel.ComponentResourceManager(this.GetType()));
            AlvaLix.Common.LanguageManager.SetLanguage(AlvaLix.Common.LanguageManager.CurrentLanguage, this.businessContextMenu, new System.ComponentModel.ComponentResourceManager(this.GetType()));
            AlvaLix.Common.LanguageManager.SetLanguage(AlvaLix.Common.LanguageManager.CurrentLanguage, this.publicContextMenu, new System.ComponentModel.ComponentResourceManager(this.GetType()));


            // PanelManager and the session belong to the running application, so settings are
            // loaded and the static event is subscribed only outside the designer.
            if (!this.DesignMode)
            {
                // With no signed-in user, no settings are loaded and the menu items keep their
                // designer check states.
                if (AlvaLix.Services.ManagerFacade.SessionManager.Myself != null)
                {
                    // The menu methods called below, and the menu click handlers later on, write
                    // their chosen style into this object.
                    this.userBaseSetting = AlvaLix.Services.ManagerFacade.SessionManager.Myself.UserBaseSetting;
                    // Each of these calls reads a stored style and then writes the same style back
                    // through the menu logic, so the menus start in step with the saved settings.
                    SetDepartDisplayItemChecked(userBaseSetting.DepartDisplayStyle);
                    SetColleagueDisplayItemChecked(userBaseSetting.ColleagueDisplayStyle);
                    // The public and company setters go through PerformClick, which runs the Click
                    // handlers. Those handlers return early if their item is already checked, so
                    // nothing changes in that case.
                    SetPublicDisplayItemChecked(userBaseSetting.PublicDisplayStyle);
                    SetCompanyDisplayItemChecked(userBaseSetting.CompanyDisplayStyle);
                }
                // The handler runs on every panel change raised through PanelManager, including
                // changes requested by this pane's own panel clicks.
                PanelManager.CurrentPanelChange += this.PanelManager_CurrentPanelChange;
            }
        }

        /// <summary>
        /// Clears all five panels and then selects at most one of them, so only one can look
        /// selected. Group and Business both select businessPanel, and Application selects none.
        /// isMouseClick is passed through unchanged to every SetSelected call.
        /// </summary>
        private void PanelManager_CurrentPanelChange(PanelType currentPanelType, bool isMouseClick)
        {
            this.colleaguePanel.SetSelected(false, isMouseClick);
            this.contactPanel.SetSelected(false, isMouseClick);
            this.businessPanel.SetSelected(false, isMouseClick);
            this.lastPanel.SetSelected(false, isMouseClick);
            this.publicPanel.SetSelected(false, isMouseClick);

            switch (currentPanelType)
            {
                case PanelType.Department:
                    colleaguePanel.SetSelected(true, isMouseClick);
                    break;
                case PanelType.Contact:
                    contactPanel.SetSelected(true, isMouseClick);
                    break;
                case PanelType.Group:
                    businessPanel.SetSelected(true, isMouseClick);
                    break;
                case PanelType.Lately:
                    lastPanel.SetSelected(true, isMouseClick);
                    break;
                case PanelType.Public:
                    publicPanel.SetSelected(true, isMouseClick);
                    break;
                case PanelType.Business:
                    businessPanel.SetSelected(true, isMouseClick);
                    break;
                case PanelType.Application: //应用库
                    break;
            }
        }

        //同事
        private void colleaguePanel_Click(object sender, EventArgs e)
        {
            // Panel clicks pass true for isMouseClick. The visual selection is updated only by the
            // CurrentPanelChange handler, not here.
            AlvaLix.States.PanelManager.SetCurrentPanel(PanelType.Department, true);
        }
        //通信组
        private void contactPanel_Click(object sender, EventArgs e)
        {
            AlvaLix.States.PanelManager.SetCurrentPanel(PanelType.Contact, true);
        }
        //业务组
        private void groupPanel_Click(object sender, EventArgs e)
        {
            AlvaLix.States.PanelManager.SetCurrentPanel(PanelType.Group, true);
        }
        //最近联系人
        private void lastPanel_Click(object sender, EventArgs e)
        {
            AlvaLix.States.PanelManager.SetCurrentPanel(PanelType.Lately, true);
        }
        //外部联系人
        private void publicPanel_Click(object sender, EventArgs e)
        {
            AlvaLix.States.PanelManager.SetCurrentPanel(PanelType.Public, true);
        }
        //访客列表
        private void businessPanel_Click(object sender, EventArgs e)
        {
            // Business and Group are different panel types, yet the change handler highlights
            // businessPanel for both.
            AlvaLix.States.PanelManager.SetCurrentPanel(PanelType.Business, true);
        }

        #region 外部联系人菜单事件

        /// <summary>
        /// Only Group and Person have menu items. Any other style leaves both public items as they
        /// are.
        /// </summary>
        private void SetPublicDisplayItemChecked(PublicDisplayStyle style)
        {
            switch (style)
            {
                case PublicDisplayStyle.Group:
                    OrderyByPublicGroupMenuItem.PerformClick();
                    break;
                case PublicDisplayStyle.Person:
                    OrderyByPublicContactMenuItem.PerformClick();
                    break;
            }
        }
        private void OrderyByPublicGroupMenuItem_Click(object sender, EventArgs e)
        {
            // Returning early when the item is already checked means a second click cannot uncheck
            // it, so one item of the pair always stays checked.
            if (this.OrderyByPublicGroupMenuItem.Checked) return;
            this.OrderyByPublicGroupMenuItem.Checked = true;
            this.OrderyByPublicContactMenuItem.Checked = false;
            this.userBaseSetting.PublicDisplayStyle = PublicDisplayStyle.Group;
        }

        private void OrderyByPublicContactMenuItem_Click(object sender, EventArgs e) {
            if (this.OrderyByPublicContactMenuItem.Checked) return;
            this.OrderyByPublicGroupMenuItem.Checked = false;
            this.OrderyByPublicContactMenuItem.Checked = true;
            this.userBaseSetting.PublicDisplayStyle = PublicDisplayStyle.Person;
        }

        private void CreatePublicContactMenuItem_Click(object sender, EventArgs e) {

        }
        #endregion

        #region 供应商菜单事件

        /// <summary>
        /// Works the same way as the public menu: Group and Company each click their own item, and
        /// other values change nothing.
        /// </summary>
        private void SetCompanyDisplayItemChecked(CompanyDisplayStyle style) {
            switch (style) {
                case CompanyDisplayStyle.Group:
                    OrderByCompanyGrpMenuItem.PerformClick();
                    break;
                case CompanyDisplayStyle.Company:
                    OrderByCompanyMenuItem.PerformClick();
                    break;
            }
        }
        /// <summary>
        /// Checks the group item, unchecks its partner and stores Group. The early return keeps a
        /// repeated click from doing anything.
        /// </summary>
        private void OrderByCompanyGrpMenuItem_Click(object sender, EventArgs e) {
            if (this.OrderByCompanyGrpMenuItem.Checked) return;
            this.OrderByCompanyGrpMenuItem.Checked = true;
            this.OrderByCompanyMenuItem.Checked = false;
            this.userBaseSetting.CompanyDisplayStyle = CompanyDisplayStyle.Group;
        }

        private void OrderByCompanyMenuItem_Click(object sender, EventArgs e) {
            if (this.OrderByCompanyMenuItem.Checked) return;
            this.OrderByCompanyGrpMenuItem.Checked = false;
            this.OrderByCompanyMenuItem.Checked = true;
            this.userBaseSetting.CompanyDisplayStyle = CompanyDisplayStyle.Company;
        }

        private void CreateCompanyMenuItem_Click(object sender, EventArgs e) {
            // Hands off to the shared add-company handler with a null sender and passes the
            // original event arguments along.
            AlvaLix.Common.MenuItems.ContactObjectMenuItems.addCompanyMenuItem_Click(null, e);
        }
        #endregion

        #region 内部人员菜单事件

        private void DisplayDepartMenuItem_Click(object sender, EventArgs e)
        {
            // Nothing happens when the clicked item is already checked. Otherwise the menu-item
            // overload moves the check to it and stores the matching department style.
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (!item.Checked)
            {
                SetDepartDisplayItemChecked(item);
            }
        }

        private void DisplayPersonMenuItem_Click(object sender, EventArgs e)
        {
            // Works like the department handler, but for the two colleague display items.
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (!item.Checked)
            {
                SetColleagueDisplayItemChecked(item);
            }
        }

        /// <summary>
        /// Maps a stored style to its menu item and delegates to the menu-item overload. Person
        /// maps to GroupByColleagueMenuItem, and any unlisted value changes nothing.
        /// </summary>
        private void SetDepartDisplayItemChecked(DepartDisplayStyle style)
        {
            switch (style)
            {
                case DepartDisplayStyle.All:
                    SetDepartDisplayItemChecked(this.DisplayAllDepartMenuItem);
                    break;
                case DepartDisplayStyle.FirstLevel:
                    SetDepartDisplayItemChecked(this.DisplayFirstDepartMenuItem);
                    break;
                case DepartDisplayStyle.SecondLevel:
                    SetDepartDisplayItemChecked(this.DisplaySecondDepartMenuItem);
                    break;
                case DepartDisplayStyle.Person:
                    SetDepartDisplayItemChecked(this.GroupByColleagueMenuItem);
                    break;
            }
        }

        /// <summary>
        /// All and Account are the only colleague styles with menu items. Any other value leaves
        /// the menu and the setting untouched.
        /// </summary>
        private void SetColleagueDisplayItemChecked(ColleagueDisplayStyle style)
        {
            switch (style)
            {
                case ColleagueDisplayStyle.All:
                    SetColleagueDisplayItemChecked(this.DisplayAllPersonMenuItem);
                    break;
                case ColleagueDisplayStyle.Account:
                    SetColleagueDisplayItemChecked(this.DisplayAccountPersonMenuItem);
                    break;
            }
        }

        /// <summary>
        /// Unchecks all four department items and then checks the given one, which makes the four
        /// act as a radio group. The style is chosen by reference comparison, so an item outside
        /// these four would be checked but store no style.
        /// </summary>
        private void SetDepartDisplayItemChecked(ToolStripMenuItem menuItem)
        {
            this.DisplayAllDepartMenuItem.Checked = false;
            this.DisplayFirstDepartMenuItem.Checked = false;
            this.DisplaySecondDepartMenuItem.Checked = false;
            this.GroupByColleagueMenuItem.Checked = false;
            // Checking happens before the comparisons below, so it also applies to an item that
            // matches none of them.
            menuItem.Checked = true;
            if (this.DisplayAllDepartMenuItem == menuItem)
            {
                this.userBaseSetting.DepartDisplayStyle = DepartDisplayStyle.All;
            }
            else if (this.DisplayFirstDepartMenuItem == menuItem)
            {
                this.userBaseSetting.DepartDisplayStyle = DepartDisplayStyle.FirstLevel;
            }
            else if (this.DisplaySecondDepartMenuItem == menuItem)
            {
                this.userBaseSetting.DepartDisplayStyle = DepartDisplayStyle.SecondLevel;
            }
            else if (this.GroupByColleagueMenuItem == menuItem)
            {
                this.userBaseSetting.DepartDisplayStyle = DepartDisplayStyle.Person;
            }
        }

        /// <summary>
        /// Unchecks both colleague items, checks the given one, and stores All or Account according
        /// to which item reference it matches.
        /// </summary>
        private void SetColleagueDisplayItemChecked(ToolStripMenuItem menuItem)
        {
            this.DisplayAllPersonMenuItem.Checked = false;
            this.DisplayAccountPersonMenuItem.Checked = false;
            menuItem.Checked = true;
            if (this.DisplayAllPersonMenuItem == menuItem)
            {
                this.userBaseSetting.ColleagueDisplayStyle = ColleagueDisplayStyle.All;
            }
            else if (this.DisplayAccountPersonMenuItem == menuItem)
            {
                this.userBaseSetting.ColleagueDisplayStyle = ColleagueDisplayStyle.Account;
            }
        }
        #endregion
    }
}
