/*
 * Shows one contact as a small strip with its extension number and name, and raises
 * TransferStationItemEvent with that contact when any part of the strip is clicked. The control
 * and both labels share the same click and hover handlers, so the background image switches
 * between the normal and highlighted pictures wherever the pointer enters or leaves.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Entities;

namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    /// <summary>
    /// 转坐席栏位
    /// </summary>
    public class TransferStationlItemControl : UserControl
    {
        /// <summary>
        /// 事件，参数为事件对应的联系人
        /// </summary>
        public event TransferStationItemHander TransferStationItemEvent;

        
        /// <summary>
        /// This is null when the control is built with the parameterless constructor, and the event
        /// then passes null.
        /// </summary>
        private IContact currentContact; //当前条目对应的联系人

        private IContainer components;
        private Label btn_extNo;
        private Label lb_extName;

        /// <summary>
        /// 构造器
        /// </summary>
        public TransferStationlItemControl()
        {
            InitializeComponent();
        }

        public TransferStationlItemControl(IContact contact)
        {
            InitializeComponent();
            currentContact = contact;
            btn_extNo.Text = contact.TelephoneExt;
            lb_extName.Text = contact.Name;
            //调整lb_extName的位置
            int x = (this.Width - 3 - btn_extNo.Width - lb_extName.Width) / 2 + btn_extNo.Width + 3;

            // x centres the name in the width left over after the number label and a 3-pixel gap.
            // With the designer sizes (control width 120, labels 29 and 53), x = (120-3-29-53)/2 +
            // 29 + 3 = 17 + 32 = 49.
            lb_extName.Location = new Point(x, lb_extName.Location.Y);
        }

       /// <summary>
       /// 按钮单击事件
       /// </summary>
        private void btn_extNo_Click(object sender, EventArgs e)
        {
            if (TransferStationItemEvent != null)
            {
                TransferStationItemEvent(currentContact);
            }
        }

        /// <summary>
        /// 鼠标进入
        /// </summary>
        private void TransferStationlItemControl_MouseEnter(object sender, EventArgs e)
        {
            BackgroundImage = Resource.Properties.Resources.transfExt_MouseOn;
        }

        /// <summary>
        /// 鼠标退出
        /// </summary>
        private void TransferStationlItemControl_MouseLeave(object sender, EventArgs e)
        {
            BackgroundImage = Resource.Properties.Resources.transfExt;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btn_extNo = new Label();
            this.lb_extName = new Label();
            this.SuspendLayout();
            // 
            // btn_extNo
            // 
            this.btn_extNo.AutoSize = true;
            this.btn_extNo.BackColor = Color.Transparent;
            this.btn_extNo.ForeColor = Color.White;
            this.btn_extNo.Location = new Point(10, 4);
            this.btn_extNo.Name = "btn_extNo";
            this.btn_extNo.Size = new Size(29, 12);
            this.btn_extNo.TabIndex = 6;
            this.btn_extNo.Text = "8001";
            this.btn_extNo.Click += new EventHandler(this.btn_extNo_Click);
            this.btn_extNo.MouseEnter += new EventHandler(this.TransferStationlItemControl_MouseEnter);
            this.btn_extNo.MouseLeave += new EventHandler(this.TransferStationlItemControl_MouseLeave);
            // 
            // lb_extName
            // 
            this.lb_extName.AutoSize = true;
            this.lb_extName.BackColor = Color.Transparent;
            this.lb_extName.ForeColor = Color.White;
            this.lb_extName.Location = new Point(57, 4);
            this.lb_extName.Name = "lb_extName";
            this.lb_extName.Size = new Size(53, 12);
            this.lb_extName.TabIndex = 5;
            this.lb_extName.Text = "陈小明";
            this.lb_extName.Click += new EventHandler(this.btn_extNo_Click);
            this.lb_extName.MouseEnter += new EventHandler(this.TransferStationlItemControl_MouseEnter);
            this.lb_extName.MouseLeave += new EventHandler(this.TransferStationlItemControl_MouseLeave);
            // 
            // TransferStationlItemControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Resource.Properties.Resources.transfExt;
            this.Controls.Add(this.btn_extNo);
            this.Controls.Add(this.lb_extName);
            this.Name = "TransferStationlItemControl";
            this.Size = new Size(120, 20);
            this.Click += new EventHandler(this.btn_extNo_Click);
            this.MouseEnter += new EventHandler(this.TransferStationlItemControl_MouseEnter);
            this.MouseLeave += new EventHandler(this.TransferStationlItemControl_MouseLeave);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
