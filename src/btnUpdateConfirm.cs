/*
 * An update-confirmation image button: a docked 199×58 picture box shows embedded JPEGs, with
 * strUpdateConfirm_off and strUpdateConfirm_on naming the two states. It starts on the off image.
 * Assigning btnName loads another resource, disposes the previous image, stores the name in Tag
 * and repaints.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace SeldeVel
{
    public class btnUpdateConfirm : System.Windows.Forms.UserControl, IDisposable
    {
        public const string strUpdateConfirm_off = "SeldeVel.Images.btn_Update_off.jpg";
        public const string strUpdateConfirm_on = "SeldeVel.Images.btn_Update_on.jpg";

        internal System.Windows.Forms.PictureBox pictureBox1;
        private string streamName = strUpdateConfirm_off;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// An unknown resource name yields a null stream, which the Bitmap constructor rejects, so
        /// the old image and Tag stay in place while streamName already holds the new name.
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
        public btnUpdateConfirm()
        {
            InitializeComponent();
            this.pictureBox1.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(streamName));
            this.pictureBox1.Tag = streamName;
        }
        #endregion
        #region event.
        /// <summary>
        /// Draws no background; the docked picture box, sized to the control, covers it.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        #endregion

        ~btnUpdateConfirm()
        {
            this.Dispose(false);
        }

        void IDisposable.Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose; the finalizer passes false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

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
            this.pictureBox1.Size = new System.Drawing.Size(199, 58);
            // 
            // btnUpdateConfirm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.pictureBox1);
            this.Name = "btnUpdateConfirm";
            this.Size = new System.Drawing.Size(199, 58);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
