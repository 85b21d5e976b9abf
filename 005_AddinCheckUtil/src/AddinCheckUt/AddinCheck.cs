/*
 * Picks an add-in check routine from the AddinType given at construction and returns its list of
 * checkResult rows. Each row carries a numeric state, a result description, the item checked, main
 * and detail text, and an operation field.
 */
using System.Collections.Generic;

namespace AddinCheckUt
{
    public class checkResult
    {
        public virtual int resState { get; set; }
        public virtual string resDesc { get; set; }
        public virtual string checkItem { get; set; }
        public virtual string mainDesc { get; set; }

        public virtual string detailDesc { get; set; }

        public virtual string oper { get; set; }
    }

    public class AddinCheck
    {
        private AddinType _addinType { get; set; }
        public AddinCheck()
        {
            _addinType = AddinType.VSTO;
        }

        public AddinCheck(AddinType addinType)
        {
            _addinType = addinType;
        }

        /// <summary>
        /// The parameterless constructor sets VSTO. A VSTO check builds a new VstoAddin on every
        /// call; every other type returns null, so callers must handle a null list.
        /// </summary>
        public List<checkResult> runCheck()
        {


            switch (_addinType)
            {
                case AddinType.VSTO:
                    return new VstoAddin().runCheck();

                case AddinType.RAW_COM:
                    break;

                case AddinType.EXCEL_DNA:
                    break;

                default:
                    return null;
            }
            return null;
        }
    }
}
