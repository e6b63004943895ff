/*
 * Menu item that opens the chat form for the chatter behind its data source entity.
 */
using System;
using AlvaLix.Entities;
using AlvaLix.Tools;
using AlvaLix.ControlLib;
using AlvaLix.Forms;
using AlvaLix.Resource;
using AlvaLix.Update.Util;
using AlvaLix.Resource.Properties;

namespace AlvaLix.Common.MenuItems
{
    public class ChatMenuItem : BaseMenuItem
    {
        public ChatMenuItem(string lable)
            : base(lable)
        {
            this.Image = Resources.chart;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // The chatter comes from an entity that wraps it directly, or from one wrapping a
            // contact object that wraps a chatter; any other entity leaves chatter null and the
            // click does nothing.
            IChatter chatter = null;
            if (DataSource.Entity is IChatterWrapper)
            {
                chatter = (DataSource.Entity as IChatterWrapper).Chatter;
            }
            else if (DataSource.Entity is IContactObjectWrapper)
            {
                IContactObjectWrapper wrapper = DataSource.Entity as IContactObjectWrapper;
                if (wrapper.ContactObject is IChatterWrapper)
                {
                    chatter = (wrapper.ContactObject as IChatterWrapper).Chatter;
                }
            }

            if (chatter != null)
            {
                // The chatter is handed to SingletonFormManager to show the ChatForm.
                SingletonFormManager<ChatForm>.Show(chatter);
            }
        }
    }
}
