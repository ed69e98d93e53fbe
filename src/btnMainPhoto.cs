/*
 * Shows the main-screen Photo button as a docked picture box with an embedded JPEG. The
 * constructor loads the off image. btnName loads a named resource in its place and disposes the
 * old bitmap. Each load stores the resource name in the Tag, and the getter returns it so callers
 * can tell the on state from the off state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace SeldeVel
{
    public partial class btnMainPhoto : UserControl
    {
        public btnMainPhoto()
        {
            InitializeComponent();

            pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(streamName));
            pictureBox1.Tag = streamName;
        }

        /// <summary>
        /// Initialized before the constructor body runs, so the first image load uses the off
        /// resource.
        /// </summary>
        string streamName = strPhoto_off;
        public const string strPhoto_off = "SeldeVel.Images.btn_Main_Photo_off.jpg";
        public const string strPhoto_on = "SeldeVel.Images.btn_Main_Photo_on.jpg";

        public string btnName
        {
            get { return Convert.ToString(pictureBox1.Tag); }
            set
            {
                streamName = value;
                // The previous bitmap is disposed only after its replacement is assigned, so the
                // picture box never shows a disposed image.
                Image previous = pictureBox1.Image;
                pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(streamName));
                if (previous != null)
                    previous.Dispose();
                pictureBox1.Tag = streamName;
                this.Refresh();
            }
        }

        /// <summary>
        /// White clear; default background painting is skipped by the override below.
        /// </summary>
        private void btnHome_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(Color.White);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            return;
        }
    }
}
