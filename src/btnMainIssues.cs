namespace SeldeVel
{
    /// <summary>
    /// 메인화면 시사정치 버튼
    /// </summary>
    public class btnMainIssues : btnMainEnt
    {
        public btnMainIssues()
        {
            btnName = "SeldeVel.Images.btn_Main_Issues_off.jpg";
        }
    }
}
