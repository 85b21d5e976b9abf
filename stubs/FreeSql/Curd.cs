// Stand-in for FreeSql (the ORM): ISelect / IInsert / IDelete as the add-in calls them, as SQL on SQLite. Not the maker's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace FreeSql
{
    public interface ISelect<T1>
    {
        ISelect<T1> Where(Expression<Func<T1, bool>> exp);
        ISelect<T1> OrderBy(string sql, object parms = null);
        List<T1> ToList();
        Dictionary<TKey, TElement> ToDictionary<TKey, TElement>(Func<T1, TKey> keySelector, Func<T1, TElement> elementSelector);
    }

    public interface IInsert<T1>
    {
        int ExecuteAffrows();
    }

    public interface IDelete<T1>
    {
        IDelete<T1> Where(Expression<Func<T1, bool>> exp);
        IDelete<T1> Where(string sql, object parms = null);
        int ExecuteAffrows();
    }

    internal abstract class Filtered<T>
    {
        protected readonly SqliteOrm Orm;
        protected readonly TableMap Table = TableMap.Of(typeof(T));
        protected readonly List<string> Wheres = new List<string>();
        protected readonly Dictionary<string, object> Parms = new Dictionary<string, object>();

        protected Filtered(SqliteOrm orm) { Orm = orm; }

        protected void AddWhere(Expression<Func<T, bool>> exp) => Wheres.Add(new WhereTranslator(Table, Parms).Translate(exp));

        protected void AddWhere(string sql, object parms)
        {
            Wheres.Add(sql);
            if (parms != null)
                foreach (var p in parms.GetType().GetProperties()) Parms["@" + p.Name] = p.GetValue(parms);
        }

        protected string WhereSql => Wheres.Count == 0 ? "" : " WHERE " + string.Join(" AND ", Wheres.Select(w => "(" + w + ")"));
    }

    internal class Select<T> : Filtered<T>, ISelect<T>
    {
        private string _orderBy;

        public Select(SqliteOrm orm) : base(orm) { }

        public ISelect<T> Where(Expression<Func<T, bool>> exp) { AddWhere(exp); return this; }

        /// <summary>
        /// The parms argument is ignored here, while FreeSql binds its properties as parameters of
        /// the ORDER BY text.
        /// </summary>
        public ISelect<T> OrderBy(string sql, object parms = null) { _orderBy = sql; return this; }

        public List<T> ToList()
        {
            var sql = $"SELECT {string.Join(", ", Table.Columns.Select(c => c.Name))} FROM \"{Table.Name}\"{WhereSql}"
                      + (string.IsNullOrEmpty(_orderBy) ? "" : " ORDER BY " + _orderBy);
            return Orm.Run(typeof(T), sql, Parms, cmd =>
            {
                var list = new List<T>();
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read()) list.Add((T)Table.Read(typeof(T), reader));
                return list;
            });
        }

        public Dictionary<TKey, TElement> ToDictionary<TKey, TElement>(Func<T, TKey> keySelector, Func<T, TElement> elementSelector)
            => ToList().ToDictionary(keySelector, elementSelector);
    }

    internal class Insert<T> : Filtered<T>, IInsert<T>
    {
        private readonly List<T> _source;

        public Insert(SqliteOrm orm, List<T> source) : base(orm) { _source = source; }

        public int ExecuteAffrows()
        {
            var cols = Table.Columns.Where(c => !c.IsIdentity).ToList();
            var rows = new List<string>();
            for (int r = 0; r < _source.Count; r++)
            {
                var names = new List<string>();
                foreach (var c in cols)
                {
                    var v = c.Property.GetValue(_source[r]);
                    // 非空列的 null 按空值写入
                    if (v == null && c.NotNull) v = c.Property.PropertyType == typeof(string) ? "" : Activator.CreateInstance(c.Property.PropertyType);
                    var name = $"@p{r}_{names.Count}";
                    Parms[name] = v;
                    names.Add(name);
                }
                rows.Add("(" + string.Join(", ", names) + ")");
            }
            if (rows.Count == 0) return 0;
            var sql = $"INSERT INTO \"{Table.Name}\" ({string.Join(", ", cols.Select(c => c.Name))}) VALUES {string.Join(", ", rows)}";
            return Orm.Run(typeof(T), sql, Parms, cmd => cmd.ExecuteNonQuery());
        }
    }

    internal class Delete<T> : Filtered<T>, IDelete<T>
    {
        public Delete(SqliteOrm orm) : base(orm) { }

        public IDelete<T> Where(Expression<Func<T, bool>> exp) { AddWhere(exp); return this; }

        public IDelete<T> Where(string sql, object parms = null) { AddWhere(sql, parms); return this; }

        public int ExecuteAffrows()
        {
            // With no Where this deletes every row of the table, while FreeSql runs no delete that
            // has no condition and returns 0.
            return Orm.Run(typeof(T), $"DELETE FROM \"{Table.Name}\"{WhereSql}", Parms, cmd => cmd.ExecuteNonQuery());
        }
    }
}
