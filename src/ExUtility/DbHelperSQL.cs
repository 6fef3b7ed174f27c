/*
 * Static helpers that each run one SQL command on a connection of its own: PrepareCommand opens
 * the connection and builds the command, the command runs, and both are disposed on return, so no
 * state is shared between calls. Results come back as the first cell, the affected-row count, or a
 * DataSet.
 */
using System.Data;
using System.Data.SqlClient;
namespace BralaRia.ClassManager.ExUtility
{
	/// <summary>
    /// 数据访问基础类(基于SqlClient),每次调用打开并关闭自己的连接
    /// </summary>
	public class DbHelperSQL
	{
		/// <summary>
		/// 执行SQL语句,返回第一行第一列
		/// </summary>
		public static object ExecuteScalar(string connStr, CommandType cmdType, string cmdText, params SqlParameter[] parameters)
		{
			using (SqlConnection conn = new SqlConnection(connStr))
			using (SqlCommand cmd = PrepareCommand(conn, cmdType, cmdText, parameters))
			{
				return cmd.ExecuteScalar();
			}
		}
		/// <summary>
		/// 执行SQL语句,返回影响的记录数
		/// </summary>
		public static int ExecuteNonQuery(string connStr, CommandType cmdType, string cmdText, params SqlParameter[] parameters)
		{
			using (SqlConnection conn = new SqlConnection(connStr))
			using (SqlCommand cmd = PrepareCommand(conn, cmdType, cmdText, parameters))
			{
				return cmd.ExecuteNonQuery();
			}
		}
		/// <summary>
		/// 执行查询语句,返回DataSet
		/// </summary>
		public static DataSet ExecuteDataset(string connStr, CommandType cmdType, string cmdText, params SqlParameter[] parameters)
		{
			using (SqlConnection conn = new SqlConnection(connStr))
			using (SqlCommand cmd = PrepareCommand(conn, cmdType, cmdText, parameters))
			{
				DataSet ds = new DataSet();
				// Fill finds the connection already open and leaves it open, so closing falls to
				// the using block; each result set becomes one table, which makes a single query
				// Tables[0].
				new SqlDataAdapter(cmd).Fill(ds);
				return ds;
			}
		}

		private static SqlCommand PrepareCommand(SqlConnection conn, CommandType cmdType, string cmdText, SqlParameter[] parameters)
		{
			// If Open throws, the caller's using block still disposes the connection.
			conn.Open();
			SqlCommand cmd = new SqlCommand(cmdText, conn);
			cmd.CommandType = cmdType;
			if (parameters != null)
			{
				cmd.Parameters.AddRange(parameters);
			}
			return cmd;
		}
	}
}
