namespace SeldeVel
{
    /// <summary>
    /// 사용자 인증 확인 버튼
    /// </summary>
    public class btnAuthConfirm : btnAuthCancel
    {
        public btnAuthConfirm()
        {
            btnName = "SeldeVel.Images.btn_AuthConfirm_off.jpg";
        }
    }
}
