// Stand-in for FreeSql (the ORM): the builder and IFreeSql the add-in calls, handing on to SQLite. Not the maker's code.
using System;
using System.Collections.Generic;

namespace FreeSql
{
    public enum DataType { Sqlite }

    public class FreeSqlBuilder
    {
        private string _connectionString;
        private bool _autoSync;

        public FreeSqlBuilder UseConnectionString(DataType dataType, string connectionString)
        {
            _connectionString = connectionString;
            return this;
        }

        public FreeSqlBuilder UseAutoSyncStructure(bool value)
        {
            _autoSync = value;
            return this;
        }

        public IFreeSql Build() => new SqliteOrm(_connectionString, _autoSync);
    }
}

public interface IFreeSql
{
    FreeSql.ISelect<T> Select<T>();
    FreeSql.IInsert<T> Insert<T>(T source);
    FreeSql.IInsert<T> Insert<T>(List<T> source);
    FreeSql.IDelete<T> Delete<T>();
}
