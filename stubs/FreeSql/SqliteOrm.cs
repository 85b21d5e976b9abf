// Stand-in for FreeSql (the ORM): the SQLite side behind IFreeSql — table mapping from the attributes, auto-sync, commands. Not the maker's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FreeSql.DataAnnotations;
using Microsoft.Data.Sqlite;

namespace FreeSql
{
    internal class SqliteOrm : IFreeSql
    {
        static SqliteOrm()
        {
            SQLitePCL.raw.SetProvider(new SQLitePCL.SQLite3Provider_sqlite3());
        }

        private readonly string _connectionString;
        private readonly bool _autoSync;
        private readonly HashSet<Type> _synced = new HashSet<Type>();

        public SqliteOrm(string connectionString, bool autoSync)
        {
            _connectionString = connectionString;
            _autoSync = autoSync;
        }

        public ISelect<T> Select<T>() => new Select<T>(this);
        public IInsert<T> Insert<T>(T source) => new Insert<T>(this, new List<T> { source });
        public IInsert<T> Insert<T>(List<T> source) => new Insert<T>(this, source);
        public IDelete<T> Delete<T>() => new Delete<T>(this);

        internal T Run<T>(Type entity, string sql, IDictionary<string, object> parms, Func<SqliteCommand, T> exec)
        {
            using (var conn = new SqliteConnection(_connectionString))
            {
                conn.Open();
                if (_autoSync) SyncStructure(conn, entity);
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    foreach (var p in parms) cmd.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
                    return exec(cmd);
                }
            }
        }

        // 自动同步结构：表不存在时按特性建表
        private void SyncStructure(SqliteConnection conn, Type entity)
        {
            lock (_synced)
            {
                if (_synced.Contains(entity)) return;
                var table = TableMap.Of(entity);
                var cols = table.Columns.Select(c => c.Name + " " + c.SqlType);
                using (var cmd = conn.CreateCommand())
                {
                    // Only a missing table is created; columns later added to the entity are not
                    // added to an existing table, as FreeSql's structure sync does.
                    cmd.CommandText = $"CREATE TABLE IF NOT EXISTS \"{table.Name}\" ({string.Join(", ", cols)})";
                    cmd.ExecuteNonQuery();
                }
                _synced.Add(entity);
            }
        }
    }

    internal class ColumnMap
    {
        public PropertyInfo Property;
        public string Name;
        public string SqlType;
        public bool IsIdentity;
        public bool NotNull;
    }

    internal class TableMap
    {
        private static readonly Dictionary<Type, TableMap> _maps = new Dictionary<Type, TableMap>();
        public string Name;
        public List<ColumnMap> Columns = new List<ColumnMap>();

        public ColumnMap Column(string property) => Columns.First(c => c.Property.Name == property);

        public static TableMap Of(Type t)
        {
            lock (_maps)
            {
                if (_maps.TryGetValue(t, out var map)) return map;
                map = new TableMap { Name = t.GetCustomAttribute<TableAttribute>()?.Name ?? t.Name };
                foreach (var p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    var type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                    // Properties of other types, such as Guid or byte[], get no column here,
                    // though FreeSql maps them.
                    if (!p.CanRead || !p.CanWrite || !(type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)))
                        continue;
                    var attr = p.GetCustomAttribute<ColumnAttribute>() ?? new ColumnAttribute();
                    var dbType = (attr.DbType ?? "").Trim();
                    if (dbType == "" || dbType.StartsWith("NOT NULL", StringComparison.OrdinalIgnoreCase))
                        dbType = (type == typeof(string) ? (attr.StringLength > 0 ? $"varchar({attr.StringLength})" : "TEXT")
                            : type == typeof(float) || type == typeof(double) || type == typeof(decimal) ? "REAL" : "INTEGER") + " " + dbType;
                    if (attr.IsPrimary) dbType += attr.IsIdentity ? " PRIMARY KEY AUTOINCREMENT" : " PRIMARY KEY";
                    map.Columns.Add(new ColumnMap
                    {
                        Property = p,
                        Name = "\"" + (attr.Name ?? p.Name) + "\"",
                        SqlType = dbType.Trim(),
                        IsIdentity = attr.IsIdentity,
                        NotNull = dbType.IndexOf("NOT NULL", StringComparison.OrdinalIgnoreCase) >= 0
                    });
                }
                _maps[t] = map;
                return map;
            }
        }

        public object Read(Type t, SqliteDataReader reader)
        {
            var item = Activator.CreateInstance(t);
            for (int i = 0; i < Columns.Count; i++)
            {
                if (reader.IsDBNull(i)) continue;
                var p = Columns[i].Property;
                var type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                var v = reader.GetValue(i);
                p.SetValue(item, type.IsEnum ? Enum.ToObject(type, v) : Convert.ChangeType(v, type));
            }
            return item;
        }
    }
}
