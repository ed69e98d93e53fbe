/*
 * Holds the program's shared static state: current category and NSID, list page number, view and
 * mode flags, and per-category list caches. It also provides helpers that map category positions
 * to names and bottom-button resource names, sort NSID arrays, turn article markup into drawable
 * text and measure it, and place the scroll marker. GetCurrentButton reads CURRENT_CATEGORY, so
 * that field must be set before the buttons are drawn. The height helpers run their input through
 * GetText before measuring, so callers can pass raw markup.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SeldeVel
{
    /// <summary>
    /// 프로그램 전역 상태(현재 카테고리, 보기 모드, 목록 캐시)와 공용 함수
    /// </summary>
    internal static class CodeLib
    {
        public const string strImagesRoot = "SeldeVel.Images";
        public static string CURRENT_VERSION = "1.0.0";

        public static int SCREEN_RESOLUTION_X = 480;
        public static int SCREEN_RESOLUTION_Y = 800;

        // 온라인 목록: 한 페이지의 기사 수와 페이지 선택에 나오는 최대 페이지 수
        public const int ARTICLE_PAGECOUNT = 10;
        public const int ARTICLE_MAXPAGENUMBER = 10;
        public static int ARTICLE_PAGENUMBER = 1;

        public static string CURRENT_CATEGORY = string.Empty;
        public static string PREV_CAGEGORY = string.Empty;
        public static string CURRENT_NSID = string.Empty;
        /// <summary>
        /// Starts as an empty array rather than null, so code that reads it before the first list
        /// load sees zero entries.
        /// </summary>
        public static string[] NSID_LIST = new string[0];
        public static int nCurrentClickPostion;

        public static bool IsImageView = true;
        public static bool IsOfflineMode;
        public static bool IsLoading;
        public static bool IsClosed;
        public static bool IsImageCache;
        public static bool isCurrentPageImageView;

        #region 목록 캐시 (카테고리별 한 페이지)
        public static DataSet dsToday, dsEnt, dsSports, dsLife, dsIssues, dsPhoto, dsArticleView;
        public static DateTime dateTodayCaching, dateEntCaching, dateSportsCaching, dateLifeCaching, dateIssuesCaching, datePhotoCaching;
        public static int nTodayPage, nEntPage, nSportsPage, nLifePage, nIssuesPage, nPhotoPage, nArticleView_NSID;
        public static Bitmap[] bmToday, bmEnt, bmSports, bmLife, bmIssues, bmPhoto;
        #endregion

        private static string defaultDirectory = string.Empty;

        /// <summary>
        /// seldevel.exe 가 있는 폴더. 카테고리 이름을 바로 붙여 쓰므로 끝에 "\" 를 붙여 둔다.
        /// </summary>
        public static string DefaultDirectory
        {
            get { return defaultDirectory; }
            set
            {
                // The value is stored first and the separator is appended afterwards, so an empty
                // string is kept empty and the property can be reset. For example, \Program
                // Files\SeldeVel becomes \Program Files\SeldeVel\, while a value already ending in
                // \ or / is kept as given.
                defaultDirectory = value;
                if (value != string.Empty && !value.EndsWith("\\") && !value.EndsWith("/"))
                {
                    defaultDirectory += "\\";
                }
            }
        }

        // 업데이트 설치 파일을 받는 폴더
        public static string strDownloadDirectory
        {
            // No separator is added here; this relies on DefaultDirectory's trailing backslash,
            // giving \Program Files\SeldeVel\Update. With an empty DefaultDirectory the result is
            // the relative name "Update".
            get { return DefaultDirectory + "Update"; }
        }

        public static string GetCategory(int position)
        {
            // Maps a Program.enumCategory value to the display name used as CURRENT_CATEGORY and
            // as a folder name. Any other number, for example 0, gives an empty string.
            switch (position)
            {
                case (int)Program.enumCategory.Today: return "Today";
                case (int)Program.enumCategory.Ent: return "연예";
                case (int)Program.enumCategory.Sports: return "스포츠";
                case (int)Program.enumCategory.Life: return "라이프";
                case (int)Program.enumCategory.Issues: return "시사정치";
                case (int)Program.enumCategory.Photo: return "포토";
                case (int)Program.enumCategory.Setting: return "Setting";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// 하단 버튼 이미지 이름. 현재 카테고리의 버튼만 _on 이미지.
        /// </summary>
        public static string GetCurrentButton(string category)
        {
            string name;
            // Reverses GetCategory's display names into the English part of the resource name. Any
            // other string, including "Setting" and empty, falls through to the Setting button.
            switch (category)
            {
                case "Today": name = "Today"; break;
                case "연예": name = "Ent"; break;
                case "스포츠": name = "Sports"; break;
                case "라이프": name = "Life"; break;
                case "시사정치": name = "Issues"; break;
                case "포토": name = "Photo"; break;
                default: name = "Setting"; break;
            }
            // For example, with CURRENT_CATEGORY "라이프", "라이프" gives SeldeVel.Images.btnLife_on.jpg
            // and "포토" gives SeldeVel.Images.btnPhoto_off.jpg.
            return strImagesRoot + ".btn" + name + (category == CURRENT_CATEGORY ? "_on.jpg" : "_off.jpg");
        }

        public static int[] GetIncreaseNSID(int[] nsid)
        {
            // Sorting a clone leaves the caller's array in its original order; Array.Sort then
            // orders the copy ascending in place.
            int[] sorted = (int[])nsid.Clone();
            Array.Sort(sorted);
            return sorted;
        }

        public static int[] GetDecreaseNSID(int[] nsid)
        {
            // Reuses the ascending copy and reverses it, so the input is still untouched. For
            // example, {1014, 1007, 1021} gives {1021, 1014, 1007}.
            int[] sorted = GetIncreaseNSID(nsid);
            Array.Reverse(sorted);
            return sorted;
        }

        public static string GetShortText(string text, int length)
        {
            // Keeps the first length characters; text of that length or shorter is returned
            // unchanged.
            return text.Length > length ? text.Substring(0, length) : text;
        }

        /// <summary>
        /// 문단의 표시용 글: &lt;br&gt; 은 줄바꿈, 그 밖의 태그는 지우고 엔티티를 푼다.
        /// </summary>
        public static string GetText(string markup)
        {
            // Line breaks are converted before the general tag strip, because that strip would
            // otherwise delete them. The pattern matches <br>, <br/> and <br /> in any case.
            string text = Regex.Replace(markup, @"<br\s*/?>", "\r\n", RegexOptions.IgnoreCase);
            // Removes every remaining tag, such as <b> or <img>, but keeps the text between tags:
            // "<b>가 &amp; 나</b><br/>다" becomes "가 &amp; 나\r\n다".
            text = Regex.Replace(text, "<[^>]*>", string.Empty);
            // &amp; is decoded last, so "&amp;lt;" becomes the literal "&lt;" rather than "<".
            // Because tags were already stripped, a "<" decoded here stays in the text.
            return text.Replace("&nbsp;", " ").Replace("&lt;", "<").Replace("&gt;", ">")
                .Replace("&quot;", "\"").Replace("&#39;", "'").Replace("&amp;", "&");
        }

        // 제목은 한 줄로 이어서 그린다
        public static string GetTitleText(string markup)
        {
            // Each CRLF together with the whitespace around it becomes one space, then the ends
            // are trimmed. For example, " 제목<br>둘째 줄 " goes through GetText to " 제목\r\n둘째 줄 " and
            // ends as "제목 둘째 줄".
            return Regex.Replace(GetText(markup), @"\s*\r\n\s*", " ").Trim();
        }

        public static int GetHeight(string text)
        {
            // Body text is measured in Tahoma 9 bold; the font is disposed inside MeasureHeight.
            return MeasureHeight(text, new Font("Tahoma", 9f, FontStyle.Bold));
        }

        public static int GetTitleHeight(string text)
        {
            // Titles use 11 pt, so the same text measures taller than with GetHeight.
            return MeasureHeight(text, new Font("Tahoma", 11f, FontStyle.Bold));
        }

        // 460 px 폭에서 줄바꿈한 글의 높이
        private static int MeasureHeight(string text, Font font)
        {
            // The using disposes the font passed in, so each caller must hand over a new Font it
            // does not use again. The 1x1 bitmap exists only to obtain a Graphics for measuring.
            using (font)
            using (Bitmap bm = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bm))
            {
                // MeasureString wraps the text at 460 px. Ceiling rounds a fractional height up,
                // and 4 px is added on top.
                return (int)Math.Ceiling(g.MeasureString(GetText(text), font, 460).Height) + 4;
            }
        }

        #region 스크롤 표시 (lblScroll)
        public static void SetListScroll(SeldeVel main)
        {
            SetScroll(main, main.pnlArticleList);
        }

        public static void SetViewScroll(SeldeVel main)
        {
            SetScroll(main, main.pnlArticleView);
        }

        public static void SetSettingScroll(SeldeVel main)
        {
            SetScroll(main, main.pnlArticleSetting);
        }

        public static void SetDownloadScroll(SeldeVel main)
        {
            SetScroll(main, main.pnlArticleDownload);
        }

        /// <summary>
        /// 보이는 높이보다 긴 패널일 때만 표시하고, 스크롤 위치에 비례해 세로 위치를 정한다.
        /// </summary>
        private static void SetScroll(SeldeVel main, Panel panel)
        {
            // pnlArticleMain is the visible area; a scrolled content panel moves up inside it, so
            // its Top becomes negative.
            int visible = main.pnlArticleMain.Height;
            Label mark = main.lblScroll;
            if (panel.Height <= visible)
            {
                mark.Visible = false;
                return;
            }
            // The marker's Top runs from 0 when panel.Top is 0 to visible - mark.Height at the
            // bottom of the scroll. For example, with visible 600, panel 1800, mark 50 and
            // panel.Top -600: 600 * 550 / 1200 = 275. The division cannot be by zero because
            // panel.Height > visible here.
            mark.Top = -panel.Top * (visible - mark.Height) / (panel.Height - visible);
            mark.Visible = true;
            // Keeps the marker above the panel's own controls.
            mark.BringToFront();
        }
        #endregion
    }
}
