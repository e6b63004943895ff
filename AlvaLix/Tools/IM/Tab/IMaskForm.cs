using AlvaLix.Skin;

namespace AlvaLix.Tools.IM.Tab
{
    public interface IMaskForm
    {

        /// <summary>
        /// 显示遮罩窗体
        /// </summary>
        /// <param name="maskForm">遮罩窗体</param>
        /// <param name="allowMove">是否允许移动</param>
        void ShowMaskForm(AllFormBase maskForm, bool allowMove);
        /// <summary>
        /// Counterpart to ShowMaskForm; takes no argument identifying the mask.
        /// </summary>
        void HideMaskForm();
    }
}
