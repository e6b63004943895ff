/*
 * Lists ListItem objects as a vertical stack of LoginComboBoxItem rows inside the inner panel.
 * Each row's select or delete request is passed on to the owner together with the row control
 * itself. Assigning Items rebuilds every row. The panel scrolls only when there are more items
 * than DefaultItemCount and their combined height is taller than the panel. A mouse wheel over the
 * panel scrolls it by one row height per wheel event, and OnPaint draws a border around the whole
 * control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Common;

namespace AlvaLix.Login
{
    [ToolboxItem(false)]
    public partial class LoginDropdownPanel : UserControl
    {
        private readonly Color BORDER_COLOR = Color.FromArgb(84, 165, 213);

        private int itemHeight = 20;

        private int defaultItemCount = 8;

        public LoginDropdownPanel()
        {
            InitializeComponent();
            this.MouseWheel += new MouseEventHandler(LoginDropdownPanel_MouseWheel);
        }

        public event SelectOrRemoveItemHandler SelectOrRemoveItem;

        public int ItemHeight
        {
            get
            {
                return itemHeight;
            }
            set
            {
                itemHeight = value;
            }
        }

        public int DefaultItemCount
        {
            get
            {
                return defaultItemCount;
            }
            set
            {
                defaultItemCount = value;
            }
        }

        private ListItem[] items;

        public ListItem[] Items
        {
            get
            {
                return items;
            }
            set
            {
                items = value;

                // Existing rows are discarded first, so each assignment shows only the new array.
                this.panel1.Controls.Clear();
                this.panel1.AutoScroll = true;
                this.panel1.HorizontalScroll.Enabled = false;
                // SmallChange copies itemHeight at assignment time, so changing ItemHeight
                // afterwards does not update it until Items is set again.
                this.panel1.VerticalScroll.SmallChange = itemHeight;

                // With the default DefaultItemCount of 8, nine items turn AutoScroll on and eight
                // or fewer turn it off.
                if (items != null && items.Length > DefaultItemCount)
                {
                    this.panel1.AutoScroll = true;                 
                }
                else
                {
                    this.panel1.AutoScroll = false;
                }
                if (items != null)
                {
                    bool isScroll = false;
                    // isScroll makes each row leave room for the scrollbar; for example, 9 rows of
                    // 20 px need 180 px, more than the 146 px panel.
                    if (this.panel1.AutoScroll && this.panel1.Height < ItemHeight * items.Length)
                    {
                        isScroll = true;
                    }
                    for (int i = 0; i < items.Length; i++)
                    {
                        this.panel1.Controls.Add(CreatComboBoxItem(i, isScroll));
                    }
                }
                else
                {
                    // A null array shrinks the control to a 5-pixel strip instead of showing rows.
                    this.Height = 5;
                }
            }
        }

        private LoginComboBoxItem CreatComboBoxItem(int index, bool isScroll)
        {
            LoginComboBoxItem o = new LoginComboBoxItem();
            o.Index = index;
            o.Name = "loginComboBoxItem" + index;
            o.Texts = items[index].ToString();
            o.Left = 0;
            // Rows are positioned by index, so row i starts at i times itemHeight inside the
            // panel.
            o.Top = this.itemHeight * index;
            o.Height = this.ItemHeight;
            if (isScroll)
            {
                // 17 pixels are kept free for the vertical scrollbar when isScroll is set.
                o.Width = this.panel1.Width - 17;
            }
            else
            {
                o.Width = this.panel1.Width;
            }
            o.SelectOrRemoveItem += new LoginComboBoxItem.SelectOrRemoveItemHandler(dropdownItem_SelectOrRemoveItem);
            return o;
        }

        private void dropdownItem_SelectOrRemoveItem(int index, bool isDelete)
        {
            if (SelectOrRemoveItem != null)
            {
                // The row control is fetched by its position in panel1.Controls, using the index
                // the row was created with.
                SelectOrRemoveItem(this.panel1.Controls[index] as LoginComboBoxItem, index, isDelete);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawRectangle(new Pen(new SolidBrush(BORDER_COLOR), 1.5f), 0, 0, this.Width - 1, this.Height - 1);
        }

        /// <summary>
        /// Only the row control is removed; Items and the other rows' indexes stay as they were.
        /// </summary>
        public void Remove(Control ctrl)
        {
            this.panel1.Controls.Remove(ctrl);
        }

        private void LoginDropdownPanel_MouseWheel(Object sender, MouseEventArgs e)
        {
            Rectangle test = this.panel1.ClientRectangle;
            // ClientRectangle is in panel coordinates, so it is shifted by the panel's location to
            // match e.Location, which is in this control's coordinates.
            test.Offset(this.panel1.Location);
            if (test.Contains(e.Location) == false)
            {
                return;
            }
            // A negative Delta means the wheel turned toward the user, which is treated as
            // scrolling down.
            MoveDirection direction = (e.Delta < 0 ? MoveDirection.Down : MoveDirection.Up);
            ScrollResultPanel(e.Location, direction);
        }

        private enum MoveDirection
        {
            Up,
            Down
        }

        private void ScrollResultPanel(Point location, MoveDirection dir)
        {
            Point pos = new Point();
            // AutoScrollPosition reads back negative offsets but is set with positive ones, so the
            // current values are negated before Y moves by one row.
            pos.X = -(this.panel1.AutoScrollPosition.X);
            if (dir == MoveDirection.Up)
            {
                pos.Y = -(this.panel1.AutoScrollPosition.Y) - itemHeight;
            }
            else
            {
                pos.Y = -(this.panel1.AutoScrollPosition.Y) + itemHeight;
            }
            this.panel1.AutoScrollPosition = pos;

        }

        public delegate void SelectOrRemoveItemHandler(LoginComboBoxItem item, int index, bool isDelete);
    }
}
