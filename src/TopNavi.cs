/*
 * Draws a 480×50 status bar with a clock, phone-signal and battery icons, and a close button over
 * a background image. Each indicator starts with a default image and subscribes to a Windows
 * Mobile SystemState property. On each Changed event, a new embedded image replaces the old one,
 * which is then disposed. The close button asks for confirmation; on OK it calls the owning
 * SeldeVel form's DeleteFile, disposes that form and then this control. CodeLib.IsClosed is true
 * while the dialog is up. An explicit dispose releases the three SystemState notifications.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsMobile.Status;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.WindowsCE.Forms;
using System.Reflection;

namespace SeldeVel
{
    public class TopNavi : UserControl, IDisposable
    {
        private System.ComponentModel.IContainer components;
        Label lblClock;
        PictureBox pbBattery;
        PictureBox pbSignal;
        /// <summary>
        /// Each SystemState is kept in a field so that Dispose can release its notification.
        /// </summary>
        SystemState batteryState;
        SystemState timeState;
        SystemState phoneState;
        PictureBox pbClose;
        SeldeVel mainForm;

        /// <summary>
        /// On an explicit dispose, also disposes the three SystemState objects, which ends their
        /// Changed notifications; the constructor creates all three.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                timeState.Dispose();
                batteryState.Dispose();
                phoneState.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TopNavi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "TopNavi";
            this.Size = new System.Drawing.Size(480, 50);
            this.ResumeLayout(false);

        }
        #endregion
        public TopNavi()
        {
            InitializeComponent();
            SetLogo();
            SetClock();
            // SetBattery gives each picture box a default image before its first update, because
            // both update methods dispose the previous image.
            SetBattery();
            SetCloseButton();
            
        }

        /// <summary>
        /// mainForm is set only after the parameterless constructor has built the controls. It
        /// stays null when that constructor is used alone, which pbClose_Click checks for.
        /// </summary>
        public TopNavi(SeldeVel main)
            : this()
        {
            mainForm = main;
        }

        #region  Internal Function
        private void SetClock()
        {
            timeState = new
            SystemState(Microsoft.WindowsMobile.Status.SystemProperty.Time);
            timeState.Changed +=
            new ChangeEventHandler(timeState_Changed);
            lblClock = new Label();
            // hh:mm is the 12-hour clock with no AM/PM marker, so 14:05 shows as 02:05.
            lblClock.Text = DateTime.Now.ToString("hh:mm");
            lblClock.Name = "lblClock";
            lblClock.Location = new Point(280, 10);
            lblClock.Size = new System.Drawing.Size(75, 40);
            lblClock.Font = new System.Drawing.Font("Tahoma", 10.0F, System.Drawing.FontStyle.Regular);
            lblClock.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            lblClock.BackColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.Controls.Add(lblClock);
        }

        /// <summary>
        /// Reads the current time from SystemState rather than from the event arguments, and
        /// formats it the same way as SetClock.
        /// </summary>
        private void timeState_Changed(object sender, ChangeEventArgs args)
        {
            lblClock.Text = (Microsoft.WindowsMobile.Status.SystemState.Time).ToString("hh:mm");
        }

        private void SetLogo()
        {
        }

        /// <summary>
        /// Layout from the right: close button at 439–480, battery at 397–434, signal at 355–392,
        /// clock at 280–355.
        /// </summary>
        private void SetBattery()
        {
            pbBattery = new PictureBox();
            pbBattery.Name = "pbBattery";
            pbBattery.Location = new Point(397, 0);
            pbBattery.Size = new System.Drawing.Size(37, 50);
            pbBattery.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.b_0.jpg"));
            pbBattery.SizeMode = PictureBoxSizeMode.StretchImage;
            this.Controls.Add(pbBattery);

            batteryState = new SystemState(SystemProperty.PowerBatteryStrength);
            batteryState.Changed += new ChangeEventHandler(batteryState_Changed);

            // Applies the current battery level once at start-up; later levels arrive through
            // batteryState_Changed.
            UpdateBatteryStrength(Microsoft.WindowsMobile.Status.SystemState.PowerBatteryStrength);


            pbSignal = new PictureBox();
            pbSignal.Name = "pbSignal";
            pbSignal.Location = new Point(355, 0);
            pbSignal.Size = new System.Drawing.Size(37, 50);
            pbSignal.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.a_off.jpg"));
            pbSignal.SizeMode = PictureBoxSizeMode.StretchImage;
            this.Controls.Add(pbSignal);

            phoneState = new SystemState(SystemProperty.PhoneSignalStrength);
            phoneState.Changed += new ChangeEventHandler(phoneSignalStrength_Changed);
            UpdatePowerSignalStrength(SystemState.PhoneSignalStrength);
        }

        private void phoneSignalStrength_Changed(object sender, ChangeEventArgs args)
        {
            // NewValue arrives as object and is unboxed as int, the same type the initial
            // SystemState.PhoneSignalStrength read supplies.
            UpdatePowerSignalStrength((int)args.NewValue);
        }

        /// <summary>
        /// Maps the strength onto five images: below 5 is a_off, 5–29 a_25, 30–54 a_50, 55–79 a_75,
        /// and 80 and up a_100; for example, 42 picks a_50. The ranges cover every int, so a new
        /// image is always assigned before the old one is disposed.
        /// </summary>
        private void UpdatePowerSignalStrength(int signal)
        {
            Image previous = pbSignal.Image;
            if (signal < 5)
                pbSignal.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.a_off.jpg"));
            else if (signal >= 5 && signal < 30)
                pbSignal.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.a_25.jpg"));
            else if (signal >= 30 && signal < 55)
                pbSignal.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.a_50.jpg"));
            else if (signal >= 55 && signal < 80)
                pbSignal.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.a_75.jpg"));
            else if (signal >= 80)
                pbSignal.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.a_100.jpg"));
            previous.Dispose();
        }

        /// <summary>
        /// Picks one of five images by BatteryLevel. A value outside the five cases leaves the
        /// current image in place, so the old image is disposed only when it was actually replaced.
        /// </summary>
        private void UpdateBatteryStrength(BatteryLevel newLevel)
        {
            Image previous = pbBattery.Image;
            switch (newLevel)
            {
                case BatteryLevel.VeryHigh:
                    pbBattery.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.b_100.jpg"));
                    break;
                case BatteryLevel.High:
                    pbBattery.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.b_75.jpg"));
                    break;
                case BatteryLevel.Medium:
                    pbBattery.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.b_50.jpg"));
                    break;
                case BatteryLevel.Low:
                    pbBattery.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.b_25.jpg"));
                    break;
                case BatteryLevel.VeryLow:
                    pbBattery.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.b_0.jpg"));
                    break;
            }
            if (pbBattery.Image != previous)
                previous.Dispose();
        }

        void batteryState_Changed(object sender, ChangeEventArgs args)
        {
            // NewValue is cast to BatteryLevel, the type the initial read in SetBattery passes.
            UpdateBatteryStrength((BatteryLevel)args.NewValue);
        }

        private void SetCloseButton()
        {
            pbClose = new PictureBox();
            pbClose.Name = "pbClose";
            pbClose.Location = new Point(439, 0);
            pbClose.Size = new System.Drawing.Size(41, 50);
            pbClose.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.ok_off.jpg"));
            pbClose.SizeMode = PictureBoxSizeMode.StretchImage;
            pbClose.Click += new System.EventHandler(pbClose_Click);
            this.Controls.Add(pbClose);
        }
        #endregion
        #region EventHandler

        /// <summary>
        /// IsClosed is set while the confirmation dialog is open and cleared afterwards for either
        /// answer. On OK, the owner's DeleteFile runs before the owner is disposed, and then this
        /// control disposes itself; the image reset and flag clear still run after that.
        /// </summary>
        private void pbClose_Click(object sender, EventArgs e)
        {
            CodeLib.IsClosed = true;
            pbClose.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.ok_on.jpg"));            
            DialogResult resultYesNo = MessageBox.Show("프로그램을 종료합니다", "프로그램 종료", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            if (resultYesNo == DialogResult.OK)
            {
                if (mainForm != null)
                {
                    mainForm.DeleteFile();
                    mainForm.Dispose();
                }
                this.Dispose();
            }
            pbClose.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.ok_off.jpg"));
            CodeLib.IsClosed = false;
        }

        #endregion
        #region Paint

        
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.Clear(System.Drawing.Color.White);
            // The background is decoded from the embedded resource on every paint and released by
            // the using block. Clearing to white first fills any area the image does not cover.
            using (Bitmap bm_background = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.bg.jpg")))
                e.Graphics.DrawImage(bm_background, 0, 0);
        }
      
        #endregion

        /// <summary>
        /// The finalizer passes false, so the SystemState objects and components are released only
        /// by an explicit dispose.
        /// </summary>
        ~TopNavi()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// The explicit interface call disposes as Dispose() does; the finalizer passes false.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
