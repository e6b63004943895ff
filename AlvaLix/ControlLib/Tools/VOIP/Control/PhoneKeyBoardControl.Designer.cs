using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.WinFormControl;
using System.Windows.Forms.VisualStyles;
namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
	public partial class PhoneKeyBoardControl : System.Windows.Forms.UserControl
	{
		//窗体重写Dispose方法用于释放资源
		protected override void Dispose( bool disposing )
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		//Windows窗体设计器所必须的
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private ButtonExt btn_num11;
		private ButtonExt btn_num0;
		private ButtonExt btn_num10;
		private ButtonExt btn_num9;
		private ButtonExt btn_num8;
		private ButtonExt btn_num7;
		private ButtonExt btn_num6;
		private ButtonExt btn_num5;
		private ButtonExt btn_num4;
		private ButtonExt btn_num3;
		private ButtonExt btn_num2;
		private ButtonExt btn_num1;

		#region Windows Form Designer generated code
		//NOTE: 以下过程是由Windows窗体设计器所必须的
		//      可以使用Windows窗体设计器来修改之
		//      不要使用代码编辑器修改之
		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(AlvaLix.ControlLib.Tools.VOIP.Control.PhoneKeyBoardControl));
			this.panel1 = new System.Windows.Forms.Panel();
			this.btn_num11 = new ButtonExt();
			this.btn_num0 = new ButtonExt();
			this.btn_num10 = new ButtonExt();
			this.btn_num9 = new ButtonExt();
			this.btn_num8 = new ButtonExt();
			this.btn_num7 = new ButtonExt();
			this.btn_num6 = new ButtonExt();
			this.btn_num5 = new ButtonExt();
			this.btn_num4 = new ButtonExt();
			this.btn_num3 = new ButtonExt();
			this.btn_num2 = new ButtonExt();
			this.btn_num1 = new ButtonExt();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = Color.Transparent;
			this.panel1.Controls.Add(this.btn_num11);
			this.panel1.Controls.Add(this.btn_num0);
			this.panel1.Controls.Add(this.btn_num10);
			this.panel1.Controls.Add(this.btn_num9);
			this.panel1.Controls.Add(this.btn_num8);
			this.panel1.Controls.Add(this.btn_num7);
			this.panel1.Controls.Add(this.btn_num6);
			this.panel1.Controls.Add(this.btn_num5);
			this.panel1.Controls.Add(this.btn_num4);
			this.panel1.Controls.Add(this.btn_num3);
			this.panel1.Controls.Add(this.btn_num2);
			this.panel1.Controls.Add(this.btn_num1);
			this.panel1.Location = new System.Drawing.Point(0, 1);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(239, 187);
			this.panel1.TabIndex = 1;
			// 
			// btn_num11
			// 
			this.btn_num11.BackColor = Color.Transparent;
			this.btn_num11.BackgroundImage = global::AlvaLix.Resource.Properties.Resources.num11;
			this.btn_num11.BackgroundImageLayout = ImageLayout.Stretch;
			this.btn_num11.Location = new System.Drawing.Point(160, 143);
			this.btn_num11.MouseEnterImg = global::AlvaLix.Resource.Properties.Resources.num11_mouseOn;
			this.btn_num11.MouseLeaveImg = global::AlvaLix.Resource.Properties.Resources.num11;
			this.btn_num11.Name = "btn_num11";
			this.btn_num11.Size = new System.Drawing.Size(74, 41);
			this.btn_num11.TabIndex = 66;
			this.btn_num11.TabStop = false;
			this.btn_num11.Tag = "#";
			this.btn_num11.TextLocation = new System.Drawing.Point(16, 0);
			this.btn_num11.Texts = "label1";
			this.btn_num11.TextVisible = false;
			this.btn_num11.ButtonClick += new System.EventHandler( this.btn_numClick );
			// 
			// btn_num0
			// 
			this.btn_num0.BackColor = Color.Transparent;
			this.btn_num0.BackgroundImage = global::AlvaLix.Resource.Properties.Resources.num0;
			this.btn_num0.BackgroundImageLayout = ImageLayout.Stretch;
			this.btn_num0.Location = new System.Drawing.Point(82, 143);
			this.btn_num0.MouseEnterImg = global::AlvaLix.Resource.Properties.Resources.num0_mouseOn;
			this.btn_num0.MouseLeaveImg = global::AlvaLix.Resource.Properties.Resources.num0;
			this.btn_num0.Name = "btn_num0";
			this.btn_num0.Size = new System.Drawing.Size(74, 41);
			this.btn_num0.TabIndex = 65;
			this.btn_num0.TabStop = false;
			this.btn_num0.Tag = "0";
			this.btn_num0.TextLocation = new System.Drawing.Point(16, 0);
			this.btn_num0.Texts = "label1";
			this.btn_num0.TextVisible = false;
			this.btn_num0.ButtonClick += new System.EventHandler( this.btn_numClick );
			// 
			// btn_num10
			// 
			this.btn_num10.BackColor = Color.Transparent;
			this.btn_num10.BackgroundImage = global::AlvaLix.Resource.Properties.Resources.num10;
			this.btn_num10.BackgroundImageLayout = ImageLayout.Stretch;
			this.btn_num10.Location = new System.Drawing.Point(4, 143);
			this.btn_num10.MouseEnterImg = global::AlvaLix.Resource.Properties.Resources.num10_mouseOn;
			this.btn_num10.MouseLeaveImg = global::AlvaLix.Resource.Properties.Resources.num10;
			this.btn_num10.Name = "btn_num10";
			this.btn_num10.Size = new System.Drawing.Size(74, 41);
			this.btn_num10.TabIndex = 64;
			this.btn_num10.TabStop = false;
			this.btn_num10.Tag = "*";
			this.btn_num10.TextLocation = new System.Drawing.Point(16, 0);
			this.btn_num10.Texts = "label1";
			this.btn_num10.TextVisible = false;
			this.btn_num10.ButtonClick += new System.EventHandler( this.btn_numClick );
			// 
			// btn_num9
			// 
			this.btn_num9.BackColor = Color.Transparent;
			this.btn_num9.BackgroundImage = global::AlvaLix.Resource.Properties.Resources.num9;
			this.btn_num9.BackgroundImageLayout = ImageLayout.Stretch;
			this.btn_num9.Location = new System.Drawing.Point(160, 96);
			this.btn_num9.MouseEnterImg = global::AlvaLix.Resource.Properties.Resources.num9_mouseOn;
			this.btn_num9.MouseLeaveImg = global::AlvaLix.Resource.Properties.Resources.num9;
			this.btn_num9.Name = "btn_num9";
			this.btn_num9.Size = new System.Drawing.Size(74, 41);
			this.btn_num9.TabIndex = 63;
			this.btn_num9.TabStop = false;
			this.btn_num9.Tag = "9";
			this.btn_num9.TextLocation = new System.Drawing.Point(16, 0);
			this.btn_num9.Texts = "label1";
			this.btn_num9.TextVisible = false;
			this.btn_num9.ButtonClick += new System.EventHandler( this.btn_numClick );
			// 
			// btn_num8
			// 
			this.btn_num8.BackColor = Color.Transparent;
			this.btn_num8.BackgroundImage = global::AlvaLix.Resource.Properties.Resources.num8;
			this.btn_num8.BackgroundImageLayout = ImageLayout.Stretch;
			this.btn_num8.Location = new System.Drawing.Point(82, 96);
			this.btn_num8.MouseEnterImg = global::AlvaLix.Resource.Properties.Resources.num8_mouseOn;
			this.btn_num8.MouseLeaveImg = global::AlvaLix.Resource.Properties.Resources.num8;
			this.btn_num8.Name = "btn_num8";
			this.btn_num8.Size = new System.Drawing.Size(74, 41);
			this.btn_num8.TabIndex = 62;
			this.btn_num8.TabStop = false;
			this.btn_num8.Tag = "8";
			this.btn_num8.TextLocation = new System.Drawing.Point(16, 0);
			this.btn_num8.Texts = "label1";
			this.btn_num8.TextVisible = false;
			this.btn_num8.ButtonClick += new System.EventHandler( this.btn_numClick );
			// 
			// btn_num7
			// 
			this.btn_num7.BackColor = Color.Transparent;
			this.btn_num7.BackgroundImage = global::AlvaLix.Resource.Properties.Resources.num7;
			this.btn_num7.BackgroundImageLayout = ImageLayout.Stretch;
			this.btn_num7.Location = new System.Drawing.Point(4, 96);
			this.btn_num7.MouseEnterImg = global::AlvaLix.Resource.Properties.Resources.num7_mouseOn;
			this.btn_num7.MouseLeaveImg = global::AlvaLix.Resource.Properties.Resources.num7;
			this.btn_num7.Name = "btn_num7";
			this.btn_num7.Size = new System.Drawing.Size(74, 41);
			this.btn_num7.TabIndex = 61;
			this.btn_num7.TabStop = false;
			this.btn_num7.Tag = "7";
			this.btn_num7.TextLocation = new System.Drawing.Point(16, 0);
			this.btn_num7.Texts = "label1";
			this.btn_num7.TextVisible = false;
			this.btn_num7.ButtonClick += new System.EventHandler( this.btn_numClick );
			// 
			// btn_num6
			// 
			this.btn_num6.BackColor = Color.Transparent;
			this.btn_num6.BackgroundImage = global::AlvaLix.Resource.Properties.Resources.num6;
			this.btn_num6.BackgroundImageLayout = ImageLayout.Stretch;
			this.btn_num6.Location = new System.Drawing.Point(160, 49);
			this.btn_num6.MouseEnterImg = global::AlvaLix.Resource.Properties.Resources.num6_mouseOn;
			this.btn_num6.MouseLeaveImg = global::AlvaLix.Resource.Properties.Resources.num6;
			this.btn_num6.Name = "btn_num6";
			this.btn_num6.Size = new System.Drawing.Size(74, 41);
			this.btn_num6.TabIndex = 60;
			this.btn_num6.TabStop = false;
			this.btn_num6.Tag = "6";
			this.btn_num6.TextLocation = new System.Drawing.Point(16, 0);
			this.btn_num6.Texts = "label1";
			this.btn_num6.TextVisible = false;
			this.btn_num6.ButtonClick += new System.EventHandler( this.btn_numClick );
			// 
			// btn_num5
			// 
			this.btn_num5.BackColor = Color.Transparent;
			this.btn_num5.BackgroundImage = global::AlvaLix.Resource.Properties.Resources.num5;
			this.btn_num5.BackgroundImageLayout = ImageLayout.Stretch;
			this.btn_num5.Location = new System.Drawing.Point(82, 49);
			this.btn_num5.MouseEnterImg = global::AlvaLix.Resource.Properties.Resources.num5_mouseOn;
			this.btn_num5.MouseLeaveImg = global::AlvaLix.Resource.Properties.Resources.num5;
			this.btn_num5.Name = "btn_num5";
			this.btn_num5.Size = new System.Drawing.Size(74, 41);
			this.btn_num5.TabIndex = 59;
			this.btn_num5.TabStop = false;
			this.btn_num5.Tag = "5";
			this.btn_num5.TextLocation = new System.Drawing.Point(16, 0);
			this.btn_num5.Texts = "label1";
			this.btn_num5.TextVisible = false;
			this.btn_num5.ButtonClick += new System.EventHandler( this.btn_numClick );
			// 
			// btn_num4
			// 
			this.btn_num4.BackColor = Color.Transparent;
			this.btn_num4.BackgroundImage = global::AlvaLix.Resource.Properties.Resources.num4;
			this.btn_num4.BackgroundImageLayout = ImageLayout.Stretch;
			this.btn_num4.Location = new System.Drawing.Point(4, 49);
			this.btn_num4.MouseEnterImg = global::AlvaLix.Resource.Properties.Resources.num4_mouseOn;
			this.btn_num4.MouseLeaveImg = global::AlvaLix.Resource.Properties.Resources.num4;
			this.btn_num4.Name = "btn_num4";
			this.btn_num4.Size = new System.Drawing.Size(74, 41);
			this.btn_num4.TabIndex = 58;
			this.btn_num4.TabStop = false;
			this.btn_num4.Tag = "4";
			this.btn_num4.TextLocation = new System.Drawing.Point(16, 0);
			this.btn_num4.Texts = "label1";
			this.btn_num4.TextVisible = false;
			this.btn_num4.ButtonClick += new System.EventHandler( this.btn_numClick );
			// 
			// btn_num3
			// 
			this.btn_num3.BackColor = Color.Transparent;
			this.btn_num3.BackgroundImage = global::AlvaLix.Resource.Properties.Resources.num3;
			this.btn_num3.BackgroundImageLayout = ImageLayout.Stretch;
			this.btn_num3.Location = new System.Drawing.Point(160, 2);
			this.btn_num3.MouseEnterImg = global::AlvaLix.Resource.Properties.Resources.num3_mouseOn;
			this.btn_num3.MouseLeaveImg = global::AlvaLix.Resource.Properties.Resources.num3;
			this.btn_num3.Name = "btn_num3";
			this.btn_num3.Size = new System.Drawing.Size(74, 41);
			this.btn_num3.TabIndex = 57;
			this.btn_num3.TabStop = false;
			this.btn_num3.Tag = "3";
			this.btn_num3.TextLocation = new System.Drawing.Point(16, 0);
			this.btn_num3.Texts = "label1";
			this.btn_num3.TextVisible = false;
			this.btn_num3.ButtonClick += new System.EventHandler( this.btn_numClick );
			// 
			// btn_num2
			// 
			this.btn_num2.BackColor = Color.Transparent;
			this.btn_num2.BackgroundImage = global::AlvaLix.Resource.Properties.Resources.num2;
			this.btn_num2.BackgroundImageLayout = ImageLayout.Stretch;
			this.btn_num2.Location = new System.Drawing.Point(82, 2);
			this.btn_num2.MouseEnterImg = global::AlvaLix.Resource.Properties.Resources.num2_mouseOn;
			this.btn_num2.MouseLeaveImg = global::AlvaLix.Resource.Properties.Resources.num2;
			this.btn_num2.Name = "btn_num2";
			this.btn_num2.Size = new System.Drawing.Size(74, 41);
			this.btn_num2.TabIndex = 56;
			this.btn_num2.TabStop = false;
			this.btn_num2.Tag = "2";
			this.btn_num2.TextLocation = new System.Drawing.Point(16, 0);
			this.btn_num2.Texts = "label1";
			this.btn_num2.TextVisible = false;
			this.btn_num2.ButtonClick += new System.EventHandler( this.btn_numClick );
			// 
			// btn_num1
			// 
			this.btn_num1.BackColor = Color.Transparent;
			this.btn_num1.BackgroundImage = global::AlvaLix.Resource.Properties.Resources.num1;
			this.btn_num1.BackgroundImageLayout = ImageLayout.Stretch;
			this.btn_num1.Location = new System.Drawing.Point(4, 2);
			this.btn_num1.MouseEnterImg = global::AlvaLix.Resource.Properties.Resources.num1_mouseOn;
			this.btn_num1.MouseLeaveImg = global::AlvaLix.Resource.Properties.Resources.num1;
			this.btn_num1.Name = "btn_num1";
			this.btn_num1.Size = new System.Drawing.Size(74, 41);
			this.btn_num1.TabIndex = 55;
			this.btn_num1.TabStop = false;
			this.btn_num1.Tag = "1";
			this.btn_num1.TextLocation = new System.Drawing.Point(16, 0);
			this.btn_num1.Texts = "label1";
			this.btn_num1.TextVisible = false;
			this.btn_num1.ButtonClick += new System.EventHandler( this.btn_numClick );
			// 
			// PhoneKeyBoardControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = Color.Transparent;
			this.Controls.Add(this.panel1);
			this.Name = "PhoneKeyBoardControl";
			this.Size = new System.Drawing.Size(239, 188);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		
		#endregion
	}
}
