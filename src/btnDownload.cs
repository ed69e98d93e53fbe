/*
 * Image button control: a single 145 x 55 PictureBox shows an embedded resource image, initially
 * the download-off graphic. Assigning btnName loads another embedded image by resource name,
 * disposes the image it replaces, records the name in the picture box's Tag and repaints. Reading
 * btnName returns that Tag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace SeldeVel
{
    public class btnDownload : System.Windows.Forms.UserControl, System.IDisposable
    {
        /// <summary>
        /// Manifest resource names of two button images; streamName starts with the off image.
        /// </summary>
        public const string strDownload_off = "SeldeVel.Images.setting02_btn_download_off.jpg";
        public const string strDownload_on = "SeldeVel.Images.btn_Main_Setting_Cancel_off.jpg";
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        
        /// <summary>
        /// Loads the initial image once InitializeComponent has created pictureBox1, and stores the
        /// resource name in Tag so btnName can report it before any assignment.
        /// </summary>
        public btnDownload()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().
                GetManifestResourceStream(streamName));
            pictureBox1.Tag = streamName;
        }
        private string streamName = btnDownload.strDownload_off;
        internal System.Windows.Forms.PictureBox pictureBox1;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
            
        }


        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(145, 55);
            // 
            // btnDownload
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.pictureBox1);
            this.Name = "btnDownload";
            this.Size = new System.Drawing.Size(145, 55);
            this.ResumeLayout(false);

        }
        #endregion
        public string btnName
        {
            set
            {
                // streamName is updated before loading. An unknown name yields a null stream and
                // the Bitmap constructor throws, leaving the old image and Tag in place.
                streamName = value;
                Image previous = pictureBox1.Image;
                pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(streamName));
                if (previous != null)
                    previous.Dispose();
                pictureBox1.Tag = streamName;
                this.Refresh();
            }
            get{
                return Convert.ToString(pictureBox1.Tag);
            }
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.White);
        }
        /// <summary>
        /// Explicit IDisposable implementation that runs full disposal and suppresses finalization.
        /// </summary>
        void System.IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
