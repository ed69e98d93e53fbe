/*
 * An image button whose user control is filled by one docked picture box showing a JPEG from the
 * assembly's embedded resources, starting with the strSeldevel_off image. Setting btnName loads
 * the named resource, stores the name in the picture box Tag for the getter and repaints. On Paint
 * the control clears to white, while background painting is skipped.
 */
namespace SeldeVel
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    public class btnMainSeldevel : UserControl, IDisposable
    {
        private IContainer components;
        internal PictureBox pictureBox1;
        private string streamName;
        public const string strSeldevel_off = "SeldeVel.Images.btn_Main_Seldevel_off.jpg";
        public const string strSeldevel_on = "SeldeVel.Images.btn_Main_Seldevel_on.jpg";

        public btnMainSeldevel()
        {
            // This must be set before the image load below, which reads it; the value equals
            // strSeldevel_off.
            this.streamName = "SeldeVel.Images.btn_Main_Seldevel_off.jpg";
            this.InitializeComponent();
            this.pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(this.streamName));
            this.pictureBox1.Tag = this.streamName;
        }

        /// <summary>
        /// This is wired to this control's Paint event in InitializeComponent.
        /// </summary>
        private void btnHome_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(Color.White);
        }

        ~btnMainSeldevel()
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
            this.pictureBox1.Size = new Size(199, 58);
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Inherit;
            base.Controls.Add(this.pictureBox1);
            base.Name = "btnMainSetting";
            base.Size = new Size(199, 58);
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
                return Convert.ToString(this.pictureBox1.Tag);
            }
            set
            {
                this.streamName = value;
                // GetManifestResourceStream returns null for an unknown name, so the value must
                // match an embedded resource name exactly, such as one of the two constants above.
                this.pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(this.streamName));
                this.pictureBox1.Tag = this.streamName;
                this.Refresh();
            }
        }
    }
}
