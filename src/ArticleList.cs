/*
 * Renders one page of an article or photo list into a single off-screen bitmap, shows it in
 * pictureBox1, and adds previous/next buttons below it. The constructor and both button handlers
 * choose a renderer from CodeLib.IsOfflineMode and CodeLib.CURRENT_CATEGORY. Online renderers get
 * a DataSet from GetDataSet, which reuses a per-category copy kept in CodeLib for up to 600
 * seconds; offline renderers read paged XML files from CodeLib.DefaultDirectory. The renderers
 * record article ids in slot order in CodeLib.NSID_LIST and keep the bitmap's Graphics in g, so
 * SetRegion and SetPhotoRegion can later draw a selection outline onto the same bitmap. Paging
 * state lives in CodeLib.ARTICLE_PAGENUMBER and CodeLib.PREV_CAGEGORY, and the renderers reset the
 * page to 1 when the category has changed since the previous render.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Xml.Xsl;
using System.Data;
using System.Reflection;
using System.Threading;

namespace SeldeVel
{
	/// <summary>
	/// A user control whose only designer child is pictureBox1; everything visible except the
	/// paging buttons is painted into the bitmap held in image.
	/// </summary>
	public class ArticleList : System.Windows.Forms.UserControl, IDisposable
	{
		/// <summary>
		/// Designer container, released in Dispose(bool).
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Shows image; a render resizes it to the bitmap's size so the whole drawn page is visible
		/// inside the owning panel.
		/// </summary>
		internal System.Windows.Forms.PictureBox pictureBox1;		

        #region Variables
        /// <summary>
        /// Owning form; supplies articleService for online fetches, menuTop1 for the page
        /// indicator, loading for the progress indicator and pnlArticleList for resetting the
        /// scroll position.
        /// </summary>
        private SeldeVel mainForm;
		/// <summary>
		/// Off-screen canvas for the current page, rebuilt on each render with a height of 105
		/// pixels per slot, or fixed at 480 x 650 for the photo grid.
		/// </summary>
		private Image image;
		/// <summary>
		/// Graphics over image, kept after rendering so the outline methods draw into the same
		/// bitmap; SetRegion and SetPhotoRegion do nothing while it is null.
		/// </summary>
		private Graphics g;
		private DataSet ds;
		/// <summary>
		/// Last thumbnail request and its response stream; fs is closed in the finally block after
		/// each download attempt.
		/// </summary>
		private WebRequest req;
		private Stream fs;
		/// <summary>
		/// Paging buttons, disposed and recreated by the paged renderers; their picture boxes raise
		/// btnPrev_Click and btnNext_Click.
		/// </summary>
		private btnPrev btnPrev;
		private btnNext btnNext;
		/// <summary>
		/// Online page count: the value in Tables[0].Rows[0][1] capped at
		/// CodeLib.ARTICLE_MAXPAGENUMBER, so a reported 25 with a cap of 20 gives 20.
		/// </summary>
		private int nMaxPageNumber;
		/// <summary>
		/// One pen per slot, sized to the slot count at render time; the outline methods loop over
		/// its length, so it also fixes how many outlines are drawn.
		/// </summary>
		private Pen[] pens;		
		/// <summary>
		/// Separator drawn above each row after the first, and below it the placeholder drawn when
		/// a row has no thumbnail; both are loaded from embedded resources in the main constructor.
		/// </summary>
		private Bitmap line;
		private Bitmap noimage;
		private Rectangle destRect;
		private RectangleF r;
		/// <summary>
		/// Colour-key attributes: the thumbnail's top-left pixel colour is drawn as transparent.
		/// </summary>
		private System.Drawing.Imaging.ImageAttributes attr;
		/// <summary>
		/// Set after the first out-of-memory message, so later failures on this control are not
		/// shown again.
		/// </summary>
		private bool isErrorMsgView;
		/// <summary>
		/// Closed five-point outline with the first corner repeated, passed to DrawLines.
		/// </summary>
		private Point[] point;
		#endregion
		#region Offline Variables
		/// <summary>
		/// Number of XML files found for the offline category by GetArticleList(string); the
		/// offline page count is derived from it as (n - 1) / OfflinePageSize + 1.
		/// </summary>
		private int n_TotalPageNumber;
		#endregion

		#region properties
		/// <summary>
		/// Read by the click handlers to refuse paging past either end; set only when a renderer
		/// creates buttons.
		/// </summary>
		private bool isLastPage;
		private bool isFirstPage;
		#endregion
		///<summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the designer container and the current canvas with its Graphics.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
				if (g != null)
					g.Dispose();
				if (image != null)
					image.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Designer layout: the picture box starts at 480 x 571 and the renderers resize it to fit
		/// the drawn page.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.None;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(480, 571);
			// 
			// ArticleList
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.pictureBox1);
			this.Name = "ArticleList";
			this.Size = new System.Drawing.Size(480, 571);
			this.ResumeLayout(false);
		}
		#region funtions
		/// <summary>
		/// Returns the DataSet for CodeLib.CURRENT_CATEGORY and page CodeLib.ARTICLE_PAGENUMBER,
		/// reusing the category's copy in CodeLib when it was fetched within the last 600 seconds
		/// for the same page. It sets CodeLib.IsImageCache to tell the caller whether the
		/// thumbnails cached for that category still match the rows.
		/// </summary>
		private DataSet GetDataSet()
		{
			// 2007.12.12 
			// dataset로 리턴하는 방식으로 전환
			DataSet ds = null;
			bool b;
			// The five text categories share one pattern with their own CodeLib fields; 포토 differs
			// only in calling ArticlePhotoListPaging with a page size of 12.
			switch (CodeLib.CURRENT_CATEGORY)
			{
				case "Today" :
                    // Age test: a copy fetched 300 seconds ago is reused, one fetched 601 seconds
                    // ago is not. The timestamp moves only on a fetch, so reuse never extends the
                    // 600-second window.
                    b = ((DateTime.Now - CodeLib.dateTodayCaching).TotalSeconds > 600) ? true : false;
					// A missing copy or a different page also forces a fetch; moving to another
					// page refetches even inside the window, and that fetch replaces the cached
					// page.
					if ((b || CodeLib.dsToday == null || CodeLib.ARTICLE_PAGENUMBER != CodeLib.nTodayPage))
					{
						ds = mainForm.articleService.ArticleListPaging(CodeLib.CURRENT_CATEGORY, CodeLib.ARTICLE_PAGENUMBER, CodeLib.ARTICLE_PAGECOUNT);
						// Fresh rows: the renderers allocate a new thumbnail array when this flag
						// is false.
						CodeLib.IsImageCache = false;
                        CodeLib.dateTodayCaching = DateTime.Now;
					}
					else
					{
						ds = CodeLib.dsToday;
						// Same rows as the cached thumbnails, so the renderer may reuse them by
						// slot index.
						CodeLib.IsImageCache = true;
					}
					
					// Stored in both branches so the cache and its page number describe the last
					// returned DataSet.
					CodeLib.dsToday = ds;
					CodeLib.nTodayPage = CodeLib.ARTICLE_PAGENUMBER;
					break;
				case "스포츠" :
                    b = ((DateTime.Now - CodeLib.dateSportsCaching).TotalSeconds > 600) ? true : false;
					if ((b || CodeLib.dsSports == null || CodeLib.ARTICLE_PAGENUMBER != CodeLib.nSportsPage))
					{
						ds = mainForm.articleService.ArticleListPaging(CodeLib.CURRENT_CATEGORY, CodeLib.ARTICLE_PAGENUMBER, CodeLib.ARTICLE_PAGECOUNT);
						CodeLib.IsImageCache = false;
                        CodeLib.dateSportsCaching = DateTime.Now;
					}
					else
					{
						ds = CodeLib.dsSports;
						CodeLib.IsImageCache = true;
					}
					CodeLib.dsSports = ds;
					CodeLib.nSportsPage = CodeLib.ARTICLE_PAGENUMBER;
					break;
				case "연예" :
                    b = ((DateTime.Now - CodeLib.dateEntCaching).TotalSeconds > 600) ? true : false;
					if ((b || CodeLib.dsEnt == null || CodeLib.ARTICLE_PAGENUMBER != CodeLib.nEntPage))
					{
						ds = mainForm.articleService.ArticleListPaging(CodeLib.CURRENT_CATEGORY, CodeLib.ARTICLE_PAGENUMBER, CodeLib.ARTICLE_PAGECOUNT);
						CodeLib.IsImageCache = false;
                        CodeLib.dateEntCaching = DateTime.Now;
					}
					else
					{
						ds = CodeLib.dsEnt;
						CodeLib.IsImageCache = true;
					}
					CodeLib.dsEnt = ds;
					CodeLib.nEntPage = CodeLib.ARTICLE_PAGENUMBER;
					break;
				case "라이프" :
                    b = ((DateTime.Now - CodeLib.dateLifeCaching).TotalSeconds > 600) ? true : false;
					if ((b || CodeLib.dsLife == null || CodeLib.ARTICLE_PAGENUMBER != CodeLib.nLifePage))
					{
						ds = mainForm.articleService.ArticleListPaging(CodeLib.CURRENT_CATEGORY, CodeLib.ARTICLE_PAGENUMBER, CodeLib.ARTICLE_PAGECOUNT);
						CodeLib.IsImageCache = false;
                        CodeLib.dateLifeCaching = DateTime.Now;
					}
					else
					{
						ds = CodeLib.dsLife;
						CodeLib.IsImageCache = true;
					}
					CodeLib.dsLife = ds;
					CodeLib.nLifePage = CodeLib.ARTICLE_PAGENUMBER;
					break;
				case "시사정치" :
                    b = ((DateTime.Now - CodeLib.dateIssuesCaching).TotalSeconds > 600) ? true : false;
					if ((b || CodeLib.dsIssues == null || CodeLib.ARTICLE_PAGENUMBER != CodeLib.nIssuesPage))
					{
						ds = mainForm.articleService.ArticleListPaging(CodeLib.CURRENT_CATEGORY, CodeLib.ARTICLE_PAGENUMBER, CodeLib.ARTICLE_PAGECOUNT);
						CodeLib.IsImageCache = false;
                        CodeLib.dateIssuesCaching = DateTime.Now;
					}
					else
					{
						ds = CodeLib.dsIssues;
						CodeLib.IsImageCache = true;
					}
					CodeLib.dsIssues = ds;
					CodeLib.nIssuesPage = CodeLib.ARTICLE_PAGENUMBER;
					break;
				case "포토" :
                    b = ((DateTime.Now - CodeLib.datePhotoCaching).TotalSeconds > 600) ? true : false;
					if ((b || CodeLib.dsPhoto == null || CodeLib.ARTICLE_PAGENUMBER != CodeLib.nPhotoPage))
					{
						// Photo pages are requested in twelves, which fill the 3-column, 4-row
						// grid drawn by GetPhotoList.
						ds = mainForm.articleService.ArticlePhotoListPaging(CodeLib.ARTICLE_PAGENUMBER, 12);
						CodeLib.IsImageCache = false;
                        CodeLib.datePhotoCaching = DateTime.Now;
					}
					else
					{
						ds = CodeLib.dsPhoto;
						CodeLib.IsImageCache = true;
					}
					CodeLib.dsPhoto = ds;
					CodeLib.nPhotoPage = CodeLib.ARTICLE_PAGENUMBER;
					break;
			}
			
			// Null when the category is none of the six listed.
			return ds;
		}
		#endregion

		#region event handlers
		/// <summary>
		/// Scratch points for outline corners, shared by the four outline methods.
		/// </summary>
		private Point pPoint = Point.Empty;
		private Point p1 = Point.Empty;
		private Point p2 = Point.Empty;
		private Point p3 = Point.Empty;
		private Point p4 = Point.Empty;
		/// <summary>
		/// Designer constructor; builds the picture box only and renders nothing.
		/// </summary>
		public ArticleList()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Stops the loading indicator, shows a notice about view modes, and switches the main form
		/// back to its main panel.
		/// </summary>
		void ViewAlert()
		{		
            if (mainForm.loading != null)
            {
                mainForm.loading.Stop();
			}
			MessageBox.Show("[텍스트 보기] 또는 [이미지+텍스트 보기] 모드에서 선택가능한 카테고리입니다.\r\n보기를 원하시면 설정페이지에서 모드를 변경해 주시기 바랍니다.");
			mainForm.SetPanelView((int)Program.enumPanel.Main);
		}

		/// <summary>
		/// Main constructor: loads the separator and placeholder images, then renders the current
		/// category and page at once, so CodeLib.CURRENT_CATEGORY and CodeLib.IsOfflineMode must be
		/// set before construction.
		/// </summary>
		public ArticleList(SeldeVel main) : this()
		{
			mainForm = main;
			line = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.line.jpg"));
			noimage = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.noimage.jpg"));
			// 2007.12.12
            // 순서변경 : Today, 포토, 일반 컨텐츠
            if (CodeLib.IsOfflineMode)
            {
                // Offline, only 포토 uses the grid renderer; every other category, including Today,
                // goes through the paged XML list.
                if (CodeLib.CURRENT_CATEGORY == "포토")
                {
                    GetOfflinePhotoList();
                }
                else
                {
                    this.GetOfflineArticleList(CodeLib.CURRENT_CATEGORY);
                }
            }
            else
            {
                //Today 이면
                if (CodeLib.CURRENT_CATEGORY == "Today")
                {
                    // Online, Today uses the block layout without paging buttons, 포토 the grid, and
                    // other categories the paged list.
                    GetArticleTodayList();
                }
                else if (CodeLib.CURRENT_CATEGORY == "포토")
                {
                    GetPhotoList();
                }
                else
                {
                    GetArticleList();
                }
            }
		}
		#endregion
		/// <summary>
		/// Fills the control's background with white without calling the base implementation.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			e.Graphics.Clear(Color.White);
		}
		
		/// <summary>
		/// Draws every table of the Today DataSet as one vertical list of 105-pixel slots, without
		/// paging buttons. Slots are grouped per table, so a table with fewer rows than its block
		/// leaves blank slots before the next table starts.
		/// </summary>
		void GetArticleTodayList()
		{
			// A category switch restarts paging from 1 before the fetch, and PREV_CAGEGORY is
			// updated so later pages of the same category keep their number.
			if (CodeLib.PREV_CAGEGORY != CodeLib.CURRENT_CATEGORY)
				CodeLib.ARTICLE_PAGENUMBER = 1;

			CodeLib.PREV_CAGEGORY = CodeLib.CURRENT_CATEGORY;
			ds = GetDataSet();
			string nsid = string.Empty;
			string imgURL = string.Empty;
			string title = string.Empty;

			// 2007.12.12
			// ds에서 변경
			mainForm.menuTop1.nPageState = 3;			
			// The arrays hold a block of ARTICLE_PAGECOUNT / 4 + 1 slots for each table (see below).
			int nSize = ds.Tables.Count * (CodeLib.ARTICLE_PAGECOUNT / 4 + 1);

			// Worked size: with ARTICLE_PAGECOUNT 12 the block is 12 / 4 + 1 = 4 slots, so three
			// tables give 12 slots and a 480 x 1310 bitmap (12 * 105 + 50).
			CodeLib.NSID_LIST = new string[nSize];
			image = new Bitmap(480, nSize * 105 + 50);
			g = Graphics.FromImage(image);
			g.Clear(Color.Transparent);
			int i = 0;
			// Pens sized to the slot count, so SetRegion can outline any slot, including blank
			// ones.
			pens = new Pen[nSize];
			// Fresh rows get a fresh thumbnail array; cached rows keep the bitmaps stored by slot
			// index on the previous render.
			if (!CodeLib.IsImageCache)
				CodeLib.bmToday = new Bitmap[nSize];
			
			// 2007.12.12
			// 자료구조가 바뀜 - 2007.12.12 
			// (dataset 오브젝트 내의 Tables[0] 이  기사리스트 )
			// 2차원 배열로 변경
			if (ds != null && ds.Tables.Count > 0)
			{

                for (int j = 0; j < ds.Tables.Count; j++)
                {
                    for (int k = 0; k < ds.Tables[j].Rows.Count; k++)
                    {


                        nsid = Convert.ToString(ds.Tables[j].Rows[k]["nsid"]);
                        imgURL = Convert.ToString(ds.Tables[j].Rows[k]["imageThumbURL"]);
                        title = Convert.ToString(ds.Tables[j].Rows[k]["title"]);

                        Bitmap tb = null;
                        // Slot index for row k of table j: row 2 of table 1 with a block of 4
                        // lands in slot 6 and is drawn at y = 6 * 105 + 20 = 650.
                        i = k + j * (CodeLib.ARTICLE_PAGECOUNT / 4 + 1);
                        // NSID_LIST is indexed by slot, matching the index SetRegion receives;
                        // unfilled slots stay null.
                        CodeLib.NSID_LIST[i] = nsid;
                        // Thumbnails are fetched only in image view and only for rows with a
                        // non-blank URL; otherwise the placeholder is drawn.
                        if (CodeLib.IsImageView && imgURL.Trim() != string.Empty)
                        {
                            try
                            {
                                // A cached slot is reused only when the earlier render stored a
                                // bitmap there; a slot left null by a failed download is fetched
                                // again.
                                if (CodeLib.IsImageCache && CodeLib.bmToday[i] != null)
                                {
                                    tb = CodeLib.bmToday[i];
                                }
                                else
                                {
                                    req = WebRequest.Create(imgURL);
                                    fs = req.GetResponse().GetResponseStream();
                                    tb = new Bitmap(fs);
                                    CodeLib.bmToday[i] = tb;
                                }
                            }
                            catch (OutOfMemoryException cme)
                            {
                                // On out of memory the loading indicator is stopped, the message
                                // shown and the nsid logged, once per control; the row then shows
                                // the placeholder. Any other failure also leaves tb null, without
                                // a message.
                                if (!isErrorMsgView)
                                {
                                    if (mainForm.loading != null)
                                    {
                                        mainForm.loading.Stop();
                                    }
                                    System.Windows.Forms.MessageBox.Show("사용가능한 메모리가 부족하여 일부 이미지를 표시할 수 없습니다.");
                                    SetErrorMessage.SetError(nsid, "ArticleList", cme.Message);
                                    isErrorMsgView = true;
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                            finally
                            {
                                // Closes the response stream after the decode attempt.
                                if (fs != null)
                                    fs.Close();
                            }
                        }
                        // Separators sit 5 pixels into each slot from the second on; slot 0 has
                        // none.
                        if (i > 0)
                        {
                            g.DrawImage(line, 20, i * 105 + 5);
                        }
                        if (CodeLib.IsImageView && tb != null)
                        {
                            // Keying the top-left pixel's colour to transparent lets a thumbnail's
                            // solid background show the page beneath it.
                            attr = new System.Drawing.Imaging.ImageAttributes();
                            attr.SetColorKey(tb.GetPixel(0, 0), tb.GetPixel(0, 0));

                            // Thumbnails are scaled to 99 x 74 at x = 10, 20 pixels into the slot,
                            // inside the outline SetRegion draws from 14 to 99 pixels into it.
                            destRect = new Rectangle(10, i * 105 + 20, 99, 74);
                            g.DrawImage(tb, destRect, 0, 0, tb.Width, tb.Height, GraphicsUnit.Pixel, attr);
                        }
                        else
                        {
                            // The placeholder is drawn at its own size.
                            g.DrawImage(noimage, 10, i * 105 + 20);
                        }

                        // Title box to the right of the thumbnail; the text goes through
                        // CodeLib.GetText and is then shortened by CodeLib.GetShortText with a
                        // limit of 68.
                        r = new RectangleF(120, i * 105 + 26, 350, 62);
                        using (Font font = new Font("Tahoma", 9, FontStyle.Bold))
                        using (SolidBrush brush = new SolidBrush(Color.Black))
                            g.DrawString(CodeLib.GetShortText(CodeLib.GetText(title), 68), font, brush, r);
                    }
                }
			}
			else		// 2007.12.12
			{
				// No tables: a single message is drawn where slot 0's title would go.
				r = new RectangleF(120, i*105+26, 350, 62);
				g.DrawString("데이터가 없습니다.", new Font("Tahoma", 9, FontStyle.Bold), new SolidBrush(Color.Black), r);
			}
            // Sizes the picture box and the control to the full bitmap; Today reserves no button
            // area.
            pictureBox1.Image = image;
            pictureBox1.Size = image.Size;			
            this.Height = image.Height;
		}
        /// <summary>
        /// Stores a thumbnail in the cache array of one of the four text categories; any other
        /// category is ignored. The array must already exist, which SetImageInit provides on a
        /// fresh fetch.
        /// </summary>
        void SetImage(string category, Bitmap b, int index)
        {
            switch (category)
            {
                case "연예":
                    CodeLib.bmEnt[index] = b;
                    break;
                case "스포츠":
                    CodeLib.bmSports[index] = b;
                    break;
                case "라이프":
                    CodeLib.bmLife[index] = b;
                    break;
                case "시사정치":
                    CodeLib.bmIssues[index] = b;
                    break;
            }
        }
        /// <summary>
        /// Reads the thumbnail cached for a text category at a row index; other categories return
        /// null, which the caller treats as a cache miss.
        /// </summary>
        Bitmap GetImage(string category, int index)
        {
            if (category == "연예")
                return CodeLib.bmEnt[index];
            else if (category == "스포츠")
                return CodeLib.bmSports[index];
            else if (category == "라이프")
                return CodeLib.bmLife[index];
            else if (category == "시사정치")
                return CodeLib.bmIssues[index];
            else return null;

        }

		// 2007.12.12
		void GetArticleList()
		{
			// The whole render runs in one try block; an exception anywhere, such as a DataSet
			// without the expected tables, ends the render with whatever was drawn so far.
			try
			{
			// The page resets to 1 on a category switch.
			if (CodeLib.PREV_CAGEGORY != CodeLib.CURRENT_CATEGORY)
				CodeLib.ARTICLE_PAGENUMBER = 1;
			CodeLib.PREV_CAGEGORY = CodeLib.CURRENT_CATEGORY;
			ds = GetDataSet();
			string nsid = string.Empty;
			string imgURL = string.Empty;
			string title = string.Empty;
			// The page count comes from the second column of the first row of Tables[0]; Tables[1]
			// holds the article rows.
			nMaxPageNumber = (Convert.ToInt32(ds.Tables[0].Rows[0][1]) > CodeLib.ARTICLE_MAXPAGENUMBER) ? CodeLib.ARTICLE_MAXPAGENUMBER : Convert.ToInt32(ds.Tables[0].Rows[0][1]);
			mainForm.menuTop1.nPageState = 1;			
			// Shows the current page out of the capped count in the top menu.
			mainForm.menuTop1.SetPageNumber(CodeLib.ARTICLE_PAGENUMBER, nMaxPageNumber);

            // One slot per article row; the bitmap adds 10 pixels below the last row for the
            // closing separator.
            int nSize = ds.Tables[1].Rows.Count;
			CodeLib.NSID_LIST = new string[nSize];
			image = new Bitmap(480, nSize * 105 + 10);


			
			g = Graphics.FromImage(image);
			g.Clear(Color.Transparent);
			int i = 0;

			pens = new Pen[nSize];
			// A fresh fetch replaces the category's thumbnail array with one sized to the new row
			// count; cached rows keep the existing array.
			if (!CodeLib.IsImageCache)
                SetImageInit(CodeLib.CURRENT_CATEGORY, nSize);
			if (ds != null && ds.Tables.Count > 0)
			{
				for(int j=0;  j < ds.Tables[1].Rows.Count ; j++)
				{
					nsid = Convert.ToString(ds.Tables[1].Rows[j]["nsid"]);
	   				imgURL = Convert.ToString(ds.Tables[1].Rows[j]["imageThumbURL"]);
					title = Convert.ToString(ds.Tables[1].Rows[j]["title"]);

					Bitmap tb = null;
					if (CodeLib.IsImageView && imgURL.Trim() != string.Empty)
					{
						try
						{
                            // On cached rows a missing entry is downloaded and stored; on fresh
                            // rows every thumbnail is downloaded and stored.
                            if (CodeLib.IsImageCache)
                            {
                                tb = GetImage(CodeLib.CURRENT_CATEGORY, j);
                                if (tb == null)
                                {
                                    req = WebRequest.Create(imgURL);
                                    fs = req.GetResponse().GetResponseStream();
                                    tb = new Bitmap(fs);
                                    SetImage(CodeLib.CURRENT_CATEGORY, tb, j);
                                }
                            }
                            else
                            {

                                req = WebRequest.Create(imgURL);

                                fs = req.GetResponse().GetResponseStream();
                                tb = new Bitmap(fs);
                               
                                SetImage(CodeLib.CURRENT_CATEGORY, tb, j);
                            }
						}
						catch (OutOfMemoryException oem)
						{
							if (!isErrorMsgView)
							{
                                if (mainForm.loading != null)
                                {
                                    mainForm.loading.Stop();
                                }							
								System.Windows.Forms.MessageBox.Show("사용가능한 메모리가 부족하여 일부 이미지를 표시할 수 없습니다.");
								SetErrorMessage.SetError(nsid, "ArticleList", oem.Message);
								isErrorMsgView = true;
							}
						}
						catch(Exception ex)
						{

						}
						finally
						{							
							if (fs != null)
								fs.Close();							
						}
					}

					// The slot index equals the row index here, so NSID_LIST[j] is the article
					// under outline j.
					i = j;

					CodeLib.NSID_LIST[i] = nsid;
					if (i > 0)
					{
						g.DrawImage(line, 20, i * 105 + 5);
					}
					if (CodeLib.IsImageView && tb != null)
					{                        
						attr = new System.Drawing.Imaging.ImageAttributes();
						attr.SetColorKey(tb.GetPixel(0, 0), tb.GetPixel(0, 0));

						destRect = new Rectangle(10, i * 105 + 20,99,74);
						g.DrawImage(tb, destRect, 0, 0, tb.Width, tb.Height, GraphicsUnit.Pixel , attr);
					}
					else
					{
						g.DrawImage(noimage, 10, i * 105 + 20);
					}

					r = new RectangleF(120, i * 105 + 26, 350, 62);
					// Titles go through CodeLib.GetTitleText here, while the Today list uses
					// CodeLib.GetText.
					g.DrawString(CodeLib.GetShortText(CodeLib.GetTitleText(title), 68), new Font("Tahoma", 9, FontStyle.Bold), new SolidBrush(Color.Black), r);
				}
					
				  // Closing separator below the last row at y = rows * 105 + 5; 10 rows put it at
				  // 1055, inside the 1060-pixel bitmap.
				  g.DrawImage(line, 20, ds.Tables[1].Rows.Count * 105 + 5);		
				  
			}
			else		// 2007.12.12
			{
				r = new RectangleF(120, i*105+26, 350, 62);
				g.DrawString("데이터가 없습니다.", new Font("Tahoma", 9, FontStyle.Bold), new SolidBrush(Color.Black), r);
			}
			
			pictureBox1.Image = image;
			pictureBox1.Size = image.Size;

			// Buttons from the previous render are disposed before a new pair is created.
			if (btnPrev!=null)
				this.btnPrev.Dispose();
			if(btnNext != null)
				this.btnNext.Dispose();
			
			// Buttons are created only when the page lies in 1..nMaxPageNumber; with 5 pages, page
			// 6 falls to the else branch below.
			if (CodeLib.ARTICLE_PAGENUMBER > 0 && CodeLib.ARTICLE_PAGENUMBER < (nMaxPageNumber+1))
            {
                this.btnPrev = new btnPrev("SeldeVel.Images.btn_Prev_off.jpg");
                // Buttons sit 15 pixels below the list, at x = 160 and x = 260.
                this.btnPrev.Location = new System.Drawing.Point(160, pictureBox1.Size.Height + 15);
                this.btnPrev.Name = "btnArticleListPrev";
                this.btnPrev.Size = new System.Drawing.Size(59, 54);
                this.btnPrev.pictureBox1.Click += new System.EventHandler(this.btnPrev_Click);
                this.btnPrev.Visible = true;
                this.Controls.Add(this.btnPrev);
                
                this.btnNext = new btnNext("SeldeVel.Images.btn_Next_off.jpg");
                this.btnNext.Location = new System.Drawing.Point(260, pictureBox1.Size.Height + 15);
                this.btnNext.Name = "btnArticleListNext";
                this.btnNext.Size = new System.Drawing.Size(59, 54);
                this.btnNext.pictureBox1.Click += new System.EventHandler(this.btnNext_Click);
                this.btnNext.Visible = true;
                this.Controls.Add(this.btnNext);

				// isFirstPage and isLastPage are read by btnPrev_Click and btnNext_Click to refuse
				// paging past either end.
				if (CodeLib.ARTICLE_PAGENUMBER > 1)
					isFirstPage = false;
				else
					isFirstPage = true;
				
				if (CodeLib.ARTICLE_PAGENUMBER < nMaxPageNumber)
					isLastPage = false;
				else
					isLastPage = true;

				// The extra 105 pixels of height hold the 54-pixel buttons.
				this.Height = image.Height + 105;
			}
			else if (CodeLib.ARTICLE_PAGENUMBER != 1)		// 2007.12.12
			{
				// When the page is out of range, the list restarts from page 1, redraws, and
				// scrolls the panel back to the top. Page 1 is out of range only when the service
				// reports no pages; that empty list stays as drawn.
				CodeLib.ARTICLE_PAGENUMBER = 1;
				
				// Renders page 1 again; page 1 is excluded from this branch, so this recursion
				// goes at most one level deep.
				GetArticleList();
                // Moves the list panel back to its origin, then calls CodeLib.SetListScroll with
                // the main form.
                mainForm.pnlArticleList.Location = new System.Drawing.Point(0, 0);
                CodeLib.SetListScroll(mainForm);
			}
			}
			catch (Exception ex)
			{
				
			}
		}
        /// <summary>
        /// Allocates a new thumbnail array of the given size for one of the four text categories,
        /// dropping the references to the previous page's bitmaps; other categories are left
        /// unchanged.
        /// </summary>
        void SetImageInit(string category, int number)
        {
            switch (category)
            {
                case "연예":
                    CodeLib.bmEnt = new Bitmap[number];
                    break;
                case "스포츠":
                    CodeLib.bmSports = new Bitmap[number];
                    break;
                case "라이프":
                    CodeLib.bmLife = new Bitmap[number];
                    break;
                case "시사정치":
                    CodeLib.bmIssues = new Bitmap[number];
                    break;
            }
        }
		//이달의 포토 갤러리는 아래로!!!!!
		void GetPhotoList()
		{	
			// The photo grid needs image view; without it the loading indicator is stopped, a
			// notice shown and nothing drawn, leaving the page number and buttons untouched.
			if (!CodeLib.IsImageView)
			{
                if (mainForm.loading != null)
                {
                    mainForm.loading.Stop();
				
                }
				MessageBox.Show("이미지 보기 모드에서만 보실 수 있습니다");
				return;
			}	
			else
			{		
			if (CodeLib.PREV_CAGEGORY != CodeLib.CURRENT_CATEGORY)
				CodeLib.ARTICLE_PAGENUMBER = 1;
			CodeLib.PREV_CAGEGORY = CodeLib.CURRENT_CATEGORY;
			ds = GetDataSet();
			string nsid = string.Empty;
			string imgURL = string.Empty;
			
			Point p = new Point(0, 0);

			nMaxPageNumber = (Convert.ToInt32(ds.Tables[0].Rows[0][1]) > CodeLib.ARTICLE_MAXPAGENUMBER) ? CodeLib.ARTICLE_MAXPAGENUMBER : Convert.ToInt32(ds.Tables[0].Rows[0][1]);
			mainForm.menuTop1.SetPageNumber(CodeLib.ARTICLE_PAGENUMBER, nMaxPageNumber);
			mainForm.menuTop1.nPageState = 1;			

			int nSize = ds.Tables[1].Rows.Count;
			CodeLib.NSID_LIST = new string[nSize];
			// Fixed 480 x 650 canvas: 12 cells in 3 columns at a 155-pixel pitch fill four rows
			// ending at y = 475 + 150 = 625.
			image = new Bitmap(480, 650);
			g = Graphics.FromImage(image);
			g.Clear(Color.Transparent);
			int i = 0;

			pens = new Pen[nSize];
			// Photo thumbnails are cached by row index in CodeLib.bmPhoto.
			if (!CodeLib.IsImageCache)
				CodeLib.bmPhoto = new Bitmap[nSize];
			if (ds != null && ds.Tables.Count > 1)
			{
				for(int j=0;  j < ds.Tables[1].Rows.Count ; j++)
				{			
					nsid = Convert.ToString(ds.Tables[1].Rows[j]["nsid"]);
	   				imgURL = Convert.ToString(ds.Tables[1].Rows[j]["imageThumbURL"]);
					string title = Convert.ToString(ds.Tables[1].Rows[j]["title"]);
					Bitmap tb = null;
					// Rows without a thumbnail URL are skipped entirely: no cell is drawn and
					// their NSID_LIST entry stays null.
					if (imgURL.Trim() != string.Empty)
					{
						try
						{
							if (CodeLib.IsImageCache)
							{
								// A cached entry may be null after an earlier failure; that case
								// draws the placeholder below instead of downloading.
								tb = CodeLib.bmPhoto[j];
							}
							else
							{
								req = WebRequest.Create(imgURL);
								fs = req.GetResponse().GetResponseStream();
								tb = new Bitmap(fs);
								CodeLib.bmPhoto[j] = tb;
							}
							// Cell position by index; index 4 is at (165, 165).
							p = GetPhotoLocation(j);
							CodeLib.NSID_LIST[j] = nsid;

							if (tb != null)
							{								
								attr = new System.Drawing.Imaging.ImageAttributes();
								attr.SetColorKey(tb.GetPixel(0, 0), tb.GetPixel(0, 0));

								destRect = new Rectangle(p.X,p.Y, 150, 150);
								g.DrawImage(tb, destRect, 0, 0, tb.Width, tb.Height, GraphicsUnit.Pixel, attr);							
							}
							else
							{								
								// Placeholder: its 99 x 74 source area is stretched to the 150 x
								// 150 cell.
								attr = new System.Drawing.Imaging.ImageAttributes();
								attr.SetColorKey(noimage.GetPixel(0, 0), noimage.GetPixel(0, 0));

								destRect = new Rectangle();
								destRect.Location = GetPhotoLocation(j);
								destRect.Size = new Size(150, 150);
								g.DrawImage(noimage, destRect, 0, 0, 99, 74, GraphicsUnit.Pixel, attr);
							}
						}
						catch (OutOfMemoryException oem)
						{
							if (!isErrorMsgView)
							{
                                if (mainForm.loading != null)
                                {
                                    mainForm.loading.Stop();
                                }
								System.Windows.Forms.MessageBox.Show("사용가능한 메모리가 부족하여 일부 이미지를 표시할 수 없습니다.");
								SetErrorMessage.SetError(nsid, "ArticleList", oem.Message);
								isErrorMsgView = true;
							}
						}
						catch(Exception ex)
						{
							// Other failures are logged with the row's nsid; a failed download
							// leaves the cell empty.
							SetErrorMessage.SetError(nsid, "ArticleList", ex.Message);
						}
						finally
						{							
							if (fs != null)
								fs.Close();							
						}
					}	
				}
			}
			else		// 2007.12.12
			{
				r = new RectangleF(120, i*105+26, 350, 62);
				g.DrawString("데이터가 없습니다.", new Font("Tahoma", 9, FontStyle.Bold), new SolidBrush(Color.Black), r);
			}
			
			pictureBox1.Image = image;
			pictureBox1.Size = image.Size;

			if (btnPrev!=null)
				this.btnPrev.Dispose();
			if(btnNext != null)
				this.btnNext.Dispose();
			
			if (CodeLib.ARTICLE_PAGENUMBER > 0 && CodeLib.ARTICLE_PAGENUMBER < (nMaxPageNumber+1))
            {
                this.btnPrev = new btnPrev("SeldeVel.Images.btn_Prev_off.jpg");
                this.btnPrev.Location = new System.Drawing.Point(160, pictureBox1.Size.Height + 15);
                this.btnPrev.Name = "btnArticleListPrev";
                this.btnPrev.Size = new System.Drawing.Size(59, 54);
                this.btnPrev.pictureBox1.Click += new System.EventHandler(this.btnPrev_Click);
                this.btnPrev.Visible = true;
                this.Controls.Add(this.btnPrev);
                
                this.btnNext = new btnNext("SeldeVel.Images.btn_Next_off.jpg");
                this.btnNext.Location = new System.Drawing.Point(260, pictureBox1.Size.Height + 15);
                this.btnNext.Name = "btnArticleListNext";
                this.btnNext.Size = new System.Drawing.Size(59, 54);
                this.btnNext.pictureBox1.Click += new System.EventHandler(this.btnNext_Click);
                this.btnNext.Visible = true;
                this.Controls.Add(this.btnNext);

				if (CodeLib.ARTICLE_PAGENUMBER > 1)
					isFirstPage = false;
				else
					isFirstPage = true;
				
				if (CodeLib.ARTICLE_PAGENUMBER < nMaxPageNumber)
					isLastPage = false;
				else
					isLastPage = true;

				// The same 105-pixel button area is added under the fixed canvas.
				this.Height = image.Height + 105;
			}
			else if (CodeLib.ARTICLE_PAGENUMBER != 1)		// 2007.12.12
			{
				CodeLib.ARTICLE_PAGENUMBER = 1;
				// Redraws page 1; page 1 is excluded from this branch, so this happens at most
				// once.
				GetPhotoList();
                mainForm.pnlArticleList.Location = new System.Drawing.Point(0, 0);
                CodeLib.SetListScroll(mainForm);
			}

			}	//end if(CodeLib.IsImageView)
		}

		/// <summary>
		/// Maps a grid index to the top-left of its 150-pixel cell: index % 3 picks the horizontal
		/// position and index / 3 the vertical one, with a 155-pixel pitch and a 10-pixel margin.
		/// Index 4 gives (165, 165); index 11 gives (320, 475).
		/// </summary>
		Point GetPhotoLocation(int index)
		{
			int column = index / 3;
			int row = index % 3;
			return new Point(row*155+10, column*155+10);
		}


		/// <summary>
		/// Write-only property that outlines list slot value in silver and redraws every other
		/// slot's outline with a transparent pen, 6 pixels wide. A value outside 0..pens.Length - 1
		/// gives no silver outline. It only draws into image; nothing here refreshes pictureBox1.
		/// </summary>
		public int SetRegion
		{
			set
			{
				if (g != null)
				{
					for (int i = 0; i < pens.Length; i++)
					{
						// Each slot's previous pen is disposed before it is replaced.
						if (pens[i] != null)
							pens[i].Dispose();
						if (value == i)
							pens[i] = new Pen(Color.Silver, 6);
						else
							pens[i] = new Pen(Color.Transparent, 6);

						// Outlines follow the 105-pixel slot pitch; value 2 gives a rectangle from
						// (3, 224) to (470, 309), around the thumbnail drawn from y = 230 to 304.
						p1 = new Point(3, 14 + 105 * i);
						p2 = new Point(470, 14 + 105 * i);
						p3 = new Point(470, 99 + 105 * i);
						p4 = new Point(3, 99 + 105 * i);

						// The first corner is repeated to close the shape.
						this.point = new Point[5] { p1, p2, p3, p4, p1 };

						g.DrawLines(pens[i], point);
					}
				}
			}
		}
		/// <summary>
		/// Draws every slot outline with a transparent 6-pixel pen. Unlike SetRegion it does not
		/// check g, so it must run only after a render has created the canvas.
		/// </summary>
		public void RemoveRegion()
		{
			for (int i = 0; i < pens.Length; i++)
			{
				pens[i] = new Pen(Color.Transparent, 6);
				p1 = new Point(3, 14 + 105 * i);
				p2 = new Point(470, 14 + 105 * i);
				p3 = new Point(470, 99 + 105 * i);
				p4 = new Point(3, 99 + 105 * i);

				this.point = new Point[5] { p1, p2, p3, p4, p1 };

				g.DrawLines(pens[i], point);
			}
		}


		/// <summary>
		/// Photo-grid counterpart of SetRegion: outlines cell value in silver with a 5-pixel pen
		/// and the other cells with transparent pens, placing each outline by GetPhotoLocation.
		/// </summary>
		public int SetPhotoRegion
		{
			set
			{
				if (g != null)
				{
					for (int i = 0; i < pens.Length; i++)
					{
						pPoint = this.GetPhotoLocation(i);
						if (value == i)
							pens[i] = new Pen(Color.Silver, 5);
						else
							pens[i] = new Pen(Color.Transparent, 5);

						// The outline runs from 5 pixels outside the cell's top-left to its
						// bottom-right edge; cell 0 at (10, 10) gives (5, 5) to (160, 160).
						p1 = new Point(pPoint.X - 5, pPoint.Y - 5);
						p2 = new Point(pPoint.X + 150, pPoint.Y - 5);
						p3 = new Point(pPoint.X + 150, pPoint.Y + 150);
						p4 = new Point(pPoint.X - 5, pPoint.Y + 150);

						this.point = new Point[5] { p1, p2, p3, p4, p1 };

						g.DrawLines(pens[i], point);
					}
				}
			}
		}
		/// <summary>
		/// Draws every grid outline with a transparent pen; like RemoveRegion it needs g to exist.
		/// </summary>
		public void RemovePhotoRegion()
		{
			for (int i = 0; i < pens.Length; i++)
			{
				pPoint = this.GetPhotoLocation(i);
				pens[i] = new Pen(Color.Transparent, 5);

				p1 = new Point(pPoint.X - 5, pPoint.Y - 5);
				p2 = new Point(pPoint.X + 150, pPoint.Y - 5);
				p3 = new Point(pPoint.X + 150, pPoint.Y + 150);
				p4 = new Point(pPoint.X - 5, pPoint.Y + 150);

				this.point = new Point[5] { p1, p2, p3, p4, p1 };

				g.DrawLines(pens[i], point);
			}
		}
		/// <summary>
		/// Finalizer path: managed members are not touched; only the base class cleanup runs.
		/// </summary>
		~ArticleList()
		{
			Dispose(false);
		}
		/// <summary>
		/// Explicit IDisposable implementation: releases managed resources and suppresses the
		/// finalizer.
		/// </summary>
		void IDisposable.Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#region Offline Properties
		/// <summary>
		/// Count of offline XML files from the last GetArticleList(string) call, not a page count;
		/// 0 when none were found.
		/// </summary>
		public int OfflineTotalPageNumber
		{
			get 
			{
				return n_TotalPageNumber;
			}
		}
		int n_PageSize;
		/// <summary>
		/// Items per offline page: 10 for the article list, 12 for the photo grid.
		/// </summary>
		public int OfflinePageSize
		{
			set 
			{
				n_PageSize = value;
			}
			get 
			{
				return n_PageSize;
			}
		}
		int n_CurrPage;
		/// <summary>
		/// 1-based offline page, copied from CodeLib.ARTICLE_PAGENUMBER and raised to 1 if lower.
		/// </summary>
		public int OfflineCurrPage
		{
			set 
			{
				n_CurrPage = value;
			}
			get 
			{
				return n_CurrPage;
			}
		}
		#endregion

		#region Offline Functions
		/// <summary>
		/// Returns the raw XML text of the files on the current offline page of a category folder,
		/// creating the folder if it does not exist. Files are ordered by GetFileList, and the page
		/// is the slice from OfflinePageSize * (OfflineCurrPage - 1) up to, not including, the
		/// smaller of OfflinePageSize * OfflineCurrPage and the file count. Null means no files or
		/// a failure.
		/// </summary>
		private string[] GetArticleList(string category)
		{

			try
			{
				n_TotalPageNumber = 0;
				int j = 0;
				int l = 0;
				int nLastPageSize = 0;

				int nOffset = OfflinePageSize * (OfflineCurrPage - 1);			//10 * (1-1) = 0

				DirectoryInfo dirInfo = Directory.CreateDirectory(CodeLib.DefaultDirectory + category);
				FileInfo[] files = dirInfo.GetFiles("*.xml");

                files = GetFileList(files);
				if (files.Length > 0)
				{
					n_TotalPageNumber = files.Length;
					// Worked: 23 files, page size 10. Page 2 reads files 10 to 19; page 3 reads 20
					// to 22 and returns 3 items. Page 4 would need a negative array length, which
					// throws and returns null.
					nLastPageSize = (n_TotalPageNumber > OfflinePageSize * OfflineCurrPage) ? OfflinePageSize * OfflineCurrPage :  n_TotalPageNumber;

					string[] items = new string[nLastPageSize - nOffset];

					l = 0;
					for (j = nOffset; j < nLastPageSize; j++)
					{
						// Empty files are skipped without advancing l, so their slots at the end
						// of items stay null; the renderers skip null entries.
						if (files[j].Length != 0)
						{												
							StreamReader sr = files[j].OpenText();							

							items[l] = sr.ReadToEnd();							
							
							sr.Close();

							l++;

						}						
					}
					
					return items;
				}
				else
				{
					return null;
				}
			}
			catch (Exception ex)
			{
				ex.ToString();
				return null;
			}
		}

		/// <summary>
		/// Renders an offline page of 10 articles from the category folder, taking nsid, title and
		/// thumbnail URL out of each XML text by plain string search. Thumbnails come from local
		/// files stored under the article's folder, and the layout matches GetArticleList:
		/// 105-pixel rows, separators and buttons below.
		/// </summary>
		private void GetOfflineArticleList(string category)
		{
			if (CodeLib.PREV_CAGEGORY != CodeLib.CURRENT_CATEGORY)
				CodeLib.ARTICLE_PAGENUMBER = 1;
			CodeLib.PREV_CAGEGORY = CodeLib.CURRENT_CATEGORY;
			// The offline page follows CodeLib.ARTICLE_PAGENUMBER but is never below 1.
			OfflineCurrPage = CodeLib.ARTICLE_PAGENUMBER;
			if (OfflineCurrPage < 1)
				OfflineCurrPage = 1;
			OfflinePageSize = 10;
			

			

			// This call also sets OfflineTotalPageNumber, which the page indicator below depends
			// on, so it must come first.
			string[] xmlItems = GetArticleList(category);

			string nsid = string.Empty;
			string imgURL = string.Empty;

			string title = string.Empty;
			string imgFile = string.Empty;

			int j = 0;
			int i = 0;
			int k = 0;
			int nSize = 0;
			int prevNSIDPos = 0;
			int nextNSIDPos = 0;
			int prevTitlePos = 0;
			int nextTitlePos = 0;
			int previmgURLPos = 0;
			int nextimgURLPos = 0;
			// The page count rounds up: 23 files at 10 per page gives (23 - 1) / 10 + 1 = 3. With
			// no files the indicator shows one page.
			if (OfflineTotalPageNumber < 1)
				mainForm.menuTop1.SetPageNumber(CodeLib.ARTICLE_PAGENUMBER, 1);
			else
				mainForm.menuTop1.SetPageNumber(CodeLib.ARTICLE_PAGENUMBER, (OfflineTotalPageNumber - 1) / OfflinePageSize + 1);
			if (CodeLib.CURRENT_CATEGORY == "Today")
				mainForm.menuTop1.nPageState = 3;
			else
				mainForm.menuTop1.nPageState = 1;
            
			// With no items one slot is still allocated, so the no-data text has room.
			if (xmlItems == null)
			{
				nSize = 1;
			}
			else
			{				
				nSize = xmlItems.Length;
			}
            
			CodeLib.NSID_LIST = new string[nSize];
            image = new Bitmap(480, nSize * 105 + 10);
			g = Graphics.FromImage(image);
			g.Clear(Color.Transparent);

			pens = new Pen[nSize];
			try
			{
				if (xmlItems != null && xmlItems.Length > 0)
				{	
					

					for( j = 0; j < xmlItems.Length; j ++)
					{
						if (xmlItems[j] != null && xmlItems[j] != string.Empty)
						{
							// k is the length of the opening tag, so content starts at prevNSIDPos
							// + k. For <nsid>123</nsid> at position 0 the closing tag is at 9 and
							// the content length is 9 - 0 - 6 = 3. The same search follows for
							// <title> (7 characters) and <imageThumbURL> (15 characters).
							k = 6;
							prevNSIDPos = xmlItems[j].IndexOf("<nsid>");
							nextNSIDPos = xmlItems[j].IndexOf("</nsid>", prevNSIDPos + k);

							// A content length below 1 gives an empty string instead of a
							// Substring call.
							if (nextNSIDPos - prevNSIDPos - k < 1)
								nsid = "";
							else
								nsid = xmlItems[j].Substring(prevNSIDPos + k, nextNSIDPos - prevNSIDPos - k);
							k = 7;
							prevTitlePos = xmlItems[j].IndexOf("<title>");
							nextTitlePos = xmlItems[j].IndexOf("</title>", prevTitlePos + k);
							if (nextTitlePos - prevTitlePos - k < 1)
								title = "";
							else
								title = xmlItems[j].Substring(prevTitlePos + k, nextTitlePos - prevTitlePos - k);
							
							k = 15;
							previmgURLPos = xmlItems[j].IndexOf("<imageThumbURL>");
							nextimgURLPos = xmlItems[j].IndexOf("</imageThumbURL>", previmgURLPos + k);
							if (nextimgURLPos - previmgURLPos - k < 1)
								imgURL = "";
							else
								imgURL = xmlItems[j].Substring(previmgURLPos + k, nextimgURLPos - previmgURLPos - k);

							System.Drawing.Bitmap tb = null;
							
							if (j > 0)
							{
								g.DrawImage(line, 20, j * 105 + 5);
							}

							if(imgURL.Trim() != string.Empty)
							{
								try
								{
									//Category 폴더 > NSID 폴더 생성
									//NSID 폴더에 thumbnail 저장
									string file = imgURL.Substring(imgURL.LastIndexOf('/') + 1);
									// The thumbnail is read from DefaultDirectory, category and
									// nsid folders plus the last path segment of the stored URL; a
									// URL ending in /a/b/t1.jpg loads t1.jpg.
									tb = new Bitmap(File.OpenRead(CodeLib.DefaultDirectory + category + "\\" + nsid + "\\" + file));
									
									attr = new System.Drawing.Imaging.ImageAttributes();
									attr.SetColorKey(tb.GetPixel(0, 0), tb.GetPixel(0, 0));

									destRect = new Rectangle(10, j * 105 + 20, 99, 74);

									g.DrawImage(tb, destRect, 0, 0, tb.Width, tb.Height, GraphicsUnit.Pixel , attr);
								}
								catch
								{									
									// A missing or unreadable file falls back to the placeholder.
									g.DrawImage(noimage, 10, j * 105 + 20);
								}
							}
							else
							{								
								g.DrawImage(noimage, 10, j * 105 + 20);
							}
							
							r = new RectangleF(120, j * 105 + 26, 350, 62);
							g.DrawString(CodeLib.GetShortText(CodeLib.GetTitleText(title), 68), new Font("Tahoma", 9, FontStyle.Bold), new SolidBrush(Color.Black), r);
							
							// Slot j gets its nsid only for a non-empty item.
							CodeLib.NSID_LIST[j] = nsid;
						}
						else
						{
							// An empty item draws the no-data text only in slot 0; later empty
							// items leave their rows blank.
							if (j <= 0)
							{
								r = new RectangleF(120, j * 105 + 26, 350, 62);
								g.DrawString("데이터가 없습니다.", new Font("Tahoma", 9, FontStyle.Bold), new SolidBrush(Color.Black), r);
							}
						}
					}

					// Closing separator at NSID_LIST.Length * 105 + 5, near the bottom of the
					// bitmap whose height is that count * 105 + 10.
					g.DrawImage(line, 20, CodeLib.NSID_LIST.Length * 105 + 5);
				}
				else
				{
					r = new RectangleF(120, 26, 350, 62);
					g.DrawString("데이터가 없습니다.", new Font("Tahoma", 9, FontStyle.Bold), new SolidBrush(Color.Black), r);
				}
			}
			catch (Exception ex)
			{
				
			}
			pictureBox1.Image = image;
			pictureBox1.Size = image.Size;

			if (btnPrev!=null)
				this.btnPrev.Dispose();
			if(btnNext != null)
				this.btnNext.Dispose();
			
			// Buttons appear when the page is within the page count; with no files, (0 - 1) / 10 +
			// 1 is 1 because integer division truncates toward zero, so page 1 still gets buttons.
			if (CodeLib.ARTICLE_PAGENUMBER > 0 && CodeLib.ARTICLE_PAGENUMBER <= (OfflineTotalPageNumber - 1) / OfflinePageSize + 1)
			{
				this.btnPrev = new btnPrev("SeldeVel.Images.btn_Prev_off.jpg");
				this.btnPrev.Location = new System.Drawing.Point(160, pictureBox1.Size.Height + 15);
				this.btnPrev.Name = "btnArticleListPrev";
				this.btnPrev.Size = new System.Drawing.Size(59, 54);
				this.btnPrev.pictureBox1.Click += new System.EventHandler(this.btnPrev_Click);
				this.btnPrev.Visible = true;
				this.Controls.Add(this.btnPrev);
                
				this.btnNext = new btnNext("SeldeVel.Images.btn_Next_off.jpg");
				this.btnNext.Location = new System.Drawing.Point(260, pictureBox1.Size.Height + 15);
				this.btnNext.Name = "btnArticleListNext";
				this.btnNext.Size = new System.Drawing.Size(59, 54);
				this.btnNext.pictureBox1.Click += new System.EventHandler(this.btnNext_Click);
				this.btnNext.Visible = true;
				this.Controls.Add(this.btnNext);

				// Today is treated as a single page: both flags are set, so both buttons refuse to
				// move.
				if(CodeLib.CURRENT_CATEGORY != "Today" && CodeLib.ARTICLE_PAGENUMBER > 1)
					isFirstPage = false;
				else
					isFirstPage = true;
				
				if(CodeLib.CURRENT_CATEGORY != "Today" && CodeLib.ARTICLE_PAGENUMBER < (OfflineTotalPageNumber - 1) / OfflinePageSize + 1)
					isLastPage = false;
				else
					isLastPage = true;

				// Today reserves no button area, so its buttons lie below the control's height.
				if (CodeLib.CURRENT_CATEGORY == "Today")
					this.Height = image.Height;
				else
					this.Height = image.Height + 105;
			}
		}

		/// <summary>
		/// Shows the pressed image, then either refuses on the first page or starts the main form's
		/// progress worker thread, steps back one page and re-renders with the same dispatch as the
		/// constructor. Afterwards the loading indicator is stopped, the list panel returned to its
		/// origin and the button image reset.
		/// </summary>
		private void btnPrev_Click(object sender, EventArgs e)
		{
            this.btnPrev.btnName = "SeldeVel.Images.btn_Prev_on.jpg";
            if (isFirstPage)
            {
                MessageBox.Show("첫 페이지입니다");
                this.btnPrev.btnName = "SeldeVel.Images.btn_Prev_off.jpg";
                return;
            }
            else
            {
                // The progress thread is started before the render, which runs on this control's
                // thread.
                mainForm.oProgressThread = new Thread(new ThreadStart(mainForm.WorkerThreadFunction));
                mainForm.oProgressThread.Start();

                // Page 1 is never decremented; the list is then left as drawn but still scrolled
                // to the top.
                if (CodeLib.ARTICLE_PAGENUMBER > 1)
                {
                    CodeLib.ARTICLE_PAGENUMBER--;
                    if (CodeLib.IsOfflineMode)
                    {
                        if (CodeLib.CURRENT_CATEGORY == "포토")
                        {
                            GetOfflinePhotoList();
                        }
                        else
                        {
                            GetOfflineArticleList(CodeLib.CURRENT_CATEGORY);
                        }
                    }
                    else
                    {
                        if (CodeLib.CURRENT_CATEGORY == "Today")
                        {
                            GetArticleTodayList();
                        }
                        else if (CodeLib.CURRENT_CATEGORY == "포토")
                        {
                            GetPhotoList();
                        }
                        else
                        {
                            GetArticleList();
                        }
                    }
                }
                if (mainForm.loading != null)
                {
                    mainForm.loading.Stop();
                }                  
                mainForm.pnlArticleList.Location = new System.Drawing.Point(0, 0);
                CodeLib.SetListScroll(mainForm);

                // If the render created a new pair of buttons, this field now refers to the new
                // button, and its image is the one reset here.
                this.btnPrev.btnName = "SeldeVel.Images.btn_Prev_off.jpg";
            }
		}

        /// <summary>
        /// Mirror of btnPrev_Click for the next page. The page is increased only while below the
        /// offline page count or nMaxPageNumber, but the list is re-rendered either way.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            this.btnNext.btnName = "SeldeVel.Images.btn_Next_on.jpg";
            if (isLastPage)
            {

                System.Windows.Forms.MessageBox.Show("마지막 페이지입니다");
                this.btnNext.btnName = "SeldeVel.Images.btn_Next_off.jpg";
                return;
            }
            else
            {
              
                mainForm.oProgressThread = new Thread(new ThreadStart(mainForm.WorkerThreadFunction));
                mainForm.oProgressThread.Start();
                if (CodeLib.IsOfflineMode)
                {
                    if (CodeLib.ARTICLE_PAGENUMBER < (OfflineTotalPageNumber - 1) / OfflinePageSize + 1)
                    {
                        CodeLib.ARTICLE_PAGENUMBER++;
                    }
                    // Offline, both Today and 포토 re-render through the photo grid here.
                    if (CodeLib.CURRENT_CATEGORY == "Today" || CodeLib.CURRENT_CATEGORY == "포토")
                    {
                        GetOfflinePhotoList();
                    }
                    else
                    {
                        this.GetOfflineArticleList(CodeLib.CURRENT_CATEGORY);
                    }
                }
                else
                {
                    // The online limit is the nMaxPageNumber set by the last paged render.
                    if (CodeLib.ARTICLE_PAGENUMBER < nMaxPageNumber)
                    {
                        CodeLib.ARTICLE_PAGENUMBER++;
                    }
                    if (CodeLib.CURRENT_CATEGORY == "Today")
                    {
                        GetArticleTodayList();
                    }
                    else if (CodeLib.CURRENT_CATEGORY == "포토")
                    {
                        GetPhotoList();
                    }
                    else
                    {
                        GetArticleList();
                    }
                }
                if (mainForm.loading != null)
                {
                    mainForm.loading.Stop();
                }
                mainForm.pnlArticleList.Location = new System.Drawing.Point(0, 0);
                CodeLib.SetListScroll(mainForm);
            }

            this.btnNext.btnName = "SeldeVel.Images.btn_Next_off.jpg";

        }

		/// <summary>
		/// Offline counterpart of GetPhotoList: reads the 포토 folder in pages of 12, extracts fields
		/// from each XML text as GetOfflineArticleList does, and lays the thumbnails out in the
		/// 3-column grid. Each non-empty item is drawn and recorded in NSID_LIST, with the
		/// placeholder when its thumbnail is missing or unreadable.
		/// </summary>
		private void GetOfflinePhotoList()
		{
			// The folder is fixed to 포토 whatever CodeLib.CURRENT_CATEGORY holds; the page reset
			// below still compares the current category.
			string category = "포토";

			if (CodeLib.PREV_CAGEGORY != CodeLib.CURRENT_CATEGORY)
				CodeLib.ARTICLE_PAGENUMBER = 1;
			CodeLib.PREV_CAGEGORY = CodeLib.CURRENT_CATEGORY;
			OfflineCurrPage =CodeLib.ARTICLE_PAGENUMBER;
			if (OfflineCurrPage < 1)
				OfflineCurrPage = 1;
			// Twelve items per page fill the four grid rows of the 650-pixel canvas.
			OfflinePageSize = 12;
			

			

			string[] xmlItems = GetArticleList(category);

			string nsid = string.Empty;
			string imgURL = string.Empty;

			string title = string.Empty;
			string imgFile = string.Empty;

			int j = 0;
			int i = 0;
			int k = 0;
			int nSize = 0;
			int prevNSIDPos = 0;
			int nextNSIDPos = 0;
			int prevTitlePos = 0;
			int nextTitlePos = 0;
			int previmgURLPos = 0;
			int nextimgURLPos = 0;
			// Page count at 12 per page: 25 photos give (25 - 1) / 12 + 1 = 3.
			if (OfflineTotalPageNumber < 1)
				mainForm.menuTop1.SetPageNumber(CodeLib.ARTICLE_PAGENUMBER, 1);
			else
				mainForm.menuTop1.SetPageNumber(CodeLib.ARTICLE_PAGENUMBER, (OfflineTotalPageNumber - 1) / OfflinePageSize + 1);
			mainForm.menuTop1.nPageState = 1;			
			if (xmlItems == null)
			{
				nSize = 1;
			}
			else
			{				
				nSize = xmlItems.Length;
			}
			CodeLib.NSID_LIST = new string[nSize];
            image = new Bitmap(480, 650);
			g = Graphics.FromImage(image);
			g.Clear(Color.Transparent);

			pens = new Pen[nSize];
			Point p = new Point(0, 0);
			if (xmlItems != null && xmlItems.Length > 0)
			{				
				for( j = 0; j < xmlItems.Length; j ++)
				{
					if (xmlItems[j] != null && xmlItems[j] != string.Empty)
					{
						k = 6;
						prevNSIDPos = xmlItems[j].IndexOf("<nsid>");
						nextNSIDPos = xmlItems[j].IndexOf("</nsid>", prevNSIDPos + k);

						if (nextNSIDPos - prevNSIDPos - k < 1)
							nsid = "";
						else
							nsid = xmlItems[j].Substring(prevNSIDPos + k, nextNSIDPos - prevNSIDPos - k);
						k = 7;
						prevTitlePos = xmlItems[j].IndexOf("<title>");
						nextTitlePos = xmlItems[j].IndexOf("</title>", prevTitlePos + k);
						if (nextTitlePos - prevTitlePos - k < 1)
							title = "";
						else
							title = xmlItems[j].Substring(prevTitlePos + k, nextTitlePos - prevTitlePos - k);
						
						k = 15;
						previmgURLPos = xmlItems[j].IndexOf("<imageThumbURL>");
						nextimgURLPos = xmlItems[j].IndexOf("</imageThumbURL>", previmgURLPos + k);
						if (nextimgURLPos - previmgURLPos - k < 1)
							imgURL = "";
						else
							imgURL = xmlItems[j].Substring(previmgURLPos + k, nextimgURLPos - previmgURLPos - k);
					
						System.Drawing.Bitmap tb = null;

						p = GetPhotoLocation(j);

						// Unlike the online grid, the nsid is recorded even when the cell shows
						// the placeholder.
						CodeLib.NSID_LIST[j] = nsid;

						if (imgURL.Trim() != string.Empty)
						{
							try
							{
								//Category 폴더 > NSID 폴더 생성
								//NSID 폴더에 thumbnail 저장
								string file = imgURL.Substring(imgURL.LastIndexOf('/') + 1);
								tb = new Bitmap(File.OpenRead(CodeLib.DefaultDirectory + category + "\\" + nsid + "\\" + file));

								if (tb != null)
								{
									attr = new System.Drawing.Imaging.ImageAttributes();
									attr.SetColorKey(tb.GetPixel(0, 0), tb.GetPixel(0, 0));

									destRect = new Rectangle(p.X,p.Y, 150, 150);
									g.DrawImage(tb, destRect, 0, 0, tb.Width, tb.Height, GraphicsUnit.Pixel, attr);							
								}
								else
								{								
									attr = new System.Drawing.Imaging.ImageAttributes();
									attr.SetColorKey(noimage.GetPixel(0, 0), noimage.GetPixel(0, 0));

									destRect = new Rectangle();
									destRect.Location = GetPhotoLocation(j);
									destRect.Size = new Size(150, 150);
									// The placeholder's 99 x 74 source area is stretched to the
									// 150 x 150 cell.
									g.DrawImage(noimage, destRect, 0, 0, 99, 74, GraphicsUnit.Pixel, attr);
								}
							}
							catch
							{									
								attr = new System.Drawing.Imaging.ImageAttributes();
								attr.SetColorKey(noimage.GetPixel(0, 0), noimage.GetPixel(0, 0));

								destRect = new Rectangle();
								destRect.Location = GetPhotoLocation(j);
								destRect.Size = new Size(150, 150);
								g.DrawImage(noimage, destRect, 0, 0, 99, 74, GraphicsUnit.Pixel, attr);
							}
						}
						else
						{								
							attr = new System.Drawing.Imaging.ImageAttributes();
							attr.SetColorKey(noimage.GetPixel(0, 0), noimage.GetPixel(0, 0));

							destRect = new Rectangle();
							destRect.Location = GetPhotoLocation(j);
							destRect.Size = new Size(150, 150);
							g.DrawImage(noimage, destRect, 0, 0, 99, 74, GraphicsUnit.Pixel, attr);
						}
					}
					else
					{
						// The no-data text is drawn at the list-row position (120, 26), not inside
						// a grid cell.
						if (j <= 0)
						{
							r = new RectangleF(120, j * 105 + 26, 350, 62);
							g.DrawString("데이터가 없습니다.", new Font("Tahoma", 9, FontStyle.Bold), new SolidBrush(Color.Black), r);
						}
					}
				}
			}
			else
			{
				r = new RectangleF(120, 26, 350, 62);
				g.DrawString("데이터가 없습니다.", new Font("Tahoma", 9, FontStyle.Bold), new SolidBrush(Color.Black), r);
			}
			pictureBox1.Image = image;
			pictureBox1.Size = image.Size;

			if (btnPrev!=null)
				this.btnPrev.Dispose();
			if(btnNext != null)
				this.btnNext.Dispose();
			
			if (CodeLib.ARTICLE_PAGENUMBER > 0 && CodeLib.ARTICLE_PAGENUMBER <= (OfflineTotalPageNumber - 1) / OfflinePageSize + 1)
			{
				this.btnPrev = new btnPrev("SeldeVel.Images.btn_Prev_off.jpg");
				this.btnPrev.Location = new System.Drawing.Point(160, pictureBox1.Size.Height + 15);
				this.btnPrev.Name = "btnArticleListPrev";
				this.btnPrev.Size = new System.Drawing.Size(59, 54);
				this.btnPrev.pictureBox1.Click += new System.EventHandler(this.btnPrev_Click);
				this.btnPrev.Visible = true;
				this.Controls.Add(this.btnPrev);
                
				this.btnNext = new btnNext("SeldeVel.Images.btn_Next_off.jpg");
				this.btnNext.Location = new System.Drawing.Point(260, pictureBox1.Size.Height + 15);
				this.btnNext.Name = "btnArticleListNext";
				this.btnNext.Size = new System.Drawing.Size(59, 54);
				this.btnNext.pictureBox1.Click += new System.EventHandler(this.btnNext_Click);
				this.btnNext.Visible = true;
				this.Controls.Add(this.btnNext);

				if (CodeLib.CURRENT_CATEGORY != "Today" &&  CodeLib.ARTICLE_PAGENUMBER > 1)
					isFirstPage = false;
				else
					isFirstPage = true;
				
				if (CodeLib.CURRENT_CATEGORY != "Today" && CodeLib.ARTICLE_PAGENUMBER < (OfflineTotalPageNumber - 1) / OfflinePageSize + 1)
					isLastPage = false;
				else
					isLastPage = true;
				if (CodeLib.CURRENT_CATEGORY == "Today")
					this.Height = image.Height;
				else
					this.Height = image.Height + 105;
			}
		}

		/// <summary>
		/// Rebuilds the file list from the numeric part of each name: 17.xml becomes 17, and a name
		/// that is not a number becomes 0. The numbers are reordered by CodeLib.GetDecreaseNSID and
		/// turned back into paths under DefaultDirectory plus CodeLib.CURRENT_CATEGORY, so a name
		/// that failed to parse becomes 0.xml. An empty input returns null.
		/// </summary>
		private FileInfo[] GetFileList(FileInfo[] files)
		{
			FileInfo[] newFiles = null;

            if (files.Length > 0)
            {
                int count = files.Length;
                
                int[] pages = new int[files.Length];

                newFiles = new FileInfo[files.Length];

                for (int i = 0; i < files.Length; i++)
                {
                    string filename = files[i].Name;
                    try
                    {
                        // LastIndexOf('.') strips only the final extension; Convert.ToInt32 throws
                        // on anything non-numeric, which the catch turns into 0.
                        pages[i] = Convert.ToInt32(filename.Substring(0, filename.LastIndexOf('.')));
                    }
                    catch
                    {
                        pages[i] = 0;
                    }
                }

                pages = CodeLib.GetDecreaseNSID(pages);
                for (int i = 0; i < pages.Length; i++)
                {
                    newFiles[i] = new FileInfo(CodeLib.DefaultDirectory + CodeLib.CURRENT_CATEGORY + "\\" + pages[i] + ".xml");
                }
            }
          else
          {
                // GetArticleList(string) reads Length on the result, so a null here ends in its
                // catch, which returns null.
                newFiles = null;
          }
			return newFiles;
		}
		#endregion


	}
}
