using System;
using System.Collections.Generic;
using AlvaLix.Common;
using AlvaLix.Resource.Properties;
using AlvaLix.WinFormControl;
using System.Windows.Forms;
using System.Drawing;

namespace AlvaLix.Login
{
    [System.ComponentModel.DefaultEvent("SelectedIndexChanged")]
    public class LoginComboBox1 : UserControl
    {
        private const int DEFAULT_HEIGHT = 22;
        private const int DEFAULT_COUNT = 5;

        private enum MoveDirection
        {
            Up,
            Down,
        }

        private Bitmap bmp;
        private Bitmap img;
        private int itemHeight = 20;
        private bool showed;

        private Popup dropDownPopup;
        private LoginDropdownPanel dropDownPanel;
        private int selectedIndex = -1;
        private bool setDefaultString;
        private string defaultString = "";

        private System.ComponentModel.IContainer components = null;
        private TextBox textBox1;

        /// <summary>
        /// 帐号编辑框中是否设置当没有填写内容时设置显示的提示信息
        /// </summary>
        [System.ComponentModel.Category("自定义属性"),
        System.ComponentModel.Description("当没有填写内容时是否设置显示的提示信息，true表示显示，false表示不显示")]
        public bool SetDefaultString
        {
            get { return setDefaultString; }
            set { setDefaultString = value; }
        }

        /// <summary>
        /// 设置帐号编辑框中显示的提示信息
        /// </summary>
        public string DefaultString
        {
            set { defaultString = value; }
            get { return defaultString; }
        }

        public delegate void ItemRemoveEventHandler(object sender, ItemRemoveEventArgs e);
        public event ItemRemoveEventHandler ItemRemove;

        public delegate void SelectedIndexChangedEventHandler(object sender, System.EventArgs e);
        public event SelectedIndexChangedEventHandler SelectedIndexChanged;

        public new event System.EventHandler TextChanged;

        #region 属性

        [System.ComponentModel.Browsable(false), System.ComponentModel.Description("选择的下拉列表数据项的索引")]
        public int SelectIndex
        {
            private set
            {
                if (selectedIndex == value)
                    return;
                selectedIndex = value;
            }
            get { return selectedIndex; }
        }

        ListItem selectItem;
        [System.ComponentModel.Browsable(false), System.ComponentModel.Description("选择的下拉列表数据项")]
        public ListItem SelectItem
        {
            get
            {
                // Recomputed on every read, so it follows selectedIndex even after the list has
                // changed.
                if (item.Count > 0 && selectedIndex >= 0 && selectedIndex < item.Count)
                {
                    selectItem = item[selectedIndex];
                }
                else
                {
                    selectItem = null;
                }

                return selectItem;
            }
            set
            {
                selectItem = value;
                if (selectItem != null)
                {
                    Text = selectItem.ToString();
                    // If the value is not in Item, IndexOf returns -1 and the text is set with no
                    // selected index.
                    selectedIndex = item.IndexOf(selectItem);
                }
                else
                {
                    Text = "";
                    selectedIndex = -1;
                }
            }
        }

        [System.ComponentModel.Browsable(true), System.ComponentModel.Description("显示的文本")]
        public new string Text
        {
            get
            {
                // While the grey hint is showing, the control reads as empty, so callers never get
                // the hint back as the account name. Typed text that equals the hint after
                // trimming also reads as empty.
                if (textBox1.Text.Trim().Equals(defaultString))
                    return "";
                return textBox1.Text;
            }
            set
            {
                this.textBox1.Text = value;

                // Calls the focus handlers directly so the hint is added or cleared to match the
                // new text and the current focus.
                if (textBox1.Focused)
                    textBox1_GotFocus(null, null);
                else
                    textBox1_LostFocus(null, null);
            }
        }

        private List<ListItem> item = new List<ListItem>();
        public List<ListItem> Item
        {
            get
            {
                return item;
            }
        }

        /// <summary>
        /// Tab order is delegated to the inner text box, which is the part that actually takes
        /// focus.
        /// </summary>
        public new int TabIndex
        {
            get
            {
                return textBox1.TabIndex;
            }

            set
            {
                textBox1.TabIndex = value;
            }
        }

        #endregion


        public LoginComboBox1()
        {
            bmp = Resource.Properties.Resources.frameBorderEffect_normalDraw;
            img = Resource.Properties.Resources.combobox_buttonNormalDraw;
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();

            textBox1.Text = this.Text;
            textBox1.LostFocus += new System.EventHandler(this.textBox1_LostFocus);
            textBox1.GotFocus += new System.EventHandler(this.textBox1_GotFocus);
        }

        /// <summary>
        /// 帐号编辑框获得焦点时清空提示信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void textBox1_GotFocus(object sender, System.EventArgs e)
        {
            // Only the exact hint string is cleared on focus; any other text stays.
            if (setDefaultString && textBox1.Text.Equals(defaultString))
            {
                textBox1.Text = "";
                textBox1.ForeColor = Color.Black;
            }
        }

        void textBox1_LostFocus(object sender, System.EventArgs e)
        {
            // Text that is only spaces counts as empty, so the hint replaces it when focus leaves.
            if (setDefaultString && String.IsNullOrEmpty(textBox1.Text.Trim()))
            {
                textBox1.Text = defaultString;
                textBox1.ForeColor = Color.Gray;
            }
        }

        #region 继承并重写基类中的方法
        /// <summary>
        /// Draws the border in nine slices from the border bitmap so the 4-pixel corners keep their
        /// size at any width. The rows use fixed y values (0, 4, 20) that assume the 22-pixel
        /// DEFAULT_HEIGHT.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            g.DrawImage(
                bmp, new Rectangle(0, 0, 4, 4),
                0, 0, 4, 4, GraphicsUnit.Pixel);
            g.DrawImage(
                bmp, new Rectangle(4, 0, Width - 8, 4),
                4, 0, bmp.Width - 8, 4, GraphicsUnit.Pixel);
            g.DrawImage(
                bmp, new Rectangle(Width - 4, 0, 4, 4),
                bmp.Width - 4, 0, 4, 4, GraphicsUnit.Pixel);

            g.DrawImage(
                bmp, new Rectangle(0, 4, 4, 16),
                0, 4, 4, bmp.Height - 8, GraphicsUnit.Pixel);
            g.DrawImage(
                bmp, new Rectangle(Width - 4, 4, 4, 16),
                bmp.Width - 4, 4, 4, bmp.Height - 6, GraphicsUnit.Pixel);

            g.DrawImage(
                bmp, new Rectangle(0, 20, 2, 2),
                0, bmp.Height - 2, 2, 2, GraphicsUnit.Pixel);
            g.DrawImage(
                bmp, new Rectangle(2, 20, Width - 2, 2),
                2, bmp.Height - 2, bmp.Width - 4, 2, GraphicsUnit.Pixel);
            g.DrawImage(
                bmp, new Rectangle(Width - 2, 20, 2, 2),
                bmp.Width - 2, bmp.Height - 2, 2, 2, GraphicsUnit.Pixel);

            // The drop-down button is drawn as a 20x18 image against the right edge.
            g.DrawImage(
                img, new Rectangle(Width - 22, 2, 20, 18),
                0, 0, 20, 18, GraphicsUnit.Pixel);

            if (Text != null && Text.Length > 0)
            {
                g.DrawString(Text, new Font("宋体", 9), Enabled ? Brushes.Black : Brushes.Gray, new Point(2, 4));
            }
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            // While the list is open, hover changes are ignored so the pushed button image stays.
            if (showed)
                return;

            bmp = Resource.Properties.Resources.frameBorderEffect_mouseDownDraw;
            img = Resource.Properties.Resources.combobox_buttonHighlightDraw;
            Invalidate();
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            if (showed)
                return;

            bmp = Resource.Properties.Resources.frameBorderEffect_normalDraw;
            img = Resource.Properties.Resources.combobox_buttonNormalDraw;
            Invalidate();
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            Focus();
            img = Resource.Properties.Resources.combobox_buttonPushedDraw;
            // A new panel and pop-up are built on every press, so the list always reflects the
            // current Item contents.
            dropDownPanel = new LoginDropdownPanel();
            dropDownPanel.BackColor = Color.White;
            dropDownPanel.Width = Width - 2;
            dropDownPanel.DefaultItemCount = DEFAULT_COUNT;
            dropDownPanel.ItemHeight = itemHeight;

            if (Item == null || Item.Count == 0)
            {
                dropDownPanel.Height = 10;
            }
            else
            {
                // Shows at most five rows, with 4 pixels of padding. For example, 3 accounts give
                // 3*20+4 = 64 and 8 accounts give 5*20+4 = 104. An empty list gets a 10-pixel stub
                // with no handler attached.
                dropDownPanel.Height = Item.Count > 5 ? 5 * itemHeight + 4 : Item.Count * itemHeight+4;
                dropDownPanel.Items = Item.ToArray();
                dropDownPanel.SelectOrRemoveItem +=
                    new LoginDropdownPanel.SelectOrRemoveItemHandler(dropDownPanel_SelectOrRemoveItem);
            }
            dropDownPopup = new Popup(dropDownPanel);
            Point p = this.PointToScreen(this.Location);
            Point point = new Point(ParentForm.Location.X + Location.X, p.Y + Height + 1);

            Point pointClient = Location;
            int x = pointClient.X;
            int y = pointClient.Y;
            Control tempControl = this;
            while (tempControl.Parent != null)
            {
                tempControl = tempControl.Parent;
                x += tempControl.Location.X;
                y += tempControl.Location.Y;
            }

            // Opens upward when the list would pass the bottom of the primary screen's working
            // area. The x and y here are the sum of Location over every parent up to the top, the
            // control's offset within the form; they are not screen coordinates.
            if (y + Height + 1 + dropDownPanel.Height > Screen.PrimaryScreen.WorkingArea.Size.Height)
                dropDownPopup.Show(new Point(x + 1, y - dropDownPanel.Height - 1));
            else
                dropDownPopup.Show(new Point(x + 1, y + Height + 1));
        }
        #endregion

        /// <summary>
        /// Hover over the inner text box is forwarded so the border reacts as it does over the
        /// control itself.
        /// </summary>
        void textBox1_MouseEnter(object sender, System.EventArgs e)
        {
            OnMouseEnter(null);
        }

        void textBox1_MouseLeave(object sender, System.EventArgs e)
        {
            OnMouseLeave(null);
        }

        /// <summary>
        /// 当选中或者删除下拉项时触发
        /// </summary>
        /// <param name="tem">选中或者删除的下拉项</param>
        /// <param name="index">Item集合中的索引</param>
        /// <param name="isDelete">表示是否删除还是选中</param>
        private void dropDownPanel_SelectOrRemoveItem(LoginComboBoxItem tem, int index, bool isDelete)
        {
            if (isDelete)
            {
                // IfCancel starts false, so the entry is removed unless an ItemRemove handler sets
                // it to true. The handler receives the panel item as sender, not this control.
                ItemRemoveEventArgs e = new ItemRemoveEventArgs(index, false);

                if (ItemRemove != null)
                    ItemRemove(tem, e);

                if (!e.IfCancel)
                {
                    // Clears the selection before RemoveAt so that a selected item never points at
                    // an entry that has left the list. SelectItem reads item[selectedIndex], so it
                    // must run while index is still valid.
                    if (SelectItem != null && item[index].Equals(SelectItem))
                    {
                        SelectItem = null;
                        selectedIndex = -1;
                    }

                    item.RemoveAt(index);
                    // Removing an entry above the selected one shifts its position down by one.
                    // For example, with the selection at 3, removing 1 moves it to 2, so the index
                    // is looked up again.
                    if (selectItem != null)
                        selectedIndex = item.IndexOf(selectItem);

                    dropDownPanel.Remove(tem);
                }
            }
            else
            {
                SetValueForTextBox(tem);
                // This is the index in Item as reported by the panel. SelectedIndexChanged is
                // raised even if the index is the same as before.
                selectedIndex = index;
                if (SelectedIndexChanged != null)
                {
                    SelectedIndexChanged(this, new System.EventArgs());
                }
            }

            // Both the select branch and the remove branch end here, so the button returns to its
            // normal look and the pop-up closes after either action.
            Height = DEFAULT_HEIGHT;
            showed = false;
            OnMouseLeave(null);
            dropDownPopup.Close();
        }

        /// <summary>
        /// 设置编辑框中显示的内容
        /// </summary>
        /// <param name="cbd">下拉菜单中被选择的下拉项</param>
        private void SetValueForTextBox(LoginComboBoxItem cbd)
        {
            textBox1.Text = cbd.Texts;
            textBox1.ForeColor = Color.Black;//设置正常的显示的字体颜色
        }

        void textBox1_TextChanged(object sender, System.EventArgs e)
        {
            if (TextChanged != null)
            {
                TextChanged(sender, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // These bitmaps are always released, even on the finalizer path.
            if (bmp != null)
                bmp.Dispose();

            if (img != null)
                img.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.BackColor = System.Drawing.Color.White;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox1.Location = new System.Drawing.Point(4, 4);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(108, 14);
            this.textBox1.TabIndex = 1;
            this.textBox1.WordWrap = false;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.MouseEnter += new System.EventHandler(this.textBox1_MouseEnter);
            this.textBox1.MouseLeave += new System.EventHandler(this.textBox1_MouseLeave);
            // 
            // LoginComboBox1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.textBox1);
            this.Name = "LoginComboBox";
            this.Size = new System.Drawing.Size(134, DEFAULT_HEIGHT);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
