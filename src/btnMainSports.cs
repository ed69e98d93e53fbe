namespace SeldeVel
{
    /// <summary>
    /// 메인화면 스포츠 버튼
    /// </summary>
    public class btnMainSports : btnMainEnt
    {
        public btnMainSports()
        {
            btnName = "SeldeVel.Images.btn_Main_Sports_off.jpg";
        }
    }
}
