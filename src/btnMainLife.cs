/*
 * Shows the main-screen Life button as a docked picture box holding an embedded JPEG. The
 * constructor loads the off image. btnName loads another resource by name. Both store the name in
 * the Tag, which the getter reads back, so callers can compare it with strLife_on or strLife_off.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace SeldeVel
{
    public partial class btnMainLife : UserControl
    {
        public btnMainLife()
        {
            InitializeComponent();

            pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(streamName));
            pictureBox1.Tag = streamName;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this value is set when the
        /// constructor loads the image.
        /// </summary>
        string streamName = strLife_off;
        public const string strLife_off = "SeldeVel.Images.btn_Main_Life_off.jpg";
        public const string strLife_on = "SeldeVel.Images.btn_Main_Life_on.jpg";

        public string btnName
        {
            // Returns the last resource name stored in the Tag, or an empty string if the Tag is
            // null.
            get { return Convert.ToString(pictureBox1.Tag); }
            set
            {
                streamName = value;
                pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(streamName));
                pictureBox1.Tag = streamName;
                this.Refresh();
            }
        }

        /// <summary>
        /// Clears to white; the override below keeps the default background fill from running.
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
