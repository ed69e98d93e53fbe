/*
 * xUnit checks of CodeLib's static helpers: category and button names, NSID sorting that leaves
 * its input unchanged, markup-to-text conversion and truncation, measured heights, and
 * DefaultDirectory's trailing separator. Some tests set CodeLib's static CURRENT_CATEGORY and
 * DefaultDirectory, so they share that state with any other test that reads it.
 */
using Xunit;

namespace SeldeVel.Tests
{
    public class CodeLibTests
    {
        [Fact]
        public void CategoriesAndBottomButtonsFollowTheCurrentCategory()
        {
            Assert.Equal("Today", CodeLib.GetCategory((int)Program.enumCategory.Today));
            Assert.Equal("시사정치", CodeLib.GetCategory((int)Program.enumCategory.Issues));
            Assert.Equal("포토", CodeLib.GetCategory((int)Program.enumCategory.Photo));
            // 0 matches no enumCategory case, so the default branch returns an empty string.
            Assert.Equal("", CodeLib.GetCategory(0));

            // Must be set before GetCurrentButton, since the _on/_off choice compares against it.
            CodeLib.CURRENT_CATEGORY = "라이프";
            Assert.Equal("SeldeVel.Images.btnLife_on.jpg", CodeLib.GetCurrentButton("라이프"));
            Assert.Equal("SeldeVel.Images.btnPhoto_off.jpg", CodeLib.GetCurrentButton("포토"));
        }

        [Fact]
        public void NsidsSortBothWaysWithoutTouchingTheInput()
        {
            int[] files = { 1014, 1007, 1021 };
            Assert.Equal(new[] { 1007, 1014, 1021 }, CodeLib.GetIncreaseNSID(files));
            Assert.Equal(new[] { 1021, 1014, 1007 }, CodeLib.GetDecreaseNSID(files));
            // Proves that both sorts work on a copy, not on the array passed in.
            Assert.Equal(new[] { 1014, 1007, 1021 }, files);
        }

        [Fact]
        public void MarkupBecomesTheTextToDraw()
        {
            Assert.Equal("가 & 나\r\n다", CodeLib.GetText("<b>가 &amp; 나</b><br/>다"));
            Assert.Equal("제목 둘째 줄", CodeLib.GetTitleText(" 제목<br>둘째 줄 "));
            Assert.Equal("12345", CodeLib.GetShortText("1234567", 5));
            Assert.Equal("123", CodeLib.GetShortText("123", 5));
        }

        [Fact]
        public void HeightsGrowWithWrappedLinesAndTitlesAreTaller()
        {
            int one = CodeLib.GetHeight("한 줄");
            // 200 characters wrap at 460 px into enough lines that the height exceeds twice a
            // single line's, padding included.
            Assert.True(CodeLib.GetHeight(new string('가', 200)) > 2 * one);
            Assert.True(CodeLib.GetTitleHeight("한 줄") > one);
        }

        [Fact]
        public void DefaultDirectoryEndsWithASeparatorSoNamesJoinBeneathIt()
        {
            CodeLib.DefaultDirectory = @"\Program Files\SeldeVel";
            Assert.Equal(@"\Program Files\SeldeVel\연예", CodeLib.DefaultDirectory + "연예");
            Assert.Equal(@"\Program Files\SeldeVel\Update", CodeLib.strDownloadDirectory);
            // Resets the shared static for later tests; an empty value stays empty, with no
            // separator added.
            CodeLib.DefaultDirectory = "";
            Assert.Equal("", CodeLib.DefaultDirectory);
        }
    }
}
