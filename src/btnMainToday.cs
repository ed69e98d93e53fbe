namespace SeldeVel
{
    /// <summary>
    /// 메인화면 Today 버튼
    /// </summary>
    public class btnMainToday : btnMainEnt
    {
        public const string strToday_off = "SeldeVel.Images.btn_Main_Today_off.jpg";
        public const string strToday_on = "SeldeVel.Images.btn_Main_Today_on.jpg";

        public btnMainToday()
        {
            btnName = strToday_off;
        }
    }
}
