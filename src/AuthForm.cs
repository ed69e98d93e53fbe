/*
 * Lays out a form that collects a name, a three-part phone number and an email address, and moves
 * its controls out of the way of the Windows CE soft input panel. The constructor calls
 * InitializeComponent, fills the phone-prefix and mail-domain combo boxes, then shifts every
 * control upward by nGap, which is derived from CodeLib.SCREEN_RESOLUTION_Y. Focus events on the
 * text boxes turn inputPanel1 on and off, and its EnabledChanged handler switches between a
 * compact layout near the top and the normal layout. The combo and phone handlers move focus only
 * while CodeLib.IsLoading is true, and Dispose releases the two bitmaps loaded from embedded
 * resources.
 */
namespace SeldeVel
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// IDisposable is re-implemented explicitly so that a call through the interface runs
    /// Dispose(true) and then suppresses the finalizer.
    /// </summary>
    public class AuthForm : UserControl, IDisposable
    {
        private IContainer components;
        private Label lblName;
        private Label lblPhone;
        private Label lblEmail;
        private Label lblEmail2;
        private Label lblPhoneLine1;
        private Label lblPhoneLine2;
        internal TextBox txtAuthName;
        internal TextBox txtAuthEmail1;
        internal TextBox txtAuthPhoneNumber1;
        internal Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private PictureBox pbAuth;
        private PictureBox pbAuthText;
        internal ComboBox cbAuthEmail2;
        internal btnAuthConfirm btnAuthConfirm1;
        internal btnAuthCancel btnAuthCancel1;
        internal ComboBox cbPhoneNumber;
        internal TextBox txtAuthPhoneNumber2;
        internal TextBox txtAuthEmail2;
        /// <summary>
        /// Vertical offset subtracted from every designed Y position; it is set once in the
        /// constructor and reused by the layout handler.
        /// </summary>
        private int nGap;

        public AuthForm()
        {
            this.InitializeComponent();
            this.txtAuthEmail2.Visible = false;
            this.inputPanel1.Enabled = false;
            // The handler is attached only after the panel is disabled, so the first layout comes
            // from the constructor below, and those positions must stay identical to the else
            // branch of inputPanel1_EnabledChanged.
            this.inputPanel1.EnabledChanged += new EventHandler(this.inputPanel1_EnabledChanged);
            // These bitmaps are created here and belong to this control; Dispose(true) disposes
            // them. Dock is set to None so that the explicit Locations assigned below are what
            // place the pictures.
            this.pbAuth.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.welcome_title.jpg"));
            this.pbAuth.Dock = DockStyle.None;
            this.pbAuthText.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.welcome_text.jpg"));
            this.pbAuthText.Dock = DockStyle.None;
            this.cbPhoneNumber.Items.Add("010");
            this.cbPhoneNumber.Items.Add("011");
            this.cbPhoneNumber.Items.Add("016");
            this.cbPhoneNumber.Items.Add("017");
            this.cbPhoneNumber.Items.Add("018");
            this.cbPhoneNumber.Items.Add("019");
            this.cbAuthEmail2.Items.Add("메일선택");
            this.cbAuthEmail2.Items.Add("naver.com");
            this.cbAuthEmail2.Items.Add("nate.com");
            this.cbAuthEmail2.Items.Add("gmail.com");
            this.cbAuthEmail2.Items.Add("yahoo.co.kr");
            this.cbAuthEmail2.Items.Add("hitel.net");
            this.cbAuthEmail2.Items.Add("empal.com");
            this.cbAuthEmail2.Items.Add("hanmail.net");
            this.cbAuthEmail2.Items.Add("hotmail.com");
            this.cbAuthEmail2.Items.Add("shinbiro.com");
            this.cbAuthEmail2.Items.Add("paran.com");
            // cbAuthEmail2_SelectedIndexChanged compares the selected text against this last item
            // to reveal txtAuthEmail2, so the two strings must be changed together.
            this.cbAuthEmail2.Items.Add("직접입력");
            // Both assignments raise SelectedIndexChanged. The email handler does nothing here
            // because the combo is not focused. The phone handler checks only CodeLib.IsLoading,
            // so it may move focus to txtAuthPhoneNumber1 during construction.
            this.cbPhoneNumber.SelectedIndex = 0;
            this.cbAuthEmail2.SelectedIndex = 0;
            // Integer division, then Abs: a 640-pixel screen gives (800-640)/2 = 80, so pbAuth
            // goes to y=20. A 960-pixel screen also gives 80, so taller screens shift upward as
            // well.
            this.nGap = Math.Abs((800 - CodeLib.SCREEN_RESOLUTION_Y) / 2);
            // Y values describe an 800-pixel layout minus nGap. Input controls keep the X their
            // designer code gave them, and only their Y is replaced.
            this.pbAuth.Location = new Point(100, 100 - this.nGap);
            this.pbAuthText.Location = new Point(45, 210 - this.nGap);
            this.lblName.Location = new Point(45, 380 - this.nGap);
            this.lblPhone.Location = new Point(45, 425 - this.nGap);
            this.lblEmail.Location = new Point(45, 470 - this.nGap);
            this.lblEmail2.Location = new Point(233, 470 - this.nGap);
            this.lblPhoneLine1.Location = new Point(204, 425 - this.nGap);
            this.lblPhoneLine2.Location = new Point(304, 425 - this.nGap);
            this.txtAuthName.Location = new Point(this.txtAuthName.Location.X, 381 - this.nGap);
            this.cbPhoneNumber.Location = new Point(this.cbPhoneNumber.Location.X, 425 - this.nGap);
            this.txtAuthPhoneNumber1.Location = new Point(this.txtAuthPhoneNumber1.Location.X, 425 - this.nGap);
            this.txtAuthPhoneNumber2.Location = new Point(this.txtAuthPhoneNumber2.Location.X, 425 - this.nGap);
            this.txtAuthEmail1.Location = new Point(this.txtAuthEmail1.Location.X, 470 - this.nGap);
            // The free-entry domain box sits one row below the domain combo (517 against 470), so
            // showing it does not cover the combo.
            this.txtAuthEmail2.Location = new Point(this.txtAuthEmail2.Location.X, 517 - this.nGap);
            this.cbAuthEmail2.Location = new Point(this.cbAuthEmail2.Location.X, 470 - this.nGap);
            this.btnAuthConfirm1.Location = new Point(this.btnAuthConfirm1.Location.X, 576 - this.nGap);
            this.btnAuthCancel1.Location = new Point(this.btnAuthCancel1.Location.X, 576 - this.nGap);
        }

        private void cbAuthEmail2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Requiring Focused means only a user's choice toggles the extra box, not the
            // constructor's programmatic selection.
            if (this.cbAuthEmail2.Focused && CodeLib.IsLoading)
            {
                if (this.cbAuthEmail2.SelectedItem.ToString() == "직접입력")
                {
                    this.txtAuthEmail2.Visible = true;
                    this.txtAuthEmail2.Focus();
                }
                else
                {
                    this.txtAuthEmail2.Visible = false;
                }
            }
        }

        private void cbPhoneNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking a prefix jumps straight to the first four-digit box. Together with the two
            // TextChanged handlers, this steps focus through prefix, both number parts and the
            // email box.
            if (CodeLib.IsLoading)
            {
                this.txtAuthPhoneNumber1.Focus();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // In the shown code nothing is assigned to components, so only the image disposal
            // below takes effect.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // The bitmaps are released only on the disposing path. The finalizer passes false and
            // leaves them to their own finalization.
            if (disposing)
            {
                this.pbAuth.Image.Dispose();
                this.pbAuthText.Image.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs only if SuppressFinalize was not reached, and then does only base.Dispose(false).
        /// </summary>
        ~AuthForm()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Designer positions assigned here are overwritten by the constructor. What survives are X
        /// coordinates, sizes, MaxLength limits, tab order and event wiring. Tab indices jump
        /// between 0–3 and 14–22, so the controls are not tabbed through in visual order.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.lblPhone = new Label();
            this.lblEmail = new Label();
            this.lblEmail2 = new Label();
            this.lblPhoneLine1 = new Label();
            this.lblPhoneLine2 = new Label();
            this.txtAuthName = new TextBox();
            this.txtAuthEmail1 = new TextBox();
            this.txtAuthPhoneNumber1 = new TextBox();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.pbAuth = new PictureBox();
            this.pbAuthText = new PictureBox();
            this.cbAuthEmail2 = new ComboBox();
            this.btnAuthConfirm1 = new btnAuthConfirm();
            this.btnAuthCancel1 = new btnAuthCancel();
            this.cbPhoneNumber = new ComboBox();
            this.txtAuthPhoneNumber2 = new TextBox();
            this.txtAuthEmail2 = new TextBox();
            base.SuspendLayout();
            this.lblName.Location = new Point(45, 300);
            this.lblName.Size = new Size(80, 42);
            this.lblName.Name = "lblName";
            this.lblName.Text = "이름";
            this.lblPhone.Location = new Point(45, 345);
            this.lblPhone.Size = new Size(80, 42);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Text = "연락처";
            this.lblEmail.Location = new Point(45, 390);
            this.lblEmail.Size = new Size(80, 42);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Text = "이메일";
            this.lblEmail2.Location = new Point(233, 390);
            this.lblEmail2.Size = new Size(21, 42);
            this.lblEmail2.Name = "lblEmail2";
            this.lblEmail2.Text = "@";
            this.lblEmail2.Font = new Font("Tahoma", 7f, FontStyle.Regular);
            this.lblPhoneLine1.Location = new Point(204, 345);
            this.lblPhoneLine1.Size = new Size(10, 42);
            this.lblPhoneLine1.Name = "lblPhoneLine1";
            this.lblPhoneLine1.Text = "-";
            this.lblPhoneLine1.Font = new Font("Tahoma", 7f, FontStyle.Regular);
            this.lblPhoneLine2.Location = new Point(304, 345);
            this.lblPhoneLine2.Size = new Size(10, 42);
            this.lblPhoneLine2.Name = "lblPhoneLine2";
            this.lblPhoneLine2.Text = "-";
            this.lblPhoneLine2.Font = new Font("Tahoma", 7f, FontStyle.Regular);
            this.txtAuthName.Location = new Point(122, 300);
            this.txtAuthName.MaxLength = 20;
            this.txtAuthName.Name = "txtAuthName";
            this.txtAuthName.Size = new Size(281, 21);
            this.txtAuthName.TabIndex = 0;
            this.txtAuthName.GotFocus += new EventHandler(this.txt_GotFocus);
            this.txtAuthName.LostFocus += new EventHandler(this.txt_LostFocus);
            this.txtAuthEmail1.Location = new Point(122, 390);
            this.txtAuthEmail1.MaxLength = 100;
            this.txtAuthEmail1.Name = "txtAuthEmail1";
            this.txtAuthEmail1.Size = new Size(109, 21);
            this.txtAuthEmail1.TabIndex = 2;
            this.txtAuthEmail1.GotFocus += new EventHandler(this.txt_GotFocus);
            this.txtAuthEmail1.LostFocus += new EventHandler(this.txt_LostFocus);
            this.txtAuthPhoneNumber1.Location = new Point(217, 345);
            this.txtAuthPhoneNumber1.MaxLength = 4;
            this.txtAuthPhoneNumber1.Name = "txtAuthPhoneNumber1";
            this.txtAuthPhoneNumber1.Size = new Size(85, 21);
            this.txtAuthPhoneNumber1.TabIndex = 3;
            this.txtAuthPhoneNumber1.GotFocus += new EventHandler(this.txt_GotFocus);
            this.txtAuthPhoneNumber1.LostFocus += new EventHandler(this.txt_LostFocus);
            this.txtAuthPhoneNumber1.TextChanged += new EventHandler(this.txtAuthPhoneNumber1_TextChanged);
            this.pbAuth.BackColor = Color.White;
            this.pbAuth.Location = new Point(100, 20);
            this.pbAuth.Name = "pbAuth";
            this.pbAuth.Size = new Size(279, 79);
            this.pbAuthText.BackColor = Color.White;
            this.pbAuthText.Location = new Point(45, 130);
            this.pbAuthText.Name = "pbAuthText";
            this.pbAuthText.Size = new Size(390, 146);
            this.cbAuthEmail2.Location = new Point(255, 390);
            this.cbAuthEmail2.Name = "cbAuthEmail2";
            this.cbAuthEmail2.Size = new Size(148, 22);
            this.cbAuthEmail2.TabIndex = 14;
            this.cbAuthEmail2.SelectedIndexChanged += new EventHandler(this.cbAuthEmail2_SelectedIndexChanged);
            this.btnAuthConfirm1.Location = new Point(74, 656);
            this.btnAuthConfirm1.Name = "btnAuthConfirm1";
            this.btnAuthConfirm1.Size = new Size(160, 56);
            this.btnAuthConfirm1.TabIndex = 17;
            this.btnAuthCancel1.Location = new Point(249, 656);
            this.btnAuthCancel1.Name = "btnAuthCancel1";
            this.btnAuthCancel1.Size = new Size(160, 56);
            this.btnAuthCancel1.TabIndex = 18;
            this.cbPhoneNumber.Location = new Point(122, 345);
            this.cbPhoneNumber.Name = "cbPhoneNumber";
            this.cbPhoneNumber.Size = new Size(80, 22);
            this.cbPhoneNumber.TabIndex = 20;
            this.cbPhoneNumber.SelectedIndexChanged += new EventHandler(this.cbPhoneNumber_SelectedIndexChanged);
            this.txtAuthPhoneNumber2.Location = new Point(315, 345);
            this.txtAuthPhoneNumber2.MaxLength = 4;
            this.txtAuthPhoneNumber2.Name = "txtAuthPhoneNumber2";
            this.txtAuthPhoneNumber2.Size = new Size(88, 21);
            this.txtAuthPhoneNumber2.TabIndex = 21;
            this.txtAuthPhoneNumber2.GotFocus += new EventHandler(this.txt_GotFocus);
            this.txtAuthPhoneNumber2.LostFocus += new EventHandler(this.txt_LostFocus);
            this.txtAuthPhoneNumber2.TextChanged += new EventHandler(this.txtAuthPhoneNumber2_TextChanged);
            this.txtAuthEmail2.Location = new Point(255, 424);
            this.txtAuthEmail2.MaxLength = 80;
            this.txtAuthEmail2.Name = "txtAuthEmail2";
            this.txtAuthEmail2.Size = new Size(148, 21);
            this.txtAuthEmail2.TabIndex = 22;
            this.txtAuthEmail2.GotFocus += new EventHandler(this.txt_GotFocus);
            this.txtAuthEmail2.LostFocus += new EventHandler(this.txt_LostFocus);
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = Color.White;
            base.Controls.Add(this.txtAuthEmail2);
            base.Controls.Add(this.txtAuthPhoneNumber2);
            base.Controls.Add(this.cbPhoneNumber);
            base.Controls.Add(this.btnAuthCancel1);
            base.Controls.Add(this.btnAuthConfirm1);
            base.Controls.Add(this.cbAuthEmail2);
            base.Controls.Add(this.txtAuthPhoneNumber1);
            base.Controls.Add(this.txtAuthEmail1);
            base.Controls.Add(this.txtAuthName);
            base.Controls.Add(this.pbAuthText);
            base.Controls.Add(this.lblName);
            base.Controls.Add(this.lblPhone);
            base.Controls.Add(this.lblEmail);
            base.Controls.Add(this.lblEmail2);
            base.Controls.Add(this.lblPhoneLine1);
            base.Controls.Add(this.lblPhoneLine2);
            base.Controls.Add(this.pbAuth);
            base.Name = "AuthForm";
            base.Size = new Size(480, 750);
            base.ResumeLayout(false);
        }

        private void inputPanel1_EnabledChanged(object sender, EventArgs e)
        {
            // Enabled means the soft keyboard is showing, so the form switches to a compact layout
            // with fixed Y values. These do not depend on nGap, apart from the buttons.
            if (this.inputPanel1.Enabled)
            {
                // Both pictures are moved to y=-300, above the visible area, instead of being
                // hidden, which frees the top rows for the input fields.
                this.pbAuth.Location = new Point(100, -300);
                this.pbAuthText.Location = new Point(45, -300);
                this.lblName.Location = new Point(45, 50);
                this.lblPhone.Location = new Point(45, 95);
                this.lblEmail.Location = new Point(45, 140);
                this.lblEmail2.Location = new Point(233, 140);
                this.lblPhoneLine1.Location = new Point(204, 95);
                this.lblPhoneLine2.Location = new Point(304, 95);
                this.txtAuthName.Location = new Point(this.txtAuthName.Location.X, 51);
                this.cbPhoneNumber.Location = new Point(this.cbPhoneNumber.Location.X, 95);
                this.txtAuthPhoneNumber1.Location = new Point(this.txtAuthPhoneNumber1.Location.X, 95);
                this.txtAuthPhoneNumber2.Location = new Point(this.txtAuthPhoneNumber2.Location.X, 95);
                this.txtAuthEmail1.Location = new Point(this.txtAuthEmail1.Location.X, 140);
                this.txtAuthEmail2.Location = new Point(this.txtAuthEmail2.Location.X, 187);
                this.cbAuthEmail2.Location = new Point(this.cbAuthEmail2.Location.X, 140);
                // With nGap 80 the buttons land at y=246, just below the email rows at 140 and
                // 187.
                this.btnAuthConfirm1.Location = new Point(this.btnAuthConfirm1.Location.X, 326 - this.nGap);
                this.btnAuthCancel1.Location = new Point(this.btnAuthCancel1.Location.X, 326 - this.nGap);
            }
            else
            {
                this.pbAuth.Location = new Point(100, 100 - this.nGap);
                this.pbAuthText.Location = new Point(45, 210 - this.nGap);
                this.lblName.Location = new Point(45, 380 - this.nGap);
                this.lblPhone.Location = new Point(45, 425 - this.nGap);
                this.lblEmail.Location = new Point(45, 470 - this.nGap);
                this.lblEmail2.Location = new Point(233, 470 - this.nGap);
                this.lblPhoneLine1.Location = new Point(204, 425 - this.nGap);
                this.lblPhoneLine2.Location = new Point(304, 425 - this.nGap);
                this.txtAuthName.Location = new Point(this.txtAuthName.Location.X, 381 - this.nGap);
                this.cbPhoneNumber.Location = new Point(this.cbPhoneNumber.Location.X, 425 - this.nGap);
                this.txtAuthPhoneNumber1.Location = new Point(this.txtAuthPhoneNumber1.Location.X, 425 - this.nGap);
                this.txtAuthPhoneNumber2.Location = new Point(this.txtAuthPhoneNumber2.Location.X, 425 - this.nGap);
                this.txtAuthEmail1.Location = new Point(this.txtAuthEmail1.Location.X, 470 - this.nGap);
                this.txtAuthEmail2.Location = new Point(this.txtAuthEmail2.Location.X, 517 - this.nGap);
                this.cbAuthEmail2.Location = new Point(this.cbAuthEmail2.Location.X, 470 - this.nGap);
                this.btnAuthConfirm1.Location = new Point(this.btnAuthConfirm1.Location.X, 576 - this.nGap);
                this.btnAuthCancel1.Location = new Point(this.btnAuthCancel1.Location.X, 576 - this.nGap);
            }
        }

        /// <summary>
        /// Moving focus between two text boxes fires LostFocus and then GotFocus, so the panel is
        /// disabled and re-enabled and the layout is recomputed twice.
        /// </summary>
        private void txt_GotFocus(object sender, EventArgs e)
        {
            if (this.Visible && CodeLib.IsLoading)
            {
                this.inputPanel1.Enabled = true;
            }
        }

        private void txt_LostFocus(object sender, EventArgs e)
        {
            if (this.Visible && CodeLib.IsLoading)
            {
                this.inputPanel1.Enabled = false;
            }
        }

        private void txtAuthPhoneNumber1_TextChanged(object sender, EventArgs e)
        {
            // The check is an exact match on four characters, which equals MaxLength. Focus
            // advances when the box fills, and deleting characters never triggers it.
            if ((this.txtAuthPhoneNumber1.TextLength == 4) && CodeLib.IsLoading)
            {
                this.txtAuthPhoneNumber2.Focus();
            }
        }

        private void txtAuthPhoneNumber2_TextChanged(object sender, EventArgs e)
        {
            // Filling the second part moves on to the local part of the email address, completing
            // the automatic focus chain.
            if ((this.txtAuthPhoneNumber2.TextLength == 4) && CodeLib.IsLoading)
            {
                this.txtAuthEmail1.Focus();
            }
        }

        /// <summary>
        /// SuppressFinalize follows Dispose(true), so once released the bitmaps are never touched
        /// again by the finalizer.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
