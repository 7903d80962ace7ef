/*
 * Wraps one SQLite data file in simple query, insert, update and delete calls. Every public method
 * opens its own connection through Open, runs its command and closes the connection on return.
 * Values go in as @name parameters through AddParameters, while table, field, where and order-by
 * text is placed into the SQL as given. GetSingle builds on Select, and ExecuteSqlTran runs a list
 * of statements all-or-nothing in one transaction. The only state is the path and connection
 * string set by the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Mono.Data.Sqlite;

using DAS_Models;

namespace DAS_Main.Helper
{
    /// <summary>
    /// 对SQLite数据文件进行操作的集合类
    /// </summary>
    public class SQLiteHelper
    {
        /// <summary>
        /// 数据文件路径
        /// </summary>
        public string DataFilePath = "";
        /// <summary>
        /// 连接字符串
        /// </summary>
        public string ConnectionString = "";

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dataFilePath">数据文件路径</param>
        public SQLiteHelper(string dataFilePath)
        {
            DataFilePath = dataFilePath;
            // The path is inserted into the connection string as given.
            ConnectionString = "Data Source=" + dataFilePath + ";Version=3;";
        }

        /// <summary>
        /// 打开一个新的连接，调用者负责关闭
        /// </summary>
        private SqliteConnection Open()
        {
            // Each call gets a fresh connection, and every caller wraps it in using, so it is
            // closed even when a command throws.
            SqliteConnection conn = new SqliteConnection(ConnectionString);
            conn.Open();
            return conn;
        }

        /// <summary>
        /// 字典的值作为参数加入命令，null 时不加
        /// </summary>
        private static void AddParameters(SqliteCommand cmd, Dictionary<string, object> dict)
        {
            if (dict == null) return;
            foreach (var item in dict)
            {
                // The "@" prefix matches the placeholders built in Insert and Update, and a null
                // value is sent as DBNull.Value so it is stored as SQL NULL.
                cmd.Parameters.Add(new SqliteParameter("@" + item.Key, item.Value ?? DBNull.Value));
            }
        }

        /// <summary>
        /// 查询数据表
        /// </summary>
        /// <param name="table">表名</param>
        /// <param name="fields">字段</param>
        /// <param name="where">条件</param>
        /// <param name="orderBy">排序</param>
        /// <param name="parameters">条件中 @名称 的参数值</param>
        public DataTable Select(string table, string fields, string where, string orderBy = "", Dictionary<string, object> parameters = null)
        {
            // For example, Select("t", "a,b", "id=@id", "a") builds "SELECT a,b FROM t WHERE
            // id=@id ORDER BY a"; a blank where or orderBy drops that clause.
            string sql = $"SELECT {fields} FROM {table}";
            if (!string.IsNullOrWhiteSpace(where)) sql += " WHERE " + where;
            if (!string.IsNullOrWhiteSpace(orderBy)) sql += " ORDER BY " + orderBy;

            using (SqliteConnection conn = Open())
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(sql, conn))
            {
                // Parameters must be attached to the adapter's select command before Fill runs it.
                AddParameters(adapter.SelectCommand, parameters);
                DataTable dt = new DataTable(table);
                adapter.Fill(dt);
                return dt;
            }
        }

        /// <summary>
        /// 查询第一条记录，没有时返回null
        /// </summary>
        public T GetSingle<T>(string table, string fields, string where, Dictionary<string, object> parameters = null) where T : ModelBase<T>, new()
        {
            DataTable dt = Select(table, fields, where, "", parameters);
            // T is a class through its ModelBase constraint, so an empty result gives null from
            // FirstOrDefault; otherwise only the first row is returned.
            return ModelBase<T>.ConvertToModelList(dt).FirstOrDefault();
        }

        /// <summary>
        /// 新增记录，返回新的id
        /// </summary>
        public int Insert(string table, Dictionary<string, object> dict)
        {
            string fields = string.Join(",", dict.Keys);
            // Keys a and b give "(a,b) VALUES (@a,@b)", and the same dictionary later supplies the
            // values.
            string values = string.Join(",", dict.Keys.Select(k => "@" + k));
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = new SqliteCommand($"INSERT INTO {table} ({fields}) VALUES ({values}); SELECT last_insert_rowid();", conn))
            {
                AddParameters(cmd, dict);
                // last_insert_rowid runs on the same connection right after the insert, so it
                // returns that row's id; a rowid above Int32.MaxValue makes Convert.ToInt32 throw
                // OverflowException.
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// 修改记录，返回受影响的行数
        /// </summary>
        public int Update(string table, Dictionary<string, object> dict, string where, Dictionary<string, object> parameters = null)
        {
            // For keys name and age this builds "name=@name,age=@age".
            string sets = string.Join(",", dict.Keys.Select(k => k + "=@" + k));
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = new SqliteCommand($"UPDATE {table} SET {sets} WHERE {where}", conn))
            {
                AddParameters(cmd, dict);
                // The where parameters are added after the SET values to the same command.
                AddParameters(cmd, parameters);
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 删除记录，返回受影响的行数
        /// </summary>
        public int Delete(string table, string where, Dictionary<string, object> parameters = null)
        {
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = new SqliteCommand($"DELETE FROM {table} WHERE {where}", conn))
            {
                AddParameters(cmd, parameters);
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 返回第一行第一列的值
        /// </summary>
        public object ExecuteScalar(string sql)
        {
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = new SqliteCommand(sql, conn))
            {
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// 执行不返回结果的命令，返回受影响的行数
        /// </summary>
        public int ExecuteNonQuery(string sql)
        {
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = new SqliteCommand(sql, conn))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 在一个事务中执行多条SQL，出错时全部回滚并抛出异常
        /// </summary>
        public void ExecuteSqlTran(ArrayList sqlList)
        {
            // All statements share one connection and one transaction, and each command is given
            // tran so it runs inside it.
            using (SqliteConnection conn = Open())
            using (SqliteTransaction tran = conn.BeginTransaction())
            {
                try
                {
                    // Each ArrayList element is cast to string, so a non-string element throws
                    // InvalidCastException and is rolled back like any failed statement.
                    foreach (string sql in sqlList)
                    {
                        using (SqliteCommand cmd = new SqliteCommand(sql, conn, tran))
                        {
                            cmd.ExecuteNonQuery();
                        }
                    }
                    tran.Commit();
                }
                catch
                {
                    tran.Rollback();
                    // A bare throw rethrows the original exception with its stack trace after the
                    // rollback.
                    throw;
                }
            }
        }
    }
}
