namespace SeldeVel
{
    /// <summary>
    /// 사용자 인증 확인 버튼
    /// </summary>
    public class btnAuthConfirm : btnAuthCancel
    {
        public const string strConfirm_off = "SeldeVel.Images.btn_AuthConfirm_off.jpg";
        public const string strConfirm_on = "SeldeVel.Images.btn_AuthConfirm_on.jpg";

        public btnAuthConfirm()
        {
            btnName = strConfirm_off;
        }
    }
}
