namespace SeldeVel
{
    partial class MenuTop
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnNumber = new System.Windows.Forms.ComboBox();
            this.btnPrev = new btnPrev("SeldeVel.Images.btn_Prev_off.jpg");
            this.btnNext = new btnNext("SeldeVel.Images.btn_Next_off.jpg");
            this.btnHome = new btnHome();
            this.SuspendLayout();
            // 
            // btnNumber
            // 
            this.btnNumber.Location = new System.Drawing.Point(338, 17);
            this.btnNumber.Name = "btnNumber";
            this.btnNumber.Size = new System.Drawing.Size(130, 22);
            this.btnNumber.TabIndex = 1;
            // 
            // btnPrev
            // 
            this.btnPrev.Location = new System.Drawing.Point(348, 13);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(59, 54);
            this.btnPrev.TabIndex = 3;
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(411, 13);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(59, 54);
            this.btnNext.TabIndex = 2;
            // 
            // btnHome
            // 
            this.btnHome.BackColor = System.Drawing.Color.Transparent;
            this.btnHome.Location = new System.Drawing.Point(12, 13);
            this.btnHome.Name = "btnHome";
            this.btnHome.Size = new System.Drawing.Size(118, 54);
            this.btnHome.TabIndex = 0;
            // 
            // MenuTop
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.DimGray;
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnNumber);
            this.Controls.Add(this.btnHome);
            this.Name = "MenuTop";
            this.Size = new System.Drawing.Size(480, 80);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MenuTop_Paint);
            this.ResumeLayout(false);
        }

        internal btnHome btnHome;
        internal System.Windows.Forms.ComboBox btnNumber;
        internal btnPrev btnPrev;
        internal btnNext btnNext;
    }
}
