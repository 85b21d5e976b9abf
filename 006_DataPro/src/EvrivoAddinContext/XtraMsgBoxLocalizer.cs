/*
 * Localizer for DevExpress message boxes that translates the OK, Cancel, Yes and No captions from
 * their Chinese source text through Basis.TransMsg. Every other string is left to the default
 * localizer.
 */
using DevExpress.XtraEditors.Controls;
using GalmeDor;

namespace EvrivoAddinContext
{
    /// <summary>
    /// 消息框（XtraMessageBox）按钮文字，经 LangMan 翻译
    /// </summary>
    public class XtraMsgBoxLocalizer : Localizer
    {
        public override string GetLocalizedString(StringId id)
        {
            switch (id)
            {
                case StringId.XtraMessageBoxOkButtonText: return Basis.TransMsg("确定");
                case StringId.XtraMessageBoxCancelButtonText: return Basis.TransMsg("取消");
                case StringId.XtraMessageBoxYesButtonText: return Basis.TransMsg("是");
                case StringId.XtraMessageBoxNoButtonText: return Basis.TransMsg("否");
                default: return base.GetLocalizedString(id);
            }
        }
    }
}
