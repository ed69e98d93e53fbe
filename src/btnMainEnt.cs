/*
 * An image button whose docked picture box fills the control and shows an embedded JPEG. Setting
 * btnName loads the named resource into the picture box, disposes the previous image, and records
 * the name in the picture box's Tag, which the getter returns. strEnt_off names the starting image
 * and strEnt_on the other state.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace SeldeVel
{
    public class btnMainEnt : System.Windows.Forms.UserControl, IDisposable
    {
        public const string strEnt_off = "SeldeVel.Images.btn_Main_Ent_off.jpg";
        public const string strEnt_on = "SeldeVel.Images.btn_Main_Ent_on.jpg";

        internal System.Windows.Forms.PictureBox pictureBox1;
        private string streamName = strEnt_off;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The getter reads Tag rather than streamName, so it returns the name of the last image
        /// loaded successfully; Convert.ToString turns a null Tag into an empty string.
        /// </summary>
        public string btnName
        {
            get
            {
                return Convert.ToString(pictureBox1.Tag);
            }
            set
            {
                streamName = value;
                Image previous = this.pictureBox1.Image;
                this.pictureBox1.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(streamName));
                if (previous != null)
                    previous.Dispose();
                this.pictureBox1.Tag = streamName;
                this.Refresh();
            }
        }

        #region Initialize
        public btnMainEnt()
        {
            InitializeComponent();
            this.pictureBox1.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(streamName));
            this.pictureBox1.Tag = streamName;
        }
        #endregion
        #region event.

        private void btnHome_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(System.Drawing.Color.White);
        }

        /// <summary>
        /// Draws no background; the docked picture box covers the control.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        #endregion

        ~btnMainEnt()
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
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Docking to Fill makes the picture box take the control's 127×127 size, so its own 118×54
        /// size is overridden on layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(118, 54);
            // 
            // btnMainLife
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.pictureBox1);
            this.Name = "btnMainLife";
            this.Size = new System.Drawing.Size(127, 127);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
