/*
 * FreeSql entity classes that map properties to table columns through Table and Column attributes.
 * tb_quata_data_set and tb_evrivo_set share one shape, the string columns item_name and
 * item_value, while quota_info holds string codes and names plus integer level, order and flag
 * columns. Property names already match the column names, so the Name settings restate them, and
 * the private fields add no behavior.
 */
using FreeSql.DataAnnotations;

namespace DataProCommon.Entities {
    /// <summary>
    /// Each row is a name/value string pair; no StringLength is given, so FreeSql uses its default
    /// string column size when it generates the schema.
    /// </summary>
    [Table(Name ="tb_quata_data_set")]
    public class tb_quata_data_set {
        private string itemName;
        private string itemValue;

        [Column(Name = "item_name")]
        public string item_name {
            get => itemName;
            set => itemName = value;
        }
        [Column(Name = "item_value")]
        public string item_value {
            get => itemValue;
            set => itemValue = value;
        }
    }

    /// <summary>
    /// Same two-column layout as tb_quata_data_set, mapped to a separate table.
    /// </summary>
    [Table(Name = "tb_evrivo_set")]
    public class tb_evrivo_set {
        private string itemName;
        private string itemValue;

        [Column(Name = "item_name")]
        public string item_name {
            get => itemName;
            set => itemName = value;
        }
        [Column(Name = "item_value")]
        public string item_value {
            get => itemValue;
            set => itemValue = value;
        }
    }

    [Table(Name = "quota_info")]
    public class quota_info {
        private string typeCode;
        private string typeName;
        private string typeNameEn;
        private string typeParent;
        private string typeAll;
        private int typeLevel;
        private int listOrder;
        private int isQuota;
        private int authLevel;
        private string dataOrigin;

        /// <summary>
        /// StringLength sets the column size FreeSql uses in code-first schema generation: 16 for
        /// type_code and type_parent, 256 for the name columns and type_all, and 8 for data_origin.
        /// </summary>
        [Column(Name = "type_code", StringLength = 16)]
        public string type_code {
            get => typeCode;
            set => typeCode = value;
        }
        [Column(Name = "type_name", StringLength = 256)]
        public string type_name {
            get => typeName;
            set => typeName = value;
        }
        [Column(Name = "type_name_en", StringLength = 256)]
        public string type_name_en {
            get => typeNameEn;
            set => typeNameEn = value;
        }
        [Column(Name = "type_parent", StringLength = 16)]
        public string type_parent {
            get => typeParent;
            set => typeParent = value;
        }
        [Column(Name = "type_all", StringLength = 256)]
        public string type_all {
            get => typeAll;
            set => typeAll = value;
        }
        /// <summary>
        /// Integer columns carry no length, and no range is enforced here for type_level,
        /// list_order, is_quota or auth_level.
        /// </summary>
        [Column(Name = "type_level")]
        public int type_level {
            get => typeLevel;
            set => typeLevel = value;
        }
        [Column(Name = "list_order")]
        public int list_order {
            get => listOrder;
            set => listOrder = value;
        }
        [Column(Name = "is_quota")]
        public int is_quota {
            get => isQuota;
            set => isQuota = value;
        }
        [Column(Name = "auth_level")]
        public int auth_level {
            get => authLevel;
            set => authLevel = value;
        }
        [Column(Name = "data_origin", StringLength = 8)]
        public string data_origin {
            get => dataOrigin;
            set => dataOrigin = value;
        }
    }
}
