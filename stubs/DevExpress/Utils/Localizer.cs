// Stand-in for DevExpress.Utils.Localization.XtraLocalizer<T> and DevExpress.XtraEditors.Controls.Localizer/StringId (message-box button texts). Not the maker's code.
namespace DevExpress.Utils.Localization
{
    public abstract partial class XtraLocalizer<T> where T : struct
    {
        public abstract string GetLocalizedString(T id);
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum StringId
    {
        XtraMessageBoxOkButtonText,
        XtraMessageBoxCancelButtonText,
        XtraMessageBoxYesButtonText,
        XtraMessageBoxNoButtonText,
        XtraMessageBoxAbortButtonText,
        XtraMessageBoxRetryButtonText,
        XtraMessageBoxIgnoreButtonText,
    }

    public partial class Localizer : DevExpress.Utils.Localization.XtraLocalizer<StringId>
    {
        private static DevExpress.Utils.Localization.XtraLocalizer<StringId> active = new Localizer();

        /// <summary>The localizer XtraMessageBox takes its button texts from; null restores the default.</summary>
        public static DevExpress.Utils.Localization.XtraLocalizer<StringId> Active
        {
            get { return active; }
            set { active = value ?? new Localizer(); }
        }

        /// <summary>
        /// In this stub the text comes from the enum name, so the OK button reads Ok. DevExpress
        /// instead takes its texts from its own string table.
        /// </summary>
        public override string GetLocalizedString(StringId id)
        {
            return id.ToString().Replace("XtraMessageBox", "").Replace("ButtonText", "");
        }
    }
}
