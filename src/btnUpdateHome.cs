/*
 * Shows the Update Home button as a docked picture box with an embedded JPEG. The constructor
 * loads the off image. btnName replaces it with another named resource, disposing the old bitmap
 * once the new one is assigned. The current resource name lives in the Tag, where the getter reads
 * it so callers can tell strUpdateHome_on from strUpdateHome_off.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace SeldeVel
{
    public partial class btnUpdateHome : UserControl
    {
        public btnUpdateHome()
        {
            InitializeComponent();

            pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(streamName));
            pictureBox1.Tag = streamName;
        }

        /// <summary>
        /// The initializer runs before the constructor body, which loads this off image first.
        /// </summary>
        string streamName = strUpdateHome_off;
        public const string strUpdateHome_off = "SeldeVel.Images.btn_Update_Home_off.jpg";
        public const string strUpdateHome_on = "SeldeVel.Images.btn_Update_Home_on.jpg";

        public string btnName
        {
            get { return Convert.ToString(pictureBox1.Tag); }
            set
            {
                streamName = value;
                // The old image is held until its replacement is assigned, then disposed, so the
                // picture box never holds a disposed bitmap.
                Image previous = pictureBox1.Image;
                pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(streamName));
                if (previous != null)
                    previous.Dispose();
                pictureBox1.Tag = streamName;
                this.Refresh();
            }
        }

        /// <summary>
        /// No base call, so the default background fill is skipped.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            return;
        }
    }
}
