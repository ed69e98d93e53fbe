/*
 * Draws a top bar whose background is a category title image read from embedded resources, with a
 * home button, previous/next buttons and a page-number drop-down. Setting CurrentCategory turns a
 * category into a resource name and repaints, and the Paint handler loads that bitmap on each
 * paint. nPageState chooses which navigation controls are visible, and SetPageNumber refills the
 * page list.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace SeldeVel
{
    public partial class MenuTop : UserControl
    {
        /// <summary>
        /// Bitmap drawn on the last paint; this control owns it and disposes it before loading the
        /// next one.
        /// </summary>
        private Image backgroundImage;
        /// <summary>
        /// Backing value for nPageState. It starts at 0, which falls in the final branch and
        /// matches the visibility the constructor sets.
        /// </summary>
        private int n_nPageState;

        /// <summary>
        /// Write-only. A name getTitlePath does not know gives an empty resource name, so the next
        /// paint shows only the gray fill.
        /// </summary>
        public string CurrentCategory
        {
            set
            {
                streamName = getTitlePath(value);
                this.Refresh();
            }
        }
        public int nPageState
        {
            get
            {
                return n_nPageState;
            }
            set
            {
                n_nPageState = value;
                // A value of 3 hides all three navigation controls. A value of 2 shows only
                // previous/next. Any other value shows only the page drop-down.
                if (n_nPageState == 3) // 홈의 네비
                {
                    this.btnNext.Visible = false;
                    this.btnPrev.Visible = false;
                    this.btnNumber.Visible = false;
                }
                else if (n_nPageState == 2)  //리스트의 네비
                {
                    this.btnNext.Visible = true;
                    this.btnPrev.Visible = true;
                    this.btnNumber.Visible = false;
                }
                else // 기사내용
                {
                    this.btnNext.Visible = false;
                    this.btnPrev.Visible = false;
                    this.btnNumber.Visible = true;
                }

                this.Refresh();
            }
        }
        /// <summary>
        /// Manifest resource name of the title image. An empty string means no image is drawn.
        /// </summary>
        private string streamName = "";
        public MenuTop()
        {
            InitializeComponent();
            // Starts the drop-down with a single "1 page" entry, selected.
            SetPageNumber(1, 1);

            this.btnNext.Visible = false;
            this.btnPrev.Visible = false;
            this.btnNumber.Visible = true;
        }
        public MenuTop(string currentCategory)
            : this()
        {
            // This runs after the chained constructor, so the child controls already exist when
            // the title resource is chosen.
            streamName = getTitlePath(currentCategory);
        }
        private void MenuTop_Paint(object sender, PaintEventArgs e)
        {
            // OnPaintBackground does nothing, so this clear is the bar's only background fill and
            // is all that shows when no title image is drawn.
            e.Graphics.Clear(Color.DimGray);

            // Unknown categories map to an empty name, so only the gray fill is drawn. The bitmap
            // is reloaded from the resource on every paint, and the previous one disposed.
            if (streamName != string.Empty)
            {
                if (backgroundImage != null)
                    backgroundImage.Dispose();
                backgroundImage = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(streamName));
                e.Graphics.DrawImage(backgroundImage, 0, 0);
            }

        }

        /// <summary>
        /// Leaving out the base call stops the default background fill; MenuTop_Paint fills the bar
        /// itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            return;
        }

        /// <summary>
        /// curr is 1-based and count is the page total. For example, count 3 and curr 2 give "1
        /// page", "2 page" and "3 page", with "2 page" selected.
        /// </summary>
        public void SetPageNumber(int curr, int count)
        {
            try
            {
                this.btnNumber.Items.Clear();
                for (int i = 0; i < count; i++)
                {
                    // In online mode the list is capped at CodeLib.ARTICLE_MAXPAGENUMBER entries.
                    // Offline, every page gets an entry.
                    if( CodeLib.IsOfflineMode == false)
                    {
                        if( i >= CodeLib.ARTICLE_MAXPAGENUMBER)
                        {
                            break;
                        }
                    }

                    this.btnNumber.Items.Add((i + 1).ToString() + " page");
                }

                // curr 0 gives index -1 and no selection. A curr below 0 or past the capped list
                // throws here, and the empty catch leaves the refilled list with nothing selected.
                this.btnNumber.SelectedIndex = curr - 1;
            }
            catch
            {
            }
        }

        // 실제 카테고리에 맞는 이미지 이름을 만들어낸다
        private string getTitlePath(string category)
        {

            string rValue = string.Empty;
            // The match is exact and case-sensitive. A null or unlisted category reaches default
            // and returns an empty string.
            switch (category)
            {
                case "Today":
                    rValue = "SeldeVel.Images.title_today.jpg";
                    break;
                case "스포츠":
                    rValue = "SeldeVel.Images.title_sports.jpg";
                    break;
                case "연예":
                    rValue = "SeldeVel.Images.title_ent.jpg";
                    break;
                case "라이프":
                    rValue = "SeldeVel.Images.title_life.jpg";
                    break;
                case "시사정치":
                    rValue = "SeldeVel.Images.title_issues.jpg";
                    break;
                case "포토":
                    rValue = "SeldeVel.Images.title_photo.jpg";
                    break;
                case "Setting":
                    rValue = "SeldeVel.Images.title_setting.jpg";
                    break;
                default:
                    rValue = "";
                    break;

            }
            return rValue;
        }

    }
}
