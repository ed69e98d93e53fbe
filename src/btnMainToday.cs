namespace SeldeVel
{
    /// <summary>
    /// 메인화면 Today 버튼
    /// </summary>
    public class btnMainToday : btnMainEnt
    {
        public btnMainToday()
        {
            btnName = "SeldeVel.Images.btn_Main_Today_off.jpg";
        }
    }
}
