/*
 * Shows the image files from a Resources/HeadPhotos folder beside the entry program as a grid of
 * 40x40 thumbnails, and raises SelectPhotoChanged with the clicked image and its format. Outside
 * design mode, OnLoad reads the folder's file list once and calls LoadPhoto. LoadPhoto rebuilds
 * the flow panel: first a top strip whose label shows the count, then one 50x50 holder panel for
 * each JPG, PNG, BMP or GIF file. Hovering a thumbnail swaps a highlight background onto its
 * holder, and resizing keeps the top strip as wide as the control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Resource;
using System.Reflection;
using System.IO;


namespace AlvaLix.Common.Setup
{
    public class SystemPhotoControl : UserControl
    {        
        /// <summary>
        /// A thumbnail at (5,5) inside its 50x50 holder leaves a 5-pixel border on every side, and
        /// the hover background shows through that border.
        /// </summary>
        private const int PHOTO_WIDTH = 40;
        private const int PHOTO_HEIGHT = 40;
        private IContainer components;
        private FlowLayoutPanel flowLayoutPanel1;
        private string photoFolder;
        /// <summary>
        /// Filled by OnLoad with full paths from Directory.GetFiles, so LoadPhoto depends on OnLoad
        /// having run first.
        /// </summary>
        private string[] photoPath;
        /// <summary>
        /// Created once and reused on each rebuild; the resize handler null-checks it because it
        /// can fire before the first load.
        /// </summary>
        private Panel topPanel;

        /// <summary>
        /// The format comes from the file extension, not from the image data.
        /// </summary>
        public delegate void SelectPhotoChangeHandler(Image image, System.Drawing.Imaging.ImageFormat imageFormat);

        public event SelectPhotoChangeHandler SelectPhotoChanged;

        public SystemPhotoControl()
        {
            InitializeComponent();
        }      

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
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(286, 292);
            this.flowLayoutPanel1.TabIndex = 0;
            this.flowLayoutPanel1.SizeChanged += new EventHandler(this.flowLayoutPanel1_SizeChanged);
            // 
            // SystemPhotoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "SystemPhotoControl";
            this.Size = new System.Drawing.Size(286, 292);
            this.ResumeLayout(false);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // In design mode the folder lookup is skipped, so no thumbnails are built there.
            if (!this.DesignMode)
            {
                string assFolder = Assembly.GetEntryAssembly().Location;
                // The photos live in Resources/HeadPhotos beside the program.
                this.photoFolder = Path.Combine(Path.GetDirectoryName(assFolder), "Resources", "HeadPhotos");
                // Directory.GetFiles throws DirectoryNotFoundException if the folder is absent.
                this.photoPath = Directory.GetFiles(this.photoFolder);
                this.LoadPhoto();
            }
        }

        private void LoadPhoto()
        {
            // A call from another thread reposts itself to the UI thread with BeginInvoke and
            // returns at once.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(delegate { this.LoadPhoto(); }));
            }
            else
            {                
                if (this.topPanel == null)
                {
                    this.topPanel = new Panel();
                }
                this.topPanel.Width = this.Width;
                this.topPanel.BackColor = Color.FromArgb(237, 244, 254);
                this.topPanel.Height = 25;
                this.topPanel.Dock = DockStyle.Top;
                Label lbl = new Label();
                // Uses the label's default height to centre it vertically in the 25-pixel strip.
                lbl.Location = new System.Drawing.Point(0, (this.topPanel.Height - lbl.Height) / 2);
                lbl.Width = this.topPanel.Width;
                this.topPanel.Controls.Add(lbl);
                // Clearing first keeps a reload from duplicating thumbnails, and re-adding the
                // strip first keeps it at the head of the flow.
                this.flowLayoutPanel1.Controls.Clear();
                this.flowLayoutPanel1.Controls.Add(this.topPanel);
                int photoCount = 0;
                for (int i = 0; i < this.photoPath.Length; i++)
                    {
                        string photoPath = this.photoPath[i];
                        // Takes the text after the last dot and upper-cases it, so "a.b.jpg" gives
                        // "JPG". A name with no dot yields the whole name (LastIndexOf gives -1,
                        // plus 1 is 0), which fails the check below and is skipped.
                        string imageFormat = photoPath.Substring(photoPath.LastIndexOf('.') + 1).ToUpper();
                        if (imageFormat == "JPG" || imageFormat == "PNG" || imageFormat == "BMP" || imageFormat == "GIF")
                        {
                            photoCount++;
                            PictureBox pic = new PictureBox();
                            switch (imageFormat)                            
                            {
                                case "JPG":                               
                                    // The Tag carries the format through to pic_Click.
                                    pic.Tag = System.Drawing.Imaging.ImageFormat.Jpeg;
                                    break;                            
                                case "PNG":
                                    pic.Tag = System.Drawing.Imaging.ImageFormat.Png;
                                    break;
                                case "BMP":
                                    pic.Tag = System.Drawing.Imaging.ImageFormat.Bmp;
                                    break;
                                case "GIF":
                                    pic.Tag = System.Drawing.Imaging.ImageFormat.Gif;
                                    break;
                            }
                            pic.Location = new Point(5, 5);
                            pic.Margin = new Padding(0);
                            pic.Width = PHOTO_WIDTH;
                            pic.Height = PHOTO_HEIGHT;
                            pic.SizeMode = PictureBoxSizeMode.StretchImage;
                            pic.Image = Image.FromFile(this.photoPath[i]);
                            pic.Click += new EventHandler(pic_Click);
                            pic.MouseEnter += new EventHandler(pic_MouseEnter);
                            pic.MouseLeave += new EventHandler(pic_MouseLeave);

                            // The holder's centred BackgroundImage acts as the hover highlight
                            // behind the thumbnail.
                            Panel btn = new Panel();
                            btn.Width = 50;
                            btn.Height = 50;
                            btn.BackgroundImageLayout = ImageLayout.Center;
                            btn.Controls.Add(pic);
                            this.flowLayoutPanel1.Controls.Add(btn);
                           
                        }
                    }
                // Set after the loop, because only then is the count of accepted files known; it
                // fills the message's first placeholder.
                lbl.Text = string.Format(AppMessage.GetMessage(AlvaLix.Resource.Properties.Resources.MSG145), photoCount);
            }
        }

        void pic_MouseLeave(object sender, EventArgs e)
        {
            PictureBox pic = sender as PictureBox;
            // Parent is the 50x50 holder panel built in LoadPhoto.
            pic.Parent.BackgroundImage = null;
        }

        void pic_MouseEnter(object sender, EventArgs e)
        {
            PictureBox pic = sender as PictureBox;
            pic.Parent.BackgroundImage = AlvaLix.Resource.Properties.Resources.Hightlight;
        }

        void pic_Click(object sender, EventArgs e)
        {
            PictureBox pic = sender as PictureBox;
            if (this.SelectPhotoChanged != null)
            {
                // Passes the image the box displays and the format chosen from its extension.
                this.SelectPhotoChanged(pic.Image, pic.Tag as System.Drawing.Imaging.ImageFormat);
            }
        }

        private void flowLayoutPanel1_SizeChanged(object sender, EventArgs e)
        {
            if (this.topPanel != null)
            {
                // Matches the control's width rather than the flow panel's.
                this.topPanel.Width = this.Width;
            }
        }
      
    }
}
