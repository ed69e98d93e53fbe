/*
 * Runs a touch-driven article reader as one form whose screens (auth, intro, main menu, about,
 * article list or view, settings, download) are sibling panels that SetPanelView shows or hides.
 * At startup the form shows the auth panel or the intro, and the intro timer then leads to the
 * main menu of category buttons. GoPage and the bottom menu set the CodeLib category and rebuild
 * the list or article view in two steps: an Invoke that clears the panel, then a short worker
 * thread that Invokes back to build the new control. Drags on each panel move it inside
 * CURR_BOUND_Y, and settings store the online, image and offline modes in CodeLib flags. The
 * download tab runs UpdateData on a worker thread, which writes each row of every checked category
 * as a hidden XML file with its images and copies some rows into the Today and 포토 folders. A
 * Loading overlay on its own thread covers slow steps, and the shared loading and oProgressThread
 * fields are replaced on each use.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Reflection;
using SeldeVel.articleService;
using Microsoft.Win32;
using System.Diagnostics;
using Microsoft.WindowsMobile.Status;

namespace SeldeVel
{
    /// <summary>
    /// Hosts every screen of the program, the state that links them and the offline download logic,
    /// so most behaviour hangs off event handlers on this form.
    /// </summary>
    public class SeldeVel : System.Windows.Forms.Form, IDisposable
    {
        #region 변수
        /// <summary>
        /// Service proxy used on the UI thread for registration, version lookup and online
        /// prev/next lookups; GetData creates its own instance on the download thread and does not
        /// use this one.
        /// </summary>
        internal articleService.SeldeVelArticleService articleService = new SeldeVelArticleService();

        /// <summary>
        /// These four images are loaded in SeldeVel_Load and also drive layout: imgMain's height
        /// places the main buttons, imgSetting and imgSetDownload set the settings panel heights,
        /// and imgLine is the separator picture on the settings page.
        /// </summary>
        private Image imgMain;
        private Image imgSetting;
        private Image imgSetDownload;
        private Image imgLine;

        /// <summary>
        /// Created in SeldeVel_Load; on tall screens it ticks once before the main menu, on short
        /// screens twice (see introTimer_Tick), and it is only enabled once the user is
        /// authenticated or skips auth.
        /// </summary>
        internal System.Windows.Forms.Timer introTimer;

        /// <summary>
        /// 1 while the article list is showing, 2 while a single article is showing; the settings
        /// Cancel and Confirm handlers read it to rebuild whichever of the two the user left.
        /// </summary>
        internal int nViewState;

        /// <summary>
        /// Chooses which trio of categories the three bottom buttons carry: First gives Today, 연예
        /// and 스포츠, Second gives 라이프, 시사정치 and 포토; set by GoPage and flipped by btnMore_Click.
        /// </summary>
        int nPageNumber = (int)Program.enumPage.First;
        /// <summary>
        /// 2 when the current category is 포토 (grid of thumbnails), otherwise 1 (one row per
        /// article); list_MouseUp uses it to pick the hit-test formula.
        /// </summary>
        int nListType = 1;
        /// <summary>
        /// Days value for offline downloads, stepped through 1, 3, 7, 10 and 30 by the day buttons
        /// and written to the registry as DownloadDay when a download starts.
        /// </summary>
        int nDay = 7;
        /// <summary>
        /// Articles requested per category when downloading, stepped through 10, 30, 50 and 100;
        /// copied into TotalArticleCount at download start.
        /// </summary>
        int nArticleCount = 30;

        /// <summary>
        /// The list and view controls currently shown; each is disposed before a replacement is
        /// built so only one of each is alive.
        /// </summary>
        ArticleList list;
        ArticleView view;

        /// <summary>
        /// Holds the last downloaded title prefixed with its category in brackets; GetData rebuilds
        /// it for every title column and passes it in LabelEventArgs.
        /// </summary>
        string strCurrentTitle = string.Empty;

        /// <summary>
        /// Height available to scrolling content, set once in SeldeVel_Load as screen height minus
        /// top nav, top menu and bottom menu; with an 800 pixel screen that is 800 - 50 - 80 - 100
        /// = 570.
        /// </summary>
        int CURR_BOUND_Y;
        /// <summary>
        /// Total absolute vertical travel since the last MouseDown on the list; list_MouseUp treats
        /// less than 15 pixels as a tap and anything more as a drag.
        /// </summary>
        int moveLength;
        /// <summary>
        /// Press points for the list, article view and settings/download drags; each is set on
        /// MouseDown and used as the anchor for every MouseMove of that drag.
        /// </summary>
        int nCurrYPosPanel1;
        int nCurrYPosPanel2;
        int nCurrYPosSetting;
        /// <summary>
        /// Thread that runs a Loading overlay's DoJob; it is recreated on each use, so it only ever
        /// refers to the most recent overlay thread.
        /// </summary>
        public Thread oProgressThread;
        /// <summary>
        /// Overlay shared by all handlers; several thread functions replace it, and callers close
        /// it with Stop once their blocking work is done.
        /// </summary>
        public Loading loading;

        /// <summary>
        /// Set to the current time whenever a download is started from the download tab.
        /// </summary>
        DateTime dateDownloadStart = DateTime.MinValue;

        public DelegateShowJobRate DelegateShowJobRateInstance;
        #endregion

        #region 생성자
        /// <summary>
        /// Binds the rate delegate before InitializeComponent, which only builds the static panels;
        /// images, dynamic buttons and handlers wait for SeldeVel_Load.
        /// </summary>
        public SeldeVel()
        {
            //
            // Required for Windows Form Designer support
            //
            DelegateShowJobRateInstance = new DelegateShowJobRate(ShowJobRate);
            // Builds the fixed panel layout; everything sized here is based on
            // CodeLib.SCREEN_RESOLUTION_X and _Y, so those must be set before the form is
            // constructed.
            InitializeComponent();
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Stacks every screen panel at y = 50 under the 50 pixel top nav, sized to the screen;
        /// pnlArticleMain sits at y = 80 inside pnlArticle between the 80 pixel top menu and the
        /// 100 pixel bottom menu, and holds the list, view, settings, download and blind panels at
        /// the same spot. nMarginY shifts the About screen content for screens shorter than 800:
        /// with a 640 pixel screen it is |(800 - 640) / 2| = 80, so the update buttons land at y =
        /// 520 instead of 600.
        /// </summary>
        private void InitializeComponent()
        {
            int nMarginY = Math.Abs((800 - CodeLib.SCREEN_RESOLUTION_Y) / 2);
            this.topNavi1 = new TopNavi(this);
            this.pnlIntro = new System.Windows.Forms.Panel();
            this.pbIntro = new System.Windows.Forms.PictureBox();
            this.pnlAboutSeldeVel = new System.Windows.Forms.Panel();
            this.btnUpdateConfirm = new btnUpdateConfirm();
            this.btnUpdateHome = new btnUpdateHome();
            this.pbAboutSeldeVel = new System.Windows.Forms.PictureBox();
            this.pbAboutSeldeVelText = new System.Windows.Forms.PictureBox();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pbMain = new System.Windows.Forms.PictureBox();
            this.pnlArticle = new System.Windows.Forms.Panel();
            this.pnlArticleSetting = new System.Windows.Forms.Panel();
            this.pnlArticleDownload = new System.Windows.Forms.Panel();
            this.rdoText = new System.Windows.Forms.RadioButton();
            this.rdoTextImage = new System.Windows.Forms.RadioButton();
            this.pnlArticleMain = new System.Windows.Forms.Panel();
            this.pnlArticleList = new System.Windows.Forms.Panel();
            this.pnlArticleView = new System.Windows.Forms.Panel();
            this.menuTop1 = new MenuTop();
            this.menuBottom1 = new MenuBottom();
            this.lblScroll = new System.Windows.Forms.Label();
            this.pnlBlind = new System.Windows.Forms.Panel();
            this.pnlAuth = new System.Windows.Forms.Panel();
            this.authForm = new AuthForm();
            this.pnlAuth.SuspendLayout();
            this.pnlIntro.SuspendLayout();
            this.pnlAboutSeldeVel.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.pnlArticleSetting.SuspendLayout();
            this.pnlArticleMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // topNavi1
            // 
            this.topNavi1.Dock = System.Windows.Forms.DockStyle.Top;
            this.topNavi1.Location = new System.Drawing.Point(0, 0);
            this.topNavi1.Name = "topNavi1";
            this.topNavi1.Size = new System.Drawing.Size(CodeLib.SCREEN_RESOLUTION_X, 50);
            this.topNavi1.TabIndex = 0;
            // 
            // pnlIntro
            // 
            this.pnlIntro.BackColor = System.Drawing.Color.Transparent;
            this.pnlIntro.Controls.Add(this.pbIntro);
            this.pnlIntro.Location = new System.Drawing.Point(0, 50);
            this.pnlIntro.Name = "pnlIntro";
            this.pnlIntro.Size = new System.Drawing.Size(CodeLib.SCREEN_RESOLUTION_X, CodeLib.SCREEN_RESOLUTION_Y - 50);
            // 
            // pbIntro
            // 
            this.pbIntro.Location = new System.Drawing.Point(0, 0);
            this.pbIntro.Name = "pbIntro";
            this.pbIntro.Size = new System.Drawing.Size(CodeLib.SCREEN_RESOLUTION_X, CodeLib.SCREEN_RESOLUTION_Y - 50);
            this.pbIntro.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // pnlAboutSeldeVel
            // 
            this.pnlAboutSeldeVel.BackColor = System.Drawing.Color.Transparent;
            this.pnlAboutSeldeVel.Controls.Add(this.btnUpdateConfirm);
            this.pnlAboutSeldeVel.Controls.Add(this.btnUpdateHome);
            this.pnlAboutSeldeVel.Controls.Add(this.pbAboutSeldeVelText);
            this.pnlAboutSeldeVel.Controls.Add(this.pbAboutSeldeVel);
            this.pnlAboutSeldeVel.Location = new System.Drawing.Point(0, 50);
            this.pnlAboutSeldeVel.Name = "pnlAboutSeldeVel";
            this.pnlAboutSeldeVel.Size = new System.Drawing.Size(CodeLib.SCREEN_RESOLUTION_X, CodeLib.SCREEN_RESOLUTION_Y - 50);
            // 
            // btnUpdateConfirm
            // 
            this.btnUpdateConfirm.Location = new System.Drawing.Point(40, 600 - nMarginY);
            this.btnUpdateConfirm.Name = "btnUpdateConfirm";
            this.btnUpdateConfirm.Size = new System.Drawing.Size(199, 58);
            this.btnUpdateConfirm.TabIndex = 0;
            this.btnUpdateConfirm.pictureBox1.Click += new System.EventHandler(this.btnUpdateConfirm_Click);
            // 
            // btnUpdateHome
            // 
            this.btnUpdateHome.Location = new System.Drawing.Point(247, 600 - nMarginY);
            this.btnUpdateHome.Name = "btnUpdateHome";
            this.btnUpdateHome.Size = new System.Drawing.Size(199, 58);
            this.btnUpdateHome.TabIndex = 1;
            this.btnUpdateHome.pictureBox1.Click += new System.EventHandler(this.btnUpdateHome_Click);
            // 
            // pbAboutSeldeVel
            // 
            this.pbAboutSeldeVel.Location = new System.Drawing.Point(73, 90 - nMarginY);
            this.pbAboutSeldeVel.Name = "pbAboutSeldeVel";
            this.pbAboutSeldeVel.Size = new System.Drawing.Size(334, 452);
            this.pbAboutSeldeVel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // pbAboutSeldeVelText
            // 
            this.pbAboutSeldeVelText.Location = new System.Drawing.Point(39, 100 + this.pbAboutSeldeVel.Height - nMarginY);
            this.pbAboutSeldeVelText.Name = "pbAboutSeldeVelText";
            this.pbAboutSeldeVelText.Size = new System.Drawing.Size(402, 38);
            this.pbAboutSeldeVelText.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.Transparent;
            this.pnlMain.Controls.Add(this.pbMain);
            this.pnlMain.Location = new System.Drawing.Point(0, 50);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(CodeLib.SCREEN_RESOLUTION_X, CodeLib.SCREEN_RESOLUTION_Y - 50);
            this.pnlMain.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlMain_Paint);
            // 
            // pbMain
            // 
            this.pbMain.Location = new System.Drawing.Point(0, 0);
            this.pbMain.Name = "pbMain";
            this.pbMain.Size = new System.Drawing.Size(CodeLib.SCREEN_RESOLUTION_X, CodeLib.SCREEN_RESOLUTION_Y - 50);
            // 
            // pnlArticle
            // 
            this.pnlArticle.Controls.Add(this.pnlArticleMain);
            this.pnlArticle.Controls.Add(this.menuTop1);
            this.pnlArticle.Controls.Add(this.menuBottom1);
            this.pnlArticle.Location = new System.Drawing.Point(0, 50);
            this.pnlArticle.Name = "pnlArticle";
            this.pnlArticle.Size = new System.Drawing.Size(CodeLib.SCREEN_RESOLUTION_X, CodeLib.SCREEN_RESOLUTION_Y - 50);
            // 
            // pnlArticleSetting
            // 
            this.pnlArticleSetting.Controls.Add(this.rdoText);
            this.pnlArticleSetting.Controls.Add(this.rdoTextImage);
            this.pnlArticleSetting.Location = new System.Drawing.Point(0, 0);
            this.pnlArticleSetting.Name = "pnlArticleSetting";
            this.pnlArticleSetting.Size = new System.Drawing.Size(CodeLib.SCREEN_RESOLUTION_X, CodeLib.SCREEN_RESOLUTION_Y - 230);
            this.pnlArticleSetting.Visible = false;
            this.pnlArticleSetting.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlArticleSetting_Paint);
            this.pnlArticleSetting.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlArticleSetting_MouseDown);
            this.pnlArticleSetting.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlArticleSetting_MouseMove);
            // 
            // pnlArticleDownload
            // 
            this.pnlArticleDownload.Location = new System.Drawing.Point(0, 0);
            this.pnlArticleDownload.Name = "pnlArticleDownload";
            this.pnlArticleDownload.Size = new System.Drawing.Size(CodeLib.SCREEN_RESOLUTION_X, CodeLib.SCREEN_RESOLUTION_Y - 230);
            this.pnlArticleDownload.Visible = false;
            this.pnlArticleDownload.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlArticleDownload_Paint);
            this.pnlArticleDownload.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlArticleDownload_MouseDown);
            this.pnlArticleDownload.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlArticleDownload_MouseMove);
            // 
            // rdoText
            // 
            this.rdoText.Location = new System.Drawing.Point(65, 205);
            this.rdoText.Name = "rdoText";
            this.rdoText.Size = new System.Drawing.Size(160, 30);
            this.rdoText.TabIndex = 5;
            this.rdoText.Text = "텍스트 보기";
            this.rdoText.Font = new System.Drawing.Font("Tahoma", 8f, FontStyle.Regular);
            // 
            // rdoTextImage
            // 
            this.rdoTextImage.Location = new System.Drawing.Point(230, 205);
            this.rdoTextImage.Name = "rdoTextImage";
            this.rdoTextImage.Size = new System.Drawing.Size(300, 30);
            this.rdoTextImage.TabIndex = 4;
            this.rdoTextImage.Text = "이미지+텍스트 보기";
            this.rdoTextImage.Font = new System.Drawing.Font("Tahoma", 8f, FontStyle.Regular);
            // 
            // pnlArticleMain
            // 
            this.pnlArticleMain.Controls.Add(this.lblScroll);
            this.pnlArticleMain.Controls.Add(this.pnlBlind);
            this.pnlArticleMain.Controls.Add(this.pnlArticleSetting);
            this.pnlArticleMain.Controls.Add(this.pnlArticleDownload);
            this.pnlArticleMain.Controls.Add(this.pnlArticleList);
            this.pnlArticleMain.Controls.Add(this.pnlArticleView);
            this.pnlArticleMain.Location = new System.Drawing.Point(0, 80);
            this.pnlArticleMain.Name = "pnlArticleMain";
            this.pnlArticleMain.Size = new System.Drawing.Size(CodeLib.SCREEN_RESOLUTION_X, CodeLib.SCREEN_RESOLUTION_Y - 230);
            // 
            // pnlArticleList
            // 
            this.pnlArticleList.Location = new System.Drawing.Point(0, 0);
            this.pnlArticleList.Name = "pnlArticleList";
            this.pnlArticleList.Size = new System.Drawing.Size(CodeLib.SCREEN_RESOLUTION_X, CodeLib.SCREEN_RESOLUTION_Y - 230);
            // 
            // pnlArticleView
            // 
            this.pnlArticleView.Location = new System.Drawing.Point(0, 0);
            this.pnlArticleView.Name = "pnlArticleView";
            this.pnlArticleView.Size = new System.Drawing.Size(CodeLib.SCREEN_RESOLUTION_X, CodeLib.SCREEN_RESOLUTION_Y - 230);
            // 
            // menuTop1
            // 
            this.menuTop1.Location = new System.Drawing.Point(0, 0);
            this.menuTop1.Name = "menuTop1";
            this.menuTop1.Size = new System.Drawing.Size(CodeLib.SCREEN_RESOLUTION_X, 80);
            this.menuTop1.TabIndex = 1;
            // 
            // menuBottom1
            // 
            this.menuBottom1.Location = new System.Drawing.Point(0, CodeLib.SCREEN_RESOLUTION_Y - 150);
            this.menuBottom1.Name = "menuBottom1";
            this.menuBottom1.Size = new System.Drawing.Size(CodeLib.SCREEN_RESOLUTION_X, 100);
            this.menuBottom1.TabIndex = 2;
            // 
            // lblScroll
            // 
            this.lblScroll.BackColor = System.Drawing.Color.OrangeRed;
            this.lblScroll.Location = new System.Drawing.Point(CodeLib.SCREEN_RESOLUTION_X - 5, 10);
            this.lblScroll.Name = "lblScroll";
            this.lblScroll.Size = new System.Drawing.Size(5, 80);
            this.lblScroll.Visible = false;
            // 
            // pnlBlind
            // 
            this.pnlBlind.Location = new System.Drawing.Point(0, 0);
            this.pnlBlind.Name = "pnlBlind";
            this.pnlBlind.Size = new System.Drawing.Size(CodeLib.SCREEN_RESOLUTION_X, CodeLib.SCREEN_RESOLUTION_Y - 230);
            this.pnlBlind.BackColor = System.Drawing.Color.White;
            this.pnlBlind.Visible = false;
            // 
            // pnlAuth
            // 
            this.pnlAuth.Controls.Add(this.authForm);
            this.pnlAuth.Location = new System.Drawing.Point(0, 50);
            this.pnlAuth.Name = "pnlAuth";
            this.pnlAuth.Size = new System.Drawing.Size(CodeLib.SCREEN_RESOLUTION_X, CodeLib.SCREEN_RESOLUTION_Y - 50);
            // 
            // authForm
            // 
            this.authForm.Location = new System.Drawing.Point(0, 0);
            this.authForm.Name = "authForm";
            this.authForm.Size = new System.Drawing.Size(CodeLib.SCREEN_RESOLUTION_X, CodeLib.SCREEN_RESOLUTION_Y - 50);
            // 
            // SeldeVel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(CodeLib.SCREEN_RESOLUTION_X, CodeLib.SCREEN_RESOLUTION_Y);
            this.Controls.Add(this.pnlArticle);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlAboutSeldeVel);
            this.Controls.Add(this.pnlIntro);
            this.Controls.Add(this.topNavi1);
            this.Controls.Add(this.pnlAuth);
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimizeBox = false;
            this.Name = "SeldeVel";
            this.Text = "Hot:EAST";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.SeldeVel_Load);
            this.Closed += new System.EventHandler(this.SeldeVel_Closed);
            this.pnlAuth.ResumeLayout(false);
            this.pnlIntro.ResumeLayout(false);
            this.pnlAboutSeldeVel.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.pnlArticle.ResumeLayout(false);
            this.pnlArticleSetting.ResumeLayout(false);
            this.pnlArticleMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region 컨트롤
        /// <summary>
        /// Panels and menus built in InitializeComponent; only one top-level panel is visible at a
        /// time, as decided by SetPanelView.
        /// </summary>
        internal TopNavi topNavi1;
        private Panel pnlIntro;
        private Panel pnlAboutSeldeVel;
        private Panel pnlMain;
        private Panel pnlArticle;

        private MenuBottom menuBottom1;
        internal MenuTop menuTop1;
        internal System.Windows.Forms.Panel pnlArticleMain;

        /// <summary>
        /// Main menu buttons, created and placed in SetMainButton once imgMain is loaded.
        /// </summary>
        private btnMainToday today;
        private btnMainSports sports;
        private btnMainEnt ent;
        private btnMainLife life;
        private btnMainIssues issues;
        private btnMainPhoto photo;
        private btnMainSetting setting;
        private btnMainSeldevel seldevel;

        /// <summary>
        /// Buttons on the About screen: one checks for a newer version, the other returns to the
        /// main menu.
        /// </summary>
        private btnUpdateConfirm btnUpdateConfirm;
        private btnUpdateHome btnUpdateHome;

        private PictureBox pbIntro;
        private PictureBox pbAboutSeldeVel;
        private PictureBox pbAboutSeldeVelText;
        private PictureBox pbMain;

        /// <summary>
        /// Content panels that the drag handlers move up and down; their heights are set to the
        /// hosted control's height so the drag clamp knows how far they may scroll.
        /// </summary>
        internal System.Windows.Forms.Panel pnlArticleList;
        internal System.Windows.Forms.Panel pnlArticleView;
        internal Panel pnlArticleSetting;
        internal Panel pnlArticleDownload;

        #region Setting
        /// <summary>
        /// Controls for the two settings tabs, created in SetSettingPage; the checkboxes below are
        /// read only at download start, and the worker thread works from the is* snapshot fields.
        /// </summary>
        private CheckBox chkTotal;
        private CheckBox chkSports;
        private CheckBox chkIssues;
        private CheckBox chkLife;
        private CheckBox chkEnt;

        private btnDownload btnArticleDownload;
        private btnDecrease btnDayDecrease;
        private btnDecrease btnArticleDecrease;
        private btnIncrease btnDayIncrease;
        private btnIncrease btnArticleIncrease;

        private Label lblDay;
        private Label lblArticleCount;

        private RadioButton rdoText;
        private RadioButton rdoTextImage;
        private CheckBox chkOnline;
        private CheckBox chkOffline;

        private PictureBox pbSettingLine1;
        private PictureBox pbSettingLine2;

        private btnSettingConfirm btnSetConfirm;
        private btnSettingCancel btnSetCancel;

        /// <summary>
        /// Tabs 3 and 4 reuse the tab 1 and tab 2 types but sit on the download panel with their
        /// on/off images swapped, so the same two-tab strip appears on both pages.
        /// </summary>
        private btnSettingTab1 btnSetTab1;
        private btnSettingTab2 btnSetTab2;
        private btnSettingTab1 btnSetTab3;
        private btnSettingTab2 btnSetTab4;
        #endregion

        /// <summary>
        /// Narrow bar at the right edge that starts hidden; the CodeLib scroll helpers are called
        /// with this form after every drag and view change.
        /// </summary>
        internal Label lblScroll;

        /// <summary>
        /// Marks that the first intro tick on a short screen has already swapped the intro image,
        /// so the next tick goes to the main menu.
        /// </summary>
        bool isFirstMain = false;

        #region auth form
        /// <summary>
        /// White cover over the article area, shown by GetArticleList and hidden by
        /// UpdateArticleListData once the new list is in place.
        /// </summary>
        internal Panel pnlBlind;
        internal Panel pnlAuth;
        private AuthForm authForm;
        /// <summary>
        /// Download progress bar, hidden until a download starts; its Maximum is categories ×
        /// articles per category.
        /// </summary>
        private ProgressBar downProgress1;

        /// <summary>
        /// Number of title columns written during the current download, reset to zero at download
        /// start.
        /// </summary>
        int nTotalArticleCount = 0;

        //다운로드가 취소 요청되었을때 해당 함수 진행 중지
        bool stopRequested = false;

        //다운로드 체크시 사용되는 bool
        bool isEnt = false;
        /// <summary>
        /// Snapshot of the category checkboxes taken in ArticleDownload, read by UpdateData on the
        /// worker thread to decide which categories to fetch.
        /// </summary>
        bool isSports = false;
        bool isLife = false;
        bool isIssues = false;
        /// <summary>
        /// True from download start until UpdateBox runs; UpdateArticleViewData uses it to show a
        /// "downloading" message rather than logging a read error.
        /// </summary>
        bool isDownload = false;
        /// <summary>
        /// Result of the latest connection probe in isDownloadEnable; GetData, GetImages and
        /// GetThumbnailImage read it, and GetData refreshes it before every column.
        /// </summary>
        bool isDownloadEnabled = false;
        #endregion

        #region Dispose
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose releases the designer container; on the finalizer path
            // (disposing false) control goes straight to the base class.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion

        #region 각종 함수

        #region 다운로드 구간별 진행 상황
        /// <summary>
        /// Number of categories checked for the running download, set in ArticleDownload and used
        /// as the multiplier for the progress maximum and as the divisor for the Today quota.
        /// </summary>
        int totalCategoryCount = 0;
        public int SetTotalCategoryCount
        {
            get { return totalCategoryCount; }
            set { totalCategoryCount = value; }
        }

        /// <summary>
        /// 1-based index of the category being fetched, bumped by UpdateData before each GetData
        /// call so progress can be offset by the categories already done.
        /// </summary>
        int currCategoryCount = 0;
        public int SetCurrCategoryCount
        {
            get { return currCategoryCount; }
            set { currCategoryCount = value; }
        }

        /// <summary>
        /// Articles requested per category for the running download, copied from nArticleCount.
        /// </summary>
        int totalArticleCount;
        public int TotalArticleCount
        {
            get { return totalArticleCount; }
            set { totalArticleCount = value; }
        }

        int currentArticleCount;
        public int CurrentArticleCount
        {
            get { return currentArticleCount; }
            set { currentArticleCount = value; }
        }

        /// <summary>
        /// Name of the category GetData is working on, set after its article list arrives.
        /// </summary>
        string currentCategoryName;
        public string CurrentCategoryName
        {
            get { return currentCategoryName; }
            set { currentCategoryName = value; }
        }

        /// <summary>
        /// Payload passed through Invoke from the download thread to UpdateLabel; only nProgress
        /// reaches the progress bar.
        /// </summary>
        private class LabelEventArgs : EventArgs
        {
            public string ItemNames;
            public int nProgress;
            public int nTotalCnt;
            public LabelEventArgs(string items, int curr, int totalCnt)
            {
                this.ItemNames = items;
                this.nProgress = curr;
                this.nTotalCnt = totalCnt;
            }
        }
        #endregion

        #region SeldeVel_Load
        /// <summary>
        /// Load-time wiring: images must be loaded before SetMainButton reads imgMain.Height and
        /// SetSettingPage reads imgLine, and CURR_BOUND_Y is computed only after the menus have
        /// their sizes.
        /// </summary>
        private void SeldeVel_Load(object sender, System.EventArgs e)
        {
            // Starts with the soft input panel closed so the intro and main screens are not
            // covered by the keyboard.
            if (authForm.inputPanel1.Enabled == true)
            {
                authForm.inputPanel1.Enabled = false;
            }

            introTimer = new System.Windows.Forms.Timer();

            // Tall screens (above 700) show one intro image for 5 seconds; shorter screens tick
            // every 3 seconds and show two intro images, about 6 seconds in total.
            if (CodeLib.SCREEN_RESOLUTION_Y > 700)
            {
                introTimer.Interval = 5000;
            }
            else
            {
                introTimer.Interval = 3000;
            }
            introTimer.Tick += new EventHandler(this.introTimer_Tick);

            // Picks the full-size intro image above 750 pixels of height and the logo-only image
            // otherwise.
            if (CodeLib.SCREEN_RESOLUTION_Y > 750)
            {
                pbIntro.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.back_intro9.jpg"));
            }
            else
            {
                pbIntro.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.intro_logo.jpg"));
            }

            pbAboutSeldeVel.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.about_logo.jpg"));
            pbAboutSeldeVelText.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.about_text.jpg"));

            imgSetting = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.bg_setting2.jpg"));
            imgSetDownload = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.bg_download.jpg"));
            imgMain = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.logo_main.jpg"));
            imgLine = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.line.jpg"));
            // Settings panel heights follow their background images, so the drag clamp in the
            // settings and download MouseMove handlers scrolls exactly over the drawn area.
            pnlArticleSetting.Height = imgSetting.Height;
            pnlArticleDownload.Height = imgSetDownload.Height;
            pbMain.Visible = false;

            // Program.GetAuth decides the first screen; only an authenticated user gets the intro
            // timer now, while the auth buttons start it later.
            if (Program.GetAuth())
            {
                introTimer.Enabled = true;
                SetPanelView((int)Program.enumPanel.Intro);
            }
            else
            {
                SetPanelView((int)Program.enumPanel.Auth);
            }

            SetMainButton();
            SetArticleButtonEvent();
            SetSettingPage();

            // Depends on topNavi1, menuTop1 and menuBottom1 already having their designer heights;
            // every drag handler clamps against this value.
            CURR_BOUND_Y = CodeLib.SCREEN_RESOLUTION_Y - topNavi1.Height - menuTop1.Height - menuBottom1.Height;

            // The composite auth buttons take clicks on their inner pictureBox1, so the handlers
            // are attached there, not to the button controls themselves.
            authForm.btnAuthConfirm1.pictureBox1.Click += new EventHandler(this.btnAuthConfirm_Click);
            authForm.btnAuthCancel1.pictureBox1.Click += new EventHandler(this.btnAuthCancel_Click);

            CodeLib.IsLoading = true;

            // 보관기간 경과된 파일 삭제
            // 로딩 화면은 스레드를 시작하기 전에 만들어 두어야 아래의 Stop이 닿는다
            loading = new Loading(this);
            // The overlay thread runs FileDeleteThreadFunction, which reuses the loading instance
            // created just above, while the purge itself runs here on the UI thread.
            oProgressThread = new Thread(new ThreadStart(FileDeleteThreadFunction));//new
            oProgressThread.Start();//new
            // Resets the shared counter, then purges expired files from all six category folders
            // through Program.FileDelete; the count is not reported on this startup path.
            Program.count = 0;
            Program.FileDelete("연예");
            Program.FileDelete("스포츠");
            Program.FileDelete("라이프");
            Program.FileDelete("시사정치");
            Program.FileDelete("Today");
            Program.FileDelete("포토");

            // Closes the overlay started above now that the synchronous purge has returned.
            if (loading != null)
            {
                loading.Stop();//new
            }
        }

        // 로딩 스레드 함수
        public void WorkerThreadFunction()
        {
            // Runs on the overlay thread: it replaces the shared loading field with a fresh
            // instance created here and blocks in DoJob until Stop is called.
            loading = new Loading(this);
            loading.DoJob();
        }

        // 파일 삭제 스레드 함수
        public void FileDeleteThreadFunction()
        {
            // Unlike the other thread functions this one does not create an overlay; it sets the
            // purge message on the instance SeldeVel_Load created before starting the thread.
            loading.strText = "보관일수가 경과된 기사 정리중...\r\n잠시만 기다려 주십시오.";//new
            loading.DoJob();//new
        }

        // 파일 다운로드 스레드 함수
        public void FileDownloadThreadFunction()
        {
            // Download-time overlay, started by ArticleDownload after the UpdateData worker, and
            // closed by UpdateBox or by UpdateData's error handlers.
            loading = new Loading(this);
            loading.strText = "다운로드 중입니다.\r\n잠시만 기다려 주십시오.";
            loading.DoJob();
        }

        public void ShowJobRate(string rateinfo)
        {
        }

        // 파일 삭제 스레드 함수를 Invoke
        private void FileDeleteInvoke()
        {
            // Marshals the purge below onto the UI thread so its message box belongs to the form's
            // thread.
            this.Invoke(new EventHandler(this.FileDelete));
        }

        // 파일 삭제 스레드 함수
        private void FileDelete(object sender, EventArgs e)
        {
            // Purges only the four downloadable categories, not Today or 포토, and shows a message
            // only when Program.count has grown above zero during these calls.
            Program.count = 0;
            Program.FileDelete("연예");
            Program.FileDelete("스포츠");
            Program.FileDelete("라이프");
            Program.FileDelete("시사정치");

            if (Program.count > 0)
            {
                MessageBox.Show("총 " + Program.count + " 건의 기사가 \r\n삭제되었습니다");
            }
        }
        #endregion

        #region auth 버튼 이벤트
        /// <summary>
        /// Skips registration: nothing is written to the registry here, and the user goes on to the
        /// intro and main menu like an authenticated user.
        /// </summary>
        private void btnAuthCancel_Click(object sender, EventArgs e)
        {
            authForm.inputPanel1.Enabled = false;

            introTimer.Enabled = true;
            SetPanelView((int)Program.enumPanel.Intro);
        }

        /// <summary>
        /// Validates the registration form field by field, checks that both typed phone parts are
        /// digits only, then sends the data to the service and records success in the registry; the
        /// first failing check shows one message and moves focus to the offending field.
        /// </summary>
        private void btnAuthConfirm_Click(object sender, EventArgs e)
        {
            // The pressed image is restored at the end of the handler on every path, because no
            // branch returns early.
            authForm.btnAuthConfirm1.btnName = CodeLib.strImagesRoot + ".btn_AuthConfirm_on.jpg";

            string name = authForm.txtAuthName.Text.Trim();
            string email = string.Empty;
            // The first phone part comes from the prefix combo box, the other two from text boxes;
            // all three are joined with hyphens when sent.
            string phoneNumber1 = authForm.cbPhoneNumber.SelectedItem.ToString();
            string phoneNumber2 = authForm.txtAuthPhoneNumber1.Text.Trim();
            string phoneNumber3 = authForm.txtAuthPhoneNumber2.Text.Trim();
            // Owner phone number from the device status API, passed to the service in the argument
            // named strImei.
            string strImei = SystemState.OwnerPhoneNumber;
            bool blnCheck = true;

            // The else-if order means only the first problem is reported: name, email local part,
            // the two phone parts, then the domain selection.
            if (name == string.Empty)
            {
                blnCheck = false;
                MessageBox.Show("이름을 입력하세요");
                authForm.txtAuthName.Focus();
            }
            else if (authForm.txtAuthEmail1.Text.Trim() == string.Empty)
            {
                blnCheck = false;
                MessageBox.Show("이메일을 선택하세요");
                authForm.txtAuthEmail1.Focus();
            }
            else if (phoneNumber2 == string.Empty)
            {
                blnCheck = false;
                MessageBox.Show("전화번호를 입력하세요");
                authForm.txtAuthPhoneNumber1.Focus();
            }
            else if (phoneNumber3 == string.Empty)
            {
                blnCheck = false;
                MessageBox.Show("전화번호를 입력하세요");
                authForm.txtAuthPhoneNumber2.Focus();
            }
            else if (authForm.cbAuthEmail2.SelectedIndex < 0 || authForm.cbAuthEmail2.SelectedItem.ToString() == "메일선택")
            {
                blnCheck = false;
                MessageBox.Show("이메일을 선택하세요");
                authForm.cbAuthEmail2.Focus();
            }
            else if (authForm.cbAuthEmail2.SelectedIndex < 0 || authForm.cbAuthEmail2.SelectedItem.ToString() == "직접입력")
            {
                if (authForm.txtAuthEmail2.Text.Trim() == string.Empty)
                {
                    blnCheck = false;
                    MessageBox.Show("이메일을 입력하세요");
                    authForm.txtAuthEmail2.Focus();
                }
                else if (authForm.txtAuthEmail2.Text.Trim().IndexOf(".") < 0)
                {
                    blnCheck = false;
                    MessageBox.Show("이메일을 입력하세요");
                    authForm.txtAuthEmail2.Focus();
                }
                else
                {
                    // Typed-domain address: the local part, "@", then the trimmed text box domain.
                    email = authForm.txtAuthEmail1.Text.Trim() + "@" + authForm.txtAuthEmail2.Text.Trim();
                }
            }
            else
            {
                // Any other combo entry is used as the domain text as it stands.
                email = authForm.txtAuthEmail1.Text.Trim() + "@" + authForm.cbAuthEmail2.SelectedItem.ToString();
            }

            // Accepts only character codes 48 to 57, the ASCII digits '0' to '9'; for "12a4" the
            // loop stops reporting at 'a', and the blnCheck guards then skip every later character
            // and the whole second loop.
            if (blnCheck) // 전화번호 숫자인지 체크
            {
                int ascii;
                foreach (char ch in phoneNumber2)
                {
                    if (blnCheck)
                    {
                        ascii = Convert.ToInt32(ch);
                        if (blnCheck)
                        {
                            if (ascii < 48 || ascii > 57)
                            {
                                blnCheck = false;
                                MessageBox.Show("숫자만 입력 가능합니다");
                                authForm.txtAuthPhoneNumber1.Focus();
                            }
                        }
                    }
                }
                // Same digit check for the last phone part; it only runs while the first part has
                // passed, so at most one message is shown.
                foreach (char ch in phoneNumber3)
                {
                    if (blnCheck)
                    {
                        ascii = Convert.ToInt32(ch);
                        if (blnCheck)
                        {
                            if (ascii < 48 || ascii > 57)
                            {
                                blnCheck = false;
                                MessageBox.Show("숫자만 입력 가능합니다");
                                authForm.txtAuthPhoneNumber2.Focus();
                            }
                        }
                    }
                }
            }

            // Reached only when every check has passed; the overlay covers the blocking service
            // call below.
            if (blnCheck)
            {
                loading = new Loading(this);
                oProgressThread = new Thread(new ThreadStart(loading.DoJob));//new
                oProgressThread.Start();
                authForm.inputPanel1.Enabled = false;
                // Sends the collected details together with the running version; if this call
                // throws, the registry value below is not written and the user stays on the auth
                // form.
                this.articleService.SetUserInfo(name, email, phoneNumber1 + "-" + phoneNumber2 + "-" + phoneNumber3, strImei, CodeLib.CURRENT_VERSION);
                // AuthCheck = 1 under HKCU\Software\SeldeVel is written only after SetUserInfo has
                // returned.
                Registry.SetValue("HKEY_CURRENT_USER\\Software\\SeldeVel", "AuthCheck", 1); //인증체크 REG 저장

                introTimer.Enabled = true;
                SetPanelView((int)Program.enumPanel.Intro);

                if (loading != null)
                {
                    loading.Stop();//new
                }
            }

            // Restores the normal button image for both the success and the validation-failure
            // paths.
            authForm.btnAuthConfirm1.btnName = CodeLib.strImagesRoot + ".btn_AuthConfirm_off.jpg";
        }
        #endregion

        #region 업데이트
        // 현재 버전 업데이트 버튼 이벤트
        private void btnUpdateConfirm_Click(object sender, EventArgs e)
        {
            // Asks the service for the latest version and its download URL, compares it with
            // CodeLib.CURRENT_VERSION, and if they differ offers to download and launch the
            // installer; every outcome ends on the main menu.
            this.btnUpdateConfirm.btnName = CodeLib.strImagesRoot + ".btn_Update_on.jpg";

            loading = new Loading(this);
            oProgressThread = new Thread(new ThreadStart(loading.DoJob));//new
            oProgressThread.Start();

            // Reads row 0 of table 0: column 0 is taken as the latest version string, column 1 as
            // the installer URL.
            DataSet ds = this.articleService.GetCurrentVersionURL();
            string latestVersion = Convert.ToString(ds.Tables[0].Rows[0][0]);
            string downloadPath = Convert.ToString(ds.Tables[0].Rows[0][1]);

            if (loading != null)
            {
                loading.Stop();//new
            }

            // Plain string equality: any difference from the server value counts as "not latest",
            // whichever of the two is higher.
            if (CodeLib.CURRENT_VERSION == latestVersion)
            {
                MessageBox.Show("현재버전 : " + CodeLib.CURRENT_VERSION + "\n\n" + "최신버전 입니다");
            }
            else
            {
                DialogResult res = MessageBox.Show("현재버전 : " + CodeLib.CURRENT_VERSION + "\n\n" +
                    "최신버전이 아닙니다 \n\n최신버전을 다운로드 하시겠습니까?", "다운로드", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (res == DialogResult.Yes)
                {
                    try
                    {
                        // GetFile and Process.Start come before recording the version and download
                        // count, so an exception from either skips both and lands in the catch,
                        // which logs and shows the manual-download message.
                        string fileName = GetFile(downloadPath);
                        Process.Start(fileName, "");
                        CodeLib.CURRENT_VERSION = latestVersion;
                        this.articleService.SetApplicationDownloadCount(latestVersion, downloadPath);
                    }
                    catch (Exception ex)
                    {
                        SetErrorMessage.SetError("", "Install Program Runtime Error", ex.ToString());
                        MessageBox.Show("설치중 에러가 발생하였습니다." +
                        "\n\n[http://www.seldevel.example]에 방문하셔서 다운로드 하시기 바랍니다.");
                    }
                }
            }

            // Returns to the main menu whether the version was current, the user declined, or the
            // install failed.
            SetPanelView((int)Program.enumPanel.Main);
            this.btnUpdateConfirm.btnName = CodeLib.strImagesRoot + ".btn_Update_off.jpg";
        }

        // 다운로드
        private string GetFile(string path)
        {
            // Streams the URL to CodeLib.strDownloadDirectory under the name after the last '/',
            // overwriting any file of that name, and returns the full path; on any failure it
            // closes what was opened and rethrows.
            Stream stream = null;
            FileStream fs = null;
            // For a URL ending in "/pkg.bin" the file name is "pkg.bin"; with no '/' at all
            // LastIndexOf gives -1, so the whole string is used.
            string strFile = path.Substring(path.LastIndexOf("/") + 1);
            string fileName = string.Empty;

            try
            {
                WebRequest req = WebRequest.Create(path);
                WebResponse webRes = req.GetResponse();
                stream = webRes.GetResponseStream();

                // CreateDirectory returns the existing folder when it is already there, so
                // repeated downloads reuse the same location.
                DirectoryInfo di = Directory.CreateDirectory(CodeLib.strDownloadDirectory);
                fileName = di.FullName + "\\" + strFile;
                fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);

                byte[] buffer = new byte[1024 * 4];
                int cnt = -1;
                // Copies in 4 KB chunks until Read returns 0 at end of stream; each Write uses
                // cnt, so a short last chunk is written at its true length.
                while ((cnt = stream.Read(buffer, 0, buffer.Length)) != 0)
                {
                    fs.Write(buffer, 0, cnt);
                }
                fs.Close();
                stream.Close();
            }
            catch (FileNotFoundException fe)
            {
                // Both streams are closed before rethrowing so the partially written file is not
                // left open.
                if (stream != null) stream.Close();
                if (fs != null) fs.Close();
                throw fe;
            }
            catch (Exception e)
            {
                if (stream != null) stream.Close();
                if (fs != null) fs.Close();
                throw e;
            }
            return fileName;
        }

        // 업데이트 후 에러방지를 위한 임시파일 삭제
        public void DeleteFile()
        {
            // Deletes every file in the installer download folder when the form closes or is
            // disposed; any error, including a missing folder, is swallowed so shutdown continues.
            try
            {
                string[] files = Directory.GetFiles(CodeLib.strDownloadDirectory);
                for (int i = 0; i < files.Length; i++)
                {
                    if (File.Exists(files[i]))
                    {
                        File.Delete(files[i]);
                    }
                }
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Switches the visible screen by setting the Visible flag of every top-level panel for the
        /// requested enumPanel value; an unknown index falls back to the main menu layout.
        /// </summary>
        internal void SetPanelView(int idx)
        {
            // Runs on every switch, so an article view control is removed from its panel whenever
            // the screen changes; the view object itself is disposed elsewhere.
            pnlArticleView.Controls.Clear();

            switch (idx)
            {
                case (int)Program.enumPanel.Main:   //메인메뉴
                    pnlMain.Visible = true;
                    pnlIntro.Visible = false;
                    pnlArticle.Visible = false;
                    pnlAboutSeldeVel.Visible = false;
                    pnlArticleMain.Visible = false;
                    pnlArticleSetting.Visible = false;
                    pnlArticleDownload.Visible = false;
                    pnlAuth.Visible = false;
                    authForm.Visible = false;
                    break;
                case (int)Program.enumPanel.Intro:   //인트로
                    pnlMain.Visible = false;
                    pnlIntro.Visible = true;
                    pnlArticle.Visible = false;
                    pnlAboutSeldeVel.Visible = false;
                    pnlArticleMain.Visible = false;
                    pnlArticleSetting.Visible = false;
                    pnlArticleDownload.Visible = false;
                    pnlAuth.Visible = false;
                    authForm.Visible = false;
                    break;
                case (int)Program.enumPanel.Article:   //기사보기
                    pnlMain.Visible = false;
                    pnlIntro.Visible = false;
                    pnlArticle.Visible = true;
                    pnlAboutSeldeVel.Visible = false;
                    pnlArticleMain.Visible = true;
                    pnlArticleSetting.Visible = false;
                    pnlArticleDownload.Visible = false;
                    pnlAuth.Visible = false;
                    authForm.Visible = false;
                    break;
                case (int)Program.enumPanel.About:   //어바웃
                    pnlMain.Visible = false;
                    pnlIntro.Visible = false;
                    pnlArticle.Visible = false;
                    pnlAboutSeldeVel.Visible = true;
                    pnlArticleMain.Visible = false;
                    pnlArticleSetting.Visible = false;
                    pnlArticleDownload.Visible = false;
                    pnlAuth.Visible = false;
                    authForm.Visible = false;
                    break;
                // Syncs the radio buttons and checkboxes with the CodeLib flags before the
                // settings panel is shown, and hides the list and view underneath it.
                case (int)Program.enumPanel.Setting:   //설정창
                    SetViewMode();
                    pnlMain.Visible = false;
                    pnlIntro.Visible = false;
                    pnlArticle.Visible = true;
                    pnlAboutSeldeVel.Visible = false;
                    pnlArticleMain.Visible = true;
                    pnlArticleSetting.Visible = true;
                    pnlArticleDownload.Visible = false;
                    pnlArticleList.Visible = false;
                    pnlArticleView.Visible = false;
                    pnlAuth.Visible = false;
                    authForm.Visible = false;
                    break;
                // Auth is the only case that shows authForm; it also hides the list and view
                // panels so nothing shows through.
                case (int)Program.enumPanel.Auth:   //사용자 인증
                    pnlMain.Visible = false;
                    pnlIntro.Visible = false;
                    pnlArticle.Visible = false;
                    pnlAboutSeldeVel.Visible = false;
                    pnlArticleMain.Visible = false;
                    pnlArticleSetting.Visible = false;
                    pnlArticleDownload.Visible = false;
                    pnlArticleList.Visible = false;
                    pnlArticleView.Visible = false;
                    pnlAuth.Visible = true;
                    authForm.Visible = true;
                    break;
                // Any index outside the enum shows the main menu.
                default:    //결함 발견시 기본화면 실행
                    pnlMain.Visible = true;
                    pnlIntro.Visible = false;
                    pnlArticle.Visible = false;
                    pnlAboutSeldeVel.Visible = false;
                    pnlArticleMain.Visible = false;
                    pnlArticleSetting.Visible = false;
                    pnlArticleDownload.Visible = false;
                    pnlAuth.Visible = false;
                    authForm.Visible = false;
                    break;
            }
        }

        #region introTimer_Tick
        /// <summary>
        /// Tall screens go straight to the main menu on the first tick. Short screens swap in the
        /// second intro image on the first tick and keep the timer running, so the main menu
        /// appears on the second tick, 3 seconds later.
        /// </summary>
        private void introTimer_Tick(object sender, EventArgs e)
        {
            if (CodeLib.SCREEN_RESOLUTION_Y > 700)
            {
                SetPanelView((int)Program.enumPanel.Main);
                introTimer.Enabled = false;
            }
            else
            {
                if (isFirstMain)
                {
                    SetPanelView((int)Program.enumPanel.Main);
                    introTimer.Enabled = false;
                }
                else
                {
                    // Only reached on the first short-screen tick; because isFirstMain is never
                    // reset, any later intro tick goes straight to the main menu.
                    isFirstMain = true;
                    pbIntro.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("SeldeVel.Images.intro_text.jpg"));
                }
            }
        }
        #endregion

        #region 메인화면 그림(혹은)
        /// <summary>
        /// Draws the logo centred horizontally 10 pixels from the top: on a 480 pixel wide screen
        /// with a 300 pixel logo, x = (480 - 300) / 2 = 90.
        /// </summary>
        private void pnlMain_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(Color.Transparent);
            e.Graphics.DrawImage(imgMain, (CodeLib.SCREEN_RESOLUTION_X - imgMain.Width) / 2, 10);
        }
        #endregion

        #region Setting IMG PATH
        /// <summary>
        /// Paints the settings background image at the panel origin; the panel height was set to
        /// this image's height in SeldeVel_Load.
        /// </summary>
        private void pnlArticleSetting_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(Color.Transparent);
            e.Graphics.DrawImage(imgSetting, 0, 0);
        }

        private void pnlArticleDownload_Paint(object sender, PaintEventArgs e)
        {
            // Clears to white before drawing, so any area not covered by the download background
            // stays white.
            e.Graphics.Clear(Color.White);
            e.Graphics.DrawImage(imgSetDownload, 0, 0);
        }

        /// <summary>
        /// Replaces the form background with plain white and does not call the base implementation.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.White);
        }
        #endregion

        #region ButtonEvent
        /// <summary>
        /// Wires the article-screen menus once at load; the composite buttons are clicked through
        /// their inner pictureBox1, while the page-size selector raises SelectedIndexChanged.
        /// </summary>
        private void SetArticleButtonEvent()
        {
            menuTop1.btnHome.pictureBox1.Click += new EventHandler(btnHome_Click);
            menuTop1.btnNumber.SelectedIndexChanged += new EventHandler(btnNumber_SelectedIndexChanged);
            menuTop1.btnNext.pictureBox1.Click += new EventHandler(btnNext_Click);
            menuTop1.btnPrev.pictureBox1.Click += new EventHandler(btnPrev_Click);

            menuBottom1.btn1.pictureBox1.Click += new EventHandler(btn1_Click);
            menuBottom1.btn2.pictureBox1.Click += new EventHandler(btn2_Click);
            menuBottom1.btn3.pictureBox1.Click += new EventHandler(btn3_Click);
            menuBottom1.btnMore.pictureBox1.Click += new EventHandler(btnMore_Click);
            menuBottom1.btnSetting.pictureBox1.Click += new EventHandler(btnSetting_Click);
        }
        #endregion

        #region 메인화면 버튼 컨트롤
        /// <summary>
        /// Places six 127 pixel category buttons in a 3 × 2 grid at x = 35, 177 and 319 (142
        /// apart), then the settings and about buttons below. On short screens the rows follow the
        /// logo: a 200 pixel logo gives rows at 220 and 358 and bottom buttons at 520. Above 700
        /// pixels the rows are fixed at 240, 405 and 600.
        /// </summary>
        private void SetMainButton()
        {
            int nImgMainHeight = imgMain.Height;
            int nCategoryTopPos = nImgMainHeight + 20;
            int nCategoryOtherPos = nImgMainHeight + 158;
            int nBottomButtonPos = nImgMainHeight + 320;

            // Tall screens use fixed rows that match the larger intro and logo artwork.
            if (CodeLib.SCREEN_RESOLUTION_Y > 700)
            {
                nCategoryTopPos = 240;
                nCategoryOtherPos = 405;
                nBottomButtonPos = 600;
            }

            // Layout is suspended while the eight buttons are added, then resumed without forcing
            // a layout pass.
            pnlMain.SuspendLayout();

            today = new btnMainToday();
            today.Location = new System.Drawing.Point(35, nCategoryTopPos);
            today.Size = new System.Drawing.Size(127, 127);
            today.Name = "btnMainToday";
            today.pictureBox1.Click += new EventHandler(today_Click);
            pnlMain.Controls.Add(today);

            ent = new btnMainEnt();
            ent.Location = new System.Drawing.Point(177, nCategoryTopPos);
            ent.Size = new System.Drawing.Size(127, 127);
            ent.Name = "btnMainEnt";
            ent.pictureBox1.Click += new EventHandler(ent_Click);
            pnlMain.Controls.Add(ent);

            sports = new btnMainSports();
            sports.Location = new System.Drawing.Point(319, nCategoryTopPos);
            sports.Size = new System.Drawing.Size(127, 127);
            sports.Name = "btnMainSports";
            sports.pictureBox1.Click += new EventHandler(sports_Click);
            pnlMain.Controls.Add(sports);

            life = new btnMainLife();
            life.Location = new System.Drawing.Point(35, nCategoryOtherPos);
            life.Size = new System.Drawing.Size(127, 127);
            life.Name = "btnMainLife";
            life.pictureBox1.Click += new EventHandler(life_Click);
            pnlMain.Controls.Add(life);

            issues = new btnMainIssues();
            issues.Location = new System.Drawing.Point(177, nCategoryOtherPos);
            issues.Size = new System.Drawing.Size(127, 127);
            issues.Name = "btnMainIssues";
            issues.pictureBox1.Click += new EventHandler(issues_Click);
            pnlMain.Controls.Add(issues);

            photo = new btnMainPhoto();
            photo.Location = new System.Drawing.Point(319, nCategoryOtherPos);
            photo.Size = new System.Drawing.Size(127, 127);
            photo.Name = "btnMainPhoto";
            photo.pictureBox1.Click += new EventHandler(photo_Click);
            pnlMain.Controls.Add(photo);

            setting = new btnMainSetting();
            setting.Location = new System.Drawing.Point(40, nBottomButtonPos);
            setting.Size = new System.Drawing.Size(199, 58);
            setting.Name = "btnMainSetting";
            setting.pictureBox1.Click += new EventHandler(setting_Click);
            pnlMain.Controls.Add(setting);

            seldevel = new btnMainSeldevel();
            seldevel.Location = new System.Drawing.Point(247, nBottomButtonPos);
            seldevel.Size = new System.Drawing.Size(199, 58);
            seldevel.Name = "btnMainSeldevel";
            seldevel.pictureBox1.Click += new EventHandler(seldevel_Click);
            pnlMain.Controls.Add(seldevel);

            pnlMain.ResumeLayout(false);
        }

        /// <summary>
        /// Each main button shows its pressed image, runs GoPage synchronously, then restores the
        /// normal image; the restore also happens when GoPage returns early, for example after the
        /// photo prompt is declined.
        /// </summary>
        private void seldevel_Click(object sender, EventArgs e)
        {
            seldevel.btnName = CodeLib.strImagesRoot + ".btn_Main_Seldevel_on.jpg";
            GoPage((int)Program.enumCategory.SeldeVel);
            seldevel.btnName = CodeLib.strImagesRoot + ".btn_Main_Seldevel_off.jpg";
        }

        private void setting_Click(object sender, EventArgs e)
        {
            setting.btnName = CodeLib.strImagesRoot + ".btn_Main_Setting_on.jpg";
            GoPage((int)Program.enumCategory.Setting);
            setting.btnName = CodeLib.strImagesRoot + ".btn_Main_Setting_off.jpg";
        }

        private void photo_Click(object sender, EventArgs e)
        {
            photo.btnName = CodeLib.strImagesRoot + ".btn_Main_Photo_on.jpg";
            GoPage((int)Program.enumCategory.Photo);
            photo.btnName = CodeLib.strImagesRoot + ".btn_Main_Photo_off.jpg";
        }

        private void issues_Click(object sender, EventArgs e)
        {
            issues.btnName = CodeLib.strImagesRoot + ".btn_Main_Issues_on.jpg";
            GoPage((int)Program.enumCategory.Issues);
            issues.btnName = CodeLib.strImagesRoot + ".btn_Main_Issues_off.jpg";
        }

        private void life_Click(object sender, EventArgs e)
        {
            life.btnName = CodeLib.strImagesRoot + ".btn_Main_Life_on.jpg";
            GoPage((int)Program.enumCategory.Life);
            life.btnName = CodeLib.strImagesRoot + ".btn_Main_Life_off.jpg";
        }

        private void ent_Click(object sender, EventArgs e)
        {
            ent.btnName = CodeLib.strImagesRoot + ".btn_Main_Ent_on.jpg";
            GoPage((int)Program.enumCategory.Ent);
            ent.btnName = CodeLib.strImagesRoot + ".btn_Main_Ent_off.jpg";
        }

        private void sports_Click(object sender, EventArgs e)
        {
            sports.btnName = CodeLib.strImagesRoot + ".btn_Main_Sports_on.jpg";
            GoPage((int)Program.enumCategory.Sports);
            sports.btnName = CodeLib.strImagesRoot + ".btn_Main_Sports_off.jpg";
        }

        private void today_Click(object sender, System.EventArgs e)
        {
            today.btnName = CodeLib.strImagesRoot + ".btn_Main_Today_on.jpg";
            GoPage((int)Program.enumCategory.Today);
            today.btnName = CodeLib.strImagesRoot + ".btn_Main_Today_off.jpg";
        }
        #endregion ~메인화면 버튼 컨트롤


        // nPageNumber
        // 1 = Today,연예,스포츠
        // 2 = 라이프,시사정치,포토

        #region GoPage
        private void GoPage(int position)
        {
            // Routes a main-menu choice: Setting opens the settings panel, SeldeVel opens the
            // About screen, and every other value opens that category's article list.
            if (position == (int)Program.enumCategory.Setting)
            {
                // 설정
                menuBottom1.btnSetting.btnName = CodeLib.strImagesRoot + ".btnSetting_on.jpg";
                pnlArticleSetting.Location = new Point(0, 0);
                // Clearing PREV_CAGEGORY makes the settings Cancel and Confirm handlers return to
                // the main menu rather than to a category.
                CodeLib.PREV_CAGEGORY = "";
                CodeLib.CURRENT_CATEGORY = "Setting";
                SetPanelView((int)Program.enumPanel.Setting);
                menuTop1.CurrentCategory = CodeLib.CURRENT_CATEGORY;
                // btnHome_Click compares the home button's Tag with these image names, so setting
                // btn_Home here makes the top-left button lead to the main menu.
                menuTop1.nPageState = (int)Program.enumPanel.Article;
                menuTop1.btnHome.btnName = CodeLib.strImagesRoot + ".btn_Home.jpg";
                CodeLib.SetSettingScroll(this);
            }
            else if (position == (int)Program.enumCategory.SeldeVel)
            {
                SetPanelView((int)Program.enumPanel.About);
            }
            else
            {
                // In online text mode, 포토 needs image mode: Yes switches to online image mode, No
                // returns before any category state changes. Offline mode skips the prompt
                // entirely.
                if (position == (int)Program.enumCategory.Photo)
                {
                    if (CodeLib.IsOfflineMode != true && CodeLib.IsImageView != true)
                    {
                        DialogResult dlgRes = MessageBox.Show("이미지 보기 모드에서만 보실 수 있습니다.\n이미지 보기 모드로 변경하시겠습니까?", "이미지 보기모드 변경", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        if (dlgRes == DialogResult.Yes)
                        {
                            CodeLib.IsImageView = true;
                            CodeLib.IsOfflineMode = false;

                            MessageBox.Show("변경되었습니다.");
                        }
                        else
                        {
                            return; // 화면 이동 취소
                        }
                    }
                }

                // Categories ordered after Sports in Program.enumCategory belong to the second
                // bottom-menu page; Today, Ent and Sports belong to the first.
                if (position > (int)Program.enumCategory.Sports)
                {
                    nPageNumber = (int)Program.enumPage.Second;
                }
                else
                {
                    nPageNumber = (int)Program.enumPage.First;
                }
                // Maps the enum position to the category name string that the folder paths,
                // service calls and menus all use.
                CodeLib.CURRENT_CATEGORY = CodeLib.GetCategory(position);

                if (nPageNumber == (int)Program.enumPage.Second)
                {
                    menuBottom1.btn1.CategoryName = "라이프";
                    menuBottom1.btn2.CategoryName = "시사정치";
                    menuBottom1.btn3.CategoryName = "포토";

                    menuBottom1.btn1.btnName = CodeLib.GetCurrentButton("라이프");
                    menuBottom1.btn2.btnName = CodeLib.GetCurrentButton("시사정치");
                    menuBottom1.btn3.btnName = CodeLib.GetCurrentButton("포토");
                }
                else
                {
                    menuBottom1.btn1.CategoryName = "Today";
                    menuBottom1.btn2.CategoryName = "연예";
                    menuBottom1.btn3.CategoryName = "스포츠";

                    menuBottom1.btn1.btnName = CodeLib.GetCurrentButton("Today");
                    menuBottom1.btn2.btnName = CodeLib.GetCurrentButton("연예");
                    menuBottom1.btn3.btnName = CodeLib.GetCurrentButton("스포츠");
                }

                menuBottom1.SetCurrentCategory(CodeLib.CURRENT_CATEGORY);

                // Starts the list rebuild before the panels are switched; the list control itself
                // is only added later, when GetArticleListData's Invoke is processed.
                GetArticleList();
                SetPanelView((int)Program.enumPanel.Article);
            }
        }
        #endregion

        #region 설정창 구성
        /// <summary>
        /// Copies the CodeLib flags into the settings controls, which throws away any unsaved
        /// choices; the view-mode radios are disabled in offline mode because they only apply
        /// online.
        /// </summary>
        private void SetViewMode()
        {
            if (CodeLib.IsImageView)
            {
                rdoTextImage.Checked = true;
            }
            else
            {
                rdoText.Checked = true;
            }

            // Offline and online are shown as two checkboxes, and they are kept mutually exclusive
            // here and in their click handlers.
            if (CodeLib.IsOfflineMode)
            {
                chkOnline.Checked = false;
                chkOffline.Checked = true;
                rdoText.Enabled = false;
                rdoTextImage.Enabled = false;
            }
            else
            {
                chkOnline.Checked = true;
                chkOffline.Checked = false;
                rdoText.Enabled = true;
                rdoTextImage.Enabled = true;
            }
        }

        /// <summary>
        /// Builds both settings pages in code: the view-mode page (tabs, two separator lines,
        /// online/offline choice, confirm and cancel) and the download page (tabs, day and count
        /// steppers, category checkboxes, progress bar, download button).
        /// </summary>
        private void SetSettingPage()
        {
            btnSetTab1 = new btnSettingTab1();
            btnSetTab2 = new btnSettingTab2();

            btnSetTab1.btnName = CodeLib.strImagesRoot + ".setting01_tab_on.jpg";
            btnSetTab1.Location = new System.Drawing.Point(30, 30);
            btnSetTab1.Size = new System.Drawing.Size(210, 45);
            btnSetTab1.Name = "btnSetTab1";
            btnSetTab2.btnName = CodeLib.strImagesRoot + ".setting01_tab_off.jpg";
            btnSetTab2.Location = new System.Drawing.Point(240, 30);
            btnSetTab2.Size = new System.Drawing.Size(210, 45);
            btnSetTab2.Name = "btnSetTab2";
            btnSetTab2.pictureBox1.Click += new EventHandler(btnSetTab2_Click);

            pnlArticleSetting.Controls.Add(btnSetTab1);
            pnlArticleSetting.Controls.Add(btnSetTab2);

            pbSettingLine1 = new PictureBox();
            pbSettingLine1.Image = imgLine;
            pbSettingLine1.Size = new System.Drawing.Size(imgLine.Width, 3);
            pbSettingLine1.Location = new Point((CodeLib.SCREEN_RESOLUTION_X - imgLine.Width) / 2, 140);
            pbSettingLine1.Name = "pbSettingLine1";
            pbSettingLine2 = new PictureBox();
            pbSettingLine2.Image = imgLine;
            pbSettingLine2.Size = new System.Drawing.Size(imgLine.Width, 3);
            pbSettingLine2.Location = new Point((CodeLib.SCREEN_RESOLUTION_X - imgLine.Width) / 2, 310);
            pbSettingLine2.Name = "pbSettingLine2";

            pnlArticleSetting.Controls.Add(pbSettingLine1);
            pnlArticleSetting.Controls.Add(pbSettingLine2);

            chkOnline = new CheckBox();
            chkOnline.Location = new System.Drawing.Point(45, 150);
            chkOnline.Size = new System.Drawing.Size(350, 42);
            chkOnline.Name = "chkOnline";
            chkOnline.Text = "실시간으로 보기(WIFI, 3G)";
            chkOnline.Click += new EventHandler(chkOnline_Click);

            chkOffline = new CheckBox();
            chkOffline.Location = new System.Drawing.Point(45, 255);
            chkOffline.Size = new System.Drawing.Size(300, 42);
            chkOffline.Name = "chkOffline";
            chkOffline.Text = "다운로드 된 기사 보기";
            chkOffline.Click += new EventHandler(chkOffline_Click);

            pnlArticleSetting.Controls.Add(chkOnline);
            pnlArticleSetting.Controls.Add(chkOffline);

            btnSetConfirm = new btnSettingConfirm();
            btnSetConfirm.Location = new System.Drawing.Point(94, 335);
            btnSetConfirm.Size = new System.Drawing.Size(140, 56);
            btnSetConfirm.Name = "btnSetConfirm";
            btnSetConfirm.pictureBox1.Click += new EventHandler(btnSetConfirm_Click);
            // Confirm and Cancel forward their press and move events to the settings drag
            // handlers, so a drag that starts on a button still scrolls the panel; the Y values
            // are relative to the button for both events, so their difference still gives the drag
            // distance.
            btnSetConfirm.pictureBox1.MouseDown += new MouseEventHandler(this.pnlArticleSetting_MouseDown);
            btnSetConfirm.pictureBox1.MouseMove += new MouseEventHandler(this.pnlArticleSetting_MouseMove);

            btnSetCancel = new btnSettingCancel();
            btnSetCancel.Location = new System.Drawing.Point(249, 335);
            btnSetCancel.Size = new System.Drawing.Size(140, 56);
            btnSetCancel.Name = "btnSetCancel";
            btnSetCancel.pictureBox1.Click += new EventHandler(btnSetCancel_Click);
            btnSetCancel.pictureBox1.MouseDown += new MouseEventHandler(this.pnlArticleSetting_MouseDown);
            btnSetCancel.pictureBox1.MouseMove += new MouseEventHandler(this.pnlArticleSetting_MouseMove);

            pnlArticleSetting.Controls.Add(btnSetConfirm);
            pnlArticleSetting.Controls.Add(btnSetCancel);

            // Controls for the download tab; the day and count labels take their initial text from
            // nDay (7) and nArticleCount (30).
            btnSetTab3 = new btnSettingTab1();
            btnSetTab4 = new btnSettingTab2();
            btnArticleDownload = new btnDownload();
            btnDayDecrease = new btnDecrease();
            btnDayIncrease = new btnIncrease();
            btnArticleDecrease = new btnDecrease();
            btnArticleIncrease = new btnIncrease();
            lblDay = new Label();
            lblArticleCount = new Label();
            chkTotal = new CheckBox();
            chkSports = new CheckBox();
            chkIssues = new CheckBox();
            chkLife = new CheckBox();
            chkEnt = new CheckBox();
            downProgress1 = new ProgressBar();

            btnSetTab3.btnName = CodeLib.strImagesRoot + ".setting02_tab_off.jpg";
            btnSetTab3.Location = new System.Drawing.Point(30, 30);
            btnSetTab3.Size = new System.Drawing.Size(210, 45);
            btnSetTab3.Name = "btnSetTab3";
            // Only tab 3 gets a click handler: it leads back to the view-mode page, while tab 4
            // stands for the page already shown.
            btnSetTab3.pictureBox1.Click += new EventHandler(btnSetTab1_Click);
            btnSetTab4.btnName = CodeLib.strImagesRoot + ".setting02_tab_on.jpg";
            btnSetTab4.Location = new System.Drawing.Point(240, 30);
            btnSetTab4.Size = new System.Drawing.Size(210, 45);
            btnSetTab4.Name = "btnSetTab4";
            btnArticleDownload.btnName = CodeLib.strImagesRoot + ".setting02_btn_download_off.jpg";
            btnArticleDownload.Location = new System.Drawing.Point(170, 410);
            btnArticleDownload.Size = new System.Drawing.Size(140, 55);
            btnArticleDownload.Name = "btnArticleDownload";
            btnArticleDownload.pictureBox1.Click += new EventHandler(btnArticleDownload_Click);
            btnDayDecrease.btnName = CodeLib.strImagesRoot + ".setting02_btn02_prev_off.jpg";
            btnDayDecrease.Location = new System.Drawing.Point(210, 272);
            btnDayDecrease.Size = new System.Drawing.Size(37, 34);
            btnDayDecrease.Name = "btnDayDecrease";
            btnDayDecrease.pictureBox1.Click += new EventHandler(btnDayDecrease_Click);
            btnArticleDecrease.btnName = CodeLib.strImagesRoot + ".setting02_btn02_prev_off.jpg";
            btnArticleDecrease.Location = new System.Drawing.Point(210, 336);
            btnArticleDecrease.Size = new System.Drawing.Size(37, 34);
            btnArticleDecrease.Name = "btnArticleDecrease";
            btnArticleDecrease.pictureBox1.Click += new EventHandler(btnArticleDecrease_Click);
            btnDayIncrease.btnName = CodeLib.strImagesRoot + ".setting02_btn02_next_off.jpg";
            btnDayIncrease.Location = new System.Drawing.Point(370, 272);
            btnDayIncrease.Size = new System.Drawing.Size(37, 34);
            btnDayIncrease.Name = "btnDayIncrease";
            btnDayIncrease.pictureBox1.Click += new EventHandler(btnDayIncrease_Click);
            btnArticleIncrease.btnName = CodeLib.strImagesRoot + ".setting02_btn02_next_off.jpg";
            btnArticleIncrease.Location = new System.Drawing.Point(370, 336);
            btnArticleIncrease.Size = new System.Drawing.Size(37, 34);
            btnArticleIncrease.Name = "btnArticleIncrease";
            btnArticleIncrease.pictureBox1.Click += new EventHandler(btnArticleIncrease_Click);
            lblDay.Location = new System.Drawing.Point(280, 274);
            lblDay.Name = "lblDay";
            lblDay.Size = new System.Drawing.Size(80, 41);
            // Labels are only rewritten by the stepper handlers, so they always show the current
            // nDay and nArticleCount values.
            lblDay.Text = nDay.ToString() + " 일";
            lblArticleCount.Location = new System.Drawing.Point(280, 338);
            lblArticleCount.Name = "lblArticleCount";
            lblArticleCount.Size = new System.Drawing.Size(180, 41);
            lblArticleCount.Text = nArticleCount.ToString() + " 개";
            chkTotal.Location = new System.Drawing.Point(55, 160);
            chkTotal.Name = "chkTotal";
            chkTotal.Size = new System.Drawing.Size(100, 41);
            chkTotal.Text = "전체";
            chkTotal.Font = new System.Drawing.Font("Tahoma", 8f, FontStyle.Regular);
            chkTotal.CheckStateChanged += new EventHandler(chkTotal_CheckStateChanged);
            chkSports.Location = new System.Drawing.Point(315, 160);
            chkSports.Name = "chkSports";
            chkSports.Size = new System.Drawing.Size(100, 41);
            chkSports.Font = new System.Drawing.Font("Tahoma", 8f, FontStyle.Regular);
            chkSports.Text = "스포츠";
            chkIssues.Location = new System.Drawing.Point(185, 210);
            chkIssues.Name = "chkIssues";
            chkIssues.Size = new System.Drawing.Size(142, 41);
            chkIssues.Font = new System.Drawing.Font("Tahoma", 8f, FontStyle.Regular);
            chkIssues.Text = "시사/정치";
            chkLife.Location = new System.Drawing.Point(55, 210);
            chkLife.Name = "chkLife";
            chkLife.Size = new System.Drawing.Size(100, 41);
            chkLife.Font = new System.Drawing.Font("Tahoma", 8f, FontStyle.Regular);
            chkLife.Text = "라이프";
            chkEnt.Location = new System.Drawing.Point(185, 160);
            chkEnt.Name = "chkEnt";
            chkEnt.Size = new System.Drawing.Size(100, 41);
            chkEnt.Font = new System.Drawing.Font("Tahoma", 8f, FontStyle.Regular);
            chkEnt.Text = "연예";

            // The progress bar is placed at y = 390, which is why ArticleDownload moves the
            // download button from 410 down to 430 while it is visible.
            downProgress1.Location = new Point(19, 390);
            downProgress1.Name = "downProgress1";
            downProgress1.Size = new System.Drawing.Size(442, 20);
            downProgress1.Visible = false;

            pnlArticleDownload.Controls.Add(btnSetTab3);
            pnlArticleDownload.Controls.Add(btnSetTab4);
            pnlArticleDownload.Controls.Add(btnArticleDownload);
            pnlArticleDownload.Controls.Add(btnDayDecrease);
            pnlArticleDownload.Controls.Add(btnDayIncrease);
            pnlArticleDownload.Controls.Add(btnArticleIncrease);
            pnlArticleDownload.Controls.Add(btnArticleDecrease);
            pnlArticleDownload.Controls.Add(lblDay);
            pnlArticleDownload.Controls.Add(lblArticleCount);
            pnlArticleDownload.Controls.Add(chkTotal);
            pnlArticleDownload.Controls.Add(chkSports);
            pnlArticleDownload.Controls.Add(chkIssues);
            pnlArticleDownload.Controls.Add(chkLife);
            pnlArticleDownload.Controls.Add(chkEnt);
            pnlArticleDownload.Controls.Add(downProgress1);
        }
        #endregion

        #region 다운로드 설정 체인지 이벤트
        /// <summary>
        /// Steps up 10 → 30 → 50 → 100; any other value, including 50 and 100, becomes 100, so
        /// repeated presses stay at the top value.
        /// </summary>
        private void btnArticleIncrease_Click(object sender, EventArgs e)
        {
            if (nArticleCount == 10) { nArticleCount = 30; }
            else if (nArticleCount == 30) { nArticleCount = 50; }
            else { nArticleCount = 100; }

            lblArticleCount.Text = nArticleCount.ToString() + " 개";
        }

        /// <summary>
        /// Steps up 1 → 3 → 7 → 10 → 30 and stays at 30 after that.
        /// </summary>
        private void btnDayIncrease_Click(object sender, EventArgs e)
        {
            if (nDay == 1) { nDay = 3; }
            else if (nDay == 3) { nDay = 7; }
            else if (nDay == 7) { nDay = 10; }
            else { nDay = 30; }

            lblDay.Text = nDay.ToString() + " 일";
        }

        /// <summary>
        /// Steps down 100 → 50 → 30 → 10; anything else becomes 10.
        /// </summary>
        private void btnArticleDecrease_Click(object sender, EventArgs e)
        {
            if (nArticleCount == 100) { nArticleCount = 50; }
            else if (nArticleCount == 50) { nArticleCount = 30; }
            else { nArticleCount = 10; }

            lblArticleCount.Text = nArticleCount.ToString() + " 개";
        }

        private void btnDayDecrease_Click(object sender, EventArgs e)
        {
            if (nDay == 30) { nDay = 10; }
            else if (nDay == 10) { nDay = 7; }
            else if (nDay == 7) { nDay = 3; }
            else { nDay = 1; }

            lblDay.Text = nDay.ToString() + " 일";
        }

        /// <summary>
        /// The "all" box forces the four category boxes to match it, both when checked and when
        /// unchecked; changing a single category does not update the "all" box.
        /// </summary>
        private void chkTotal_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (chkTotal.Checked)
            {
                chkEnt.Checked = true;
                chkSports.Checked = true;
                chkLife.Checked = true;
                chkIssues.Checked = true;
            }
            else
            {
                chkEnt.Checked = false;
                chkSports.Checked = false;
                chkLife.Checked = false;
                chkIssues.Checked = false;
            }
        }
        #endregion

        #region 보기화면 체인지 이벤트

        /// <summary>
        /// Makes the two checkboxes behave like a radio pair: Click has already toggled the box, so
        /// forcing both states here keeps a click on the box that is already checked from clearing
        /// it.
        /// </summary>
        private void chkOffline_Click(object sender, EventArgs e)
        {
            chkOnline.Checked = false;
            chkOffline.Checked = true;
            rdoText.Enabled = false;
            rdoTextImage.Enabled = false;
        }

        private void chkOnline_Click(object sender, EventArgs e)
        {
            chkOnline.Checked = true;
            chkOffline.Checked = false;
            rdoText.Enabled = true;
            rdoTextImage.Enabled = true;
        }
        #endregion

        #region 설정창 다운로드페이지 이동 버튼
        /// <summary>
        /// Resetting the view-mode controls from CodeLib means unconfirmed choices on the first tab
        /// are lost when switching to the download tab.
        /// </summary>
        private void btnSetTab2_Click(object sender, EventArgs e)
        {
            SetViewMode();
            pnlArticleDownload.Visible = true;
            pnlArticleSetting.Visible = false;
            CodeLib.SetDownloadScroll(this);
        }
        #endregion

        #region 설정창 설정페이지 이동 버튼
        private void btnSetTab1_Click(object sender, EventArgs e)
        {
            SetViewMode();
            pnlArticleDownload.Visible = false;
            pnlArticleSetting.Visible = true;
            CodeLib.SetSettingScroll(this);
        }
        #endregion

        #region 다운로드 설정창 기사 다운로드 버튼
        private void btnArticleDownload_Click(object sender, EventArgs e)
        {
            ArticleDownload();
        }
        #endregion

        #region SetCurrentBottom
        /// <summary>
        /// Restores the bottom category captions and images for the current page after
        /// btnSetting_Click has replaced them with their off images.
        /// </summary>
        private void SetCurrentBottom()
        {
            if (nPageNumber == (int)Program.enumPage.Second)
            {
                menuBottom1.btn1.CategoryName = "라이프";
                menuBottom1.btn2.CategoryName = "시사정치";
                menuBottom1.btn3.CategoryName = "포토";

                menuBottom1.btn1.btnName = CodeLib.GetCurrentButton("라이프");
                menuBottom1.btn2.btnName = CodeLib.GetCurrentButton("시사정치");
                menuBottom1.btn3.btnName = CodeLib.GetCurrentButton("포토");
            }
            else
            {
                menuBottom1.btn1.CategoryName = "Today";
                menuBottom1.btn2.CategoryName = "연예";
                menuBottom1.btn3.CategoryName = "스포츠";

                menuBottom1.btn1.btnName = CodeLib.GetCurrentButton("Today");
                menuBottom1.btn2.btnName = CodeLib.GetCurrentButton("연예");
                menuBottom1.btn3.btnName = CodeLib.GetCurrentButton("스포츠");
            }
        }
        #endregion

        #region 설정창 취소 버튼
        /// <summary>
        /// Leaves settings without saving: if settings were opened from a category, it goes back to
        /// it and rebuilds the list or the article view according to nViewState; if opened from the
        /// main menu (empty PREV_CAGEGORY), it returns there.
        /// </summary>
        private void btnSetCancel_Click(object sender, EventArgs e)
        {
            btnSetCancel.btnName = CodeLib.strImagesRoot + ".btn_Main_Setting_Cancel_on.jpg";
            pnlArticleSetting.Visible = false;
            pnlArticleMain.Visible = true;
            if (CodeLib.PREV_CAGEGORY != "")
            {
                CodeLib.CURRENT_CATEGORY = CodeLib.PREV_CAGEGORY;
                // Rebuilding uses the CodeLib state left from before settings opened, so the list
                // and CURRENT_NSID come back as they were.
                if (nViewState == 1)
                {
                    GetArticleList();
                }
                else
                {
                    GetArticleView();
                }
                SetPanelView((int)Program.enumPanel.Article);
            }
            else
            {
                SetPanelView((int)Program.enumPanel.Main);
            }

            SetCurrentBottom();

            btnSetCancel.btnName = CodeLib.strImagesRoot + ".btn_Main_Setting_Cancel_off.jpg";
            menuBottom1.btnSetting.btnName = CodeLib.strImagesRoot + ".btnSetting_off.jpg";
        }
        #endregion

        #region 설정창 확인 버튼
        /// <summary>
        /// Saves the chosen mode, shows a confirmation and then returns to where the user came
        /// from; offline mode and the photo category always end on the main menu.
        /// </summary>
        private void btnSetConfirm_Click(object sender, EventArgs e)
        {
            btnSetConfirm.btnName = CodeLib.strImagesRoot + ".btn_Main_Setting_Confirm_on.jpg";

            // The three checks are independent ifs: online with either radio sets image or text
            // mode and clears offline, while offline only sets IsOfflineMode and leaves
            // IsImageView as it was.
            if (chkOnline.Checked == true && rdoTextImage.Checked == true)
            {
                CodeLib.IsImageView = true;
                CodeLib.IsOfflineMode = false;
                MessageBox.Show("[이미지 + 텍스트 보기] 모드로 설정되었습니다.");
            }
            if (chkOnline.Checked == true && rdoText.Checked == true)
            {
                CodeLib.IsImageView = false;
                CodeLib.IsOfflineMode = false;
                MessageBox.Show("[텍스트 보기] 모드로 설정되었습니다.");
            }
            if (chkOffline.Checked == true)
            {
                CodeLib.IsOfflineMode = true;
                MessageBox.Show("[다운로드 된 기사 보기] 모드로 설정되었습니다.");
            }

            // Offline always lands on the main menu, so the user picks a category whose stored
            // files will be read.
            if (CodeLib.IsOfflineMode == true)
            {
                SetPanelView((int)Program.enumPanel.Main);
            }
            else
            {
                if (CodeLib.PREV_CAGEGORY != "")
                {
                    CodeLib.CURRENT_CATEGORY = CodeLib.PREV_CAGEGORY;

                    // Returning to 포토 goes to the main menu instead of rebuilding the photo list.
                    if (CodeLib.CURRENT_CATEGORY == "포토")
                    {
                        SetPanelView((int)Program.enumPanel.Main);
                    }
                    else
                    {
                        if (nViewState == 1)
                        {
                            GetArticleList();
                        }
                        else
                        {
                            GetArticleView();
                        }
                        SetPanelView((int)Program.enumPanel.Article);
                    }
                }
                else
                {
                    SetPanelView((int)Program.enumPanel.Main);
                }
            }

            SetCurrentBottom();

            btnSetConfirm.btnName = CodeLib.strImagesRoot + ".btn_Main_Setting_Confirm_off.jpg";
            menuBottom1.btnSetting.btnName = CodeLib.strImagesRoot + ".btnSetting_off.jpg";
        }
        #endregion

        #region GetPrevCurrent
        // 오프라인 기사 보기시 현재 글의 이전글 nsid 추출
        private int GetOfflinePrevArticle()
        {
            // Offline "previous" means the nearest stored nsid above the current one: with the
            // file numbers in the order 5, 9, 12 and the current nsid 9, the result is 12. If
            // nothing is larger, the result is -1.
            int[] arrNsid = GetNsid();

            int currNsid = System.Convert.ToInt32(CodeLib.CURRENT_NSID);

            // CodeLib.GetIncreaseNSID reorders the numbers; the loop below returns the first value
            // above currNsid in that order.
            arrNsid = CodeLib.GetIncreaseNSID(arrNsid);

            for (int i = 0; i < arrNsid.Length; i++)
            {
                if (arrNsid[i] > currNsid)
                {
                    return arrNsid[i];
                }
            }
            return -1;
        }

        // 오프라인 기사 보기시 현재 글의 다음글 nsid 추출
        private int GetOfflineNextArticle()
        {
            // Offline "next" is the mirror case: with the numbers in the order 12, 9, 5 and the
            // current nsid 9, the result is 5, or -1 when nothing is smaller.
            int[] arrNsid = GetNsid();

            int currNsid = System.Convert.ToInt32(CodeLib.CURRENT_NSID);

            arrNsid = CodeLib.GetDecreaseNSID(arrNsid);

            for (int i = 0; i < arrNsid.Length; i++)
            {
                if (arrNsid[i] < currNsid)
                {
                    return arrNsid[i];
                }
            }
            return -1;
        }

        // 오프라인 기사 보기시 nsid 파일명 추출
        private int[] GetNsid()
        {
            // Reads the nsids from the "<nsid>.xml" file names in the current category folder,
            // creating the folder if it is missing; an empty folder gives null rather than an
            // empty array.
            DirectoryInfo di = Directory.CreateDirectory(CodeLib.DefaultDirectory + CodeLib.CURRENT_CATEGORY);
            FileInfo[] fi = di.GetFiles("*.xml");
            int[] arrNsid = new int[fi.Length];

            for (int i = 0; i < fi.Length; i++)
            {
                string fileName = fi[i].Name;
                try
                {
                    // "1234.xml" becomes 1234; a name whose stem is not a number becomes 0, which
                    // never counts as a real article in the callers' "> 0" tests.
                    arrNsid[i] = System.Convert.ToInt32(
                    fileName.Substring(0, fileName.LastIndexOf('.')));
                }
                catch
                {
                    arrNsid[i] = 0;
                }
            }

            if (arrNsid.Length > 0)
            {
                return arrNsid;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region 상단네비 버튼 컨트롤
        // 이전 글보기
        private void btnPrev_Click(object sender, EventArgs e)
        {
            // Moves to the previous article: offline through stored files, online Today through
            // the cached NSID_LIST position, and other online categories through the service. Any
            // result above zero is shown with GetArticleView.
            menuTop1.btnPrev.btnName = CodeLib.strImagesRoot + ".btn_Prev_on.jpg";
            int prev = 0;

            // Offline navigation reads local files only, so it shows no overlay.
            if (CodeLib.IsOfflineMode == true)
            {
                prev = GetOfflinePrevArticle();
                if (prev > 0)
                {
                    CodeLib.CURRENT_NSID = prev.ToString();
                    GetArticleView();
                }
                else { MessageBox.Show("글이 없습니다"); }
            }
            else
            {
                // Today's list has no server-side order, so stepping uses the index of the last
                // tapped row; at index 0 there is nothing earlier, and the handler resets the
                // button image and returns.
                if (CodeLib.CURRENT_CATEGORY == "Today")
                {
                    if (CodeLib.nCurrentClickPostion < 1)
                    {
                        MessageBox.Show("글이 없습니다"); menuTop1.btnPrev.btnName = CodeLib.strImagesRoot + ".btn_Prev_off.jpg"; return;
                    }
                    else
                    {
                        // The nsid is read before the index is decremented, so the stored position
                        // always matches the article being shown.
                        prev = System.Convert.ToInt32(CodeLib.NSID_LIST[CodeLib.nCurrentClickPostion - 1]);
                        CodeLib.nCurrentClickPostion--;
                    }
                }
                else
                {
                    // The service decides the neighbour within CURRENT_CATEGORY; a value of zero
                    // or less means there is none.
                    prev = this.articleService.GetPrevArticle(System.Convert.ToInt32(CodeLib.CURRENT_NSID), CodeLib.CURRENT_CATEGORY);
                }

                // The overlay thread and CURRENT_NSID are set before GetArticleView, because the
                // view built later reads CURRENT_NSID.
                if (prev > 0)
                {
                    oProgressThread = new Thread(new ThreadStart(WorkerThreadFunction));//new
                    oProgressThread.Start();//new
                    CodeLib.CURRENT_NSID = prev.ToString();
                    GetArticleView();

                    if (loading != null)
                    {
                        loading.Stop();//new
                    }
                }
                else { MessageBox.Show("글이 없습니다"); }

                // Stopping again after both branches closes the overlay even when no neighbour was
                // found.
                if (loading != null)
                {
                    loading.Stop();//new
                }
            }
            menuTop1.btnPrev.btnName = CodeLib.strImagesRoot + ".btn_Prev_off.jpg";
        }

        //다음 글보기
        private void btnNext_Click(object sender, EventArgs e)
        {
            // Mirror of btnPrev_Click: offline looks for a smaller stored nsid, online Today steps
            // forward in NSID_LIST, and other categories ask the service.
            menuTop1.btnNext.btnName = CodeLib.strImagesRoot + ".btn_Next_on.jpg";
            int next = 0;

            if (CodeLib.IsOfflineMode == true)
            {
                next = GetOfflineNextArticle();
                if (next > 0)
                {
                    CodeLib.CURRENT_NSID = next.ToString();
                    GetArticleView();
                }
                else { MessageBox.Show("글이 없습니다"); }
            }
            else
            {
                if (CodeLib.CURRENT_CATEGORY == "Today")
                {
                    // The last valid index is Length - 1, so at that position there is no next
                    // article and the handler returns early.
                    if (CodeLib.nCurrentClickPostion >= (CodeLib.NSID_LIST.Length - 1))
                    {
                        MessageBox.Show("글이 없습니다"); menuTop1.btnNext.btnName = CodeLib.strImagesRoot + ".btn_Next_off.jpg"; return;
                    }
                    else
                    {
                        next = System.Convert.ToInt32(CodeLib.NSID_LIST[CodeLib.nCurrentClickPostion + 1]);
                        CodeLib.nCurrentClickPostion++;
                    }
                }
                else
                {
                    next = this.articleService.GetNextArticle(System.Convert.ToInt32(CodeLib.CURRENT_NSID), CodeLib.CURRENT_CATEGORY);
                }

                if (next > 0)
                {
                    oProgressThread = new Thread(new ThreadStart(WorkerThreadFunction));//new
                    oProgressThread.Start();//new
                    CodeLib.CURRENT_NSID = next.ToString();
                    GetArticleView();

                    if (loading != null)
                    {
                        loading.Stop();//new
                    }
                }
                else { MessageBox.Show("글이 없습니다"); }

                if (loading != null)
                {
                    loading.Stop();//new
                }
            }
            menuTop1.btnNext.btnName = CodeLib.strImagesRoot + ".btn_Next_off.jpg";
        }

        // 리스트당 개수 (10개/30개/50개) 변경
        private void btnNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Items look like "30 page"; removing " page" leaves the number, and the list is
            // reloaded only when that value differs from the current page size.
            string number = menuTop1.btnNumber.SelectedItem.ToString().Replace(" page", "");
            if (CodeLib.ARTICLE_PAGENUMBER != System.Convert.ToInt32(number))
            {
                CodeLib.ARTICLE_PAGENUMBER = System.Convert.ToInt32(number);
                GetArticleList();
            }
        }

        // 사용자가 보고 있던 카테고리 목록보기
        private void btnHome_Click(object sender, EventArgs e)
        {
            // The picture box Tag carries the current home image name: btn_Home leads to the main
            // menu, btn_List returns from an article to its list; GetArticleList and
            // GetArticleView set these names.
            string strType = System.Convert.ToString(((PictureBox)sender).Tag);
            if (strType == CodeLib.strImagesRoot + ".btn_Home.jpg")
            {
                SetPanelView((int)Program.enumPanel.Main);
            }
            else if (strType == CodeLib.strImagesRoot + ".btn_List.jpg")
            {
                ViewListPage();
            }
        }

        /// <summary>
        /// Returns to the already built list without reloading it: the article view is disposed and
        /// removed, and the list panel is shown again.
        /// </summary>
        public void ViewListPage()
        {
            nViewState = 1;
            SetPanelView((int)Program.enumPanel.Article);
            pnlArticleList.Visible = true;
            pnlArticleView.Visible = false;
            if (view != null)
            {
                view.Dispose();
            }
            pnlArticleView.Controls.Clear();
            // The page state differs for Today, which sets menuTop1.nPageState to Article rather
            // than Main.
            if (CodeLib.CURRENT_CATEGORY == "Today")
            {
                menuTop1.nPageState = (int)Program.enumPanel.Article;
            }
            else
            {
                menuTop1.nPageState = (int)Program.enumPanel.Main;
            }
            menuTop1.btnHome.btnName = CodeLib.strImagesRoot + ".btn_Home.jpg";
        }
        #endregion

        #region 하단네비 버튼 컨트롤
        // 설정
        private void btnSetting_Click(object sender, EventArgs e)
        {
            // Ignored while settings are already open; otherwise it remembers the category in
            // PREV_CAGEGORY so Cancel and Confirm can return to it, then shows settings from the
            // first tab position.
            if (CodeLib.CURRENT_CATEGORY != "Setting")
            {
                pnlArticleSetting.Location = new Point(0, 0);
                menuBottom1.btnSetting.btnName = CodeLib.strImagesRoot + ".btnSetting_on.jpg";
                // Saving the category before it is overwritten with "Setting" is what lets
                // btnSetCancel_Click rebuild the previous list or view.
                CodeLib.PREV_CAGEGORY = CodeLib.CURRENT_CATEGORY;
                CodeLib.CURRENT_CATEGORY = "Setting";

                // All three bottom buttons of the current page get their off images so no category
                // looks selected while settings are open; SetCurrentBottom restores them later.
                if (nPageNumber == (int)Program.enumPage.First)
                {
                    menuBottom1.btn1.btnName = CodeLib.strImagesRoot + ".btnToday_off.jpg";
                    menuBottom1.btn2.btnName = CodeLib.strImagesRoot + ".btnEnt_off.jpg";
                    menuBottom1.btn3.btnName = CodeLib.strImagesRoot + ".btnSports_off.jpg";
                }
                else
                {
                    menuBottom1.btn1.btnName = CodeLib.strImagesRoot + ".btnLife_off.jpg";
                    menuBottom1.btn2.btnName = CodeLib.strImagesRoot + ".btnIssues_off.jpg";
                    menuBottom1.btn3.btnName = CodeLib.strImagesRoot + ".btnPhoto_off.jpg";
                }

                SetPanelView((int)Program.enumPanel.Setting);
                menuTop1.CurrentCategory = CodeLib.CURRENT_CATEGORY;
                menuTop1.nPageState = (int)Program.enumPanel.Article;
                menuTop1.btnHome.btnName = CodeLib.strImagesRoot + ".btn_Home.jpg";
                CodeLib.SetSettingScroll(this);
            }
        }

        // 페이지 변경
        private void btnMore_Click(object sender, EventArgs e)
        {
            // Only swaps the bottom captions, images and nPageNumber; no list is loaded until a
            // category button is pressed.
            if (nPageNumber == (int)Program.enumPage.First)
            {
                menuBottom1.btn1.CategoryName = "라이프";
                menuBottom1.btn2.CategoryName = "시사정치";
                menuBottom1.btn3.CategoryName = "포토";
                menuBottom1.btn1.btnName = CodeLib.GetCurrentButton("라이프");
                menuBottom1.btn2.btnName = CodeLib.GetCurrentButton("시사정치");
                menuBottom1.btn3.btnName = CodeLib.GetCurrentButton("포토");
                nPageNumber = (int)Program.enumPage.Second;
            }
            else
            {
                menuBottom1.btn1.CategoryName = "Today";
                menuBottom1.btn2.CategoryName = "연예";
                menuBottom1.btn3.CategoryName = "스포츠";
                menuBottom1.btn1.btnName = CodeLib.GetCurrentButton("Today");
                menuBottom1.btn2.btnName = CodeLib.GetCurrentButton("연예");
                menuBottom1.btn3.btnName = CodeLib.GetCurrentButton("스포츠");
                nPageNumber = (int)Program.enumPage.First;
            }
        }

        // 좌측메뉴 선택
        private void btn3_Click(object sender, EventArgs e)
        {
            // The right-hand bottom button carries 스포츠 or 포토 in its picture box Tag; photo in
            // online text mode asks to switch to image mode, and declining leaves the screen
            // unchanged.
            string strType = System.Convert.ToString(((PictureBox)sender).Tag);

            if (CodeLib.IsOfflineMode != true && strType == "포토" && CodeLib.IsImageView != true)
            {
                DialogResult dlgRes = MessageBox.Show("이미지 보기 모드에서만 보실 수 있습니다.\n이미지 보기 모드로 변경하시겠습니까?", "이미지 보기모드 변경", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (dlgRes == DialogResult.Yes)
                {
                    CodeLib.IsImageView = true;
                    MessageBox.Show("변경되었습니다.");
                }
                else
                {
                    return; // 화면 이동 취소
                }
            }

            CodeLib.CURRENT_CATEGORY = strType;
            // The highlight is chosen from the page number rather than from the Tag, so it always
            // marks the third position of the current page.
            if (nPageNumber == (int)Program.enumPage.First)
            {
                menuBottom1.SetCurrentCategory("스포츠");
            }
            else
            {
                menuBottom1.SetCurrentCategory("포토");
            }
            SetPanelView((int)Program.enumPanel.Article);
            GetArticleList();
        }

        //중앙메뉴 선택
        private void btn2_Click(object sender, EventArgs e)
        {
            // The centre button has no mode check because neither 연예 nor 시사정치 needs image mode.
            CodeLib.CURRENT_CATEGORY = System.Convert.ToString(((PictureBox)sender).Tag);
            if (nPageNumber == (int)Program.enumPage.First)
            {
                menuBottom1.SetCurrentCategory("연예");
            }
            else
            {
                menuBottom1.SetCurrentCategory("시사정치");
            }
            SetPanelView((int)Program.enumPanel.Article);
            GetArticleList();
        }

        //우측메뉴 선택
        private void btn1_Click(object sender, EventArgs e)
        {
            // The first bottom button stands for Today on page one and 라이프 on page two; its Tag
            // gives the category that is loaded.
            string strType = System.Convert.ToString(((PictureBox)sender).Tag);

            CodeLib.CURRENT_CATEGORY = strType;
            if (nPageNumber == (int)Program.enumPage.First)
            {
                menuBottom1.SetCurrentCategory("Today");
            }
            else
            {
                menuBottom1.SetCurrentCategory("라이프");
            }
            SetPanelView((int)Program.enumPanel.Article);
            GetArticleList();
        }
        #endregion

        #region 목록리스트 Invoke
        // 리스트 보기시 백그라운드로 호출
        private void UpdateArticleListBackground(object sender, EventArgs e)
        {
            // Runs on the UI thread through Invoke and clears the old list and view before a new
            // list is built; 포토 switches the hit test to the grid formula.
            if (CodeLib.CURRENT_CATEGORY == "포토")
            {
                nListType = 2;
            }
            else
            {
                nListType = 1;
            }

            nViewState = 1;
            pnlArticleList.Location = new Point(0, 0);

            if (list != null)
            {
                list.Dispose();
            }

            pnlArticleView.Controls.Clear();

            if (view != null)
            {
                view.Dispose();
            }

            // Clearing the cached article data keeps the next article view from showing data left
            // over from an earlier one.
            CodeLib.dsArticleView = null;
        }

        // 리스트 보기시 데이타로 호출
        private void UpdateArticleListData(object sender, EventArgs e)
        {
            // Builds the new list (the ArticleList constructor receives this form) and wires drag
            // and tap handling to its inner picture box, where the mouse coordinates are measured.
            list = new ArticleList(this);
            list.Location = new Point(0, 0);
            list.Name = "articleList";
            list.pictureBox1.MouseDown += new MouseEventHandler(this.list_MouseDown);
            list.pictureBox1.MouseMove += new MouseEventHandler(this.list_MouseMove);
            list.pictureBox1.MouseUp += new MouseEventHandler(this.list_MouseUp);

            pnlArticleList.SuspendLayout();
            // The panel takes the full list height so the drag clamp can scroll the whole list
            // inside CURR_BOUND_Y.
            pnlArticleList.Height = list.Height;        //스크롤 높이 지정
            pnlArticleList.Controls.Add(list);
            pnlArticleList.ResumeLayout(false);

            pnlArticleList.Visible = true;
            pnlArticleView.Visible = false;
            CodeLib.SetListScroll(this);
            if (loading != null)
            {
                loading.Stop();//new
            }
            pnlBlind.Visible = false;
            // Closes the soft keyboard in case it was left open by the auth form.
            if (authForm.inputPanel1.Enabled == true)
            {
                authForm.inputPanel1.Enabled = false;
            }
        }

        // 리스트 보기시 데이타 호출
        private void GetArticleListData()
        {
            this.Invoke(new EventHandler(this.UpdateArticleListData));
        }

        // 리스트 보기시 백그라운드 호출
        private void GetArticleListBackground()
        {
            this.Invoke(new EventHandler(this.UpdateArticleListBackground));
        }

        // 리스트 보기시 Invoke호출
        private void GetArticleList()
        {
            // Order matters: mark list state, show the white cover, start the overlay, clear
            // synchronously (Invoke on the UI thread runs the delegate at once), then start a
            // thread whose only job is to Invoke the builder back onto the UI thread, which runs
            // after the current handler returns.
            nViewState = 1;
            pnlBlind.Visible = true;
            menuTop1.CurrentCategory = CodeLib.CURRENT_CATEGORY;
            menuTop1.btnHome.btnName = CodeLib.strImagesRoot + ".btn_Home.jpg";

            // The overlay runs on its own thread because the list is built on the UI thread once
            // this handler has returned.
            oProgressThread = new Thread(new ThreadStart(WorkerThreadFunction));//new
            oProgressThread.Start();//new

            // 비우기를 먼저 마친 뒤 데이타 스레드를 시작
            GetArticleListBackground();

            // This thread only queues UpdateArticleListData on the UI thread; the cover and
            // overlay are hidden inside that builder.
            Thread main = new Thread(new ThreadStart(GetArticleListData));
            main.Name = "ArticleList:data";
            main.Start();

            // UpdateArticleListData calls Stop again after the list is added.
            if (loading != null)
            {
                loading.Stop();//new
            }
        }
        #endregion

        #region 기사내용 Invoke
        // 기사보기시 백그라운드로 호출
        private void UpdateArticleViewBackground(object sender, EventArgs e)
        {
            // Clears and disposes any earlier view on the UI thread before the next one is built;
            // it marks view state so settings Cancel and Confirm rebuild an article.
            nViewState = 2;
            pnlArticleView.Location = new Point(0, 0);
            pnlArticleView.Controls.Clear();
            if (view != null)
            {
                view.Dispose();
            }
        }

        // 기사보기 데이타로 호출
        private void UpdateArticleViewData(object sender, EventArgs e)
        {
            try
            {
                // Builds the article view for CodeLib.CURRENT_NSID and hooks its drag handlers;
                // any failure returns the user to the list with a message.
                view = new ArticleView(this);
                view.Location = new Point(0, 0);
                view.Name = "articleView";
                view.MouseDown += new MouseEventHandler(this.pnlArticleView_MouseDown);
                view.MouseMove += new MouseEventHandler(this.pnlArticleView_MouseMove);

                pnlArticleView.SuspendLayout();
                pnlArticleView.Height = view.Height;
                pnlArticleView.Controls.Add(view);
                pnlArticleView.ResumeLayout(false);
                pnlArticleList.Visible = false;
                pnlArticleView.Visible = true;
                CodeLib.SetViewScroll(this);
                if (loading != null)
                {
                    loading.Stop();//new
                }
                if (authForm.inputPanel1.Enabled == true)
                {
                    authForm.inputPanel1.Enabled = false;
                }
            }
            catch (OutOfMemoryException dbe)
            {
                // Out of memory is logged with the nsid and answered with a reboot request, then
                // the list is shown again.
                if (loading != null)
                {
                    loading.Stop();//new
                }
                SetErrorMessage.SetError(CodeLib.CURRENT_NSID, "ArticleView", dbe.Message);
                MessageBox.Show("사용가능한 메모리가 부족하여 글을 볼 수 없습니다.\n\n재부팅하여 주십시오.");
                ViewListPage();
            }
            catch (Exception exi)
            {
                if (loading != null)
                {
                    loading.Stop();//new
                }
                // While a download is running the stored files may be mid-rewrite, so the user is
                // asked to wait instead of the error being logged.
                if (isDownload)
                {
                    MessageBox.Show("기사를 다운로드 중입니다.\r\n다운로드가 완료되면 다시 시도해 주십시오.");
                }
                else
                {
                    SetErrorMessage.SetError(CodeLib.CURRENT_NSID, "ArticleView", exi.Message);
                    MessageBox.Show("기사를 읽을 수 없습니다.");
                }
                ViewListPage();
            }
        }

        // 기사보기 데이타로 호출
        private void GetArticleViewData()
        {
            this.Invoke(new EventHandler(this.UpdateArticleViewData));
        }

        // 기사보기 백그라운드로 호출
        private void GetArticleViewBackground()
        {
            this.Invoke(new EventHandler(this.UpdateArticleViewBackground));
        }

        // 기사보기 Invoke호출
        public void GetArticleView()
        {
            // Shows CURRENT_NSID in two steps like GetArticleList, but starts no overlay itself;
            // callers start one, and UpdateArticleViewData stops it.
            nViewState = 2;
            menuTop1.CurrentCategory = CodeLib.CURRENT_CATEGORY;
            menuTop1.btnHome.btnName = CodeLib.strImagesRoot + ".btn_List.jpg";

            // 비우기를 먼저 마친 뒤 데이타 스레드를 시작
            GetArticleViewBackground();

            // The worker only marshals UpdateArticleViewData back to the UI thread, so the view
            // appears after the calling handler has finished.
            Thread main = new Thread(new ThreadStart(GetArticleViewData));
            main.Name = "ArticleView:data";
            main.Start();
        }
        #endregion

        #region 목록리스트 리스트 선택
        // 마우스를 떼었을때 tag값(nsid) 넘김
        private void list_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // Only a tap (under 15 pixels of travel since MouseDown) opens an article; a drag
                // only scrolls, and the counter is reset at the end either way.
                if (moveLength < 15)
                {
                    oProgressThread = new Thread(new ThreadStart(WorkerThreadFunction));//new
                    int arNsid = 0;
                    if (nListType == 1)
                    {
                        // Row index = e.Y / 105 in list coordinates, so scrolling needs no
                        // correction; the index is kept in nCurrentClickPostion for Today's
                        // prev/next stepping.
                        CodeLib.nCurrentClickPostion = this.GetPosition(e.Y);
                        CodeLib.CURRENT_NSID = CodeLib.NSID_LIST[CodeLib.nCurrentClickPostion];
                        try { arNsid = System.Convert.ToInt32(CodeLib.CURRENT_NSID); }
                        catch { arNsid = 0; }
                        if (arNsid > 0)
                        {
                            oProgressThread.Start();
                            this.GetArticleView();
                        }
                    }
                    else
                    {
                        // Photo grid: the cell under the finger indexes NSID_LIST; a tap past the
                        // end throws IndexOutOfRangeException, which is answered with "글이 없습니다."
                        CodeLib.CURRENT_NSID = CodeLib.NSID_LIST[this.GetPhotoPosition(e.X, e.Y)];
                        try { arNsid = System.Convert.ToInt32(CodeLib.CURRENT_NSID); }
                        catch { arNsid = 0; }
                        if (arNsid > 0)
                        {
                            oProgressThread.Start();
                            this.GetArticleView();
                        }
                    }
                    if (loading != null)
                    {
                        loading.Stop();//new
                    }
                    // An nsid that is not a number, or is zero or less, opens nothing and shows
                    // the same "no article" message.
                    if (arNsid <= 0)
                    {
                        MessageBox.Show("글이 없습니다.");
                    }
                }
                // Reset here and again in the range catch, so each press starts counting travel
                // from zero.
                moveLength = 0;
            }
            catch (IndexOutOfRangeException)
            {
                if (loading != null)
                {
                    loading.Stop();//new
                }
                // A tap below the last row or cell lands here through the array index check.
                MessageBox.Show("글이 없습니다.");
                moveLength = 0;
            }
            catch (Exception ex)
            {
                if (loading != null)
                {
                    loading.Stop();//new
                }
                // Any other failure is logged with the current nsid and the user is sent to the
                // main menu.
                SetErrorMessage.SetError(CodeLib.CURRENT_NSID, "list_MouseUp", ex.ToString());
                SetPanelView((int)Program.enumPanel.Main);
            }
        }

        // 마우스 드래그가 포인터 이동을 변경하기 위해 호출
        private void list_MouseMove(object sender, MouseEventArgs e)
        {
            // Highlights the row or cell under the finger and scrolls the list by the vertical
            // drag distance within CURR_BOUND_Y.
            if (list != null)
            {
                if (CodeLib.CURRENT_CATEGORY == "포토")
                {
                    list.SetPhotoRegion = GetPhotoPosition(e.X, e.Y);
                }
                else
                {
                    list.SetRegion = GetPosition(e.Y);
                }
            }

            // e.Y is relative to the list, which moves with the panel, so after the panel shifts
            // by move the finger is back at the press point; that is why nCurrYPosPanel1 is not
            // updated here.
            int move = e.Y - nCurrYPosPanel1;
            moveLength += Math.Abs(move);

            int pos = pnlArticleList.Location.Y;
            int heiht = pnlArticleList.Height;
            int result = move + pos;
            int result2 = result + heiht;

            // Keeps the bottom of a tall list from rising above the visible area: with bound 570,
            // height 1050, position -400 and move -100, the new bottom would be 550 < 570, so the
            // position stays at -400.
            if (result2 < CURR_BOUND_Y && heiht > CURR_BOUND_Y)
            {
                result = pos;
            }
            // Pins the top at 0 when dragging down past the start, and always when the content
            // fits within the bound.
            if (0 < result || heiht <= CURR_BOUND_Y)
            {
                result = 0;
            }

            pnlArticleList.SuspendLayout();
            // Docking is cleared so the new Location takes effect.
            pnlArticleList.Dock = System.Windows.Forms.DockStyle.None;
            pnlArticleList.Location = new Point(0, result);
            pnlArticleList.ResumeLayout(true);

            CodeLib.SetListScroll(this);

        }

        // 선택한 기사내용 보기
        private void list_MouseDown(object sender, MouseEventArgs e)
        {
            if (list != null)
            {
                if (CodeLib.CURRENT_CATEGORY == "포토")
                {
                    list.SetPhotoRegion = GetPhotoPosition(e.X, e.Y);
                }
                else
                {
                    list.SetRegion = GetPosition(e.Y);
                }
            }

            nCurrYPosPanel1 = e.Y;
            moveLength = 0;
        }

        private int GetPosition(int y)
        {
            // Row height is 105 pixels: y = 230 gives row 2.
            return y / 105;
        }

        private int GetPhotoPosition(int x, int y)
        {
            // Three 155 pixel cells per row after a 10 pixel margin: x = 180, y = 200 gives ((190
            // / 155) = 1) × 3 + (170 / 155 = 1) = index 4.
            int retVal = ((y - 10) / 155) * 3;
            retVal += (x - 10) / 155;

            return retVal;
        }
        #endregion

        #region 목록 내용보기 기사화면
        internal void pnlArticleView_MouseDown(object sender, MouseEventArgs e)
        {
            // Press point for dragging the article view; the view's MouseDown and MouseMove are
            // both wired here in UpdateArticleViewData.
            nCurrYPosPanel2 = e.Y;
        }

        internal void pnlArticleView_MouseMove(object sender, MouseEventArgs e)
        {
            // Same clamp as the list drag, applied to the article view panel and its height.
            int move = e.Y - nCurrYPosPanel2;

            int pos = pnlArticleView.Location.Y;
            int heiht = pnlArticleView.Height;
            int result = move + pos;
            int result2 = result + heiht;

            if (result2 < CURR_BOUND_Y && heiht > CURR_BOUND_Y)
            {
                result = pos;
            }
            if (0 < result || heiht <= CURR_BOUND_Y)
            {
                result = 0;
            }

            pnlArticleView.SuspendLayout();
            pnlArticleView.Dock = System.Windows.Forms.DockStyle.None;
            pnlArticleView.Location = new Point(0, result);
            pnlArticleView.ResumeLayout(true);
            CodeLib.SetViewScroll(this);
        }
        #endregion

        #region 설정창 이벤트
        private void pnlArticleSetting_MouseDown(object sender, MouseEventArgs e)
        {
            // The settings and download pages share one press anchor because only one of them is
            // visible at a time.
            nCurrYPosSetting = e.Y;
        }

        private void pnlArticleSetting_MouseMove(object sender, MouseEventArgs e)
        {
            // Same clamp rule as the list: a tall page can scroll until its bottom reaches
            // CURR_BOUND_Y, and a short one stays at 0.
            int move = e.Y - nCurrYPosSetting;

            int pos = pnlArticleSetting.Location.Y;
            int heiht = pnlArticleSetting.Height;
            int result = move + pos;
            int result2 = result + heiht;

            if (result2 < CURR_BOUND_Y && heiht > CURR_BOUND_Y)
            {
                result = pos;
            }
            if (0 < result || heiht <= CURR_BOUND_Y)
            {
                result = 0;
            }

            pnlArticleSetting.SuspendLayout();
            pnlArticleSetting.Dock = System.Windows.Forms.DockStyle.None;
            pnlArticleSetting.Location = new Point(0, result);
            pnlArticleSetting.ResumeLayout(true);
            CodeLib.SetSettingScroll(this);
        }
        #endregion

        #region 다운로드 설정창 이벤트
        private void pnlArticleDownload_MouseDown(object sender, MouseEventArgs e)
        {
            // Shares nCurrYPosSetting with the settings page drag.
            nCurrYPosSetting = e.Y;
        }

        private void pnlArticleDownload_MouseMove(object sender, MouseEventArgs e)
        {
            // Scrolls the download page with the same clamp used for the other panels.
            int move = e.Y - nCurrYPosSetting;

            int pos = pnlArticleDownload.Location.Y;
            int heiht = pnlArticleDownload.Height;
            int result = move + pos;
            int result2 = result + heiht;

            if (result2 < CURR_BOUND_Y && heiht > CURR_BOUND_Y)
            {
                result = pos;
            }
            if (0 < result || heiht <= CURR_BOUND_Y)
            {
                result = 0;
            }

            pnlArticleDownload.SuspendLayout();
            pnlArticleDownload.Dock = System.Windows.Forms.DockStyle.None;
            pnlArticleDownload.Location = new Point(0, result);
            pnlArticleDownload.ResumeLayout(true);
            CodeLib.SetDownloadScroll(this);
        }
        #endregion

        #region 버전업 버튼
        private void btnUpdateHome_Click(object sender, EventArgs e)
        {
            // Leaves the About screen for the main menu without checking for updates.
            SetPanelView((int)Program.enumPanel.Main);
        }
        #endregion

        #region 닷넷 IDispose 관련
        ~SeldeVel() 
        {
            // Finalizer path: no installer files are removed here, only the base disposal with
            // disposing false.
            Dispose(false);
        }
        void IDisposable.Dispose() 
        { 
            // Explicit disposal through IDisposable first removes downloaded installer files, then
            // releases resources and skips finalization.
            DeleteFile(); 
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region 앱 종료시 파일 삭제
        private void SeldeVel_Closed(object sender, EventArgs e)
        {
            // When CodeLib.IsClosed is false the user is told the program is ending, and the
            // installer folder is cleared before disposal.
            if (CodeLib.IsClosed == false)
            {
                MessageBox.Show("프로그램을 종료합니다.");
                DeleteFile();
                base.Dispose();
            }
        }
        #endregion

        #region 다운로드
        // 기사 다운로드 버튼
        private void ArticleDownload()
        {
            // One button both starts and cancels a download: its current image name tells which.
            // Starting resets counters, probes the connection, snapshots the checked categories,
            // sets the progress maximum and starts the UpdateData worker plus an overlay thread.
            this.downProgress1.Value = 0;
            this.downProgress1.Visible = true;
            // The button moves down to make room for the progress bar that just became visible.
            this.btnArticleDownload.Location = new Point(170, 430);

            isDownloadEnabled = false;
            // The off image marks the idle state; once a download starts the button shows the
            // cancel image until UpdateBox restores it.
            if (this.btnArticleDownload.btnName == CodeLib.strImagesRoot + ".setting02_btn_download_off.jpg")
            {
                isDownloadEnabled = false;
                isDownload = true;
                this.btnArticleDownload.btnName = CodeLib.strImagesRoot + ".btn_Main_Setting_Cancel_off.jpg";
                stopRequested = false;
                dateDownloadStart = DateTime.Now;

                SetTotalCategoryCount = 0;
                SetCurrCategoryCount = 0;
                nTotalArticleCount = 0;
                isEnt = false;
                isSports = false;
                isLife = false;
                isIssues = false;
                isDownloadEnable();
            }
            else
            {
                // Cancel only raises stopRequested; the worker checks it before each category and
                // each row, and its final UpdateBox call restores the button and hides the bar.
                isDownloadEnabled = true;
                stopRequested = true;
                isDownload = false;
                return; // 다운로드 취소
            }

            if (isDownloadEnabled)
            {
                // The chosen day count is saved to the registry before any category is fetched.
                Registry.SetValue("HKEY_CURRENT_USER\\Software\\SeldeVel", "DownloadDay", nDay.ToString()); //다운로드 기간 저장
                // The checkbox states are copied into plain fields because UpdateData reads them
                // on a worker thread.
                if (chkEnt.Checked == true)
                {
                    isEnt = true;
                    SetTotalCategoryCount += 1;
                }
                if (chkSports.Checked == true)
                {
                    isSports = true;
                    SetTotalCategoryCount += 1;
                }
                if (chkLife.Checked == true)
                {
                    isLife = true;
                    SetTotalCategoryCount += 1;
                }
                if (chkIssues.Checked == true)
                {
                    isIssues = true;
                    SetTotalCategoryCount += 1;
                }
                // With nothing selected the UI returns to idle and no worker is started.
                if (SetTotalCategoryCount == 0)
                {
                    this.downProgress1.Visible = false;
                    this.btnArticleDownload.Location = new Point(170, 410);
                    MessageBox.Show("카테고리를 선택하지 않았습니다.");
                    this.btnArticleDownload.btnName = CodeLib.strImagesRoot + ".setting02_btn_download_off.jpg";
                    isDownload = false;
                    return;
                }

                TotalArticleCount = nArticleCount;
                // Example: 3 categories × 30 articles gives a maximum of 90; progress values from
                // GetData run from 1 up to that.
                this.downProgress1.Maximum = SetTotalCategoryCount * TotalArticleCount;

                // UpdateData runs on this worker and reaches the UI only through Invoke.
                Thread th = new Thread(new ThreadStart(this.UpdateData));
                th.Name = "thread:UpdateData";
                th.Start();

                // The overlay thread is started after the worker, so its loading instance replaces
                // the shared field while the download is already running.
                oProgressThread = new Thread(new ThreadStart(FileDownloadThreadFunction));//new
                oProgressThread.Start();//new
            }
            else
            {
                this.downProgress1.Visible = false;
                this.btnArticleDownload.Location = new Point(170, 410);
                MessageBox.Show("현재 연결설정이 3G이거나 연결 가능한 구성이 없습니다.\r\n장치를 연결해야만 다운로드가 가능합니다."
                                + "\r\n장치를 연결해 주십시오.");
                this.btnArticleDownload.btnName = CodeLib.strImagesRoot + ".setting02_btn_download_off.jpg";
                isDownload = false;
            }
        }
        #endregion

        #region 다운로드 isDownloadEnable
        private void isDownloadEnable()
        {
            // Download is allowed when any Bluetooth, desktop, network, proxy, unknown or VPN
            // connection count is above zero; no other connection type is consulted, so without
            // one of these the result is false.
            if (SystemState.ConnectionsBluetoothCount > 0)
            {
                this.isDownloadEnabled = true;
            }
            else if (SystemState.ConnectionsDesktopCount > 0)
            {
                this.isDownloadEnabled = true;
            }
            else if (SystemState.ConnectionsNetworkCount > 0)
            {
                this.isDownloadEnabled = true;
            }
            else if (SystemState.ConnectionsProxyCount > 0)
            {
                this.isDownloadEnabled = true;
            }
            else if (SystemState.ConnectionsUnknownCount > 0)
            {
                this.isDownloadEnabled = true;
            }
            else if (SystemState.ConnectionsVpnCount > 0)
            {
                this.isDownloadEnabled = true;
            }
            else
            {
                // Ends up false when none of the counts above is positive.
                this.isDownloadEnabled = false;
            }
        }
        #endregion

        #region 다운로드 UpdateBox
        private void UpdateBox(object sender, EventArgs e)
        {
            // Runs on the UI thread at the end of every UpdateData run, whether it completed, was
            // cancelled or failed, and returns the download tab to its idle layout.
            if (loading != null)
            {
                loading.Stop();//new
            }

            this.downProgress1.Visible = false;
            this.btnArticleDownload.Location = new Point(170, 410);
            this.btnArticleDownload.btnName = CodeLib.strImagesRoot + ".setting02_btn_download_off.jpg";

            isDownload = false;
        }
        #endregion

        #region 다운로드 UpdateLabel
        private void UpdateLabel(object sender, LabelEventArgs e)
        {
            this.downProgress1.Value = e.nProgress;
        }
        #endregion

        #region 다운로드 UpdateData
        private void UpdateData()
        {
            // Worker body: zero the bar, remove the Today and 포토 folders (they are rebuilt from
            // the categories being fetched), then fetch each selected category in fixed order,
            // checking stopRequested before each.
            EventHandler<LabelEventArgs> h = new EventHandler<LabelEventArgs>(UpdateLabel);
            this.Invoke(h, new object[] { this.lblArticleCount,
                                          new LabelEventArgs(this.strCurrentTitle,
                                              0, this.TotalArticleCount * this.SetTotalCategoryCount)});

            try
            {
                // Whole folders are deleted, so after any download Today and 포토 contain only rows
                // from this run.
                FileDelete("Today");
                FileDelete("포토");

                // SetCurrCategoryCount is bumped before GetData so the progress offset for the
                // first category is zero: (1 - 1) × count.
                if (isEnt && this.stopRequested == false)
                {
                    SetCurrCategoryCount += 1;
                    GetData("연예");
                }
                if (isSports && this.stopRequested == false)
                {
                    SetCurrCategoryCount += 1;
                    GetData("스포츠");
                }
                if (isLife && this.stopRequested == false)
                {
                    SetCurrCategoryCount += 1;
                    GetData("라이프");
                }
                if (isIssues && this.stopRequested == false)
                {
                    SetCurrCategoryCount += 1;
                    GetData("시사정치");
                }
            }
            catch (WebException)
            {
                if (loading != null)
                {
                    loading.Stop();//new
                }
                // A WebException anywhere in the loop ends the remaining categories with a
                // connection message.
                MessageBox.Show("연결 상태가 좋지 않습니다.\r\n연결 상태를 확인한 후, \r\n다시 시도해 주십시오.");
            }
            catch (Exception exc)
            {
                if (loading != null)
                {
                    loading.Stop();
                }
                SetErrorMessage.SetError("-100", "ArticleDownload", exc.ToString());               
                MessageBox.Show("다운로드에 실패했습니다.\r\n잠시후 다시 시도해 주십시오.");
            }
            // Always reached after the try, so the UI is reset even after an error or cancel.
            this.Invoke(new EventHandler(this.UpdateBox));
        }
        #endregion

        #region 다운로드 GetData
        private void GetData(string category)
        {
            // Probes the connection first; with none it sets stopRequested so UpdateData skips the
            // later categories, and shows a connection message.
            isDownloadEnable();

            if (isDownloadEnabled)
            {
                // The category folder is deleted before fetching, so a run replaces that
                // category's stored articles entirely.
                FileDelete(category);

                SeldeVelArticleService articleService = new SeldeVelArticleService();
                // Requests TotalArticleCount rows for the category; each row becomes one
                // "<nsid>.xml" file whose elements are named after the result columns.
                DataSet ds = articleService.ArticleList(category, TotalArticleCount);
                DataTable dt = ds.Tables[0];

                this.CurrentCategoryName = category;

                DirectoryInfo di = null;
                FileInfo fi = null;

                // Quota for copies into Today is 10 / SetTotalCategoryCount with integer division:
                // 1 category gives 10 rows, 3 give 3 each, 4 give 2 each. Every row is also copied
                // into 포토 at first.
                DirectoryInfo diToday = null;
                FileInfo fiToday = null;

                DirectoryInfo diPhoto = null;
                FileInfo fiPhoto = null;

                //오늘의 기사와 포토 갯수
                int nTodayPhoto = 10 / this.SetTotalCategoryCount;


                try
                {
                    if (dt.Rows.Count > 0)
                    {
                        // Folders are created hidden; the files and image subfolders inside are
                        // also hidden once written.
                        di = Directory.CreateDirectory(CodeLib.DefaultDirectory + category);
                        di.Attributes = FileAttributes.Hidden;

                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            // Cancel is checked at the start of each row; rows already written
                            // stay on disk.
                            if (this.stopRequested)
                            {
                                return;
                            }

                            // The nsid column names the file, for example 1234.xml, the same name
                            // in all three folders.
                            string nsid = System.Convert.ToString(dt.Rows[i]["nsid"]);
                            fi = new FileInfo(di.FullName + "\\" + nsid + ".xml");
                            StreamWriter writer = fi.CreateText();
                            writer.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?> ");
                            writer.WriteLine("<" + category + ">");

                            StreamWriter writerToday = null;
                            StreamWriter writerPhoto = null;

                            // The Today folder is created once per call, on the first row.
                            if (diToday == null)
                            {
                                diToday = Directory.CreateDirectory(CodeLib.DefaultDirectory + "Today");
                                diToday.Attributes = FileAttributes.Hidden;
                            }

                            // Only the first nTodayPhoto rows of this category get a Today copy
                            // with its own XML declaration and Today root.
                            if (i < nTodayPhoto)
                            {
                                fiToday = new FileInfo(diToday.FullName + "\\" + nsid + ".xml");
                                writerToday = fiToday.CreateText();

                                if (i < nTodayPhoto)
                                {
                                    if (writerToday != null)
                                    {
                                        writerToday.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?> ");
                                    }
                                }
                                if (i < nTodayPhoto)
                                {
                                    if (writerToday != null)
                                    {
                                        writerToday.WriteLine("<Today>");
                                    }
                                }
                            }

                            // Every row starts with a 포토 copy; rows without images are removed
                            // from it when the contentImageCount column is read.
                            if (diPhoto == null)
                            {
                                diPhoto = Directory.CreateDirectory(CodeLib.DefaultDirectory + "포토");
                                diPhoto.Attributes = FileAttributes.Hidden;
                            }

                            // FileInfo.CreateText overwrites any existing file, so a repeated nsid
                            // replaces its earlier copy.
                            fiPhoto = new FileInfo(diPhoto.FullName + "\\" + nsid + ".xml");
                            writerPhoto = fiPhoto.CreateText();

                            if (writerPhoto != null)
                            {
                                writerPhoto.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?> ");
                            }
                            if (writerPhoto != null)
                            {
                                writerPhoto.WriteLine("<포토>");
                            }

                            try
                            {
                                for (int j = 0; j < dt.Columns.Count; j++)
                                {
                                    // Rechecking the connection before each column lets a dropped
                                    // link be detected partway through a row.
                                    isDownloadEnable();

                                    string columnName = dt.Columns[j].ColumnName;
                                    string value = System.Convert.ToString(dt.Rows[i][j]);

                                    writer.WriteLine("<" + columnName + ">" + value + "</" + columnName + ">");
                                    if (i < nTodayPhoto)
                                    {
                                        if (writerToday != null)
                                        {
                                            writerToday.WriteLine("<" + columnName + ">" + value + "</" + columnName + ">");
                                        }
                                    }
                                    if (writerPhoto != null)
                                    {
                                        writerPhoto.WriteLine("<" + columnName + ">" + value + "</" + columnName + ">");
                                    }

                                    // Each title advances the bar: progress = (i + 1) +
                                    // (SetCurrCategoryCount - 1) × TotalArticleCount; the fifth
                                    // row of the second category with 30 per category gives 5 + 30
                                    // = 35.
                                    if (columnName == "title")
                                    {
                                        nTotalArticleCount++;
                                        strCurrentTitle = "【" + category + "】 " + value;
                                        EventHandler<LabelEventArgs> h = new EventHandler<LabelEventArgs>(UpdateLabel);
                                        // Invoke blocks this worker until the UI thread has
                                        // applied the new value.
                                        this.Invoke(h, new object[] { this.lblArticleCount,
                                                                      new LabelEventArgs(this.strCurrentTitle,
                                                                          (i + 1) + ((this.SetCurrCategoryCount - 1)
                                                                              * this.TotalArticleCount),
                                                                              this.TotalArticleCount * this.SetTotalCategoryCount)});
                                    }
                                    // The content column holds the article body; if the connection
                                    // is gone the partial files of this row are closed and deleted
                                    // and the column loop stops, otherwise every image referenced
                                    // in the body is fetched into each folder that has a copy of
                                    // the row.
                                    if (columnName == "content")
                                    {
                                        if (isDownloadEnabled == false) // 중간에 다운로당 끊길 경우
                                        {
                                            if (writer != null)
                                            {
                                                writer.Close();
                                                fi.Delete();
                                            }
                                            if (writerToday != null)
                                            {
                                                writerToday.Close();
                                                fiToday.Delete();
                                            }
                                            if (writerPhoto != null)
                                            {
                                                writerPhoto.Close();
                                                fiPhoto.Delete();
                                            }
                                            break;
                                        }
                                        else
                                        {
                                            // Images go into an nsid subfolder of the category,
                                            // and the same images are fetched again for the Today
                                            // and 포토 copies.
                                            GetImages(nsid, value, CodeLib.DefaultDirectory + category);
                                            if (i < nTodayPhoto)
                                            {
                                                if (writerToday != null)
                                                {
                                                    GetImages(nsid, value, CodeLib.DefaultDirectory + "Today");
                                                }
                                            }
                                            if (writerPhoto != null)
                                            {
                                                GetImages(nsid, value, CodeLib.DefaultDirectory + "포토");
                                            }
                                        }
                                    }
                                    // Same loss handling for the thumbnail column; otherwise the
                                    // thumbnail URL is downloaded into each folder that holds the
                                    // row.
                                    if (columnName == "imageThumbURL")
                                    {
                                        if (isDownloadEnabled == false) // 중간에 다운로당 끊길 경우
                                        {
                                            if (writer != null)
                                            {
                                                writer.Close();
                                                fi.Delete();
                                            }
                                            if (writerToday != null)
                                            {
                                                writerToday.Close();
                                                fiToday.Delete();
                                            }
                                            if (writerPhoto != null)
                                            {
                                                writerPhoto.Close();
                                                fiPhoto.Delete();
                                            }
                                            break;
                                        }
                                        else
                                        {
                                            GetThumbnailImage(nsid, CodeLib.DefaultDirectory + category, value);
                                            if (i < nTodayPhoto)
                                            {
                                                if (writerToday != null)
                                                {
                                                    GetThumbnailImage(nsid, CodeLib.DefaultDirectory + "Today", value);
                                                }
                                            }
                                            if (writerPhoto != null)
                                            {
                                                GetThumbnailImage(nsid, CodeLib.DefaultDirectory + "포토", value);
                                            }
                                        }
                                    }
                                    // Rows whose image count is below 1 are removed from the 포토
                                    // folder; the closing block below checks fiPhoto.Exists before
                                    // finishing the photo copy.
                                    if (columnName == "contentImageCount" && System.Convert.ToInt32(value) < 1)
                                    {
                                        writerPhoto.Close();
                                        fiPhoto.Delete();
                                    }
                                }
                                // Closes the category file with its root element and hides it; the
                                // Today and 포토 copies are finished the same way when they are
                                // still open.
                                writer.WriteLine("</" + category + ">");
                                writer.Close();
                                fi.Attributes = FileAttributes.Hidden;

                                if (i < nTodayPhoto)
                                {
                                    if (writerToday != null)
                                    {
                                        writerToday.WriteLine("</Today>");
                                        writerToday.Close();
                                        fiToday.Attributes = FileAttributes.Hidden;
                                    }
                                }

                                if (writerPhoto != null && fiPhoto.Exists)
                                {
                                    writerPhoto.WriteLine("</포토>");
                                    writerPhoto.Close();
                                    fiPhoto.Attributes = FileAttributes.Hidden;
                                }
                            }
                            catch
                            {

                                // Any failure inside a row deletes that row's files in all three
                                // folders and moves on to the next row without rethrowing.
                                if (writer != null)
                                {
                                    writer.Close();
                                    fi.Delete();
                                }
                                if (writerToday != null)
                                {
                                    writerToday.Close();
                                    fiToday.Delete();
                                }
                                if (writerPhoto != null)
                                {
                                    writerPhoto.Close();
                                    fiPhoto.Delete();
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Errors outside the per-row handling, such as a failed list request, are
                    // passed up to UpdateData's handlers.
                    throw;
                }
            }
            else
            {
                // Stops the remaining categories in UpdateData.
                stopRequested = true;
                MessageBox.Show("연결 상태가 좋지 않습니다.\r\n연결 상태를 확인한 후, \r\n다시 시도해 주십시오.");
            }
        }

        // 썸네일 이미지
        private void GetThumbnailImage(string nsid, string targetDir, string fileName)
        {
            // Downloads one thumbnail URL into targetDir\nsid; with no connection it shows the
            // connection message only the first time (before stopRequested is set) and stops
            // further downloads.
            if (isDownloadEnabled == false)
            {
                if (stopRequested == false)
                {
                    MessageBox.Show("연결 상태가 좋지 않습니다.\r\n연결 상태를 확인한 후, \r\n다시 시도해 주십시오.");
                }
                stopRequested = true;//new
                return;
            }

            Stream stream = null;
            FileStream fs = null;
            string strFile = string.Empty;
            DirectoryInfo di = null;

            // An empty or blank thumbnail URL downloads nothing.
            if (fileName.Trim() != string.Empty)
            {
                // The saved name is the text after the last '/', for example "t.jpg" from
                // ".../t.jpg".
                strFile = fileName.Substring(fileName.LastIndexOf('/') + 1);
                try
                {
                    WebRequest req = WebRequest.Create(fileName);
                    WebResponse webRes = req.GetResponse();
                    stream = webRes.GetResponseStream();
                    // Each article's images share an nsid subfolder, created on first use.
                    di = Directory.CreateDirectory(targetDir + "\\" + nsid);
                    fs = new FileStream(di.FullName + "\\" + strFile, FileMode.Create, FileAccess.Write);

                    byte[] buffer = new byte[1024 * 4];
                    int cnt = -1;
                    while ((cnt = stream.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        fs.Write(buffer, 0, cnt);
                    }

                    fs.Close();
                    stream.Close();
                }
                catch (FileNotFoundException)    //예외발생(존재하지 않는 이미지) - 에러로그를 쓰지 않아요.
                {
                    // Missing images are skipped without logging; the row is still written.
                    if (stream != null) stream.Close();
                    if (fs != null) fs.Close();
                }
                catch (Exception e)
                {
                    if (stream != null) stream.Close();
                    if (fs != null) fs.Close();
                    // Other failures go up to GetData's per-row catch, which deletes that row's
                    // files.
                    throw e;
                }
            }

            if (di != null && di.Exists)
            {
                di.Attributes = FileAttributes.Hidden;
            }
        }

        // 기사 내용 이미지
        private void GetImages(string nsid, string content, string targetDir)
        {
            // Downloads every image whose URL sits between <img> and </img> tags in the content,
            // matched case-insensitively, into targetDir\nsid; the connection check works as in
            // GetThumbnailImage.
            if (isDownloadEnabled == false)
            {
                if (stopRequested == false)
                {
                    MessageBox.Show("연결 상태가 좋지 않습니다.\r\n연결 상태를 확인한 후, \r\n다시 시도해 주십시오.");
                }
                stopRequested = true;//new
                return;
            }

            int imgTagLen = 5; // <img>
            int start = 0;
            int startPos = 0;
            string strFile = string.Empty;
            DirectoryInfo di = null;

            // The loop leaves only through the return when no further opening tag is found.
            while (start > -1)
            {
                imgTagLen = 5; // <img>

                start = content.ToLower().IndexOf("<img>", startPos);
                if (start < 0)
                {
                    return;
                }
                else
                {
                    // startPos is moved to the closing tag, so the next search starts after this
                    // image; if a closing tag is missing, the negative length makes Substring
                    // throw, and that exception is passed up to GetData's per-row catch.
                    startPos = content.ToLower().IndexOf("</img>", start + imgTagLen);
                    // For "a<img>u/p.jpg</img>" the start is 1, the closing tag is at 13, so the
                    // URL is the 7 characters "u/p.jpg" and the saved file is "p.jpg".
                    string fileName = content.Substring(start + imgTagLen, startPos - start - imgTagLen);
                    strFile = fileName.Substring(fileName.LastIndexOf('/') + 1);

                    Stream stream = null;
                    FileStream fs = null;
                    try
                    {
                        WebRequest req = WebRequest.Create(fileName);
                        WebResponse webRes = req.GetResponse();
                        stream = webRes.GetResponseStream();
                        di = Directory.CreateDirectory(targetDir + "\\" + nsid);
                        fs = new FileStream(di.FullName + "\\" + strFile, FileMode.Create, FileAccess.Write);

                        byte[] buffer = new byte[1024 * 4];
                        int cnt = -1;
                        while ((cnt = stream.Read(buffer, 0, buffer.Length)) != 0)
                        {
                            fs.Write(buffer, 0, cnt);
                        }

                        fs.Close();
                        stream.Close();
                    }
                    catch (FileNotFoundException)    //예외발생(존재하지 않는 이미지) - 에러로그를 쓰지 않아요.
                    {
                        // A missing image is skipped and the scan continues with the next tag.
                        if (stream != null) stream.Close();
                        if (fs != null) fs.Close();
                    }
                    catch (Exception e)
                    {
                        if (stream != null) stream.Close();
                        if (fs != null) fs.Close();
                        throw e;
                    }
                }
            }

            if (di != null && di.Exists)
            {
                di.Attributes = FileAttributes.Hidden;
            }
        }
        #endregion

        #region FileDelete
        private void FileDelete(string category)
        {
            // Deletes the category folder recursively, including the nsid image subfolders; a
            // folder that does not exist is left alone.
            if (Directory.Exists(CodeLib.DefaultDirectory + category))
            {
                Directory.Delete(CodeLib.DefaultDirectory + category, true);
            }
        }
        #endregion
    }
}
#endregion
