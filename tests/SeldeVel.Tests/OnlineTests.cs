/*
 * Exercises the online screens of the SeldeVel form end to end through the Ui driver. Most tests
 * build a fresh, registered Ui, tap menu and list controls, and then check two things: the static
 * CodeLib state (NSID_LIST, CURRENT_NSID, page numbers, caches) and the texts of the message boxes
 * the driver answered. The Service collection fixture runs the article service once for every test
 * in the "service" collection, and its recorded calls are checked for updates and error reports.
 * Ui's constructor nulls every CodeLib DataSet field, so a test that seeds a cache must do so
 * after building the Ui.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SeldeVel.Tests
{
    /// <summary>The online jobs, from the main menu, against the article service stand-in.</summary>
    [Collection("service")]
    public class OnlineTests
    {
        /// <summary>
        /// Injected by xUnit from the collection fixture; the update and error-report tests read
        /// its RecordsText.
        /// </summary>
        readonly Service service;

        public OnlineTests(Service service)
        {
            this.service = service;
        }

        /// <summary>
        /// Taps x 240 at the middle of a 105-pixel row counted from 0, so row 2 taps y 260. It then
        /// waits for the ArticleView, so callers can read CURRENT_NSID right away.
        /// </summary>
        static void OpenArticle(Ui ui, int row)
        {
            ui.TapList(240, row * 105 + 50);
            ui.Until(() => ui.Find<ArticleView>("articleView") != null);
        }

        [Fact]
        public void CategoryListPagesWithItsButtonsAndPickerAndStopsAtBothEnds()
        {
            using (Ui ui = new Ui(registered: true))
            {
                ui.OpenList("btnMainEnt");
                // The entertainment list's first page holds ten articles, and bmEnt has a loaded
                // thumbnail because Ui starts in image mode.
                Assert.Equal("1084", CodeLib.NSID_LIST[0]);
                Assert.Equal(10, CodeLib.NSID_LIST.Length);
                ComboBox picker = ui.Find<ComboBox>("btnNumber");
                Assert.True(picker.Visible);
                Assert.Equal(new[] { "1 page", "2 page" }, picker.Items.Cast<string>());
                Assert.NotNull(CodeLib.bmEnt.First(b => b != null));

                // On page 1, Previous only shows the first-page message and loads nothing.
                ui.Tap("btnArticleListPrev");
                Assert.Equal("첫 페이지입니다", ui.LastMessage);

                // Page 2 is the last page and holds two articles, so a second Next gives the
                // last-page message instead of paging.
                ui.Tap("btnArticleListNext");
                Assert.Equal(2, CodeLib.ARTICLE_PAGENUMBER);
                Assert.Equal(new[] { "1014", "1007" }, CodeLib.NSID_LIST);
                ui.Tap("btnArticleListNext");
                Assert.Equal("마지막 페이지입니다", ui.LastMessage);

                // Picking entry 0 reloads page 1. The load finishes later, so the test waits for
                // the ten-item list before it checks the page number.
                picker.SelectedIndex = 0;
                ui.Until(() => CodeLib.NSID_LIST.Length == 10);
                Assert.Equal(1, CodeLib.ARTICLE_PAGENUMBER);
            }
        }

        [Fact]
        public void ListPagesAreCachedForTenMinutes()
        {
            using (Ui ui = new Ui(registered: true))
            {
                ui.OpenList("btnMainSports");
                var first = CodeLib.dsSports;
                // After switching away with btn1 and back with btn3 within ten minutes, dsSports
                // still refers to the first answer, so Assert.Same proves nothing was fetched
                // again.
                ui.OpenList("btn1");
                ui.OpenList("btn3");
                Assert.Same(first, CodeLib.dsSports);

                // Moving the cache time back 11 minutes puts it past the ten-minute window, so the
                // next opening fetches a new DataSet.
                CodeLib.dateSportsCaching = DateTime.Now.AddMinutes(-11);
                ui.OpenList("btn1");
                ui.OpenList("btn3");
                Assert.NotSame(first, CodeLib.dsSports);
            }
        }

        [Fact]
        public void TodayMixesEveryNewsCategoryWithoutPagingAndStepsThroughItsOwnList()
        {
            using (Ui ui = new Ui(registered: true))
            {
                ui.OpenList("btnMainToday");
                // Today takes blocks of three articles from four categories, with no page picker
                // and no Next button for the list.
                Assert.Equal(new[] { "1084", "1077", "1070", "1112", "1105", "1098", "1140", "1133", "1126", "1168", "1161", "1154" }, CodeLib.NSID_LIST);
                Assert.False(ui.Find<ComboBox>("btnNumber").Visible);
                Assert.Null(ui.Find<Control>("btnArticleListNext"));

                OpenArticle(ui, 2);
                Assert.Equal("1070", CodeLib.CURRENT_NSID);
                // Next from index 2 (1070) goes to index 3 (1112), crossing into the next block,
                // so stepping follows Today's own list.
                ui.Tap("btnNext");
                ui.Until(() => CodeLib.CURRENT_NSID == "1112");
                ui.Tap("btnPrev");
                // Three Previous taps return to index 0 (1084), and one more reports that there is
                // no article.
                ui.Tap("btnPrev");
                ui.Tap("btnPrev");
                ui.Until(() => CodeLib.CURRENT_NSID == "1084");
                ui.Tap("btnPrev");
                Assert.Equal("글이 없습니다", ui.LastMessage);
            }
        }

        // A list page as the service answers it: table 0 the page count, then tables of rows.
        static DataSet Answer(int pages, params int[] rowsPerTable)
        {
            DataSet ds = new DataSet();
            // A negative page count adds no count table, matching the Today answer, whose tables
            // all hold rows.
            if (pages >= 0)
            {
                DataTable count = ds.Tables.Add();
                count.Columns.Add("totalCount", typeof(int));
                count.Columns.Add("pageCount", typeof(int));
                count.Rows.Add(0, pages);
            }
            foreach (int rows in rowsPerTable)
            {
                DataTable t = ds.Tables.Add();
                t.Columns.Add("nsid");
                t.Columns.Add("title");
                t.Columns.Add("imageThumbURL");
                // The nsid is the table's position times 100 plus the row index, counted after the
                // table is added. With a count table the first row table is number 2 (200, 201);
                // without one it is number 1 (100, 101).
                for (int i = 0; i < rows; i++) t.Rows.Add(ds.Tables.Count * 100 + i, "기사", "");
            }
            return ds;
        }

        [Fact]
        public void ListsShowWhatTheServiceHasWhenItHasNoPagesOrFewTodayRows()
        {
            using (Ui ui = new Ui(registered: true))
            {
                // The page answered within the last ten minutes is the one shown.
                CodeLib.dsLife = Answer(0, 0);
                // A page count of 0, one empty row table, page 1 and a fresh timestamp make the
                // list use this cached set, so the list ends up empty.
                CodeLib.nLifePage = 1;
                CodeLib.dateLifeCaching = DateTime.Now;
                ui.OpenList("btnMainLife");
                Assert.Empty(CodeLib.NSID_LIST);

                ui.Tap("btnHome");
                CodeLib.dsPhoto = Answer(0, 0);
                CodeLib.nPhotoPage = 1;
                CodeLib.datePhotoCaching = DateTime.Now;
                ui.OpenList("btnMainPhoto");
                Assert.Empty(CodeLib.NSID_LIST);

                // Each table of Today has a block of 10 / 4 + 1 = 3 rows; the first has only 2.
                ui.Tap("btnHome");
                // Tables of 2, 3, 3 and 3 rows give 100–101, 200–202, 300–302 and 400–402. The
                // first block's missing third row leaves a null, so every block keeps its three
                // slots.
                CodeLib.dsToday = Answer(-1, 2, 3, 3, 3);
                CodeLib.nTodayPage = 1;
                CodeLib.dateTodayCaching = DateTime.Now;
                ui.OpenList("btnMainToday");
                Assert.Equal(new[] { "100", "101", null, "200", "201", "202", "300", "301", "302", "400", "401", "402" }, CodeLib.NSID_LIST);
            }
        }

        [Fact]
        public void PhotoGridAsksToSwitchToImageModeFirst()
        {
            using (Ui ui = new Ui(registered: true))
            {
                CodeLib.IsImageView = false;
                // With image mode off, the first prompt is answered No from the queue, so no list
                // opens.
                ui.Answers.Enqueue(DialogResult.No);
                ui.Tap("btnMainPhoto");
                Assert.Equal(new[] { "이미지 보기 모드에서만 보실 수 있습니다.\n이미지 보기 모드로 변경하시겠습니까?" }, ui.Messages);
                Assert.Null(ui.Find<ArticleList>("articleList"));

                // This time the prompt gets the default Yes, which switches to image mode and
                // opens a grid of nine photos.
                ui.OpenList("btnMainPhoto");
                Assert.Equal("변경되었습니다.", ui.LastMessage);
                Assert.True(CodeLib.IsImageView);
                Assert.Equal(new[] { "1154", "1140", "1119", "1112", "1091", "1070", "1042", "1021", "1007" }, CodeLib.NSID_LIST);

                // Taps 75 pixels into the cell that starts at (165, 10), which holds the second
                // photo, 1140.
                ui.TapList(165 + 75, 10 + 75);
                ui.Until(() => ui.Find<ArticleView>("articleView") != null);
                Assert.Equal("1140", CodeLib.CURRENT_NSID);
            }
        }

        [Fact]
        public void ArticleShowsTitleParagraphsAndPhotoAndTextModeOffersThePageImages()
        {
            using (Ui ui = new Ui(registered: true))
            {
                CodeLib.IsImageView = false;
                ui.OpenList("btnMainEnt");
                // In text mode the list loads no thumbnails.
                Assert.Null(CodeLib.bmEnt.FirstOrDefault(b => b != null));
                OpenArticle(ui, 2);
                PictureBox[] blocks = ui.Find<ArticleView>("articleView").Controls.OfType<PictureBox>().ToArray();
                // The article view builds four picture blocks, and the third, 99 by 74, is the
                // photo that gets tapped.
                Assert.Equal(4, blocks.Length);
                Assert.Equal(new System.Drawing.Size(99, 74), blocks[2].ClientSize);
                Assert.True(ui.Find<ComboBox>("btnNumber").Visible == false && ui.Control("btnPrev").Visible);

                ui.Tap(blocks[2]);
                // The default Yes to the page-image prompt switches this page to image mode, and
                // the view is rebuilt with its third control 280 pixels wide.
                Assert.Equal(new[] { "현재 페이지의 이미지를 보시겠습니까?", "변경되었습니다." }, ui.Messages);
                ui.Until(() => ui.Find<ArticleView>("articleView") != null && ui.Find<ArticleView>("articleView").Controls.Count == 4
                    && ui.Find<ArticleView>("articleView").Controls[2].Width == 280);

                ui.Tap("btnHome");
                Assert.True(ui.Find<ArticleList>("articleList").Visible);
                // Home shows the list again and empties the article panel.
                Assert.Equal(0, ui.Control("pnlArticleView").Controls.Count);
            }
        }

        [Fact]
        public void PrevAndNextArticleFollowTheCategoryAndSayWhenThereIsNone()
        {
            using (Ui ui = new Ui(registered: true))
            {
                ui.OpenList("btnMainIssues");
                OpenArticle(ui, 3);
                Assert.Equal("1147", CodeLib.CURRENT_NSID);
                // From row 3 (1147), Next reports that there is no article, while Previous reaches
                // 1154.
                ui.Tap("btnNext");
                Assert.Equal("글이 없습니다", ui.LastMessage);
                ui.Tap("btnPrev");
                ui.Until(() => CodeLib.CURRENT_NSID == "1154");
            }
        }

        [Fact]
        public void DraggingTheListScrollsItAndMovesTheScrollMark()
        {
            using (Ui ui = new Ui(registered: true))
            {
                PictureBox list = (PictureBox)ui.OpenList("btnMainEnt").Controls[0];
                Label mark = (Label)ui.Control("lblScroll");
                Assert.True(mark.Visible);
                int top = mark.Top;
                // Dragging from y 500 to 200 moves the panel up by the 300 pixels travelled and
                // pushes the scroll mark down. Releasing after the move does not count as a tap,
                // so no article opens.
                ui.Raise(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 240, 500, 0));
                ui.Raise(list, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 1, 240, 200, 0));
                Assert.Equal(-300, ui.Control("pnlArticleList").Top);
                Assert.True(mark.Top > top);
                ui.Raise(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 240, 200, 0));
                Assert.Null(ui.Find<ArticleView>("articleView"));
            }
        }

        [Fact]
        public void BottomBarSwitchesCategoriesAndMoreShowsTheSecondSet()
        {
            using (Ui ui = new Ui(registered: true))
            {
                ui.OpenList("btnMainToday");
                // More swaps the bottom bar to its second set, where btn2 opens the politics
                // category.
                ui.Tap("btnMore");
                Assert.Equal(new[] { "라이프", "시사정치", "포토" }, new[] { "btn1", "btn2", "btn3" }.Select(b => ui.Find<btnBottom>(b).CategoryName));
                ui.OpenList("btn2");
                Assert.Equal("시사정치", CodeLib.CURRENT_CATEGORY);
                Assert.Equal("1168", CodeLib.NSID_LIST[0]);
                // Tapping More again restores the first set, where btn2 is entertainment.
                ui.Tap("btnMore");
                ui.OpenList("btn2");
                Assert.Equal("연예", CodeLib.CURRENT_CATEGORY);
            }
        }

        [Fact]
        public void ViewSettingsConfirmTheModeOrCancelBackToTheList()
        {
            using (Ui ui = new Ui(registered: true))
            {
                ui.OpenList("btnMainLife");
                ui.Tap("btnSetting");
                Assert.True(ui.Control("pnlArticleSetting").Visible);
                // Ui starts in image mode, so the text-and-image option is preselected. Confirming
                // text mode shows its message and reloads the current category.
                Assert.True(ui.Find<RadioButton>("rdoTextImage").Checked);
                ui.Find<RadioButton>("rdoText").Checked = true;
                ui.Tap("btnSetConfirm");
                Assert.Equal("[텍스트 보기] 모드로 설정되었습니다.", ui.LastMessage);
                Assert.False(CodeLib.IsImageView);
                ui.Until(() => CodeLib.CURRENT_CATEGORY == "라이프" && ui.Find<ArticleList>("articleList") != null);

                ui.Tap("btnSetting");
                // Cancel hides the panel and leaves the category unchanged.
                ui.Tap("btnSetCancel");
                Assert.False(ui.Control("pnlArticleSetting").Visible);
                Assert.Equal("라이프", CodeLib.CURRENT_CATEGORY);

                ui.Tap("btnHome");
                ui.Tap("btnMainSetting");
                // From the main settings, ticking offline and confirming turns on offline mode and
                // returns to the main menu.
                ui.Tap("chkOffline");
                ui.Tap("btnSetConfirm");
                Assert.True(CodeLib.IsOfflineMode);
                Assert.True(ui.Control("pnlMain").Visible);
            }
        }

        [Fact]
        public void UpdateSaysWhenCurrentAndOtherwiseDownloadsAndStartsThePackage()
        {
            // A unique temp folder serves as the device root, so the package lands under its
            // Update folder and can be deleted afterwards.
            string device = Path.Combine(Path.GetTempPath(), "seldevel-update-" + Guid.NewGuid().ToString("N"));
            using (Ui ui = new Ui(registered: true, device: device))
            {
                ui.Tap("btnMainSeldevel");
                Assert.True(ui.Control("pnlAboutSeldeVel").Visible);
                // At 1.0.1 the up-to-date message shows. At 1.0.0 the package is downloaded, and
                // the count call records version 1.0.1.
                CodeLib.CURRENT_VERSION = "1.0.1";
                ui.Tap("btnUpdateConfirm");
                Assert.Equal("현재버전 : 1.0.1\n\n최신버전 입니다", ui.LastMessage);
                Assert.True(ui.Control("pnlMain").Visible);

                ui.Tap("btnMainSeldevel");
                CodeLib.CURRENT_VERSION = "1.0.0";
                ui.Tap("btnUpdateConfirm");
                Assert.StartsWith("현재버전 : 1.0.0\n\n최신버전이 아닙니다", ui.LastMessage);
                Assert.True(File.Exists(Path.Combine(device, "Update", "SeldeVelSetup.exe")));
                Assert.Contains("SetApplicationDownloadCount version=1.0.1 | url=http://127.0.0.1:8931/download/SeldeVelSetup.exe", service.RecordsText);

                ui.Tap("btnMainSeldevel");
                ui.Tap("btnUpdateHome");
                Assert.True(ui.Control("pnlMain").Visible);
            }
            // Ui does not reset CURRENT_VERSION, so it is set back here for later tests.
            CodeLib.CURRENT_VERSION = "1.0.0";
            Directory.Delete(device, true);
        }

        [Fact]
        public void ErrorReportsReachTheServiceWithTheOwnersNumber()
        {
            // No Ui is needed; the recorded call carries phoneNumber -1 with the given nsid, page
            // and message.
            SetErrorMessage.SetError("1084", "ArticleView", "보기 실패");
            Assert.Contains("SetError_New phoneNumber=-1 | nsid=1084 | page=ArticleView | message=보기 실패", service.RecordsText);
        }
    }
}
