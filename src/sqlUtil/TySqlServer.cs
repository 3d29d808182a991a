/*
 * Runs SQL Server commands through static helpers that each open and dispose their own connection,
 * against the database whose settings getConnString reads from the INI section "通娱后台服务器". The
 * connection string is built once into connStr when the class is first used and is shared by every
 * helper, so ExecuteScalar, GetDataTable, ExecuteNonQuery and ExecuteReader need no setup call.
 * WorkExecuteNonQueryBxxxBenList inserts a list of BxxxBean rows as one transaction. ExecuteReader
 * is the one helper whose connection outlives the call; it closes only when the caller closes the
 * returned reader.
 */
using 金回中控服务系统.ben;
using 金回中控服务系统.src;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace 金回中控服务系统.sqlUtil
{
    public class TySqlServer
    {
        /// <summary>
        /// Filled once during type initialization, so edits to the INI file are not seen until the
        /// process restarts.
        /// </summary>
        private static string connStr = TySqlServer.getConnString();

        /// <summary>
        /// Returns the first column of the first row, or DBNull.Value when that cell holds NULL.
        /// paras must not be null, because AddRange throws on a null array.
        /// </summary>
        public static object ExecuteScalar(string sql, params SqlParameter[] paras)
        {
            object result = null;
            using (SqlConnection connection = new SqlConnection(connStr))
            {
                // A SqlException is printed to the console and thrown on; null means no row.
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
        /// Fills a DataTable with every result row. The adapter opens and closes the connection
        /// itself, which is why there is no Open call. A null paras is accepted here and runs the
        /// SQL with no parameters, and a query that finds no rows gives an empty table.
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
        /// Returns the affected-row count reported by the server; for example, an update matching
        /// three rows returns 3. paras must not be null.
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
            // Kept out of a using block because the connection has to stay open while the caller
            // reads.
            SqlConnection connection = new SqlConnection(connStr);
            try
            {
                SqlCommand cmd = new SqlCommand(sql, connection);
                cmd.Parameters.Clear();
                cmd.Parameters.AddRange(paras);
                connection.Open();
                // CloseConnection ties the connection to the reader, so the caller must close or
                // dispose the reader or the connection stays open.
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception e)
            {
                // On failure the connection is closed here, and the error is thrown again as a
                // plain Exception that carries only the original message.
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
            string serverIp = iniS.IniReadValue("通娱后台服务器", "数据库IP地址");
            string dataBaseName = iniS.IniReadValue("通娱后台服务器", "数据库名称");
            string dataAccounts = iniS.IniReadValue("通娱后台服务器", "数据库账号");
            string dataPwd = iniS.IniReadValue("通娱后台服务器", "数据库密码");

            // Joins the four INI values into the server, database, uid and pwd keys, with each
            // value inserted exactly as read.
            string connStr = "server=" + serverIp + ";database=" + dataBaseName + ";uid=" + dataAccounts + ";pwd=" + dataPwd + "";


            return connStr;
        }



        /// <summary>
        /// Inserts the items in list order inside one transaction and returns the total rows
        /// inserted. An empty list commits nothing and returns 0.
        /// </summary>
        public static int WorkExecuteNonQueryBxxxBenList(List<BxxxBean> list)
        {
            int updateRows = 0;
            using (SqlConnection connection = new SqlConnection(connStr))
            {
                connection.Open();
                SqlTransaction tr = connection.BeginTransaction();

                // One command is reused for every row, so its parameters are cleared before each
                // item's set is added.
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = connection;
                cmd.Transaction = tr;



                string BXMC = "";
                try
                {
                    foreach (BxxxBean item in list)
                    {
                        // Recorded before the insert so that the error message can name the item
                        // being processed when it failed.
                        BXMC = item.BXMC;
                        SqlParameter[] paras = new SqlParameter[] {
                        new SqlParameter("@BXBH", item.BXBH),
                        new SqlParameter("@BXMC", item.BXMC),
                        new SqlParameter("@ZKIP", item.ZKIP),
                        new SqlParameter("@ZTBH", item.ZTBH)
                        };

                        cmd.CommandText = "insert into BXXX (BXBH,BXMC,ZKIP,ZTBH) values (@BXBH,@BXMC,@ZKIP,@ZTBH)";
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddRange(paras);
                        updateRows += cmd.ExecuteNonQuery();

                    }
                    tr.Commit();

                    return updateRows;
                }
                catch (Exception)
                {
                    // Any failure undoes the whole batch. With three items and a failure on the
                    // third, the first two inserts are rolled back as well, and the message names
                    // the third item's BXMC.
                    tr.Rollback();
                    throw new Exception(BXMC + "包厢信息导入失败");
                }

            }
        }



    }
}
