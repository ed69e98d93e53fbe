namespace SeldeVel
{
    /// <summary>
    /// 메인화면 스포츠 버튼
    /// </summary>
    public class btnMainSports : btnMainEnt
    {
        public const string strSports_off = "SeldeVel.Images.btn_Main_Sports_off.jpg";
        public const string strSports_on = "SeldeVel.Images.btn_Main_Sports_on.jpg";

        public btnMainSports()
        {
            btnName = strSports_off;
        }
    }
}
