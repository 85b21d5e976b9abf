/*
 * Data models for quota-type trees, paged quota responses, sheet selection, ribbon control state
 * and add-in options. ProRespQuotaType maps to the tb_quota_info_tree table through FreeSql
 * attributes and to JSON through Newtonsoft property names, and nests child nodes in NextList to
 * form a tree. It sorts by ListOrder and then TypeName, and ProRespQuotaTypeComparer uses the same
 * two keys for equality, so sorting and de-duplication look at the same fields. The other classes
 * are plain property holders whose defaults come from their backing fields.
 */
using FreeSql.DataAnnotations;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace GalmeDor
{
    [Table(Name = "tb_quota_info_tree")]
    public class ProRespQuotaType : IComparable<ProRespQuotaType>
    {
        private string _typecode;

        /// <summary>
        /// TypeCode is the primary-key column; every other column maps by the name given in its
        /// attribute.
        /// </summary>
        [Column(Name = "type_code", IsPrimary = true)]
        [JsonProperty("type_code")]
        public virtual string TypeCode
        {
            get { return _typecode; }
            set { _typecode = value; }
        }

        private string _typename;

        [Column(Name = "type_name")]
        [JsonProperty("type_name")]
        public virtual string TypeName
        {
            get { return _typename; }
            set { _typename = value; }
        }

        private string _typenameen;

        [Column(Name = "type_name_en")]
        [JsonProperty("type_name_en")]
        public virtual string TypeNameEn
        {
            get { return _typenameen; }
            set { _typenameen = value; }
        }

        private string _parentcode;

        [Column(Name = "parent_code")]
        [JsonProperty("parent_code")]
        public virtual string ParentCode
        {
            get { return _parentcode; }
            set { _parentcode = value; }
        }

        private int _typelevel;

        [Column(Name = "type_level")]
        [JsonProperty("type_level")]
        public virtual int TypeLevel
        {
            get { return _typelevel; }
            set { _typelevel = value; }
        }

        private string _typeall;

        [Column(Name = "type_all")]
        [JsonProperty("type_all")]
        public virtual string TypeAll
        {
            get { return _typeall; }
            set { _typeall = value; }
        }

        private int _listorder;

        [Column(Name = "list_order")]
        [JsonProperty("list_order")]
        public virtual int ListOrder
        {
            get { return _listorder; }
            set { _listorder = value; }
        }

        private int _isquota;

        [Column(Name = "is_quota")]
        [JsonProperty("is_quota")]
        public virtual int IsQuota
        {
            get { return _isquota; }
            set { _isquota = value; }
        }

        private int  _authlevel;

        [Column(Name = "auth_level")]
        [JsonProperty("auth_level")]
        public virtual int AuthLevel
        {
            get { return _authlevel; }
            set { _authlevel = value; }
        }

        private string _dataorigin;

        [Column(Name = "data_origin")]
        [JsonProperty("data_origin")]
        public virtual string DataOrigin
        {
            get { return _dataorigin; }
            set { _dataorigin = value; }
        }

        /// <summary>
        /// 下级节点列表
        /// </summary>
        [JsonProperty("next_list")]
        public virtual List<ProRespQuotaType> NextList { get; set; }

        /// <summary>
        /// A null other sorts before this instance. Otherwise the lower ListOrder comes first, and
        /// on a tie TypeName decides with culture-sensitive string comparison. For example,
        /// ListOrder 2 against 5 gives a negative result, and both at 3 with names "A" and "B" also
        /// gives a negative result. A null TypeName on this instance throws when ListOrder ties.
        /// </summary>
        public int CompareTo(ProRespQuotaType other)
        {
            if (other is null)
            {
                return 1;
            }
            else
            {
                int compare = this.ListOrder.CompareTo(other.ListOrder);
                if (compare == 0)
                {
                    return this.TypeName.CompareTo(other.TypeName);
                }
                else
                {
                    return compare;
                }
            }
        }
    }

    /// <summary>
    /// Equality on ListOrder and TypeName only; TypeCode and the other fields are ignored, so two
    /// nodes with the same order and name count as duplicates.
    /// </summary>
    public class ProRespQuotaTypeComparer : IEqualityComparer<ProRespQuotaType>
    {
        /// <summary>
        /// TypeName is compared with ordinal ==, so two null names are equal; a null x or y throws
        /// when ListOrder is read.
        /// </summary>
        public bool Equals(ProRespQuotaType x, ProRespQuotaType y)
        {
            bool reval = x.ListOrder == y.ListOrder;
            if (reval)
            {
                reval = x.TypeName == y.TypeName;
            }
            return reval;
        }

        /// <summary>
        /// XORs the two hashes and treats a null name as empty so it does not throw; items that
        /// Equals calls equal always get the same hash.
        /// </summary>
        public int GetHashCode(ProRespQuotaType obj)
        {
            return obj.ListOrder.GetHashCode() ^ (obj.TypeName ?? "").GetHashCode();
        }
    }

    #region 翻页信息

    /// <summary>
    /// 表示翻页信息结构
    /// </summary>
    public class ProPageInfo
    {
        /// <summary>
        /// 表示总记录数
        /// </summary>
        private int _total;

        /// <summary>
        /// Every paging value is taken from JSON as given; TotalPage is not computed here from
        /// Total and PageSize.
        /// </summary>
        [JsonProperty("total")]
        public virtual int Total
        {
            get { return _total; }
            set { _total = value; }
        }

        /// <summary>
        /// 表示每页尺寸
        /// </summary>
        private int _pagesize;

        [JsonProperty("page_size")]
        public virtual int PageSize
        {
            get { return _pagesize; }
            set { _pagesize = value; }
        }

        /// <summary>
        /// 表示当前页
        /// </summary>
        private int _currentpage;

        [JsonProperty("current_page")]
        public virtual int CurrentPage
        {
            get { return _currentpage; }
            set { _currentpage = value; }
        }

        /// <summary>
        /// 表示总页数
        /// </summary>
        private int _totalpage;

        [JsonProperty("total_page")]
        public virtual int TotalPage
        {
            get { return _totalpage; }
            set { _totalpage = value; }
        }
    }

    #endregion

    /// <summary>
    /// 表示工作表信息
    /// </summary>
    public class SheetInfo
    {
        /// <summary>
        /// Pairs a worksheet with its name and two flags, both false by default; the lowercase
        /// property names are used as they stand.
        /// </summary>
        private bool _CheckState;

        public virtual bool checkState
        {
            get { return _CheckState; }
            set { _CheckState = value; }
        }

        private string _SheetName;

        public virtual string sheetName
        {
            get { return _SheetName; }
            set { _SheetName = value; }
        }

        private NetOffice.ExcelApi.Worksheet _Sh;

        public virtual NetOffice.ExcelApi.Worksheet sh
        {
            get { return _Sh; }
            set { _Sh = value; }
        }

        private bool _IsActive;

        public virtual bool IsActive
        {
            get { return _IsActive; }
            set { _IsActive = value; }
        }
    }

    public class ProRespMyQuota
    {
        /// <summary>
        /// Response wrapper holding paging data plus the quota list for that page, both null until
        /// filled.
        /// </summary>
        private ProPageInfo _pageinfo;

        [JsonProperty("page_info")]
        public virtual ProPageInfo PageInfo
        {
            get { return _pageinfo; }
            set { _pageinfo = value; }
        }

        [JsonProperty("my_quota_list")]
        public virtual List<ProRespQuotaType> MyQuotaList { get; set; }
    }

    public class RibbonControlInfo
    {
        private string _Label;

        public string Label
        {
            get { return _Label; }
            set { _Label = value; }
        }

        /// <summary>
        /// A new control starts enabled, visible and unpressed, with a null label.
        /// </summary>
        private bool _Enabled = true;

        public bool Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; }
        }

        private bool _Visible = true;

        public bool Visible
        {
            get { return _Visible; }
            set { _Visible = value; }
        }

        private bool _Pressed;

        public bool Pressed
        {
            get { return _Pressed; }
            set { _Pressed = value; }
        }
    }

    public class EVRIVOCfg
    {
        /// <summary>
        /// Defaults: title refresh off, ReminderOnlydata on, the two enum options at their zero
        /// value, and OptionNullText null.
        /// </summary>
        private bool _OptionTitleRefresh = false;

        public virtual bool OptionTitleRefresh
        {
            get { return _OptionTitleRefresh; }
            set { _OptionTitleRefresh = value; }
        }

        private bool _ReminderOnlydata = true;

        public virtual bool ReminderOnlydata
        {
            get { return _ReminderOnlydata; }
            set { _ReminderOnlydata = value; }
        }

        private NullAs _OptionNullAs;

        public virtual NullAs OptionNullAs
        {
            get { return _OptionNullAs; }
            set { _OptionNullAs = value; }
        }

        private NullType _OptionNullType;

        public virtual NullType OptionNullType
        {
            get { return _OptionNullType; }
            set { _OptionNullType = value; }
        }

        private string _OptionNullText;

        public virtual string OptionNullText
        {
            get { return _OptionNullText; }
            set { _OptionNullText = value; }
        }

    }
}
