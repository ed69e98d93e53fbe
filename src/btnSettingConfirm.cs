namespace SeldeVel
{
    /// <summary>
    /// 설정창 확인 버튼
    /// </summary>
    public class btnSettingConfirm : btnSettingCancel
    {
        public btnSettingConfirm()
        {
            btnName = "SeldeVel.Images.btn_Main_Setting_Confirm_off.jpg";
        }
    }
}
