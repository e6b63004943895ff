/*
 * Shows a file icon and name in a list row and lets the user rename the file in place. The IsEdit
 * property swaps the name label for an embedded rename editor. When the user confirms, leaving
 * edit mode copies the edited name into the label and into the owning row's sub-item, and
 * OnRenameCompelted is raised only if the name changed. Cancel hides the editor without copying
 * anything. The fileName field holds the last accepted name and is what each confirmed edit is
 * compared against.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlvaLix.ControlLib.Tools.IM.Control.Group.WorkGroup.FileShare
{
    public class FileOperateControl : UserControl
    {
        private IContainer components;
        private PictureBox picFileIcon;
        private Label lbFileName;
        private Panel panel1;
        private ReNameControl reNameControl1;

        private bool isEdit = false;
        private ListViewItem owner;
        /// <summary>
        /// Index into owner.SubItems that mirrors the label text; it is only set by the
        /// four-argument constructor.
        /// </summary>
        private int col;

        /// <summary>
        /// Raised from the Ok handler with the editor's new name, only when it differs from
        /// fileName ignoring case.
        /// </summary>
        public event RenamedEvent OnRenameCompelted;

        public ListViewItem Owner
        {
            get { return owner; }
        }

        public bool IsEdit
        {
            get { return isEdit; }
            set
            {
                // Repeated assignments are ignored, so the editor text is not copied twice.
                if (isEdit == value)
                {
                    return;
                }

                isEdit = value;
                lbFileName.Visible = !isEdit;
                reNameControl1.Visible = isEdit;
                if (isEdit)
                {
                    reNameControl1.FileName = lbFileName.Text;
                }
                else
                {
                    lbFileName.Text = reNameControl1.FileName;
                    // Owner is null when the parameterless constructor was used; then only the
                    // label changes. col must be a valid sub-item index.
                    if (owner != null)
                    {
                        owner.SubItems[col].Text = lbFileName.Text;
                    }
                }
            }
        }

        public FileOperateControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the child controls exist when the language is
            // applied.
            AlvaLix.Common.LanguageManager.SetLanguage(AlvaLix.Common.LanguageManager.CurrentLanguage, this);
            reNameControl1.Ok += reNameControl1_Ok;
            reNameControl1.Cancel += reNameControl1_Cancel;
        }


        /// <summary>
        /// The chained constructor builds the controls and hooks Ok and Cancel first. Seeding
        /// fileName here means confirming an unchanged name raises no event.
        /// </summary>
        public FileOperateControl(ListViewItem owner, int col, Image fileIcon, string fileName)
            : this()
        {
            this.owner = owner;
            this.col = col;
            reNameControl1.Visible = false;
            picFileIcon.Image = fileIcon;
            this.fileName = fileName;
            lbFileName.Text = fileName;

        }

        private void reNameControl1_Cancel(object sender, EventArgs e)
        {
            // Sets the field directly, bypassing IsEdit, so the label and the list entry keep
            // their old text while visibility is swapped by hand.
            this.isEdit = false;
            this.reNameControl1.Visible = false;
            this.lbFileName.Visible = true;
        }

        /// <summary>
        /// Puts back the stored name after a rename that did not go through.
        /// </summary>
        public void ResetName(string name)
        {
            this.fileName = name;
            this.lbFileName.Text = name;
            if (owner != null)
            {
                owner.SubItems[col].Text = name;
            }
        }

        private void reNameControl1_Ok(object sender, EventArgs e)
        {
            // Must run before IsRenamed is read, because leaving edit mode copies the editor's
            // name into the label and the owner's sub-item.
            this.IsEdit = false;
            if (IsRenamed)
            {
                // Copying to a local makes the null check and the call use the same delegate.
                RenamedEvent handler = this.OnRenameCompelted;
                if (handler != null)
                {
                    // Handlers run while fileName still holds the old name; it is updated only
                    // afterwards.
                    handler(this, reNameControl1.FileName);
                }
                this.fileName = reNameControl1.FileName;
            }
        }

        /// <summary>
        /// Stays empty until a constructor or ResetName sets it, so with the parameterless
        /// constructor any non-empty edit counts as a rename.
        /// </summary>
        private string fileName = string.Empty;
        private bool IsRenamed
        {
            // Comparison ignores case, so Spark.jpg to spark.JPG counts as unchanged and raises no
            // event.
            get { return !this.fileName.Equals(this.reNameControl1.FileName, System.StringComparison.InvariantCultureIgnoreCase); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The rename editor fills the space right of the icon panel and starts hidden, so the
        /// label shows by default.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FileOperateControl));
            this.lbFileName = new Label();
            this.picFileIcon = new PictureBox();
            this.panel1 = new Panel();
            this.reNameControl1 = new ReNameControl();
            ((ISupportInitialize)this.picFileIcon).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbFileName
            // 
            this.lbFileName.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lbFileName.AutoEllipsis = true;
            this.lbFileName.BackColor = Color.Transparent;
            this.lbFileName.Location = new Point(25, 5);
            this.lbFileName.Name = "lbFileName";
            this.lbFileName.Size = new Size(244, 14);
            this.lbFileName.TabIndex = 1;
            this.lbFileName.Text = "Spark.jpg";
            // 
            // picFileIcon
            // 
            this.picFileIcon.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.picFileIcon.Image = (Image)resources.GetObject("picFileIcon.Image");
            this.picFileIcon.Location = new Point(1, 4);
            this.picFileIcon.Name = "picFileIcon";
            this.picFileIcon.Size = new Size(16, 16);
            this.picFileIcon.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picFileIcon.TabIndex = 0;
            this.picFileIcon.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.Transparent;
            this.panel1.Controls.Add(this.picFileIcon);
            this.panel1.Dock = DockStyle.Left;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(19, 25);
            this.panel1.TabIndex = 2;
            // 
            // reNameControl1
            // 
            this.reNameControl1.BackColor = Color.FromArgb(231, 240, 250);
            this.reNameControl1.Dock = DockStyle.Fill;
            this.reNameControl1.Location = new Point(19, 0);
            this.reNameControl1.Name = "reNameControl1";
            this.reNameControl1.Size = new Size(254, 25);
            this.reNameControl1.TabIndex = 3;
            this.reNameControl1.Visible = false;
            // 
            // FileOperateControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lbFileName);
            this.Controls.Add(this.reNameControl1);
            this.Controls.Add(this.panel1);
            this.Name = "FileOperateControl";
            this.Size = new Size(273, 25);
            ((ISupportInitialize)this.picFileIcon).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
