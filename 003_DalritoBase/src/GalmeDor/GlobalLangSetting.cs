/*
 * Static holder for a LangMan, kept apart from Basis.LangSource: setting one does not change the
 * other.
 */
namespace GalmeDor
{
    public class GlobalLangSetting
    {
        private static LangMan _LangObj;

        public static LangMan LangObj
        {
            get
            {
                return _LangObj;
            }

            set
            {
                _LangObj = value;
            }
        }
    }
}
