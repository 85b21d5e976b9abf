// Stand-in for FreeSql (the ORM): the mapping attributes the entities use. Not the maker's code.
using System;

namespace FreeSql.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ColumnAttribute : Attribute
    {
        public string Name { get; set; }
        public bool IsPrimary { get; set; }
        public bool IsIdentity { get; set; }
        public int StringLength { get; set; }
        public string DbType { get; set; }
    }
}
