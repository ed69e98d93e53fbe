namespace SeldeVel
{
    /// <summary>
    /// 다음 버튼 (상단 메뉴의 다음 글, 목록의 다음 페이지)
    /// </summary>
    public class btnNext : btnBottom
    {
        public btnNext(string btnName)
            : base(btnName)
        {
        }
    }
}
