/*
 * Lays out five image buttons side by side across a 480×100 strip and switches their images to
 * mark the current category. The constructor creates each btnBottom with an off-state image
 * resource name and a CategoryName, then places the buttons 96 pixels apart. SetCurrentCategory
 * later reassigns the image resource names of the first three buttons and the settings button for
 * a given category string. The button fields are public, so the owner reaches them directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SeldeVel
{
    public class MenuBottom : System.Windows.Forms.UserControl, IDisposable
    {
        public btnBottom btn1;
        public btnBottom btn2;
        public btnBottom btn3;
        public btnBottom btnMore;
        public btnBottom btnSetting;

        /// <summary>
        /// Each button is 96 wide and 99 tall. Five buttons span 5 × 96 = 480 pixels, the control's
        /// width, and 99 fits within its 100-pixel height.
        /// </summary>
        double dSizeX = 96F;
        double dSizeY = 96F+3;
        private System.ComponentModel.IContainer components;

        public MenuBottom()
        {
            InitializeComponent();

            btn1 = new btnBottom("SeldeVel.Images.btnToday_off.jpg");
            btn2 = new btnBottom("SeldeVel.Images.btnEnt_off.jpg");
            btn3 = new btnBottom("SeldeVel.Images.btnSports_off.jpg");
            btnMore = new btnBottom("SeldeVel.Images.btnMore.jpg");
            btnSetting = new btnBottom("SeldeVel.Images.btnSetting_off.jpg");

            btn1.Location = new System.Drawing.Point(0, 0);
            btn1.Name = "btn1";
            btn1.Size = new System.Drawing.Size((int)dSizeX, (int)dSizeY);
            btn1.TabIndex = 0;
            btn1.CategoryName = "Today";

            // Buttons sit at x = 96 × index, giving 0, 96, 192, 288 and 384.
            btn2.Location = new System.Drawing.Point((int)dSizeX, 0);
            btn2.Name = "btn2";
            btn2.Size = new System.Drawing.Size((int)dSizeX, (int)dSizeY);
            btn2.TabIndex = 0;
            btn2.CategoryName = "연예";

            btn3.Location = new System.Drawing.Point((int)dSizeX * 2, 0);
            btn3.Name = "btn3";
            btn3.Size = new System.Drawing.Size((int)dSizeX, (int)dSizeY);
            btn3.TabIndex = 0;
            btn3.CategoryName = "스포츠";

            btnMore.Location = new System.Drawing.Point((int)dSizeX * 3, 0);
            btnMore.Name = "btnMore";
            btnMore.Size = new System.Drawing.Size((int)dSizeX, (int)dSizeY);
            btnMore.TabIndex = 0;
            btnMore.CategoryName = "MORE";

            btnSetting.Location = new System.Drawing.Point((int)dSizeX * 4, 0);
            btnSetting.Name = "btnSetting";
            btnSetting.Size = new System.Drawing.Size((int)dSizeX, (int)dSizeY);
            btnSetting.TabIndex = 0;
            btnSetting.CategoryName = "Setting";

            this.Controls.Add(btn1);
            this.Controls.Add(btn2);
            this.Controls.Add(btn3);
            this.Controls.Add(btnMore);
            this.Controls.Add(btnSetting);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Matches one of six category strings and sets btn1, btn2, btn3 and btnSetting each to an
        /// on or off image; btnMore is never touched, and btnSetting gets its off image in every
        /// case. Today, 연예 and 스포츠 keep the constructor's image set with one button turned on. 라이프,
        /// 시사정치 and 포토 switch the first three buttons to a different image set. An unknown or null
        /// category matches no case and leaves every image as it was.
        /// </summary>
        public void SetCurrentCategory(string category)
        {
            switch (category)
            {
                case "Today":
                    btn1.btnName = "SeldeVel.Images.btnToday_on.jpg";
                    btn2.btnName = "SeldeVel.Images.btnEnt_off.jpg";
                    btn3.btnName = "SeldeVel.Images.btnSports_off.jpg";
                    btnSetting.btnName = "SeldeVel.Images.btnSetting_off.jpg";
                    break;
                case "연예":
                    btn1.btnName = "SeldeVel.Images.btnToday_off.jpg";
                    btn2.btnName = "SeldeVel.Images.btnEnt_on.jpg";
                    btn3.btnName = "SeldeVel.Images.btnSports_off.jpg";
                    btnSetting.btnName = "SeldeVel.Images.btnSetting_off.jpg";
                    break;
                case "스포츠":
                    btn1.btnName = "SeldeVel.Images.btnToday_off.jpg";
                    btn2.btnName = "SeldeVel.Images.btnEnt_off.jpg";
                    btn3.btnName = "SeldeVel.Images.btnSports_on.jpg";
                    btnSetting.btnName = "SeldeVel.Images.btnSetting_off.jpg";
                    break;
                // Only the images change; the CategoryName values set in the constructor stay as
                // they were.
                case "라이프":
                    btn1.btnName = "SeldeVel.Images.btnLife_on.jpg";
                    btn2.btnName = "SeldeVel.Images.btnIssues_off.jpg";
                    btn3.btnName = "SeldeVel.Images.btnPhoto_off.jpg";
                    btnSetting.btnName = "SeldeVel.Images.btnSetting_off.jpg";
                    break;
                case "시사정치":
                    btn1.btnName = "SeldeVel.Images.btnLife_off.jpg";
                    btn2.btnName = "SeldeVel.Images.btnIssues_on.jpg";
                    btn3.btnName = "SeldeVel.Images.btnPhoto_off.jpg";
                    btnSetting.btnName = "SeldeVel.Images.btnSetting_off.jpg";
                    break;
                case "포토":
                    btn1.btnName = "SeldeVel.Images.btnLife_off.jpg";
                    btn2.btnName = "SeldeVel.Images.btnIssues_off.jpg";
                    btn3.btnName = "SeldeVel.Images.btnPhoto_on.jpg";
                    btnSetting.btnName = "SeldeVel.Images.btnSetting_off.jpg";
                    break;
            }
        }

        /// <summary>
        /// The finalizer passes false, so the components container is disposed only on an explicit
        /// dispose.
        /// </summary>
        ~MenuBottom()
        {
            this.Dispose(false);
        }

        void IDisposable.Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the designer container only when disposing is true, then hands off to the base
        /// class in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MenuBottom
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "MenuBottom";
            this.Size = new System.Drawing.Size(480, 100);
            this.ResumeLayout(false);

        }
    }
}
