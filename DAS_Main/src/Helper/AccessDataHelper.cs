/*
 * Wraps one shared OleDbConnection to an Access database, opened through the ACE 12.0 provider,
 * and runs SQL text through it as a reader, DataSet, DataTable, non-query or scalar. Callers set
 * AccessDataPath first. Each query method then calls Open, which builds the connection string from
 * that path, creates the connection once and reopens it when it is closed or broken. Failures are
 * not thrown: they are stored in errMsg and signalled by a null or -1 return. Every query method
 * returns early when errMsg is non-empty.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OleDb;

namespace DAS_Main.Helper
{
    /// <summary>
    /// 对Access数据库进行操作的集合类
    /// </summary>
    public class AccessDataHelper
    {
        /// <summary>
        /// 操作数据库    主要用于更新 exec sql语句
        /// </summary>
        public OleDbConnection conn = null;

        /// <summary>
        /// 消 息
        /// </summary>
        public string message = "";
        /// <summary>
        /// 错 误 消 息
        /// </summary>
        public string errMsg = "";
        /// <summary>
        /// 连接字符串
        /// </summary>
        public string ConnectionString = "";
        /// <summary>
        /// Path of the database file; Open requires it to be non-empty and builds ConnectionString
        /// from it.
        /// </summary>
        public string AccessDataPath = "";

        public string CreateConnectionString(string accessDbPath)
        {
            // Assigns and returns ConnectionString, but Open rebuilds that field from
            // AccessDataPath, so the path given here does not carry into Open.
            return ConnectionString = "Provider=Microsoft.ACE.OleDb.12.0;Data Source=" + accessDbPath;
        }

        /// <summary>
        /// 开启数据库
        /// </summary>
        public void Open()
        {
            // With no path, Open records the error and leaves conn untouched, so the calling query
            // method then returns its failure value.
            if (string.IsNullOrEmpty(AccessDataPath))
            {
                errMsg = "请指定 AccessDataPath";
                return;
            }
            else
            {
                ConnectionString = "Provider=Microsoft.ACE.OleDb.12.0;Data Source=" + AccessDataPath;
            }

            try
            {
                // The connection is created on the first call only and reused afterwards, so a
                // later change to ConnectionString does not reach an existing conn.
                if (conn == null)
                    conn = new OleDbConnection(ConnectionString);

                //存在一种情况：连接broken导致close不了，所以有这个判断
                if (conn.State == ConnectionState.Broken)
                {
                    // A broken connection is closed first so that Open can be called on it again.
                    conn.Close();
                    conn.Open();
                }

                if (conn.State == ConnectionState.Closed)
                {
                    conn.Open();
                }

            }
            catch (OleDbException e)
            {
                errMsg = e.Message;
                conn.Close();
            }
        }

        /// <summary>
        /// 关闭数据库
        /// </summary>
        public void Close()
        {
            try
            {
                // Errors from closing are stored in errMsg rather than thrown, as elsewhere in the
                // class.
                conn.Close();
            }
            catch (Exception e)
            {
                errMsg = e.Message;
            }
        }

        /// <summary>
        /// 返回查询的数据的表  使用的是dataReader....
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <returns>返回数据表</returns>
        public OleDbDataReader GetOleDbDataReader(string sqlStr)
        {
            Open();
            if (errMsg != "")
            {
                return null;
            }
            try
            {
                OleDbCommand cmd = new OleDbCommand(sqlStr, conn);

                // With CloseConnection, closing the reader also closes conn; the next Open then
                // finds it Closed and reopens it.
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);

            }
            catch (OleDbException e)
            {
                errMsg = e.Message;
                return null;
            }
        }

        /// <summary>
        /// 获得数据库查询的以DataSet方式返回....
        /// </summary>
        /// <param name="sqlStr">sql语句,可以使用*号 select * from table</param>
        public DataSet GetDataSet(String sqlStr)
        {
            Open();

            if (errMsg != "")
            {
                return null;
            }

            try
            {
                DataSet ds = new DataSet();

                OleDbDataAdapter adapter = new OleDbDataAdapter(sqlStr, conn);

                // Fill adds one DataTable to the set for each result set the SQL returns.
                adapter.Fill(ds);

                return ds;
            }
            catch (OleDbException e)
            {
                errMsg = e.Message;
                return null;
            }
        }

        /// <summary>
        /// 获得数据库查询的以Table方式返回....
        /// </summary>
        public DataTable GetDataTable(string sqlStr)
        {
            // This method does not call Open itself; GetDataSet does that on the next line.
            if (errMsg != "")
            {
                return null;
            }

            try
            {
                DataSet ds = GetDataSet(sqlStr);
                if (ds == null)
                {
                    return null;
                }
                // Only the first table filled is returned.
                return ds.Tables[0];
            }
            catch (OleDbException e)
            {
                errMsg = e.Message;
                return null;
            }
        }

        /// <summary>
        /// 执行一条不返回结果的命令 注意可以执行多条命令.. 多条命令用";" 隔开
        /// </summary>
        /// <returns> 失败返回 -1 错误在errotmesg 成功返回受影响的行数 0 则表示没有行受影响</returns>
        public int ExecuteNonQuery(string sqlStr)
        {
            Open();

            if (errMsg != "")
            {
                // -1 marks failure, which keeps it distinct from 0, meaning the command ran and
                // changed no rows.
                return -1;
            }
            try
            {
                OleDbCommand cmd = new OleDbCommand(sqlStr, conn);

                return cmd.ExecuteNonQuery();
            }
            catch (OleDbException e)
            {
                errMsg = e.Message;
                return -1;
            }
        }

        /// <summary>
        /// 执行一条返回结果集的第一行的第一条属性的值,返回的T类型，由自己判断
        /// </summary>
        /// <param name="sqlStr">Sql命令</param>
        /// <returns>T类型 由自己判断</returns>
        public object ExecuteScalar(string sqlStr)
        {
            Open();
            if (errMsg != "")
            {
                return null;
            }

            try
            {
                OleDbCommand cmd = new OleDbCommand(sqlStr, conn);

                // ExecuteScalar yields null when the query returns no rows and DBNull.Value when
                // the first cell is null, so a null return does not by itself mean an error; check
                // errMsg.
                return cmd.ExecuteScalar();
            }
            catch (OleDbException e)
            {
                errMsg = e.Message;
                return null;
            }
        }

    }
}
