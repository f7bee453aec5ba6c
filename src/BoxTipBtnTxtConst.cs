/*
 * Image names passed to UITool.ChangeImage for the tip panel's button labels. EmptyTxt tells
 * SetBtnText to leave a label unchanged.
 */
namespace IxroLia
{
    public class BoxTipBtnTxtConst
    {
        public const string EmptyTxt = "";
        public const string userTxt = "tili_txt_shiyong38";
        public const string TemporarilyTxt = "tili_txt_zhanbu";
        public const string DetermineTxt = "base_btn_txt_qd";
        public const string CancelTxt = "base_btn_txt_qx";
    }
}
