/*
 * Base control for setup pages: a header strip holds a title label followed by a stretched line
 * image, above a 420 by 350 white area. The parameterless constructor builds the controls and,
 * outside the designer, stores the current session user in mySelfChatter for subclasses. The title
 * constructor runs that first, then sets the title and lays the line image out after the label.
 * Excute returns true unless a subclass overrides it.
 */
using AlvaLix.Common.Pages;
using AlvaLix.Entities.Impl;
using AlvaLix.Resource.Properties;
using static AlvaLix.Services.ManagerFacade;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlvaLix.Common.Setup
{
    /// <summary>
    /// Description of SetupPageBase.
    /// </summary>
    public class SetupPageBase : PageControlBase
    {
        /// <summary>
        /// Owned designer components, disposed in Dispose(bool).
        /// </summary>
        private IContainer components;
        private Panel panel1;
        private Label lblTitle;
        private PictureBox pictureBox1;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows.Form 设计器生成的代码
        private void InitializeComponent() {
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(400, 36);
            this.panel1.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BackgroundImage = global::AlvaLix.Resource.Properties.Resources.line;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox1.Location = new System.Drawing.Point(62, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(338, 36);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTitle.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblTitle.Location = new System.Drawing.Point(7, 10);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(29, 12);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "标题";
            // 
            // SetupPageBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.panel1);
            this.Name = "SetupPageBase";
            this.Size = new System.Drawing.Size(420, 350);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        private string title = string.Empty;
        protected MyselfChatter mySelfChatter;
        public SetupPageBase()
        {
            InitializeComponent();
            // Skipped in the designer so the form can open without a live session. mySelfChatter
            // stays null there.
            if (!DesignMode)
            {
                mySelfChatter = SessionManager.Myself;
            }
        }

        /// <summary>
        /// By default a page always succeeds and leaves errorMsg unchanged.
        /// </summary>
        public override bool Excute(ref string errorMsg)
        {
            return true;
        }
        public SetupPageBase(string title)
            : this()
        {
            this.title = title;
            lblTitle.Text = title;
            // The line image starts one pixel right of the title label. Since the label
            // auto-sizes, this must come after the text is set, and the width fills the rest of
            // the control.
            this.pictureBox1.Location = new Point(this.lblTitle.Right + 1, 0);
            // Example: with the default label right edge of 36 and a width of 420, the image
            // starts at 37 and is 383 wide.
            this.pictureBox1.Width = this.Width - this.pictureBox1.Location.X;
            // Only the title constructor makes the header transparent; the parameterless one keeps
            // the designer's window colour.
            this.panel1.BackColor = Color.Transparent;
            this.lblTitle.BackColor = Color.Transparent;
            this.pictureBox1.BackColor = Color.Transparent;
        }
    }
}
