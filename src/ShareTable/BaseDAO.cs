/*
 * Wraps a SQLite connection for the data-access classes. The parameterless constructor opens a
 * connection from the DefaultConnection string and owns it, while passing another DAO reuses that
 * DAO's connection so several DAOs work on one connection. Commands bind arguments by position as
 * @p0, @p1 and so on, and Query maps result columns onto object properties by name.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;

namespace ShareTable.DAO
{
    /// <summary>
    /// 資料存取基底：以同一連線建立的 DAO 共用該連線；SQL 參數依序為 @p0, @p1 ...
    /// </summary>
    public class BaseDAO : IDisposable
    {
        protected readonly SqliteConnection Connection;
        /// <summary>
        /// True only when this instance opened the connection, and Dispose closes it only in that
        /// case. So the DAO that opened the connection must outlive the DAOs sharing it.
        /// </summary>
        private readonly bool ownsConnection;

        public BaseDAO() : this(null) { }

        public BaseDAO(BaseDAO dao)
        {
            ownsConnection = dao == null;
            if (ownsConnection)
            {
                Connection = new SqliteConnection(ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString);
                Connection.Open();
            }
            else
                Connection = dao.Connection;
        }

        public static BaseDAO CreateDao()
        {
            return new BaseDAO();
        }

        protected SqliteCommand Command(string sql, IList<object> args, SqliteTransaction transaction = null)
        {
            var cmd = new SqliteCommand(sql, Connection, transaction);
            // Argument i always gets the name @p + i. A null argument is bound as DBNull so it
            // becomes SQL NULL.
            for (int i = 0; i < args.Count; i++)
                cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            return cmd;
        }

        /// <summary>
        /// 查詢並依欄位名稱填入物件屬性
        /// </summary>
        public List<T> Query<T>(string sql, params object[] args) where T : new()
        {
            var list = new List<T>();
            using (var cmd = Command(sql, args))
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    var item = new T();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        // Column names must match property names exactly. A column with no
                        // matching property, or holding NULL, is skipped and the property keeps
                        // its default.
                        var prop = typeof(T).GetProperty(reader.GetName(i));
                        if (prop == null || reader.IsDBNull(i))
                            continue;
                        var type = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                        // A Nullable property is converted to its underlying type, since
                        // ChangeType cannot target Nullable itself, so an int? property receives
                        // an int.
                        prop.SetValue(item, Convert.ChangeType(reader.GetValue(i), type));
                    }
                    list.Add(item);
                }
            }
            return list;
        }

        public DataTable QueryTable(string sql, params object[] args)
        {
            var table = new DataTable();
            // Load reads every row into a detached table, so the result stays usable after the DAO
            // is disposed.
            using (var cmd = Command(sql, args))
            using (var reader = cmd.ExecuteReader())
                table.Load(reader);
            return table;
        }

        public void Dispose()
        {
            if (ownsConnection)
                Connection.Dispose();
        }
    }
}
