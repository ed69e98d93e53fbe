namespace SeldeVel
{
    /// <summary>
    /// 메인화면 시사정치 버튼
    /// </summary>
    public class btnMainIssues : btnMainEnt
    {
        public const string strIssues_off = "SeldeVel.Images.btn_Main_Issues_off.jpg";
        public const string strIssues_on = "SeldeVel.Images.btn_Main_Issues_on.jpg";

        public btnMainIssues()
        {
            btnName = strIssues_off;
        }
    }
}
