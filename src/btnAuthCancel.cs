/*
 * An image button made of a user control filled by one docked picture box that shows a JPEG read
 * from the assembly's embedded resources. The constructor loads the default off image. Setting
 * btnName loads another resource by name, disposes the old bitmap, stores the name in the picture
 * box Tag and repaints. The getter reads that name back from the Tag. Background painting is
 * skipped because the picture covers the whole control.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;

namespace SeldeVel
{
    public class btnAuthCancel : System.Windows.Forms.UserControl, IDisposable
    {
	    #region 윈도우 폼 디자이너 생성 코드
	
	    public const string strCancel_off = "SeldeVel.Images.btn_AuthConfirmLater_off.jpg";
	    public const string strCancel_on = "SeldeVel.Images.btn_AuthConfirmLater_on.jpg";
	 
	    /// <summary>
	    /// Resource name of the image shown; it starts as the same value as strCancel_off.
	    /// </summary>
	    private string streamName = "SeldeVel.Images.btn_AuthConfirmLater_off.jpg";
	    private System.ComponentModel.IContainer components = null;
	    internal System.Windows.Forms.PictureBox pictureBox1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(160, 56);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Size = new System.Drawing.Size(160, 56);
            this.Controls.Add(this.pictureBox1);
            this.Name = "btnAuthCancel";
            this.ResumeLayout(false);
        }

        #endregion

        public btnAuthCancel()
        {
            this.InitializeComponent();

            this.pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(streamName));
            this.pictureBox1.Tag = streamName;
        }

     
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
        }

        public string btnName
        {
            get
            {
                return Convert.ToString(pictureBox1.Tag);
            }

            set
            {
                streamName = value;
                // The old bitmap is kept so it can be disposed after the new one is assigned,
                // releasing its native memory.
                Image previous = pictureBox1.Image;
                pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(streamName));
                if (previous != null)
                    previous.Dispose();
                pictureBox1.Tag = streamName;

                this.Refresh();
            }
        }

	    ~btnAuthCancel() 
	    {
			Dispose(false);
	    }

        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
