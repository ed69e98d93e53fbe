/*
 * End-to-end UI tests that drive the app through the Ui helper against a temporary device folder
 * unique to each test instance. They cover downloading chosen categories from the article service,
 * reading saved articles offline (list pages, thumbnails, prev/next by NSID), and exiting with the
 * update folder emptied. Save writes article XML files and image copies in the folder layout the
 * offline reader uses, so tests can set up saved data without the service. Dispose turns offline
 * mode off and deletes the folder; the "service" collection keeps these tests from running in
 * parallel with others in it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace SeldeVel.Tests
{
    /// <summary>Download into a device folder of the test's own, offline reading, exit.</summary>
    [Collection("service")]
    public class OfflineTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a fresh folder named by a
        /// new GUID.
        /// </summary>
        readonly string device = Path.Combine(Path.GetTempPath(), "seldevel-device-" + Guid.NewGuid().ToString("N"));

        string[] Saved(string category)
        {
            string dir = Path.Combine(device, category);
            // Returns the saved NSIDs as file names without .xml, ordered as strings. A missing
            // category folder gives an empty array, so Assert.Empty also covers categories that
            // were never downloaded.
            return Directory.Exists(dir) ? Directory.GetFiles(dir, "*.xml").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n).ToArray() : new string[0];
        }

        static void OpenDownloadTab(Ui ui)
        {
            ui.Tap("btnMainSetting");
            ui.Tap("btnSetTab2");
            Assert.True(ui.Control("pnlArticleDownload").Visible);
        }

        [Fact]
        public void DownloadSavesTheChosenCategoriesWithTodayPhotosAndImages()
        {
            using (Ui ui = new Ui(registered: true, device: device))
            {
                OpenDownloadTab(ui);
                ui.Find<CheckBox>("chkEnt").Checked = true;
                ui.Find<CheckBox>("chkSports").Checked = true;
                // One tap on each decrease button must leave the labels at "3 일" and "10 개".
                ui.Tap("btnDayDecrease");
                ui.Tap("btnArticleDecrease");
                Assert.Equal("3 일", ui.Control("lblDay").Text);
                Assert.Equal("10 개", ui.Control("lblArticleCount").Text);

                // With pump: 0 the state is checked while the download is still running: the
                // button shows the cancel image and the progress bar has its maximum.
                ui.Tap("btnArticleDownload", pump: 0);
                btnDownload button = ui.Find<btnDownload>("btnArticleDownload");
                Assert.Equal("SeldeVel.Images.btn_Main_Setting_Cancel_off.jpg", button.btnName);
                Assert.Equal(20, ui.Find<ProgressBar>("downProgress1").Maximum);
                // The download has finished once the button image is back to the download image.
                ui.Until(() => button.btnName == "SeldeVel.Images.setting02_btn_download_off.jpg");

                Assert.Empty(ui.Messages);
                Assert.Equal(new[] { "1021", "1028", "1035", "1042", "1049", "1056", "1063", "1070", "1077", "1084" }, Saved("연예"));
                Assert.Equal(new[] { "1091", "1098", "1105", "1112" }, Saved("스포츠"));
                Assert.Equal(new[] { "1056", "1063", "1070", "1077", "1084", "1091", "1098", "1105", "1112" }, Saved("Today"));
                Assert.Equal(new[] { "1021", "1042", "1070", "1091", "1112" }, Saved("포토"));
                Assert.Empty(Saved("라이프"));
                Assert.True(File.Exists(Path.Combine(device, "연예", "1070", "photo4.jpg")));
                Assert.Contains("<contentImageCount>1</contentImageCount>", File.ReadAllText(Path.Combine(device, "포토", "1070.xml")));
                // The chosen day count is persisted in the registry as the string "3".
                Assert.Equal("3", Registry.GetValue(Ui.Key, "DownloadDay", ""));
            }
        }

        [Fact]
        public void DownloadWithoutACategorySaysSoAndCancelStopsIt()
        {
            using (Ui ui = new Ui(registered: true, device: device))
            {
                OpenDownloadTab(ui);
                ui.Tap("btnArticleDownload");
                Assert.Equal("카테고리를 선택하지 않았습니다.", ui.LastMessage);

                ui.Find<CheckBox>("chkTotal").Checked = true;
                // The second tap arrives while the first download is running and the button shows
                // the cancel image, so it stops the download and no 연예 or 시사정치 files are left.
                ui.Tap("btnArticleDownload", pump: 0);
                ui.Tap("btnArticleDownload", pump: 0);
                btnDownload button = ui.Find<btnDownload>("btnArticleDownload");
                ui.Until(() => button.btnName == "SeldeVel.Images.setting02_btn_download_off.jpg");
                Assert.Empty(Saved("연예").Concat(Saved("시사정치")));
            }
        }

        /// <summary>
        /// The root element is the category name. Content is written unescaped, so its &lt;p&gt;,
        /// &lt;img&gt; and &lt;b&gt; tags become child elements of &lt;content&gt;. With no photo,
        /// the thumbnail URL is empty and contentImageCount is 0.
        /// </summary>
        void Save(string category, int nsid, string title, string photo)
        {
            string dir = Directory.CreateDirectory(Path.Combine(device, category)).FullName;
            string url = photo == null ? "" : "http://127.0.0.1:8931/images/" + photo;
            string content = "<p>" + title + " 본문.</p>" + (photo == null ? "" : "<p><img>" + url + "</img></p>") + "<p><b>굵은 문단</b></p>";
            File.WriteAllText(Path.Combine(dir, nsid + ".xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?> \r\n<" + category + ">\r\n<nsid>" + nsid
                + "</nsid>\r\n<title>" + title + "</title>\r\n<imageThumbURL>" + url + "</imageThumbURL>\r\n<content>" + content
                + "</content>\r\n<contentImageCount>" + (photo == null ? 0 : 1) + "</contentImageCount>\r\n</" + category + ">\r\n");
            if (photo != null)
            {
                Directory.CreateDirectory(Path.Combine(dir, nsid.ToString()));
                // The image is copied from the article service's data/images folder into a
                // subfolder named after the NSID, beside that article's XML.
                File.Copy(Path.Combine(Ui.Root, "stubs", "ArticleService", "data", "images", photo), Path.Combine(dir, nsid.ToString(), photo));
            }
        }

        Ui OfflineUi()
        {
            Ui ui = new Ui(registered: true, device: device);
            // Set after the Ui is built. Dispose clears it, because the static flag would
            // otherwise carry over into later tests.
            CodeLib.IsOfflineMode = true;
            return ui;
        }

        [Fact]
        public void SavedCategoryListsTenAPageInNsidOrderWithSavedThumbnails()
        {
            // Twelve saved articles, 995 to 1006, of which only 1006 has a photo.
            for (int nsid = 995; nsid <= 1006; nsid++)
                Save("연예", nsid, "기사 " + nsid, nsid == 1006 ? "photo1.jpg" : null);
            using (Ui ui = OfflineUi())
            {
                ArticleList list = ui.OpenList("btnMainEnt");
                // The first page holds the ten highest NSIDs in descending order: 1006 down to
                // 997.
                Assert.Equal(Enumerable.Range(997, 10).Reverse().Select(n => n.ToString()), CodeLib.NSID_LIST);
                // 12 articles at ten per page give two entries in the page selector.
                Assert.Equal(2, ui.Find<ComboBox>("btnNumber").Items.Count);
                Bitmap drawn = (Bitmap)((PictureBox)list.Controls[0]).Image;
                Bitmap noimage = new Bitmap(typeof(SeldeVel).Assembly.GetManifestResourceStream("SeldeVel.Images.noimage.jpg"));
                // Row 0 (1006) draws its saved photo, so the pixel differs from noimage; row 1,
                // 105 px lower, is 1005 and shows noimage.
                Assert.NotEqual(noimage.GetPixel(40, 40).ToArgb(), drawn.GetPixel(50, 20 + 40).ToArgb());
                Assert.Equal(noimage.GetPixel(40, 40).ToArgb(), drawn.GetPixel(50, 105 + 20 + 40).ToArgb());

                ui.Tap("btnArticleListPrev");
                Assert.Equal("첫 페이지입니다", ui.LastMessage);
                ui.Tap("btnArticleListNext");
                // Page 2 holds the remaining two, 996 and 995, still in descending order.
                Assert.Equal(new[] { "996", "995" }, CodeLib.NSID_LIST);
                ui.Tap("btnArticleListNext");
                Assert.Equal("마지막 페이지입니다", ui.LastMessage);
            }
        }

        [Fact]
        public void SavedArticleShowsItsSavedPhotoAndStepsByNsidOrder()
        {
            Save("라이프", 7, "일곱", null);
            Save("라이프", 12, "열둘", "photo2.jpg");
            Save("라이프", 30, "서른", null);
            using (Ui ui = OfflineUi())
            {
                ui.OpenList("btnMainLife");
                // The tap lands in the second row; with descending order 30, 12, 7, that is
                // article 12.
                ui.TapList(240, 105 + 50);
                ui.Until(() => ui.Find<ArticleView>("articleView") != null);
                Assert.Equal("12", CodeLib.CURRENT_NSID);
                PictureBox[] blocks = ui.Find<ArticleView>("articleView").Controls.OfType<PictureBox>().ToArray();
                Assert.Equal(4, blocks.Length);
                Assert.Equal(new Size(320, 200), blocks[2].ClientSize);

                // Next moves to the next lower NSID, 12 to 7. Past the lowest article it reports
                // "글이 없습니다". Prev then climbs back up, 7 to 12 to 30.
                ui.Tap("btnNext");
                ui.Until(() => CodeLib.CURRENT_NSID == "7");
                ui.Tap("btnNext");
                Assert.Equal("글이 없습니다", ui.LastMessage);
                ui.Tap("btnPrev");
                ui.Until(() => CodeLib.CURRENT_NSID == "12");
                ui.Tap("btnPrev");
                ui.Until(() => CodeLib.CURRENT_NSID == "30");
            }
        }

        [Fact]
        public void TodayPhotosAndAnEmptyCategoryReadFromTheirOwnFolders()
        {
            // Today articles come from the Today folder itself: 41 and 40, one page.
            Save("Today", 41, "오늘", null);
            Save("Today", 40, "어제", null);
            Save("포토", 41, "오늘", "photo3.jpg");
            using (Ui ui = OfflineUi())
            {
                ui.OpenList("btnMainToday");
                Assert.Equal(new[] { "41", "40" }, CodeLib.NSID_LIST);
                // A single page hides the page selector, and Next reports the last page.
                Assert.False(ui.Find<ComboBox>("btnNumber").Visible);
                ui.Tap("btnArticleListNext");
                Assert.Equal("마지막 페이지입니다", ui.LastMessage);

                ui.OpenList("btn2");
                // The empty category's list holds one null entry rather than being empty.
                Assert.Equal(new string[] { null }, CodeLib.NSID_LIST);

                ui.Tap("btnMore");
                ui.OpenList("btn3");
                Assert.Empty(ui.Messages.Where(m => m.StartsWith("이미지")));
                // Only the 포토 folder holds just 41, so this list is read from that folder, without
                // any image message.
                Assert.Equal(new[] { "41" }, CodeLib.NSID_LIST);
                ui.TapList(50, 50);
                ui.Until(() => ui.Find<ArticleView>("articleView") != null);
                // The saved photo is shown at 300x220 here, unlike the 320x200 block in the 라이프
                // article.
                Assert.Equal(new Size(300, 220), ui.Find<ArticleView>("articleView").Controls[2].ClientSize);
            }
        }

        [Fact]
        public void ExitAsksFirstThenDeletesTheUpdateDownloadsAndCloses()
        {
            string update = Directory.CreateDirectory(Path.Combine(device, "Update")).FullName;
            File.WriteAllText(Path.Combine(update, "SeldeVelSetup.exe"), "");
            using (Ui ui = new Ui(registered: true, device: device))
            {
                // The queued Cancel answers the exit question, so the form stays open and the
                // downloaded setup file is kept.
                ui.Answers.Enqueue(DialogResult.Cancel);
                ui.Tap("pbClose");
                Assert.Equal("프로그램을 종료합니다", ui.LastMessage);
                Assert.False(ui.Form.IsDisposed);
                Assert.True(File.Exists(Path.Combine(update, "SeldeVelSetup.exe")));

                // With no answer queued, the second tap goes on to close the form and empty the
                // Update folder.
                ui.Tap("pbClose");
                Assert.True(ui.Form.IsDisposed);
                Assert.Empty(Directory.GetFiles(update));
            }

            File.WriteAllText(Path.Combine(update, "SeldeVelSetup.exe"), "");
            using (Ui ui = new Ui(registered: true, device: device))
            {
                // Closing the form directly shows the message with a trailing period and also
                // empties the Update folder.
                ui.Form.Close();
                Assert.Equal("프로그램을 종료합니다.", ui.LastMessage);
                Assert.Empty(Directory.GetFiles(update));
            }
        }

        public void Dispose()
        {
            // Resets the static offline flag for later tests, then removes the device folder and
            // everything under it.
            CodeLib.IsOfflineMode = false;
            if (Directory.Exists(device)) Directory.Delete(device, true);
        }
    }
}
