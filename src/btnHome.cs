/*
 * An image button whose user control is filled by one docked picture box showing a JPEG from the
 * assembly's embedded resources, starting with the strHomeName image. Setting btnName loads
 * another resource by name into the picture box and records the name in its Tag, which the getter
 * returns. The control clears itself to dim gray on Paint, while background painting is skipped.
 */
namespace SeldeVel
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    public class btnHome : UserControl, IDisposable
    {
        public const string strHomeName = "SeldeVel.Images.btn_Home.jpg";
        public const string strListName = "SeldeVel.Images.btn_List.jpg";
        private IContainer components;
        internal PictureBox pictureBox1;
        private string streamName = "SeldeVel.Images.btn_Home.jpg";

        public btnHome()
        {
            this.InitializeComponent();
            this.pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(this.streamName));
            this.pictureBox1.Tag = this.streamName;
        }

        /// <summary>
        /// Clears to dim gray; the docked picture box then paints over it.
        /// </summary>
        private void btnHome_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(Color.DimGray);
        }

        ~btnHome()
        {
            this.Dispose(false);
        }

        void IDisposable.Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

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
            this.pictureBox1 = new PictureBox();
            base.SuspendLayout();
            this.pictureBox1.Dock = DockStyle.Fill;
            this.pictureBox1.Location = new Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(118, 54);
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Inherit;
            base.Controls.Add(this.pictureBox1);
            base.Name = "btnHome";
            base.Size = new Size(118, 54);
            base.Paint += new PaintEventHandler(this.btnHome_Paint);
            base.ResumeLayout(false);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        public string btnName
        {
            get
            {
                // Convert.ToString turns a null Tag into an empty string.
                return Convert.ToString(this.pictureBox1.Tag);
            }
            set
            {
                this.streamName = value;
                this.pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(this.streamName));
                this.pictureBox1.Tag = this.streamName;
                this.Refresh();
            }
        }
    }
}
