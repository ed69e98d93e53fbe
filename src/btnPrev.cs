namespace SeldeVel
{
    /// <summary>
    /// 이전 버튼 (상단 메뉴의 이전 글, 목록의 이전 페이지)
    /// </summary>
    public class btnPrev : btnBottom
    {
        public btnPrev(string btnName)
            : base(btnName)
        {
        }
    }
}
