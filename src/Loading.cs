/*
 * Shows a full-screen, input-disabled wait form with an animated 70×70 image centred on screen and
 * an optional message panel below it. A caller builds it with the SeldeVel constructor, may set
 * strText, then calls DoJob. DoJob shows the form and loops on the calling thread, swapping eight
 * embedded PNG frames every 100 ms. The loop ends when Stop is called, the 30-second timer fires,
 * or an exception occurs, and each of those paths disposes the form. A private helper can read
 * Windows CE memory figures through GlobalMemoryStatus into the label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;

namespace SeldeVel
{
    public class Loading : Form, IDisposable
    {
        /// <summary>
        /// Windows CE API that fills a MemoryStatus buffer with the current memory figures.
        /// </summary>
        [DllImport("coredll.dll")]
        public static extern void GlobalMemoryStatus(MemoryStatus lpBuffer);

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Sequential layout of eight ints, 32 bytes, so the fields line up with the buffer
        /// GlobalMemoryStatus writes; their order must not change.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MemoryStatus
        {
            public MemoryStatus()
            {
                // Length must hold the structure's marshaled size, 8 × 4 = 32 bytes, before the
                // buffer is passed to the API.
                this.Length = Marshal.SizeOf(this);
            }
            public int Length;
            public int MemoryLoad;
            public int TotalPhysical;
            public int AvailPhysical;
            public int TotalPageFile;
            public int AvailPageFile;
            public int TotalVirtual;
            public int AvailVirtual;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
        }

        private SeldeVel mainForm;
        private Panel panel1;
        private PictureBox pictureBox1;
        private Label label1;
        private Panel panel2;
        private Timer timer;
        /// <summary>
        /// Set by Stop or by the timer tick. DoJob's loop checks it between frames, so a stop takes
        /// effect within about one 100 ms frame.
        /// </summary>
        private bool isStop;
            
        public void Stop()
        {
            isStop = true;
        }

        /// <summary>
        /// Builds the controls by hand. A 72×72 black panel holds a 70×70 picture at offset 1,1,
        /// which leaves a one-pixel black frame; the 420×68 label inside the 422×70 panel2 is
        /// framed the same way.
        /// </summary>
        public Loading()
            : base()
        {
            this.InitializeComponent();

            panel1 = new Panel();
            pictureBox1 = new PictureBox();

            label1 = new Label();
            panel2 = new Panel();

            panel1.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();

            panel1.BackColor = System.Drawing.Color.Black;
            panel1.Controls.Add(this.pictureBox1);
            // Centres the 72-pixel panel; for example, a 480-wide screen gives x = (480 − 72) / 2
            // = 204.
            panel1.Location = new System.Drawing.Point((CodeLib.SCREEN_RESOLUTION_X - 72) / 2, (CodeLib.SCREEN_RESOLUTION_Y - 72) / 2);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(72, 72);

            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.Location = new System.Drawing.Point(1, 1);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(70, 70);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;

            this.panel2.BackColor = System.Drawing.Color.Black;
            this.panel2.Controls.Add(this.label1);
            // Places the message panel 80 pixels below the image panel's top edge, which is 8
            // pixels below its 72-pixel bottom.
            this.panel2.Location = new System.Drawing.Point(30, ((CodeLib.SCREEN_RESOLUTION_Y - 72) / 2) + 80);
            this.panel2.Name = "panel1";
            this.panel2.Size = new System.Drawing.Size(422, 70);

            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(1, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(420, 68);
            this.label1.Text = "label1";
            this.label1.TextAlign = ContentAlignment.TopCenter;

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(CodeLib.SCREEN_RESOLUTION_X,CodeLib.SCREEN_RESOLUTION_Y);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Loading";
            this.Text = "Hot:EAST";
            this.WindowState = FormWindowState.Maximized;
            this.Enabled = false; // 입력을 받지 않는 대기 화면

            panel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// DoJob uses the timer created here, so the form must be built with this constructor
        /// before DoJob is called. The message panel stays hidden until DoJob finds a non-empty
        /// strText.
        /// </summary>
        public Loading(SeldeVel parentForm)
            : this()
        {
            this.mainForm = parentForm;
            panel2.Visible = false;

            timer = new Timer();
            // 30000 ms is 30 s. If Stop never comes, the tick ends DoJob as Stop does and disposes
            // the form.
            timer.Interval = 30000;
            timer.Tick += new EventHandler(timer_Tick);
        }

        /// <summary>
        /// Runs on the UI thread while DoJob's loop pumps messages through Application.DoEvents.
        /// Setting isStop ends that loop, and disposing here closes the form even if Stop is never
        /// called.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            timer.Enabled = false;
            isStop = true;
            base.Dispose();
        }

        /// <summary>
        /// Blocks the caller until stopped. It enables the 30-second timer, shows the form, then
        /// animates on the current thread. strText is read once at the start, so it must be set
        /// before the call to appear.
        /// </summary>
        public void DoJob()
        {
            timer.Enabled = true;
            base.Show();
            try
            {
                int i = 1;
                if ((this.strText != null) && (this.strText != string.Empty))
                {
                    this.label1.Text = this.strText;
                    this.panel2.Visible = true;
                }
                while (!this.isStop)
                {
                    // The old frame is disposed only after the new one is assigned, so the picture
                    // box never holds a disposed image.
                    Image previous = this.pictureBox1.Image;
                    this.pictureBox1.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.loading_" + i.ToString("0000") + ".png"));
                    if (previous != null)
                        previous.Dispose();
                    this.pictureBox1.ClientSize = new Size(70, 70);
                    i++;
                    // Cycles frames 1 to 8: when i reaches 9, (9 % 9) + 1 = 1, so the names run
                    // from loading_0001 to loading_0008 and repeat.
                    if (i > 8)
                    {
                        i = (i % 9) + 1;
                    }
                    // DoEvents lets painting, timer ticks and a Stop call from an event handler
                    // run on this thread. The 100 ms sleep sets the frame rate, about 0.8 s per
                    // eight-frame cycle.
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }
                if (this.isStop)
                {
                    if (this.timer.Enabled)
                    {
                        this.timer.Enabled = false;
                    }
                    base.Dispose();
                }
            }
            catch (Exception)
            {
                // A failure, such as a frame resource that cannot be loaded, stops the timer and
                // disposes the form instead of passing the exception on.
                if (this.timer.Enabled)
                {
                    this.timer.Enabled = false;
                }
                base.Dispose();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        private string text;
        public string strText
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }

        ~Loading()
        {
            this.Dispose(false);
        }

        void IDisposable.Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Fills the label with memory load and physical and virtual memory figures, dividing byte
        /// counts by 1024 to get kilobytes; for example, 67,108,864 bytes reads as 65,536 KB.
        /// </summary>
        private void GetMemoryState()
        {
            MemoryStatus mem = new MemoryStatus();
            GlobalMemoryStatus(mem);
            string value =
                "메모리 로드 % = " + mem.MemoryLoad
                + "\r\n전체 물리적 메모리(KB) = " + (mem.TotalPhysical / 1024)
                + "\r\n사용 가능한 물리적 메모리(KB) = " + (mem.AvailPhysical / 1024)
                + "\r\n전체 가상 메모리 (KB) = " + (mem.TotalVirtual / 1024)
                + "\r\n사용 가능한 가상 메모리 (KB) " + (mem.AvailVirtual / 1024);
            label1.Text = value;
        }
    }
}
