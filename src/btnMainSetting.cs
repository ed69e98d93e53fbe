/*
 * Shows the main-screen Setting button as a picture box filling the control, loaded from an
 * embedded JPEG. The constructor shows the off image. btnName switches to any named resource and
 * stores that name in the Tag, which the getter returns. The designer wires btnHome_Paint to clear
 * the control to white.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace SeldeVel
{
    public partial class btnMainSetting : UserControl
    {
        public btnMainSetting()
        {
            InitializeComponent();

            pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(streamName));
            pictureBox1.Tag = streamName;
        }

        /// <summary>
        /// Set by its initializer before the constructor body reads it to load the first image.
        /// </summary>
        string streamName = strSetting_off;
        public const string strSetting_on = "SeldeVel.Images.btn_Main_Setting_on.jpg";
        public const string strSetting_off = "SeldeVel.Images.btn_Main_Setting_off.jpg";

        public string btnName
        {
            // Reads the Tag, so the result is the last name loaded, or empty if the Tag is null.
            get { return Convert.ToString(pictureBox1.Tag); }
            set
            {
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
        /// The base call is skipped, so no default background fill runs.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            return;
        }
    }
}
