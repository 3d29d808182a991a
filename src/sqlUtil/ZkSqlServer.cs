/*
 * Runs SQL Server commands through static helpers, against the database whose server, name,
 * account and password getConnString reads from the INI section "金回中控服务系统". Each helper except
 * ExecuteReader creates, opens and disposes its own connection within the call, all from the one
 * connStr built when the class is first used. ExecuteReader hands its open connection to the
 * returned reader, which the caller must close. WorkExecuteNonQueryBxxxBenList writes a batch of
 * BxxxBean records into nine columns of BXXX inside a single transaction, so either every record
 * is stored or none is.
 */
using 金回中控服务系统.ben;
using 金回中控服务系统.src;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace 金回中控服务系统.sqlUtil
{
    public class ZkSqlServer
    {
        /// <summary>
        /// Computed once by the static initializer. Later changes to the INI values take effect
        /// only after a restart.
        /// </summary>
        private static string connStr = ZkSqlServer.getConnString();

        /// <summary>
        /// Yields the first column of the first row, or DBNull.Value if that cell is NULL. A null
        /// paras array makes AddRange throw, so callers pass at least an empty set.
        /// </summary>
        public static object ExecuteScalar(string sql, params SqlParameter[] paras)
        {
            object result = null;
            using (SqlConnection connection = new SqlConnection(connStr))
            {
                // A SqlException is written to the console and thrown on, so that a failed query
                // is not taken for one that found no row (null).
                try
                {
                    SqlCommand cmd = new SqlCommand(sql, connection);
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddRange(paras);
                    connection.Open();
                    result = cmd.ExecuteScalar();
                }
                catch (SqlException e)
                {
                    Console.WriteLine(e.ToString());
                    throw;
                }
            }
            return result;
        }


        /// <summary>
        /// The adapter opens the connection for Fill and closes it again, so no Open call is
        /// needed. This is the only helper that tolerates a null paras, running the SQL without
        /// parameters. No matching rows leaves the table empty but not null.
        /// </summary>
        public static DataTable GetDataTable(string sql, params SqlParameter[] paras)
        {
            DataTable dt = new DataTable();
            using (SqlConnection connection = new SqlConnection(connStr))
            {
                SqlCommand cmd = new SqlCommand(sql, connection);
                if (paras != null)
                {
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddRange(paras);
                }
                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                da.Fill(dt);
            }

            return dt;
        }

        /// <summary>
        /// Gives the number of rows the server reports as changed; a delete matching no rows gives
        /// 0. paras must not be null.
        /// </summary>
        public static int ExecuteNonQuery(string sql, params SqlParameter[] paras)
        {
            int updateRows = 0;
            using (SqlConnection connection = new SqlConnection(connStr))
            {
                SqlCommand cmd = new SqlCommand(sql, connection);
                cmd.Parameters.Clear();
                cmd.Parameters.AddRange(paras);
                connection.Open();
                updateRows = cmd.ExecuteNonQuery();
            }
            return updateRows;
        }


        /// <summary>
        /// 获取数据库连接URL
        /// </summary>
        /// <returns></returns>
        public static string getConnUrl()
        {
            return connStr;
        }


        /// <summary>
        /// 获取数据库DR 读取器
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="paras"></param>
        /// <returns></returns>
        public static SqlDataReader ExecuteReader(string sql, params SqlParameter[] paras)
        {
            // Left undisposed on success, because the returned reader still needs it open.
            SqlConnection connection = new SqlConnection(connStr);
            try
            {
                SqlCommand cmd = new SqlCommand(sql, connection);
                cmd.Parameters.Clear();
                cmd.Parameters.AddRange(paras);
                connection.Open();
                // With CloseConnection, closing the reader also closes this connection. A reader
                // that is never closed leaves the connection held open.
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception e)
            {
                // The connection is closed before rethrowing, because no reader exists to close
                // it. The new Exception keeps only the message text of the original error.
                connection.Close();
                throw new Exception(e.Message);
            }


        }

        /// <summary>
        /// 获取数据库连接URL
        /// </summary>
        /// <returns></returns>
        public static string getConnString()
        {
            IniService iniS = new IniService();
            string serverIp = iniS.IniReadValue("金回中控服务系统", "数据库IP地址");
            string dataBaseName = iniS.IniReadValue("金回中控服务系统", "数据库名称");
            string dataAccounts = iniS.IniReadValue("金回中控服务系统", "数据库账号");
            string dataPwd = iniS.IniReadValue("金回中控服务系统", "数据库密码");

            // Builds the connection string by plain concatenation of the four INI values under the
            // server, database, uid and pwd keys.
            string connStr = "server=" + serverIp + ";database=" + dataBaseName + ";uid=" + dataAccounts + ";pwd=" + dataPwd + "";


            return connStr;
        }



        /// <summary>
        /// Returns the sum of rows inserted across all items, committing only after every insert
        /// has succeeded. An empty list opens and commits an empty transaction and returns 0.
        /// </summary>
        public static int WorkExecuteNonQueryBxxxBenList(List<BxxxBean> list)
        {
            int updateRows = 0;
            using (SqlConnection connection = new SqlConnection(connStr))
            {
                connection.Open();
                SqlTransaction tr = connection.BeginTransaction();

                // A single command bound to the transaction is reused, so each iteration replaces
                // its CommandText and clears the previous item's parameters.
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = connection;
                cmd.Transaction = tr;



                string BXMC = "";
                try
                {
                    foreach (BxxxBean item in list)
                    {
                        // Held outside the try block so the catch can report which item was being
                        // inserted.
                        BXMC = item.BXMC;
                        SqlParameter[] paras = new SqlParameter[] {
                        new SqlParameter("@BXBH", item.BXMC),
                        new SqlParameter("@BXZT", item.BXZT),
                         new SqlParameter("@OrderNumber", item.OrderNumber),

                        new SqlParameter("@BXLX", item.BXLX),
                        new SqlParameter("@BXWZ", item.BXWZ),
                        new SqlParameter("@QJ", item.QJ),
                        new SqlParameter("@DGIP",item.DGIP),
                        new SqlParameter("@ZKIP",item.ZKIP),

                        new SqlParameter("@ZTBH", item.ZTBH)
                        };

                        cmd.CommandText = "insert into BXXX (BXBH,BXZT,OrderNumber,BXLX,BXWZ,QJ,DGIP,ZKIP,ZTBH) values (@BXBH,@BXZT,@OrderNumber,@BXLX,@BXWZ,@QJ,@DGIP,@ZKIP,@ZTBH)";
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddRange(paras);
                        updateRows += cmd.ExecuteNonQuery();

                    }
                    tr.Commit();

                    return updateRows;
                }
                catch (Exception)
                {
                    // Rolls back every insert made so far in this batch. For example, if the
                    // second of five items fails, the first is undone, and the exception message
                    // names the second item's BXMC.
                    tr.Rollback();
                    throw new Exception(BXMC + "包厢信息导入失败");
                }

            }
        }



    }
}
