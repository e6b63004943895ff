/*
 * A TextBox that shows a bound list of IContact names, each followed by the separator, and lets
 * the user select, step through and delete whole entries rather than single characters.
 * SetDataSource fills the text and keeps the caller's list. Click, focus and the Home, End, Left
 * and Right keys each work out an entry's bounds and pass them to SetSelectedContact, which stores
 * the entry's end in lastCursorPos. The stepping and delete methods then start from that stored
 * position. SetDataSource and DeleteContact raise ContactChanaged, and the context menu offers
 * delete and clear.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using AlvaLix.Common;
using AlvaLix.Entities;
using AlvaLix.Enums;
using AlvaLix.Skin;

namespace AlvaLix.BusinessControl
{
    public class ContactTextBox : TextBox
    {
          /// <summary>
          /// Backing delegate for ContactChanaged; the add and remove accessors combine and remove
          /// handlers by hand, and OnContactChanaged invokes it only when it is non-null.
          /// </summary>
          private EventHandler EVHandlers;
          public event EventHandler ContactChanaged
          {
                add { EVHandlers = (EventHandler)System.Delegate.Combine(EVHandlers, value);; }
                remove { EVHandlers = (EventHandler)System.Delegate.Remove(EVHandlers, value); }
          }

        #region 成员变量

        /// <summary>
        /// Holds the caller's list reference, so removals here change the caller's list too;
        /// DeleteContact turns a text position into an index into this list, so Text and the list
        /// must keep the same order and count.
        /// </summary>
        private List<IContact> contacts; //绑定数据
        /// <summary>
        /// Searched for as a whole string by IndexOf and LastIndexOf, but DeleteContact splits on
        /// each of its characters.
        /// </summary>
        private string separator = ";"; //分隔符

        /// <summary>
        /// 上一次光标选中对象后的位置
        /// </summary>
        private int lastCursorPos = -1;//用于控制几个键盘事件

        private IContainer components;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem tsmiDelete;
        private ToolStripMenuItem tsmiClear;

        #endregion

        #region 构造函数

        public ContactTextBox()
        {
            // Init hooks the menu items that InitializeComponent creates, so it must run second.
            InitializeComponent();
            Init();

            // Runs after InitializeComponent because the menu it localizes is created there.
            LanguageManager.SetLanguage(LanguageManager.CurrentLanguage,contextMenuStrip1, new ComponentResourceManager(this.GetType()));
        }

        #endregion

        #region 属性/方法

        /// <summary>
        /// 每个对象的分隔符
        /// </summary>
        public string Separator
        {
            // Only affects text written afterwards; text already filled keeps the old separator,
            // so set this before SetDataSource.
            set { separator = value; }
        }

        /// <summary>
        /// 填充数据
        /// </summary>
        /// <param name="contacts"></param>
        public void SetDataSource(ref List<IContact> contacts)
        {
            // Every name, including the last, gets a trailing separator, e.g. "Ann;Bob;";
            // GetLastContact relies on that final character.
            this.contacts = contacts;

            //清空文本框
            this.Clear();

            //添加数据
            contacts.ForEach(c =>
                                Text += c.Name + separator
                            );

            OnContactChanaged();
        }
        #endregion

        #region 私有方法

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            tsmiClear.Click += tsmiClear_Click;
            tsmiDelete.Click += tsmiDelete_Click;
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            GetFirstContact();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            //获取光标位置的对象
            if (TextLength == 0)
                return;

            int startIndex;
            int endIndex;

            // Example with "Ann;Bob;" and caret at 5: "Ann;B" gives 3, so the start is 4; IndexOf
            // from 5 gives 7, selecting "Bob".
            int start = Text.Substring(0, SelectionStart).LastIndexOf(separator);
            startIndex = start == -1 ? 0 : start + 1;

            int end = Text.IndexOf(separator, SelectionStart);
            endIndex = end == -1 ? TextLength : end;

            SetSelectedContact(startIndex, endIndex);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Navigation keys are marked handled so the TextBox does not move the caret by one
            // character afterwards.
            switch (e.KeyCode)
            {
                case Keys.Home:

                    GetFirstContact();

                    e.Handled = true;
                    break;
                case Keys.Right:

                    GetNextContact();

                    e.Handled = true;
                    break;
                case Keys.Left:

                    GetPreviousContact();

                    e.Handled = true;

                    break;
                case Keys.End:

                    GetLastContact();

                    e.Handled = true;
                    break;
                case Keys.Delete:
                    DeleteContact();
                    break;
                default:
                    base.OnKeyDown(e);
                    break;
            }
        }

        /// <summary>
        /// 删除对象
        /// </summary>
        private void tsmiDelete_Click(object sender, EventArgs e)
        {
            DeleteContact();
        }

        /// <summary>
        /// Resets lastCursorPos so GetPreviousContact returns early; it raises no event itself.
        /// </summary>
        private void tsmiClear_Click(object sender, EventArgs e)
        {
            lastCursorPos = -1;

            contacts.Clear();

            Clear();
        }

        /// <summary>
        /// 获取第一个对象
        /// </summary>
        private void GetFirstContact()
        {
            int end = Text.IndexOf(separator, 0);
            int endIndex = end == -1 ? TextLength : end;

            SetSelectedContact(0, endIndex);
        }

        /// <summary>
        /// 获取下一个对象
        /// </summary>
        private void GetNextContact()
        {
            // With "Ann" selected (lastCursorPos 3) this finds the separator at 3, so the start is
            // 4 and "Bob" is selected; on the last entry IndexOf finds none and the selection
            // stays.
            int start = Text.LastIndexOf(separator, lastCursorPos);
            int startIndex = start == -1 ? 0 : start + 1;

            int end = Text.IndexOf(separator, startIndex);
            if (end == -1)
            {
                return;
            }
            else
            {
                int endIndex = end == -1 ? TextLength : end;

                SetSelectedContact(startIndex, endIndex);
            }
        }

        /// <summary>
        /// 获取上一个对象
        /// </summary>
        private void GetPreviousContact()
        {
            if ( lastCursorPos==-1 )
                return;
 			
            // With lastCursorPos 7 this finds 3, then the search from 2 finds none, so "Ann" (0 to
            // 3) is selected; on the first entry it returns.
            int start2 = Text.Substring(0, lastCursorPos).LastIndexOf(separator);
            if (start2 == -1)
            {
                return;
            }

            int start = Text.LastIndexOf(separator, start2 - 1);
            int startIndex = start == -1 ? 0 : start + 1;

            int end = Text.IndexOf(separator, startIndex);
            int endIndex = end == -1 ? TextLength : end;

            SetSelectedContact(startIndex, endIndex);
        }

        /// <summary>
        /// 获取最后一个对象
        /// </summary>
        private void GetLastContact()
        {
            if (TextLength == 0)
                return;

            // Drops the trailing separator first; "Ann;Bob;" gives 3, selecting 4 to 7.
            int start = Text.Substring(0, TextLength-1).LastIndexOf(separator);
            int startIndex = start == -1 ? 0 : start + 1;

            SetSelectedContact(startIndex, TextLength - 1);
        }

        /// <summary>
        /// 删除对象
        /// </summary>
        private void DeleteContact()
        {
            if (TextLength == 0)
            {
                return;
            }

            //移除该对象
            string s = Text.Substring(0, lastCursorPos);
            // The number of entries up to the selection's end, minus one, gives the list index;
            // with "Bob" selected, "Ann;Bob" splits into two, so the index is 1.
            int index = s.Split(separator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Length - 1;

            int start = Text.LastIndexOf(separator, lastCursorPos - 1);
            int startIndex = start == -1 ? 0 : start + 1;
            // Includes the trailing separator: 7 - 4 + 1 = 4 removes "Bob;".
            int replaceLength = lastCursorPos - startIndex + 1;

            if ( contacts.Count == 1 )
            {
                tsmiClear_Click(tsmiClear, EventArgs.Empty);
            }
            else
            {
                // Decides before removal whether an entry follows; if so the next entry is
                // selected, otherwise the previous one.
                bool flag = index < contacts.Count - 1;

                contacts.RemoveAt(index);

                Text = Text.Remove(startIndex, replaceLength);

                // Positions the search at the start of the removed span so the following
                // GetNextContact or GetPreviousContact lands on a neighbour.
                lastCursorPos = startIndex;

                if (flag)
                {
                    GetNextContact();
                }
                else
                {
                    GetPreviousContact();
                }
            }

            OnContactChanaged();
        }

        /// <summary>
        /// 设置选定的词条
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        private void SetSelectedContact(int startIndex, int endIndex)
        {
            SelectionStart = startIndex;
            SelectionLength = endIndex - startIndex;

            // Stores the position of the separator after the entry, or TextLength; all the
            // stepping and delete methods start from this value.
            lastCursorPos =  endIndex ;
        }

        /// <summary>
        /// 右键菜单打开的之前
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Both items are enabled only when there is text.
            if (TextLength > 0)
            {
                tsmiClear.Enabled = true;
                tsmiDelete.Enabled = true;
            }
            else
            {
                tsmiClear.Enabled = false;
                tsmiDelete.Enabled = false;
            }
        }

          private void OnContactChanaged()
          {                          
                  EVHandlers?.Invoke(this, EventArgs.Empty);                            
          }
        #endregion        

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiClear = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDelete,
            this.tsmiClear});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(101, 48);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // tsmiDelete
            // 
            this.tsmiDelete.Name = "tsmiDelete";
            this.tsmiDelete.Size = new System.Drawing.Size(100, 22);
            this.tsmiDelete.Text = "删除";
            // 
            // tsmiClear
            // 
            this.tsmiClear.Name = "tsmiClear";
            this.tsmiClear.Size = new System.Drawing.Size(100, 22);
            this.tsmiClear.Text = "清空";
            // 
            // ContactTextBox
            // 
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Name = "ContactTextBox";
            this.Size = new System.Drawing.Size(321, 22);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
