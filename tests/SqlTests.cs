/*
 * Tests the ZkSqlServer and TySqlServer helpers against the BXXX, MLLX and BL_TBL_RoomStateInfo
 * tables. They cover affected-row counts, scalars, typed DataTables, readers, an all-or-nothing
 * bulk import of BxxxBean rooms, and how errors surface. xUnit builds a new instance for each
 * test, so the constructor's Db.Reset call runs before every Fact.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Xunit;
using 金回中控服务系统.ben;
using 金回中控服务系统.sqlUtil;

namespace Tests
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel, so tests that share these tables
    /// run one at a time.
    /// </summary>
    [Collection("stand-ins")]
    public class SqlTests
    {
        public SqlTests()
        {
            Db.Reset();
        }

        /// <summary>
        /// Puts the same ip in both DGIP and ZKIP. The import test below expects the name to land
        /// in the BXBH column and ZTBH to be "1".
        /// </summary>
        private static BxxxBean Room(string name, string ip)
        {
            return new BxxxBean { BXMC = name, BXZT = "启用", OrderNumber = "1", BXLX = "小包", BXWZ = "A区", QJ = "无", DGIP = ip, ZKIP = ip, ZTBH = "1" };
        }

        [Fact]
        public void ReadsCountsAndScalarsGoThroughTheStandIn()
        {
            // ZTBH is the literal '1', so the guarded update below can move a row to "2" exactly
            // once.
            string insert = "INSERT INTO BXXX (BXBH,ZKIP,ZTBH,OrderNumber) VALUES (@BXBH,@ZKIP,'1',@OrderNumber)";
            // OrderNumber is 2 here but "1" for V802, so the ORDER BY OrderNumber read puts V802
            // in row 0.
            Assert.Equal(1, ZkSqlServer.ExecuteNonQuery(insert, new SqlParameter("@BXBH", "V801"), new SqlParameter("@ZKIP", "127.0.0.2"), new SqlParameter("@OrderNumber", 2)));
            Assert.Equal(1, ZkSqlServer.ExecuteNonQuery(insert, new SqlParameter("@BXBH", "V802"), new SqlParameter("@ZKIP", "127.0.0.3"), new SqlParameter("@OrderNumber", "1")));
            Assert.Equal(2, (int)ZkSqlServer.ExecuteScalar("SELECT COUNT(*) FROM BXXX"));

            string update = "UPDATE BXXX SET ZTBH = @BXZT WHERE BXBH = @BXBH AND ZTBH <> @BXZT";
            Assert.Equal(1, ZkSqlServer.ExecuteNonQuery(update, new SqlParameter("@BXZT", "2"), new SqlParameter("@BXBH", "V801")));
            // The ZTBH <> @BXZT guard finds V801 already at "2", so the repeat touches 0 rows.
            Assert.Equal(0, ZkSqlServer.ExecuteNonQuery(update, new SqlParameter("@BXZT", "2"), new SqlParameter("@BXBH", "V801")));
            Assert.Equal("V802", ZkSqlServer.ExecuteScalar("select BXBH from BXXX where ZKIP = @ZKIP", new SqlParameter("@ZKIP", "127.0.0.3")));
            // When no row matches, the scalar is null, not DBNull.
            Assert.Null(ZkSqlServer.ExecuteScalar("select BXBH from BXXX where ZKIP = @ZKIP", new SqlParameter("@ZKIP", "127.0.0.9")));

            DataTable dt = ZkSqlServer.GetDataTable("SELECT ID,BXBH,OrderNumber,SCIP FROM BXXX ORDER BY OrderNumber");
            Assert.Equal(typeof(int), dt.Columns["ID"].DataType);
            Assert.Equal("V802", dt.Rows[0]["BXBH"]);
            // SCIP is never inserted, so it reads back as DBNull.Value.
            Assert.Equal(DBNull.Value, dt.Rows[0]["SCIP"]);

            List<string> states = new List<string>();
            // The aliases rename the columns to BXBH and BXZT. This test inserts none of these
            // rows, so the expected three come from what is already in the table.
            using (SqlDataReader reader = TySqlServer.ExecuteReader("SELECT RoomName BXBH, RoomState BXZT FROM BL_TBL_RoomStateInfo WITH(NOLOCK)"))
            {
                while (reader.Read())
                {
                    states.Add(reader["BXBH"] + "=" + reader["BXZT"]);
                }
            }
            Assert.Equal(new[] { "V801=1", "V802=1", "V803=1" }, states);
        }

        [Fact]
        public void ImportCommitsEveryRoomOrNone()
        {
            Assert.Equal(2, ZkSqlServer.WorkExecuteNonQueryBxxxBenList(new List<BxxxBean> { Room("V801", "127.0.0.2"), Room("V802", "127.0.0.3") }));
            Assert.Equal(new[] { "V801|127.0.0.2|1|启用", "V802|127.0.0.3|1|启用" }, Db.Rows("SELECT BXBH,ZKIP,ZTBH,BXZT FROM BXXX ORDER BY BXBH"));

            BxxxBean bad = Room("V803", null);
            // V804 comes before the room with a null ip. The error names the failing room, V803,
            // and Assert.Throws needs exactly Exception.
            Exception e = Assert.Throws<Exception>(() => ZkSqlServer.WorkExecuteNonQueryBxxxBenList(new List<BxxxBean> { Room("V804", "127.0.0.5"), bad }));
            Assert.Equal("V803包厢信息导入失败", e.Message);
            // The count stays 2, so V804 was not kept either: nothing from the failed batch is
            // committed.
            Assert.Equal(2, (int)ZkSqlServer.ExecuteScalar("SELECT COUNT(*) FROM BXXX"));
        }

        [Fact]
        public void BadStatementThrowsAndTheConnectionStaysUsable()
        {
            // ExecuteReader throws a plain Exception whose message carries the bad table name. The
            // next two calls let SqlException through.
            Exception e = Assert.Throws<Exception>(() => ZkSqlServer.ExecuteReader("SELECT * FROM NOPE"));
            Assert.Contains("NOPE", e.Message);
            Assert.Throws<SqlException>(() => ZkSqlServer.ExecuteNonQuery("DELETE FROM NOPE"));
            Assert.Throws<SqlException>(() => ZkSqlServer.ExecuteScalar("SELECT COUNT(*) FROM NOPE"));
            // A normal query still works after the three failures.
            Assert.Equal(5, (int)ZkSqlServer.ExecuteScalar("SELECT COUNT(*) FROM MLLX"));
        }
    }
}
