namespace DataProCommon.Entities
{
    using FreeSql.DataAnnotations;

    /// <summary>
    /// Maps the quota_full_info table through FreeSql attributes. row_id is the identity primary
    /// key, so the database assigns it on insert and any value set in code is not the one stored.
    /// Every column is declared NOT NULL, but string properties start as null, so each string must
    /// be set before the row is inserted. Only quota_lang ("zh-hk"), auth_level (10) and
    /// dec_precision (-1) have initial values, and these apply only to objects built in code; rows
    /// read back carry whatever the table holds. The date-like fields (data_start, data_latest,
    /// latest_update, create_time, update_time) are plain varchar(20) text. Comparing or ordering
    /// them in SQL is therefore textual and matches time order only when every writer uses the same
    /// fixed-width format. Text longer than a column's declared varchar length does not fit that
    /// column. dec_precision is an int property stored in a tinyint column, so only values in the
    /// tinyint range can be written.
    /// </summary>
    [Table(Name = "quota_full_info")]
    public class quota_full_info
    {
        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        [Column(Name="row_id",IsPrimary=true,IsIdentity=true,DbType="INTEGER NOT NULL")]
        public int row_id {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        [Column(Name="quota_id",DbType="varchar(20) NOT NULL")]
        public string quota_id {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        [Column(Name="quota_name",DbType="varchar(256) NOT NULL")]
        public string quota_name {get;set;}

        /// <summary>
        /// Desc:
        /// Default:zh-hk
        /// Nullable:False
        /// </summary>           
        [Column(Name="quota_lang",DbType="varchar(8) NOT NULL")]
        public string quota_lang {get;set;} = "zh-hk";

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        [Column(Name="unit",DbType="varchar(16) NOT NULL")]
        public string unit {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        [Column(Name="data_source",DbType="varchar(16) NOT NULL")]
        public string data_source {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        [Column(Name="country",DbType="varchar(20) NOT NULL")]
        public string country {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
         [Column(Name="frequency",DbType="varchar(10) NOT NULL")]
        public string frequency {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
         [Column(Name="currency",DbType="varchar(8) NOT NULL")]
        public string currency {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
         [Column(Name="list_order",DbType="NOT NULL")]
        public int list_order {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
         [Column(Name="value_type",DbType="varchar(8) NOT NULL")]
        public string value_type {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
         [Column(Name="spec",DbType="varchar(128) NOT NULL")]
        public string spec {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
         [Column(Name="area",DbType="varchar(128) NOT NULL")]
        public string area {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
         [Column(Name="refer_type",DbType="NOT NULL")]
        public int refer_type {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
         [Column(Name="refer_info",DbType="varchar(512) NOT NULL")]
        public string refer_info {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
         [Column(Name="tags",DbType="varchar(200) NOT NULL")]
        public string tags {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
         [Column(Name="type_code",DbType="varchar(16) NOT NULL")]
        public string type_code {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
         [Column(Name="type_all_code",DbType="varchar(128) NOT NULL")]
        public string type_all_code {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
         [Column(Name="type_all",DbType="varchar(256) NOT NULL")]
        public string type_all {get;set;}

        /// <summary>
        /// Desc:
        /// Default:10
        /// Nullable:False
        /// </summary>           
         [Column(Name="auth_level",DbType="NOT NULL")]
        public int auth_level {get;set;} = 10;

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
         [Column(Name="data_start",DbType="varchar(20) NOT NULL")]
        public string data_start {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
         [Column(Name="data_latest",DbType="varchar(20) NOT NULL")]
        public string data_latest {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
         [Column(Name="data_origin",DbType="varchar(8) NOT NULL")]
        public string data_origin {get;set;}

        /// <summary>
        /// Desc:
        /// Default:-1
        /// Nullable:False
        /// </summary>           
         [Column(Name="dec_precision",DbType="tinyint NOT NULL")]
        public int dec_precision {get;set;} = -1;

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
         [Column(Name="data_state",DbType="varchar(8) NOT NULL")]
        public string data_state {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
         [Column(Name="latest_update",DbType="varchar(20) NOT NULL")]
        public string latest_update {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
         [Column(Name="mark",DbType="varchar(255) NOT NULL")]
        public string mark {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
         [Column(Name="create_time",DbType="varchar(20) NOT NULL")]
        public string create_time {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
         [Column(Name="update_time",DbType="varchar(20) NOT NULL")]
        public string update_time {get;set;}

    }

    /// <summary>
    /// Maps the quota_ent_tit table. list_order is the primary key without identity, so the caller
    /// supplies it and it must be unique; inserting a second row with the same list_order conflicts
    /// with the existing one. Column widths differ from quota_full_info even where names match:
    /// unit is varchar(8) here against 16 there, and value_type is varchar(256) against 8. Values
    /// copied between the two must fit the narrower column.
    /// </summary>
    [Table(Name = "quota_ent_tit")]
    public class quota_ent_tit
    {
        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        [Column(Name="list_order",IsPrimary=true,DbType="INTEGER NOT NULL")]
        public int list_order {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        [Column(Name="col_id",DbType="varchar(256) NOT NULL")]
        public string col_id {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        [Column(Name="col_name",DbType="varchar(256) NOT NULL")]
        public string col_name {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
        [Column(Name="unit",DbType="varchar(8) NOT NULL")]
        public string unit {get;set;}

        /// <summary>
        /// Desc:
        /// Default:
        /// Nullable:False
        /// </summary>           
         [Column(Name="value_type",DbType="varchar(256) NOT NULL")]
        public string value_type {get;set;}

    }
}
