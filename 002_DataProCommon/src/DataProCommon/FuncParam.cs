/*
 * Parameter bag for the combined quick data-fetch function: quota code and name, a start value,
 * latest-data and latest-operation strings, sort order, language, group name and version. Every
 * member is a virtual get/set pair over a private field, with no checks and no defaults beyond
 * each type's default value.
 */
using GalmeDor;

namespace DataProCommon
{
    /// <summary>
    /// 综合快速取数函数参数类
    /// </summary>
    public class FuncParam
    {
        private string _quotaId;
        private string _quotaName;
        private string _start;
        private string _latestData;
        private string _latestOper;
        private SortType _sort;
        private LangString _lang;
        private string _groupName;
        private string _ver;
        /// <summary>
        /// 指标编码
        /// </summary>
        public virtual string quotaId
        {
            get { return this._quotaId; }
            set { this._quotaId = value; }
        }

        public virtual string quotaName
        {
            get { return this._quotaName; }
            set { this._quotaName = value; }
        }

        /// <summary>
        /// start, latestData and latestOper are plain strings, so any date or number they carry
        /// must be parsed by whoever reads them; nothing here enforces a format.
        /// </summary>
        public virtual string start
        {
            get { return this._start; }
            set { this._start = value; }
        }

        public virtual string latestData
        {
            get { return this._latestData; }
            set { this._latestData = value; }
        }

        public virtual string latestOper
        {
            get { return this._latestOper; }
            set { this._latestOper = value; }
        }

        public virtual SortType sort
        {
            get { return this._sort; }
            set { this._sort = value; }
        }

        public virtual LangString lang
        {
            get { return this._lang; }
            set { this._lang = value; }
        }

        public virtual string groupName
        {
            get { return this._groupName; }
            set { this._groupName = value; }
        }

        public virtual string ver
        {
            get { return this._ver; }
            set { this._ver = value; }
        }
    }
}
