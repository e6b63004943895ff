/*
 * Base for tab pages in the chat window. Each page owns a header control whose clicks and close
 * requests are routed to its TabContainer. The header's close button is hidden for the card,
 * work-group member and department member pages. Chatter exposes the chat partner when the page
 * sits in a ChatForm.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;

using AlvaLix.Forms;
using AlvaLix.Tools.IM.Tab;
using AlvaLix.Tools.IM.Control.Group;
using AlvaLix.ControlLib.Tools.IM.Control;
using AlvaLix.Entities;

namespace AlvaLix.Tools.IM.Control
{
	/// <summary>
	/// 聊天窗体中的Tab页
	/// </summary>
	[ToolboxItem(false)]
	public class TabPageBase : UserControl, ITabPage
	{
		public TabPageBase()
		{
			indexControl = new TabPageIndexControl();
			// Title is virtual, so this calls the derived override before the derived constructor
			// body has run; an override must not rely on fields set there.
			indexControl.Text = Title;
			indexControl.TabClick += new EventHandler(indexControl_TabClick);
			indexControl.Close += new EventHandler(indexControl_Close);

			if (this is ChatCardControl
				|| this is WorkGroupMemberListControl
				|| this is DepartmentMemberListControl)
				indexControl.ShowCloseButton = false;
			else
				indexControl.ShowCloseButton = true;
		}

		private void indexControl_Close(object sender, EventArgs e)
		{
			// TabContainer is assigned from outside after construction, so header events before
			// then do nothing.
			if (TabContainer != null)
				TabContainer.CloseTab(this);
		}

		private void indexControl_TabClick(object sender, EventArgs e)
		{
			if (TabContainer != null)
				TabContainer.ShowTab(this);
		}

		string title = string.Empty;
		public virtual string Title
		{
			get
			{
				// Base pages have an empty title and ignore assignments; derived pages override
				// the getter.
				return "";
			}
			set
			{

			}
		}

		ITabPageIndexControl indexControl;
		public ITabPageIndexControl IndexControl
		{
			get { return indexControl; }
		}

		public ITabManager TabContainer { get; set; }

		Size originalSize;
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Size OriginalSize
		{
			get { return originalSize; }
			set { originalSize = value; }
		}

		public List<MaskFormContainer> MaskFormContainerList { get; set; }

		protected IChatter Chatter
		{
			get
			{
				// Returns null when the page is not hosted in a ChatForm, including before it is
				// parented.
				if (ParentForm is ChatForm)
				{
					IChatter chatter = (ParentForm as ChatForm).Chatter;
					return chatter;
				}

				return null;
			}
		}
	}
}
