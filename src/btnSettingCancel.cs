/*
 * Shows the settings Cancel button as a docked picture box with an embedded JPEG. The constructor
 * starts it on the off image. btnName loads whichever resource is named, records that name in the
 * Tag and repaints. The getter returns the Tag, letting callers check which of strCancel_on and
 * strCancel_off is showing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace SeldeVel
{
    public partial class btnSettingCancel : UserControl       
    {
        public btnSettingCancel()
        {
            InitializeComponent();

            pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(streamName));
            pictureBox1.Tag = streamName;
        }

        /// <summary>
        /// Initialized before the constructor body, which uses it for the first load.
        /// </summary>
        string streamName = strCancel_off;
        public const string strCancel_off = "SeldeVel.Images.btn_Main_Setting_Cancel_off.jpg";
        public const string strCancel_on = "SeldeVel.Images.btn_Main_Setting_Cancel_on.jpg";

        public string btnName
        {
            // Convert.ToString yields an empty string if the Tag is null.
            get { return Convert.ToString(pictureBox1.Tag); }
            set
            {
                // The name must exist as an embedded resource, because its stream goes straight
                // into a Bitmap.
                streamName = value;
                pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(streamName));
                pictureBox1.Tag = streamName;
                this.Refresh();
            }
        }
      
        private void btnHome_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(Color.White);
        }
        /// <summary>
        /// Suppresses the default background fill.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            return;
        }
    }
}
