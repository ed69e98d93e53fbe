/*
 * A settings tab image button: a 210×45 user control holding an undocked picture box that shows a
 * JPEG from the assembly's embedded resources. The constructor and the btnName setter both load
 * the resource named by streamName, write that name to the picture box Tag and then place the
 * picture by state. The on image fills the control, and any other image is 40 high at top 5.
 * Setting btnName also disposes the replaced bitmap and repaints.
 */
namespace SeldeVel
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    public class btnSettingTab2 : UserControl, IDisposable
    {
        private IContainer components;
        internal PictureBox pictureBox1;
        /// <summary>
        /// Assigned in the constructor before InitializeComponent; its first value equals
        /// strSettingTab2_off.
        /// </summary>
        private string streamName;
        public const string strSettingTab2_off = "SeldeVel.Images.setting01_tab_off.jpg";
        public const string strSettingTab2_on = "SeldeVel.Images.setting02_tab_on.jpg";

        public btnSettingTab2()
        {
            this.streamName = "SeldeVel.Images.setting01_tab_off.jpg";
            this.InitializeComponent();
            this.pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(this.streamName));
            this.pictureBox1.Tag = this.streamName;
            // The initial name is the off image, so the else branch always runs here:
            // top 5, height 40, ending at 45 like the on state.
            if (this.streamName == "SeldeVel.Images.setting02_tab_on.jpg")
            {
                this.pictureBox1.Location = new System.Drawing.Point(0, 0);
                this.pictureBox1.Size = new System.Drawing.Size(210, 45);
            }
            else
            {
                this.pictureBox1.Location = new System.Drawing.Point(0, 5);
                this.pictureBox1.Size = new System.Drawing.Size(210, 40);
            }
        }

        /// <summary>
        /// White shows through in the 5-pixel strip above the picture when the tab is off.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.White);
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
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(210, 45);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.pictureBox1);
            this.Name = "btnSettingTab2";
            this.Size = new System.Drawing.Size(210, 45);
            this.ResumeLayout(false);
        }

        public string btnName
        {
            get
            {
                // Returns the name last written to Tag, which is the last loaded resource name.
                return Convert.ToString(this.pictureBox1.Tag);
            }
            set
            {
                this.streamName = value;
                Image previous = this.pictureBox1.Image;
                this.pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(this.streamName));
                if (previous != null)
                    previous.Dispose();
                this.pictureBox1.Tag = this.streamName;
                // This literal equals strSettingTab2_on. Any value differing in any character,
                // case included, takes the else branch; for example, the off name gives location
                // (0, 5) and size 210×40.
                if (this.streamName == "SeldeVel.Images.setting02_tab_on.jpg")
                {
                    this.pictureBox1.Location = new Point(0, 0);
                    this.pictureBox1.Size = new Size(210, 45);
                }
                else
                {
                    this.pictureBox1.Location = new Point(0, 5);
                    this.pictureBox1.Size = new Size(210, 40);
                }
                this.Refresh();
            }
        }
    }
}
