/*
 * Builds an article page as a vertical stack of PictureBox controls: the title and each text
 * paragraph are drawn into bitmaps, and image paragraphs become downloaded, locally loaded or
 * placeholder pictures. The constructor chooses the source. When CodeLib.CURRENT_NSID parses to a
 * positive number it calls GetArticle, which uses the main form's article service and a DataSet
 * cached in CodeLib, or GetOfflineArticle, which reads an XML file under CodeLib.DefaultDirectory.
 * Otherwise it returns the main form to the article list and disposes itself. Both builders share
 * one layout pass: blocks are classified by the tags inside each <p>…</p>, each is placed 10 px
 * below the previous one, and the final offset becomes the control's height. Clicking a
 * placeholder picture can switch the current page to image mode and ask the main form to rebuild
 * the view.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Net;

namespace SeldeVel
{
    /// <summary>
    /// Control that owns the rendered article blocks; its inputs are CodeLib globals (current NSID,
    /// category, offline and image-view flags, cached dataset), which are shared with the rest of
    /// the program.
    /// </summary>
    public class ArticleView : System.Windows.Forms.UserControl, System.IDisposable
    {
        /// <summary>
        /// Main form supplying panels, top menu, loading indicator, article service and mouse
        /// handlers; only the second constructor sets it, and the parameterless constructor builds
        /// nothing.
        /// </summary>
        private SeldeVel mainForm;
        /// <summary>
        /// image holds the last bitmap produced by GetStringImage; noimage is the placeholder
        /// loaded once in the constructor and shared by every placeholder picture box.
        /// </summary>
        private Image image, noimage;
        private Graphics g;
        private Rectangle r = Rectangle.Empty;
        private string prevCategory = string.Empty;
        /// <summary>
        /// Request for the current online image download; fs is its response stream and is closed
        /// in the finally block after each attempt.
        /// </summary>
        private WebRequest req;
        System.IO.Stream fs;
        /// <summary>
        /// DataSet from the last GetArticleInfo call, the same object cached in
        /// CodeLib.dsArticleView.
        /// </summary>
        DataSet ds;
        
        /// <summary>
        /// Picture box under construction; it is reassigned for every block, so it refers only to
        /// the latest one added.
        /// </summary>
        PictureBox pb;
        /// <summary>
        /// Last title or bold text rendered.
        /// </summary>
        string text;
       
        private System.ComponentModel.Container components = null;

        public ArticleView()
        {
            InitializeComponent();
        }
        public ArticleView(SeldeVel main)
            : this()
        {
            this.mainForm = main;
            // The placeholder comes from the assembly's embedded resources and is loaded before
            // building, because both builders fall back to it.
            noimage = new Bitmap(Assembly.GetExecutingAssembly().
                GetManifestResourceStream("SeldeVel.Images.noimage.jpg"));
            
            int nsid = 0;
            // A non-numeric CURRENT_NSID throws here and is treated as 0, so it takes the same
            // path as zero or negative ids.
            try {
                nsid = Convert.ToInt32(CodeLib.CURRENT_NSID);
            }
            catch
            {
                nsid = 0;
            }
            // Only positive ids are built; the offline flag chooses between the file-based builder
            // and the service-based one.
            if (nsid > 0)
            {
                if (CodeLib.IsOfflineMode)
                {
                    GetOfflineArticle();
                }
                else
                {
                    GetArticle();
                }
            }
            else
            {
                // No article to show: stop any loading indicator, switch the main form back to the
                // list panel, and hide and empty the article panel.
                if (mainForm.loading != null)
                {
                    mainForm.loading.Stop();
                }

                mainForm.nViewState = 1;
                mainForm.SetPanelView((int)Program.enumPanel.Article);
                mainForm.pnlArticleList.Visible = true;
                mainForm.pnlArticleView.Visible = false;
                mainForm.pnlArticleView.Controls.Clear();
                // The top menu's page state goes back to 3 for the "Today" category and to 1
                // otherwise, and the home button image is restored.
                if (CodeLib.CURRENT_CATEGORY == "Today")
                {
                    mainForm.menuTop1.nPageState = 3;
                }
                else
                {
                    mainForm.menuTop1.nPageState = 1;
                }
                mainForm.menuTop1.btnHome.btnName = "SeldeVel.Images.btn_Home.jpg";
                // The control disposes itself before the constructor returns, so the caller
                // receives an already disposed instance on this path.
                this.Dispose();
            }


        }
        /// <summary>
        /// Clears to white rather than painting the default control background.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.White);
        }
        /// <summary>
        /// Returns the first table of the article's DataSet, or null when that table has no rows.
        /// The service is called only when nothing is cached or the cache holds another NSID. A
        /// fresh fetch also clears CodeLib.isCurrentPageImageView, so a per-page image choice lasts
        /// only while the same article keeps coming from the cache.
        /// </summary>
        private DataTable GetArticleInfo()
        {

            if (CodeLib.dsArticleView == null || CodeLib.nArticleView_NSID != Convert.ToInt32(CodeLib.CURRENT_NSID))
            {
                ds = mainForm.articleService.ArticleView(Convert.ToInt32(CodeLib.CURRENT_NSID), CodeLib.CURRENT_CATEGORY);
                CodeLib.isCurrentPageImageView = false;
                CodeLib.dsArticleView = ds;
                CodeLib.nArticleView_NSID = Convert.ToInt32(CodeLib.CURRENT_NSID);
            }
            else
            {
                ds = CodeLib.dsArticleView;
            }

            // Only the first table is read; an empty one makes the builder return without drawing
            // anything.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];
            }
            else
            {
                return null;
            }
            
        }

        /// <summary>
        /// Draws text, after CodeLib.GetText, in black on a new 460 x h transparent bitmap,
        /// wrapping inside that rectangle; lines beyond h pixels are clipped. h comes from
        /// CodeLib.GetTitleHeight or GetHeight, so the visible text depends on those heights. The
        /// bitmap is also kept in the image field, and the Graphics is disposed before returning.
        /// </summary>
        private Image GetStringImage(string text, int h, string font, float fontSize, FontStyle style)
        {
            image = new Bitmap(460, h);
            g = Graphics.FromImage(image);
            g.Clear(Color.Transparent);
                r = new Rectangle(0, 0, 460, h);
                using (Font f = new Font(font, fontSize, style))
                using (SolidBrush brush = new SolidBrush(Color.Black))
                    g.DrawString(CodeLib.GetText(text), f, brush, r);
            g.Dispose();
            return image;
        }

        /// <summary>
        /// Online builder: fetches the article row, renders its title, then walks the content
        /// paragraph by paragraph, adding one picture box per non-empty block. this.Height ends
        /// equal to the final y offset. With no row it returns with no controls and the height
        /// unchanged.
        /// </summary>
        private void GetArticle()
        {
            this.Controls.Clear();

            mainForm.menuTop1.nPageState = 2;
            DataTable dt = GetArticleInfo();
            if (dt == null)
            {
                return;
            }

            string content = string.Empty;
            string title = string.Empty;
            string imgurl = string.Empty;
            string content_text = string.Empty;
            int idxs = 0;
            int idxe = 0;
            string ch = string.Empty;
            //제목 설정

            content = Convert.ToString(dt.Rows[0]["content"]).Trim();
            title = Convert.ToString(dt.Rows[0]["title"]).Trim();
            idxs = 0;
            // py is the running top offset: each block is placed at py, then py grows by the
            // block's height plus a 10 px gap, e.g. a 40 px title moves py from 10 to 60.
            int py = 10;
            text = CodeLib.GetTitleText(title);
            pb = new PictureBox();
            pb.Image = GetStringImage(text, CodeLib.GetTitleHeight(text), "Tahoma",  11f, FontStyle.Bold);
            pb.Location = new Point(10, py);
            // Names carry the y offset, which grows by at least 10 for every block added, so every
            // picture box name on this control is unique.
            pb.Name = "pb_" + py.ToString();
            pb.SizeMode = PictureBoxSizeMode.StretchImage;
            pb.ClientSize = pb.Image.Size;
            // Forwarding mouse down and move to the main form's article panel handlers makes
            // presses and drags over pictures reach the same code as presses on the panel.
            pb.MouseDown+=new MouseEventHandler(mainForm.pnlArticleView_MouseDown);
            pb.MouseMove += new MouseEventHandler(mainForm.pnlArticleView_MouseMove);
            this.Controls.Add(pb);
            py = py + pb.ClientSize.Height + 10;
            bool isShowErrorMsg = false;
            
            // Each pass finds the next <p> case-insensitively from idxs. After a block is handled
            // idxs points inside it, and idxs++ moves the next search past that opening tag. The
            // loop is left through the return below once no <p> remains.
            for (; idxs > -1; idxs++)
            {
                idxs = content.ToLower().IndexOf("<p>", idxs);
                if (idxs < 0) {
                    this.Height =  py;
                    return;
                } 
                
                // For content "<p>Hi</p>", idxs is 0 and idxe is 6, so ch is Substring(3, 3),
                // which is "Hi".
                idxe = content.ToLower().IndexOf("</p>", idxs + 1);
                //Paragraph 읽기
                ch = content.Substring(idxs + 3, idxe - idxs - 3);
                
                // A paragraph is an image if it contains <img>, otherwise bold if it contains <b>,
                // otherwise plain text; the first match wins, so a paragraph with both an image
                // and bold text shows only the image.
                if (ch.ToLower().IndexOf("<img>") > -1)
                {
                    //이미지 자료
                    idxs = content.ToLower().IndexOf("<img>", idxs + 1);
                    // The URL is the trimmed text between the first <img> after the paragraph
                    // start and the next </img>; an empty URL adds nothing and leaves py
                    // unchanged.
                    idxe = content.ToLower().IndexOf("</img>", idxs + 5);
                    imgurl = content.Substring(idxs + 5, idxe - idxs - 5).Trim();

                        if (imgurl != string.Empty)
                        {
                            pb = new PictureBox();
                            // Pictures are downloaded only when image view is on globally or for
                            // this page; otherwise the clickable placeholder is shown.
                            if (CodeLib.IsImageView || CodeLib.isCurrentPageImageView)
                            {
                                try
                                {
                                    req = WebRequest.Create(imgurl);
                                    fs = req.GetResponse().GetResponseStream();

                                    // The outer Bitmap copies the decoded image so it no longer
                                    // depends on the response stream, which the finally block
                                    // closes.
                                    pb.Image = new Bitmap(new Bitmap(fs));
                                    int w = pb.Image.Width;
                                    int h = pb.Image.Height;
                                    // Width is capped at 460 and the picture is centred in the 480
                                    // px control: a 300 px image gets x = 90, and an 800 px one
                                    // becomes 460 wide at x = 10. Height is kept, so StretchImage
                                    // draws the whole picture into w x h.
                                    if (w > 460)
                                    {
                                        w = 460;
                                    }
                                    pb.Location = new Point((480 - w) / 2, py);
                                    pb.Name = "pb_" + py.ToString();
                                    pb.SizeMode = PictureBoxSizeMode.StretchImage;
                                    pb.ClientSize = new System.Drawing.Size(w, h);
                                    pb.MouseDown += new MouseEventHandler(mainForm.pnlArticleView_MouseDown);
                                    pb.MouseMove += new MouseEventHandler(mainForm.pnlArticleView_MouseMove);
                                    pb.Click += new EventHandler(pb_Click);
                                    this.Controls.Add(pb);
                                    py = py + h + 10;
                                      
                                }
                                catch (OutOfMemoryException om)
                                {
                                    // Out-of-memory is reported once per build. The first one
                                    // stops the loading indicator, shows a message box and logs
                                    // the error; later ones are swallowed and their pictures
                                    // skipped.
                                    if (!isShowErrorMsg)
                                    {
                                        
                                        if (mainForm.loading != null)
                                        {
                                            mainForm.loading.Stop();
                                        }
                                        
                                        MessageBox.Show("사용가능한 메모리가 부족하여 일부 이미지를 표시할 수 없습니다.");
                                        SetErrorMessage.SetError(CodeLib.CURRENT_NSID, "ArticleView", om.Message);
                                        isShowErrorMsg = true;
                                    }
                                }
                                catch (Exception e1)
                                {
                                    // Any other failure is logged each time; the picture box is
                                    // not added and py stays put, so the next block takes its
                                    // place.
                                    SetErrorMessage.SetError(CodeLib.CURRENT_NSID, "ArticleView", e1.Message);
                                }
                                finally
                                {
                                    if (fs != null)
                                        fs.Close();
                                }
                            }
                            else
                            {
                                // Placeholder path: same layout as a downloaded picture but with
                                // the shared noimage bitmap, plus a Click handler that lets the
                                // user turn image view on for this page.
                                pb.Image = noimage;
                                int w = pb.Image.Width;
                                int h = pb.Image.Height;
                                if (w > 460)
                                {
                                    w = 460;
                                }
                                pb.Location = new Point((480 - w) / 2, py);
                                pb.Name = "pb_" + py.ToString();
                                pb.SizeMode = PictureBoxSizeMode.StretchImage;
                                pb.ClientSize = new System.Drawing.Size(w, h);
                                pb.MouseDown += new MouseEventHandler(mainForm.pnlArticleView_MouseDown);
                                pb.MouseMove += new MouseEventHandler(mainForm.pnlArticleView_MouseMove);
                                pb.Click += new EventHandler(pb_Click);
                                this.Controls.Add(pb);
                                py = py + h + 10;
                            }
                        }
                }
                else if (ch.ToLower().IndexOf("<b>") > -1)
                {
                    //굵게 이미지 생성
                    idxs = content.ToLower().IndexOf("<b>", idxs + 1);
                    // Bold paragraph: only the text between the first <b> after the paragraph
                    // start and the next </b> is drawn, in 9 pt bold Tahoma; text in the paragraph
                    // outside those tags is not shown.
                    idxe = content.ToLower().IndexOf("</b>", idxs + 3);
                    text = (content.Substring(idxs + 3, idxe - idxs - 3));
                    content_text = text;

                    if (content_text.Trim() != string.Empty)
                    {
                        pb = new PictureBox();
                        pb.Image = GetStringImage(content_text, CodeLib.GetHeight(content_text), "Tahoma", 9f, FontStyle.Bold);
                        pb.Location = new Point(10, py);
                        pb.Name = "pb_" + py.ToString();
                        pb.SizeMode = PictureBoxSizeMode.StretchImage;
                        pb.ClientSize = pb.Image.Size;
                        pb.MouseDown += new MouseEventHandler(mainForm.pnlArticleView_MouseDown);
                        pb.MouseMove += new MouseEventHandler(mainForm.pnlArticleView_MouseMove);
                        this.Controls.Add(pb);
                        py = py + pb.ClientSize.Height + 10;
                    }
                }
                else
                {
                    //일반이미지 생성
                    content_text = CodeLib.GetText(ch);
                    // Plain paragraph: the raw paragraph text goes through CodeLib.GetText before
                    // its height is measured, then it is drawn in 9 pt regular Tahoma; a blank
                    // result adds nothing.
                    if (content_text.Trim() != string.Empty){
                        pb = new PictureBox();
                        pb.Image = GetStringImage(content_text, CodeLib.GetHeight(content_text), "Tahoma", 9f, FontStyle.Regular);
                        pb.Location = new Point(10, py);
                        pb.Name = "pb_" + py.ToString();
                        pb.SizeMode = PictureBoxSizeMode.StretchImage;
                        pb.ClientSize = pb.Image.Size;
                        pb.MouseDown += new MouseEventHandler(mainForm.pnlArticleView_MouseDown);
                        pb.MouseMove += new MouseEventHandler(mainForm.pnlArticleView_MouseMove);
                        this.Controls.Add(pb);
                        py = py + pb.ClientSize.Height + 10;
                    }
                }
                
            }
            this.Height =  py;
        }

        /// <summary>
        /// Placeholder click: when neither image mode is on, asks whether to show this page's
        /// images. On Yes it sets CodeLib.isCurrentPageImageView, starts the main form's worker
        /// thread, calls mainForm.GetArticleView and then stops the loading indicator. The flag
        /// stays set while GetArticleInfo finds the cached dataset for the same NSID; fetching
        /// another article clears it.
        /// </summary>
        private void pb_Click(object sender, EventArgs e)
        {
            if (!CodeLib.IsImageView && !CodeLib.isCurrentPageImageView)
            {
                DialogResult result = MessageBox.Show("현재 페이지의 이미지를 보시겠습니까?", "이미지 보기모드 변경",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                if (result == DialogResult.Yes)
                {
                    CodeLib.isCurrentPageImageView = true;
                    MessageBox.Show("변경되었습니다.");
                    mainForm.oProgressThread = new System.Threading.Thread(new System.Threading.ThreadStart(mainForm.WorkerThreadFunction));
                    mainForm.oProgressThread.Start();
                    mainForm.GetArticleView();

                    if (mainForm.loading != null)
                    {
                        mainForm.loading.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// Finalizer path passes false, so Dispose(bool) skips the components container and only
        /// runs the base cleanup.
        /// </summary>
        ~ArticleView()
        {

            Dispose(false);

        }
        /// <summary>
        /// Explicit IDisposable implementation: full disposal, then SuppressFinalize so the
        /// finalizer does not run as well.
        /// </summary>
        void System.IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Offline builder: same layout as GetArticle, but the title and content come from the
        /// article's XML file read as plain text, and images load from the article's local folder.
        /// A missing file returns with no controls and the height unchanged.
        /// </summary>
        private void GetOfflineArticle()
        {
            this.Controls.Clear();

            mainForm.menuTop1.nPageState = 2;
            // The online cache in CodeLib.dsArticleView is neither read nor changed on this path.
            string str = GetOfflineArticleInfo(CodeLib.CURRENT_CATEGORY, CodeLib.CURRENT_NSID);
            if (str == null)
            {
                return;
            }

            string content = string.Empty;
            string title = string.Empty;
            string imgurl = string.Empty;
            string content_text = string.Empty;
            int idxs = 0;
            int idxe = 0;
            int tag_start = 0;
            string ch = string.Empty;
            // tag_start is the opening tag's length (7 for <title>, 9 for <content>). For
            // "<title>Hi</title>", idxs is 0 and idxe is 9, so the length 9 - 0 - 7 = 2 gives
            // "Hi". An empty or absent pair gives a length below 1 and an empty string. These tags
            // are matched case-sensitively, unlike the paragraph tags.
            tag_start = 7;
            idxs = str.IndexOf("<title>");
            idxe = str.IndexOf("</title>", idxs + tag_start);
            if (idxe - idxs - tag_start < 1)
            {
                title = "";
            }
            else
            {
                title = str.Substring(idxs + tag_start, idxe - idxs - tag_start); 
            }
            tag_start = 9;
            idxs = str.IndexOf("<content>");
            idxe = str.IndexOf("</content>", idxs + tag_start);
            if (idxe - idxs - tag_start < 1){
                content = "";
            }
            else
            {
                content = str.Substring(idxs + tag_start, idxe - idxs - tag_start);
            }
            
            //제목 설정
            idxs = 0;
            int py = 10;
            text = CodeLib.GetTitleText(title);
            pb = new PictureBox();
            pb.Image = GetStringImage(text, CodeLib.GetTitleHeight(text), "Tahoma", 11f, FontStyle.Bold);
            
            pb.Location = new Point(10, py);
            pb.Name = "pb_" + py.ToString();
            pb.SizeMode = PictureBoxSizeMode.StretchImage;
            pb.ClientSize = pb.Image.Size;
            pb.MouseDown += new MouseEventHandler(mainForm.pnlArticleView_MouseDown);
            pb.MouseMove += new MouseEventHandler(mainForm.pnlArticleView_MouseMove);
            this.Controls.Add(pb);
            py = py + pb.ClientSize.Height + 10;

            // Same paragraph walk and classification as in GetArticle.
            for (; idxs > -1; idxs++)
            {
                idxs = content.ToLower().IndexOf("<p>", idxs);
                if (idxs < 0) {
                    this.Height =  py;
                    return;
                } 
                idxe = content.ToLower().IndexOf("</p>", idxs + 1);
                //Paragraph 읽기
                ch = content.Substring(idxs + 3, idxe - idxs - 3);
                
                if (ch.ToLower().IndexOf("<img>") > -1) {
                    //이미지 자료
                    idxs = content.ToLower().IndexOf("<img>", idxs + 1);
                    idxe = content.ToLower().IndexOf("</img>", idxs + 5);
                    imgurl = content.Substring(idxs + 5, idxe - idxs - 5).Trim();
                    if (imgurl != string.Empty)
                    {
                        // The local file name is the URL's last path segment, looked up under
                        // DefaultDirectory + category\nsid\; a URL without '/' uses the whole
                        // string.
                        string imageFile = imgurl.Substring(imgurl.LastIndexOf('/') + 1);
                        pb = new PictureBox();
                            
                        try
                        {
                            // Copying into a second Bitmap detaches the picture from the file
                            // stream it was decoded from.
                            pb.Image = new Bitmap(new Bitmap(System.IO.File.OpenRead(CodeLib.DefaultDirectory + 
                                CodeLib.CURRENT_CATEGORY + @"\" + 
                                CodeLib.CURRENT_NSID + @"\" + imageFile)));
                            int w = pb.Image.Width;
                            int h = pb.Image.Height;
                            if (w > 460)
                            {
                                w = 460;
                            }
                            pb.Location = new Point((480 - w) / 2, py);
                            pb.Name = "pb_" + py.ToString();
                            pb.SizeMode = PictureBoxSizeMode.StretchImage;
                            pb.ClientSize = new System.Drawing.Size(w, h);
                            pb.MouseDown += new MouseEventHandler(mainForm.pnlArticleView_MouseDown);
                            pb.MouseMove += new MouseEventHandler(mainForm.pnlArticleView_MouseMove);
                            this.Controls.Add(pb);
                            py = py + h + 10;
                                
                        }
                        catch
                        {
                            // Any failure to open or decode the file falls back to the
                            // placeholder; offline placeholders get no Click handler, and nothing
                            // is logged.
                            pb.Image = noimage;
                            int w = pb.Image.Width;
                            int h = pb.Image.Height;
                            if (w > 460)
                            {
                                w = 460;
                            }
                            pb.Location = new Point((480 - w) / 2, py);
                            pb.Name = "pb_" + py.ToString();
                            pb.SizeMode = PictureBoxSizeMode.StretchImage;
                            pb.ClientSize = new System.Drawing.Size(w, h);
                            pb.MouseDown += new MouseEventHandler(mainForm.pnlArticleView_MouseDown);
                            pb.MouseMove += new MouseEventHandler(mainForm.pnlArticleView_MouseMove);
                            this.Controls.Add(pb);
                            py = py + h + 10;
                        }
                        
                    }
                }
                else if (ch.ToLower().IndexOf("<b>") > -1)
                {
                    //굵게 이미지 생성
                    idxs = content.ToLower().IndexOf("<b>", idxs + 1);
                    idxe = content.ToLower().IndexOf("</b>", idxs + 3);
                    text = (content.Substring(idxs + 3, idxe - idxs - 3));
                    content_text = text;
                   
                    if (content_text.Trim() != string.Empty)
                    {
                        pb = new PictureBox();
                        pb.Image = GetStringImage(content_text, CodeLib.GetHeight(content_text), "Tahoma", 9f, FontStyle.Bold);

                        pb.Location = new Point(10, py);
                        pb.Name = "pb_" + py.ToString();
                        pb.SizeMode = PictureBoxSizeMode.StretchImage;
                        pb.ClientSize = pb.Image.Size;
                        pb.MouseDown += new MouseEventHandler(mainForm.pnlArticleView_MouseDown);
                        pb.MouseMove += new MouseEventHandler(mainForm.pnlArticleView_MouseMove);
                        this.Controls.Add(pb);
                        py = py + pb.ClientSize.Height + 10;
                    }
                }
                else
                {
                    //일반이미지 생성
                    content_text = CodeLib.GetText(ch);
                    if (content_text.Trim() != string.Empty){
                        pb = new PictureBox();

                        pb.Image = GetStringImage(content_text, CodeLib.GetHeight(content_text), "Tahoma", 9f, FontStyle.Regular);
                        
                        pb.Location = new Point(10, py);
                        pb.Name = "pb_" + py.ToString();
                        pb.SizeMode = PictureBoxSizeMode.StretchImage;
                        pb.ClientSize = pb.Image.Size;
                        pb.MouseDown += new MouseEventHandler(mainForm.pnlArticleView_MouseDown);
                        pb.MouseMove += new MouseEventHandler(mainForm.pnlArticleView_MouseMove);
                        this.Controls.Add(pb);
                        py = py + pb.ClientSize.Height + 10;
                    }
                }
                
            }
            this.Height =  py;
            
        }

        /// <summary>
        /// Returns the whole text of &lt;nsid&gt;.xml in the category folder, or null if there is
        /// no such file. CreateDirectory creates the folder if needed and returns it either way, so
        /// a missing category yields an empty listing rather than an exception. The file name
        /// comparison is exact and case-sensitive.
        /// </summary>
        private string GetOfflineArticleInfo(string category, string nsid)
        {
            
            System.IO.DirectoryInfo dir = System.IO.Directory.CreateDirectory(
                CodeLib.DefaultDirectory + category);
            System.IO.FileInfo[] fileInfo = dir.GetFiles("*.xml");
            for (int i = 0; i < fileInfo.Length; i++)
            {
                if (fileInfo[i].Name == nsid + ".xml")
                {
                    System.IO.StreamReader fileReader = fileInfo[i].OpenText();
                    string strFile = fileReader.ReadToEnd();
                    fileReader.Close();
                    return strFile;
                }
                
            }
            return null;
        }
        

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only on explicit disposal; the finalizer path goes
            // straight to the base class.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // ArticleView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "ArticleView";
            this.Size = new System.Drawing.Size(480, 571);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
