/*
 * Shows a bottom-bar button as a picture box that fills the control and holds an embedded JPEG
 * chosen by resource name. The public constants are those resource names: on/off pairs per
 * category plus one "more" image. Callers pass one to the constructor or to btnName to swap the
 * picture. CategoryName stores a caller-supplied label in the picture box's Tag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace SeldeVel
{
    /// <summary>
    /// 게시판 하단 카테고리 버튼 및 셋팅 버튼
    /// </summary>
    public partial class btnBottom : UserControl
    {
        /// <summary>
        /// Leaves the picture box empty; no image loads until btnName is set or the other
        /// constructor is used.
        /// </summary>
        public btnBottom()
        {
            InitializeComponent();

        }

        public btnBottom(string btnName)
            : this()
        {
            // The name must match an embedded resource, because its stream is read straight into a
            // Bitmap.
            streamName = btnName;
            pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(streamName));
        }

        public const string strToday_on = "SeldeVel.Images.btnToday_on.jpg";
        public const string strToday_off = "SeldeVel.Images.btnToday_off.jpg";
        public const string strSports_on = "SeldeVel.Images.btnSports_on.jpg";
        public const string strSports_off = "SeldeVel.Images.btnSports_off.jpg";
        public const string strEnt_on = "SeldeVel.Images.btnEnt_on.jpg";
        public const string strEnt_off= "SeldeVel.Images.btnEnt_off.jpg";
        public const string strLife_on = "SeldeVel.Images.btnLife_on.jpg";
        public const string strLife_off = "SeldeVel.Images.btnLife_off.jpg";
        public const string strIssues_on = "SeldeVel.Images.btnIssues_on.jpg";
        public const string strIssues_off = "SeldeVel.Images.btnIssues_off.jpg";
        public const string strPhoto_on = "SeldeVel.Images.btnPhoto_on.jpg";
        public const string strPhoto_off = "SeldeVel.Images.btnPhoto_off.jpg";
        public const string strMore = "SeldeVel.Images.btnMore.jpg";
        public const string strSetting_off = "SeldeVel.Images.btnSetting_off.jpg";
        public const string strSetting_on = "SeldeVel.Images.btnSetting_on.jpg";

        /// <summary>
        /// Resource name last shown. This default is only a field value, and no image is loaded for
        /// it.
        /// </summary>
        string streamName = strToday_off;

        /// <summary>
        /// Convert.ToString turns an unset (null) Tag into an empty string.
        /// </summary>
        public string CategoryName
        {
            get
            {
                return Convert.ToString(pictureBox1.Tag);
            }
            set
            {
                pictureBox1.Tag = value;
            }
        }

        public string btnName
        {
            set
            {
                streamName = value;
                // The old bitmap is kept until the new one is assigned and then disposed, so the
                // picture box never holds a disposed image.
                Image previous = pictureBox1.Image;
                pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(streamName));                
                if (previous != null)
                    previous.Dispose();
                this.Refresh();
            }
        }

        private void btnBottom_Paint(object sender, PaintEventArgs e)
        {
            // OnPaintBackground below is empty, so this clear is the control's only background
            // fill.
            e.Graphics.Clear(Color.DimGray);
        }       

        /// <summary>
        /// Empty on purpose: it suppresses the default background fill.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
    }
}
