/*
 * Lets the user pick how messages from a work group are announced, with one radio button per entry
 * in texts. The button whose index equals the work group's current MessageRemindWay starts
 * checked. Excute writes the index of the checked button back as that enum value.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AlvaLix.Entities;

namespace AlvaLix.Tools.IM.Control.Group.Setup
{
    /// <summary>
    /// 工作组消息的提醒方式
    /// </summary>
    [ToolboxItem(false)]
    public class WGMsgRemindSetupControl : WGSetupPageBase
    {
        private static readonly string[] texts = { "接收消息并闪动提示", "自动弹出消息提示", "接收消息但不提示", "不提示，只显示未读消息数" };
        private readonly RadioButton[] options = new RadioButton[texts.Length];

        public WGMsgRemindSetupControl()
        {
        }

        public WGMsgRemindSetupControl(IWorkGroup workGroup, string title)
            : base(workGroup, title)
        {
            for (int i = 0; i < texts.Length; i++)
            {
                options[i] = new RadioButton();
                options[i].Text = texts[i];
                options[i].SetBounds(16, 48 + i * 28, 300, 22);
                // Options are matched to enum values by position, so texts must stay in the same
                // order as GroupMessageRemindWay; for example, the second text pairs with value 1.
                options[i].Checked = (int)workGroup.MessageRemindWay == i;
                options[i].CheckedChanged += delegate { IsChanged = true; };
                Controls.Add(options[i]);
            }
        }

        public override string Subject
        {
            get { return "消息提醒设置"; }
        }

        public override bool Excute(ref string errorMsg)
        {
            workGroup.MessageRemindWay = (GroupMessageRemindWay)Array.FindIndex(options, o => o.Checked);
            return true;
        }
    }
}
