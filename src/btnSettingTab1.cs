/*
 * A settings tab image button whose picture box is not docked and shows an embedded JPEG, with its
 * position depending on the tab state. The constructor and the btnName setter both load the
 * resource named by streamName and store the name in the Tag. They then position the picture: the
 * on image fills 210×45 from the top, while any other image is 40 high and starts 5 down. Both end
 * at the control's bottom edge of 45. The background is cleared to white, which shows in the
 * 5-pixel strip above an off tab.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;

namespace SeldeVel
{
    public class btnSettingTab1 : UserControl, IDisposable
    {
        public const string strSettingTab1_off = "SeldeVel.Images.setting02_tab_off.jpg";
        public const string strSettingTab1_on = "SeldeVel.Images.setting01_tab_on.jpg";

        private System.ComponentModel.IContainer components = null;
        internal System.Windows.Forms.PictureBox pictureBox1;

        /// <summary>
        /// Starts as the off image, so the constructor takes the else branch.
        /// </summary>
        private string streamName = "SeldeVel.Images.setting02_tab_off.jpg";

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
            this.Name = "btnSettingTab1";
            this.Size = new System.Drawing.Size(210, 45);
            this.ResumeLayout(false);
        }

        public btnSettingTab1()
        {
            InitializeComponent();

            pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(streamName));
            pictureBox1.Tag = streamName;

            if (streamName == strSettingTab1_on)
            {
                pictureBox1.Location = new Point(0, 0);
                pictureBox1.Size = new Size(210, 45);
            }
            else
            {
                pictureBox1.Location = new Point(0, 5);
                pictureBox1.Size = new Size(210, 40);
            }
        }


        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.Clear(Color.White);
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
                // The replaced bitmap is disposed only after the new one is assigned, so the
                // picture box never holds a disposed image.
                Image previous = pictureBox1.Image;
                pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(streamName));
                if (previous != null)
                    previous.Dispose();
                pictureBox1.Tag = streamName;

                if (streamName == strSettingTab1_on)
                {
                    pictureBox1.Location = new Point(0, 0);
                    pictureBox1.Size = new Size(210, 45);
                }
                else
                {
                    pictureBox1.Location = new Point(0, 5);
                    pictureBox1.Size = new Size(210, 40);
                }

                this.Refresh();
            }
        }

        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
