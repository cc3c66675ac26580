/*
 * Runs raw SQL text against a SQL Server database through ADO.NET and returns the outcome as a
 * table, an integer, a flag or a status text. The four public static fields are joined into a
 * connection string on every call, so assigning them changes where later calls go. Each method
 * opens its own connection in a using block, runs one command and lets the connection close when
 * the block ends. Exceptions are rethrown to the caller. Nothing but those fields is shared
 * between calls.
 */
using ZenveLin.NetDetect.Core;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace zenvelin
{
    public static class SqlHandle
    {
        /// <summary>
        /// Server, login, password and database name are read afresh each time a connection string
        /// is built.
        /// </summary>
        public static string AddStr = "203.0.113.10";
        public static string Uid = "sa";
        public static string Pwd = "DB_PASSWORD_PLACEHOLDER";
        public static string DataBase = "Zenvelin_Polling";

        /// <summary>
        /// 获得结果集
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static DataTable GetResult(string cmd)
        {
            DataTable result = new DataTable();
            try
            {                
                // The same concatenation appears in every method, so a change to its format has to
                // be repeated in each.
                string connecting = "server=" + AddStr + ";uid=" + Uid + ";pwd=" + Pwd + ";Database=" + DataBase;
                using (SqlConnection conn = new SqlConnection(connecting))
                {
                    conn.Open();
                    SqlCommand command = conn.CreateCommand();
                    command.CommandText = cmd;
                    SqlDataAdapter adp = new SqlDataAdapter(command);
                    // Fill loads every returned row into memory. A statement that returns no
                    // result set leaves the table without columns or rows.
                    adp.Fill(result);
                }
            }
            catch (Exception ex)
            {
                // The caller receives the exception, so no partly filled table is returned on
                // failure.
                throw ex;
            }
            return result;
        }
		
		/// <summary>
        /// 获得结果集条数
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public static int GetCount(string cmd)
        {
            int result = 0;
            try
            {                
                string connecting = "server=" + AddStr + ";uid=" + Uid + ";pwd=" + Pwd + ";Database=" + DataBase;
                using (SqlConnection conn = new SqlConnection(connecting))
                {
                    conn.Open();
                    SqlCommand command = conn.CreateCommand();
                    command.CommandText = cmd;
						// The first column of the first row is parsed as an int. With no rows,
						// ExecuteScalar returns null and ToString throws; a NULL or non-integer
						// value makes int.Parse throw.
						result = int.Parse(command.ExecuteScalar().ToString());
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        public static DataTable GetTypeDetail()
        {
            DataTable result = new DataTable();
            // Returns three trimmed columns ordered by DutType. The expressions carry no alias, so
            // the table's column names are generated rather than taken from the source.
            result = GetResult("select rtrim(DutType),rtrim(Series),rtrim(TypeDetail) from TypeDetailInfo order by DutType");
            return result;
        }

        //判断结果集合中是否存在数据 save
        public static bool isExist(string cmd)
        {
            int result = 0;
            try
            {
                string connecting = "server=" + AddStr + ";uid=" + Uid + ";pwd=" + Pwd + ";Database=" + DataBase;
                using (SqlConnection conn = new SqlConnection(connecting))
                {
                    conn.Open();
                    SqlCommand command = conn.CreateCommand();
                    command.CommandText = cmd;
                    // Uses the same scalar parsing as GetCount, so an empty result throws instead
                    // of returning false.
                    result = int.Parse(command.ExecuteScalar().ToString());
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Any nonzero scalar, including a negative one, counts as existing; for example, a
            // COUNT(*) of 2 gives true.
            if (result != 0)
                return true;
            else
                return false;
        }
        //判断操作是否成功 save
        public static string Pass_or_Fail(string cmd)
        {
            int result = 0;
            try
            {
                string connecting = "server=" + AddStr + ";uid=" + Uid + ";pwd=" + Pwd + ";Database=" + DataBase;
                using (SqlConnection conn = new SqlConnection(connecting))
                {
                    conn.Open();
                    SqlCommand command = conn.CreateCommand();
                    command.CommandText = cmd;
                    SqlDataAdapter adp = new SqlDataAdapter(command);
                    // This is the number of rows affected. ExecuteNonQuery reports -1 for
                    // statements such as SELECT, so those count as failure below.
                    result = command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Returns "成功" when at least one row changed and "失败" otherwise, including an update
            // that matched no rows.
            if (result > 0)
                return "成功";
            else
                return "失败";
        }

        //执行会修改数据库的命令
        public static int Alert(string cmd)
        {
            int result = 0;
            try
            {
                string connecting = "server=" + AddStr + ";uid=" + Uid + ";pwd=" + Pwd + ";Database=" + DataBase;
                using (SqlConnection conn = new SqlConnection(connecting))
                {
                    conn.Open();
                    SqlCommand command = conn.CreateCommand();
                    command.CommandText = cmd;
                    // Returns the raw affected-row count: 3 for an UPDATE touching three rows, 0
                    // when nothing matched, and -1 for statements that report no count.
                    result = command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
    }
}
