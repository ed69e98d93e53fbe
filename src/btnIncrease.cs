namespace SeldeVel
{
    /// <summary>
    /// 다운로드 설정의 보관일수/기사수 늘림 버튼
    /// </summary>
    public class btnIncrease : btnDownload
    {
        public btnIncrease()
        {
            btnName = "SeldeVel.Images.setting02_btn02_next_off.jpg";
        }
    }
}
