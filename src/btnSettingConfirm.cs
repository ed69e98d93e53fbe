namespace SeldeVel
{
    /// <summary>
    /// 설정창 확인 버튼
    /// </summary>
    public class btnSettingConfirm : btnSettingCancel
    {
        public const string strConfirm_off = "SeldeVel.Images.btn_Main_Setting_Confirm_off.jpg";
        public const string strConfirm_on = "SeldeVel.Images.btn_Main_Setting_Confirm_on.jpg";

        public btnSettingConfirm()
        {
            btnName = strConfirm_off;
        }
    }
}
