namespace SeldeVel
{
    /// <summary>
    /// 다운로드 설정의 보관일수/기사수 줄임 버튼
    /// </summary>
    public class btnDecrease : btnDownload
    {
        public btnDecrease()
        {
            btnName = "SeldeVel.Images.setting02_btn02_prev_off.jpg";
        }
    }
}
