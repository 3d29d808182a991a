/*
 * Runs the main service window, the controller management window and the windows they open against
 * the database stub and a stub for the room controllers. Each test seeds states, rooms and command
 * lists through ZkSqlServer and moves rooms in the back-office database through TySqlServer. It
 * then watches the window's log box, grid cells and colours, the lines the controller stub prints
 * on receiving commands, and the program's log files. Waits go through UI.Until so the windows
 * keep running. Each test stops what it started (the service, management threads, triggers,
 * firewall rules and settings) so that nothing carries into the next test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;
using 金回中控服务系统;
using 金回中控服务系统.src;
using 金回中控服务系统.sqlUtil;

namespace Tests
{
    /// <summary>The service and status jobs, run on the SQL Server and controller stand-ins.</summary>
    [Collection("stand-ins")]
    public class ServiceTests
    {
        /// <summary>
        /// The command codes are sent exactly as given; the stub prints what it receives as
        /// space-separated byte pairs, which Spaced reproduces.
        /// </summary>
        private const string Light = "FB0D04D00B";
        private const string Panel = "FB0D070000";
        private const string Air = "FB0D00008E00";

        /// <summary>
        /// Every test starts with states 1 and 2 and three rooms: V801 and V802 are stored in state
        /// 2 and V803 in state 1, while Db.Reset leaves all three in state 1 in the back office.
        /// </summary>
        public ServiceTests()
        {
            Db.Reset();
            ZkSqlServer.ExecuteNonQuery("INSERT INTO BXZT (ZTBH,ZTMC) VALUES ('1','空闲')");
            ZkSqlServer.ExecuteNonQuery("INSERT INTO BXZT (ZTBH,ZTMC) VALUES ('2','使用中')");
            Room("V801", "127.0.0.2", "2", "1");
            Room("V802", "127.0.0.3", "2", "2");
            Room("V803", "127.0.0.4", "1", "3");
        }

        private static void Room(string name, string ip, string state, string order)
        {
            // Only the room with order 3 gets 大包, so filtering on that type later leaves V803
            // alone.
            ZkSqlServer.ExecuteNonQuery("INSERT INTO BXXX (BXBH,BXZT,OrderNumber,ZTBH,BXLX,BXWZ,ZKIP) VALUES (@BXBH,'启用',@OrderNumber,@ZTBH,@BXLX,'A区',@ZKIP)",
                new SqlParameter("@BXBH", name), new SqlParameter("@OrderNumber", order), new SqlParameter("@ZTBH", state),
                new SqlParameter("@BXLX", order == "3" ? "大包" : "小包"), new SqlParameter("@ZKIP", ip));
        }

        /// <summary>Gives a state the commands (name, code, type id, seconds) in SX order.</summary>
        private static void Commands(string state, params string[][] commands)
        {
            string ztid = Db.Id("SELECT ID FROM BXZT WHERE ZTBH = '" + state + "'");
            for (int i = 0; i < commands.Length; i++)
            {
                // Commands are looked up by name and reused, so two states can share one, as state
                // 1 and state 2 share 开面板 in the abort test.
                string mlid = Db.Id("SELECT ID FROM MLDM WHERE MLMC = '" + commands[i][0] + "'");
                if (mlid == "")
                {
                    ZkSqlServer.ExecuteNonQuery("INSERT INTO MLDM (MLMC,DM,LXID) VALUES (@MLMC,@DM,@LXID)",
                        new SqlParameter("@MLMC", commands[i][0]), new SqlParameter("@DM", commands[i][1]), new SqlParameter("@LXID", commands[i][2]));
                    mlid = Db.Id("SELECT ID FROM MLDM WHERE MLMC = '" + commands[i][0] + "'");
                }
                // SX numbers the commands 1, 2, 3 in the order given, and the type id is copied
                // from the command's entry.
                ZkSqlServer.ExecuteNonQuery("INSERT INTO ZTML (ZTID,MLID,LXID,SX,SJ) VALUES (@ZTID,@MLID,@LXID,@SX,@SJ)",
                    new SqlParameter("@ZTID", ztid), new SqlParameter("@MLID", mlid), new SqlParameter("@LXID", commands[i][2]),
                    new SqlParameter("@SX", i + 1), new SqlParameter("@SJ", commands[i][3]));
            }
        }

        private static void BackOffice(string room, string state, string name)
        {
            // The row is matched on RoomName, so only that room's back-office state changes.
            TySqlServer.ExecuteNonQuery("UPDATE BL_TBL_RoomStateInfo SET RoomState = @RoomState, RoomStateName = @RoomStateName WHERE RoomName = @RoomName",
                new SqlParameter("@RoomState", state), new SqlParameter("@RoomStateName", name), new SqlParameter("@RoomName", room));
        }

        private static string Spaced(string hex)
        {
            // The hex is split into two-character pairs joined by spaces, so AABBCC becomes AA BB
            // CC; an odd last character is dropped.
            return string.Join(" ", Enumerable.Range(0, hex.Length / 2).Select(i => hex.Substring(i * 2, 2)));
        }

        private static MainForm StartService(out RichTextBox log)
        {
            // Showing MainForm starts the service, and its log box is then read through the form's
            // field.
            MainForm form = new MainForm();
            form.Show();
            RichTextBox box = UI.Get<RichTextBox>(form, "logText");
            log = box;
            // This returns only after the start line appears, so later checks run against a
            // listening service.
            UI.Until(() => box.Text.Contains("TCP的90端口服务已启动"), 10, "the TCP service started");
            return form;
        }

        /// <summary>Stops the service and lets its poll end, so that it does not reach into the next test.</summary>
        private static void StopService(MainForm form, RichTextBox log)
        {
            // runTypeBtn toggles the service, and the stop line must appear before the wait
            // begins.
            UI.Click(form, "runTypeBtn");
            UI.Until(() => log.Text.Contains("TCP的90端口服务已停止"), 10, "the TCP service stopped");
            // The wait pumps messages instead of sleeping, so work still running can keep writing
            // to the window.
            UI.Wait(5500);
        }

        private static ZkZtGlForm OpenManagement()
        {
            // Showing the window starts the threads that it keeps in its threads field.
            ZkZtGlForm form = ZkZtGlForm.getZkGlForm();
            form.Show();
            return form;
        }

        private static void CloseManagement(ZkZtGlForm form)
        {
            // Each thread is aborted and given up to 5 seconds to end before the window closes, so
            // none outlives the test.
            foreach (Thread thread in UI.Get<List<Thread>>(form, "threads"))
            {
                thread.Abort();
                thread.Join(5000);
            }
            form.Close();
        }

        private static DataGridViewRow Row(DataGridView dgv, string room)
        {
            // This throws when the room is not in the grid, for example after a filter.
            return dgv.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["BXBH"].Value == room);
        }

        [Fact]
        public void PollSendsTheNewStatesCommandsInOrderAfterTheirWaits()
        {
            // State 2's list is 开灯 with 0, 开空调 with 2, then 开面板 with 0; the last field sets the
            // spacing checked below.
            Commands("2", new[] { "开灯", Light, "4", "0" }, new[] { "开空调", Air, "3", "2" }, new[] { "开面板", Panel, "1", "0" });
            // Only V801's and V802's addresses have a controller stub here.
            using (Stub controllers = Stub.Controllers("127.0.0.2", "127.0.0.3"))
            {
                UI.Run(() =>
                {
                    MainForm form = StartService(out RichTextBox log);
                    // The service is expected to answer this back-office change by sending state
                    // 2's list to V801's controller.
                    BackOffice("V801", "2", "使用中");
                    UI.Until(() => controllers.Lines("127.0.0.2 received command").Count == 3, 20, "three commands at V801's controller");
                    List<string> received = controllers.Lines("127.0.0.2 received command");
                    // Each received line ends with ': ' followed by the bytes, and the bytes must
                    // arrive in SX order.
                    Assert.Equal(new[] { Spaced(Light), Spaced(Air), Spaced(Panel) }, received.Select(l => l.Substring(l.IndexOf(": ") + 2)));
                    // The twelve characters after the first are parsed as a time. 开空调's value of 2
                    // must show as a gap of 2000 to 4000 ms after 开灯, whose value was 0.
                    TimeSpan wait = TimeSpan.Parse(received[1].Substring(1, 12)) - TimeSpan.Parse(received[0].Substring(1, 12));
                    Assert.InRange(wait.TotalMilliseconds, 2000, 4000);
                    // V802 is also out of step, stored in 2 while the back office says 1, but
                    // state 1 has no commands in this test, so its controller receives nothing.
                    Assert.Empty(controllers.Lines("127.0.0.3 received command"));
                    Assert.Equal("2", Db.Id("SELECT ZTBH FROM BXXX WHERE BXBH = 'V801'"));
                    Assert.Contains("准备向V801包厢发送[使用中]状态的3条中控命令", log.Text);
                    Assert.Contains("成功向V801包厢发送中控命令[开空调]: " + Air, log.Text);
                    StopService(form, log);
                });
            }
        }

        [Fact]
        public void NewStateAbortsARunningListAndAnUnreachableControllerStopsItsList()
        {
            // 开空调 has 8 here, long enough for the back office to change again while V801's list is
            // still running.
            Commands("2", new[] { "开灯", Light, "4", "0" }, new[] { "开空调", Air, "3", "8" });
            // State 1 reuses 开面板 and has its own first command, 关灯.
            Commands("1", new[] { "关灯", "FB0D04D000", "4", "0" }, new[] { "开面板", Panel, "1", "0" });
            // No controller stub serves this address, so every send to V802 fails.
            ZkSqlServer.ExecuteNonQuery("UPDATE BXXX SET ZKIP = '127.0.0.9' WHERE BXBH = 'V802'");
            // Storing V801 in state 1 makes the back office's change to 2 a new state.
            ZkSqlServer.ExecuteNonQuery("UPDATE BXXX SET ZTBH = '1' WHERE BXBH = 'V801'");
            using (Stub controllers = Stub.Controllers("127.0.0.2", "127.0.0.3"))
            {
                UI.Run(() =>
                {
                    MainForm form = StartService(out RichTextBox log);
                    BackOffice("V801", "2", "使用中");
                    UI.Until(() => controllers.Lines("127.0.0.2 received command").Count == 1, 15, "V801's first command");
                    // Moving V801 back to 1 during 开空调's wait must cancel the rest of the state 2
                    // list and send state 1's list instead.
                    BackOffice("V801", "1", "空闲");
                    UI.Until(() => controllers.Lines("127.0.0.2 received command").Count == 3, 15, "V801's new list");
                    // Three lines arrive: 开灯 from state 2, then 关灯 and 开面板 from state 1; 开空调 is
                    // never sent.
                    Assert.Equal(new[] { Spaced(Light), Spaced("FB0D04D000"), Spaced(Panel) },
                        controllers.Lines("127.0.0.2 received command").Select(l => l.Substring(l.IndexOf(": ") + 2)));
                    Assert.Contains("V801包厢取消正在执行的线程", log.Text);

                    // V802 is stored in 2 while the back office says 1, so its state 1 list is
                    // tried against the dead address.
                    UI.Until(() => log.Text.Contains("V802包厢中控命令发送失败，停止[空闲]状态命令"), 20, "V802's list to stop");
                    // Splitting gives one more piece than there are occurrences: four pieces mean
                    // three failure lines, so 关灯 is tried three times and the list stops before
                    // 开面板.
                    Assert.Equal(3, log.Text.Split(new[] { "V802包厢发送中控命令[关灯]出现异常" }, StringSplitOptions.None).Length - 1);
                    Assert.DoesNotContain("V802包厢发送中控命令[开面板]", log.Text);
                    StopService(form, log);
                });
            }
        }

        [Fact]
        public void PollClosesTheBackOfficeReaderWhenAnUpdateFails()
        {
            // V801 is stored in state 2 and the back office has it in 1, so every poll's update fails (the stand-in's SQLite trigger).
            ZkSqlServer.ExecuteNonQuery("CREATE TRIGGER BXXX_FAIL BEFORE UPDATE OF ZTBH ON BXXX BEGIN SELECT RAISE(ABORT, 'BXXX refused'); END");
            // This counts established TCP connections, across the whole machine, to port 1433,
            // where the database stub listens.
            Func<int> connections = () => IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections()
                .Count(c => c.RemoteEndPoint.Port == 1433 && c.State == TcpState.Established);
            try
            {
                UI.Run(() =>
                {
                    MainForm form = StartService(out RichTextBox log);
                    Func<int> failures = () => log.Text.Split(new[] { "数据库操作出现异常：" }, StringSplitOptions.None).Length - 1;
                    UI.Until(() => failures() == 1, 10, "the first failed poll");
                    // The count after the first failed poll is the baseline; after two more
                    // failures it must not be higher, so a failing poll leaves no connection open.
                    int open = connections();
                    UI.Until(() => failures() == 3, 15, "two more failed polls");
                    Assert.InRange(connections(), 0, open);
                    StopService(form, log);
                });
            }
            finally
            {
                // The trigger lives in the database shared by the whole run, and Db.Reset only
                // deletes rows, so the trigger is dropped even when the test fails.
                ZkSqlServer.ExecuteNonQuery("DROP TRIGGER BXXX_FAIL");
            }
        }

        [Fact]
        public void TcpServiceLogsCardSwipesAndBytesByRoomAndStopsAndStarts()
        {
            // The third controller stub sits at an address that no room uses.
            using (Stub controllers = Stub.Controllers("127.0.0.2", "127.0.0.3", "127.0.0.5"))
            {
                UI.Run(() =>
                {
                    MainForm form = StartService(out RichTextBox log);
                    // Lines typed to the stub make it act as a controller: a card swipe from
                    // V801's address, and raw bytes from V802's address and from the unknown
                    // address.
                    controllers.Type("card 127.0.0.2 12345678");
                    controllers.Type("send 127.0.0.3 AABB");
                    controllers.Type("send 127.0.0.5 01");
                    // The card digits are read as hexadecimal, so 12345678 is logged as 305419896,
                    // and later 0001 is logged as 1.
                    UI.Until(() => log.Text.Contains("收到V801的刷卡请求，卡号: 305419896"), 10, "the card swipe");
                    UI.Until(() => log.Text.Contains("收到V802发来:AA BB"), 10, "V802's bytes");
                    // Bytes from an address with no room are labelled with the address instead of
                    // a room name.
                    UI.Until(() => log.Text.Contains("收到127.0.0.5发来:01"), 10, "the unknown address's bytes");

                    // One click stops the service and relabels the button; a second click starts
                    // it again.
                    UI.Click(form, "runTypeBtn");
                    UI.Until(() => log.Text.Contains("TCP的90端口服务已停止"), 10, "the service to stop");
                    Assert.Equal("未运行", UI.Get<Button>(form, "runTypeBtn").Text);
                    UI.Click(form, "runTypeBtn");
                    Assert.Equal("运行中", UI.Get<Button>(form, "runTypeBtn").Text);
                    // Three pieces mean the start line now appears twice, once from the window
                    // opening and once from the restart.
                    UI.Until(() => log.Text.Split(new[] { "TCP的90端口服务已启动" }, StringSplitOptions.None).Length == 3, 10, "the service to start again");
                    controllers.Type("card 127.0.0.3 0001");
                    UI.Until(() => log.Text.Contains("收到V802的刷卡请求，卡号: 1"), 10, "a card swipe after the restart");
                    StopService(form, log);
                });
            }
        }

        [Fact]
        public void ManagementShowsReportsMarksDisagreementsRefreshesAndFilters()
        {
            // Every type needs a command in the state's list, or its cell counts as not agreeing.
            Commands("2", new[] { "开面板", Panel, "1", "0" }, new[] { "开排风", "FB0D0100", "2", "0" }, new[] { "开空调", Air, "3", "0" },
                new[] { "开灯", Light, "4", "0" }, new[] { "开时序器", "FB0D0500FFFFFFFFFFFFFFFF", "5", "0" });
            BackOffice("V801", "2", "使用中");
            BackOffice("V802", "2", "使用中");
            // The report is 80 hex digits, all zeros except 01 at digits 60 and 61. V802's
            // controller stub answers with it, and V802's MBZT is expected to read 01 while V801's
            // reads 00.
            string panelOff = new string('0', 60) + "01" + new string('0', 18);
            // Appending =hex to an address gives that controller stub its report.
            using (Stub controllers = Stub.Controllers("127.0.0.2", "127.0.0.3=" + panelOff, "127.0.0.4"))
            {
                UI.Run(() =>
                {
                    ZkZtGlForm form = OpenManagement();
                    DataGridView dgv = UI.Get<DataGridView>(form, "dgv");
                    bool offThread = false;
                    // This records whether any grid cell changed off the UI thread; the result is
                    // asserted false at the end.
                    dgv.CellValueChanged += (s, e) => offThread |= dgv.InvokeRequired;
                    UI.Until(() => (string)Row(dgv, "V802").Cells["MBZT"].Value == "01" && (string)Row(dgv, "V801").Cells["MBZT"].Value == "00", 20, "the reports in the grid");
                    // V802's list for state 2 holds 开面板, yet its reported MBZT is 01, so exactly
                    // its MBZT and BXBH cells are expected to turn red.
                    UI.Until(() => Row(dgv, "V802").Cells["MBZT"].Style.ForeColor == Color.Red, 5, "V802's panel in red");
                    Assert.Equal(Color.Red, Row(dgv, "V802").Cells["BXBH"].Style.ForeColor);
                    Assert.Equal(new[] { "BXBH", "MBZT" }, Row(dgv, "V802").Cells.Cast<DataGridViewCell>().Where(c => c.Style.ForeColor == Color.Red).Select(c => c.OwningColumn.Name));
                    Assert.Empty(Row(dgv, "V801").Cells.Cast<DataGridViewCell>().Where(c => c.Style.ForeColor == Color.Red));
                    Assert.Equal("使用中", Row(dgv, "V801").Cells["ZTMC"].Value);
                    Assert.Equal("01", Db.Id("SELECT MBZT FROM BXXX WHERE BXBH = 'V802'"));
                    // ZKZT gets one row per room's controller address, V803's included.
                    UI.Until(() => Db.Rows("SELECT ZKIP FROM ZKZT").Count == 3, 5, "three ZKZT rows");

                    // The stray row must be gone after the refresh button rebuilds ZKZT from the
                    // three room addresses.
                    ZkSqlServer.ExecuteNonQuery("INSERT INTO ZKZT (ZKIP) VALUES ('10.0.0.1')");
                    UI.Click(form, "sxBtn");
                    UI.Until(() => Db.Rows("SELECT ZKIP FROM ZKZT ORDER BY ZKIP").SequenceEqual(new[] { "127.0.0.2", "127.0.0.3", "127.0.0.4" }), 10, "ZKZT refilled");

                    // Only V803 was seeded with 大包, so the query leaves a single row.
                    UI.Choose(form, "lxComboBox", "大包");
                    UI.Click(form, "queryBtn");
                    Assert.Equal(new[] { "V803" }, UI.Column(dgv, "BXBH"));

                    // The grid keeps following back-office changes while it is filtered, and the
                    // stored ZTBH follows as well.
                    BackOffice("V803", "2", "使用中");
                    UI.Until(() => (string)Row(dgv, "V803").Cells["ZTMC"].Value == "使用中", 15, "V803's new state in the grid");
                    Assert.Equal("2", Db.Id("SELECT ZTBH FROM BXXX WHERE BXBH = 'V803'"));
                    Assert.False(offThread, "the grid was written from another thread");
                    CloseManagement(form);
                });
            }
        }

        [Fact]
        public void ManagementLogsAFailedReportAndABusyPortAndEndsItsThreadsWhenClosed()
        {
            // The log file is kept per day and shared with earlier tests, so only the text beyond
            // this length counts.
            int before = ProgramLog.Text("中控状态管理err").Length;
            Func<string> errors = () => ProgramLog.Text("中控状态管理err").Substring(before);
            // Every insert into ZKZT now fails, so the window meets a database error that it must
            // log.
            ZkSqlServer.ExecuteNonQuery("CREATE TRIGGER ZKZT_FAIL BEFORE INSERT ON ZKZT BEGIN SELECT RAISE(ABORT, 'ZKZT refused'); END");
            try
            {
                using (Stub controllers = Stub.Controllers("127.0.0.2"))
                {
                    UI.Run(() =>
                    {
                        ZkZtGlForm form = OpenManagement();
                        UI.Until(() => errors().Contains("ZKZT refused"), 20, "the failed report logged");
                        form.Close();
                        // Closing the window alone must end every thread it started; each thread
                        // gets 5 seconds.
                        Assert.All(UI.Get<List<Thread>>(form, "threads"), t => Assert.True(t.Join(5000), t.Name + " still runs"));

                        // From here on, only errors written after the first window closed are
                        // searched.
                        int closed = errors().Length;
                        // Holding UDP port 90 exclusively makes the second window's use of that
                        // port fail, and the window must log the resulting SocketException.
                        using (Socket busy = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp) { ExclusiveAddressUse = true })
                        {
                            busy.Bind(new IPEndPoint(IPAddress.Any, 90));
                            form = OpenManagement();
                            UI.Until(() => errors().Substring(closed).Contains("SocketException"), 20, "the busy port logged");
                            CloseManagement(form);
                        }
                    });
                }
            }
            finally
            {
                ZkSqlServer.ExecuteNonQuery("DROP TRIGGER ZKZT_FAIL");
            }
        }

        [Fact]
        public void CodeSendFormSendsTheListToTheChosenRooms()
        {
            Commands("2", new[] { "开灯", Light, "4", "0" }, new[] { "开空调", Air, "3", "0" });
            using (Stub controllers = Stub.Controllers("127.0.0.2", "127.0.0.3", "127.0.0.4"))
            {
                UI.Run(() =>
                {
                    ZkZtGlForm form = OpenManagement();
                    DataGridView dgv = UI.Get<DataGridView>(form, "dgv");
                    // With no room ticked, the send is refused through the status bar rather than
                    // a message box.
                    UI.Click(form, "sendBtn");
                    Assert.Equal("请选择包厢", UI.Get<StatusStrip>(form, "statusStrip1").Items[0].Text);

                    // Ticking the XZ cells chooses V801 and V803, and V802 is left out.
                    Row(dgv, "V801").Cells["XZ"].Value = true;
                    Row(dgv, "V803").Cells["XZ"].Value = true;
                    string done = null;
                    UI.OnDialog = send =>
                    {
                        // The back office's states still reach the grid while the dialog is open.
                        BackOffice("V802", "3", "维修");
                        // BXZT has no state 3 here, yet the grid must show the back office's name
                        // for it while the dialog is modal.
                        UI.Until(() => (string)Row(dgv, "V802").Cells["ZTMC"].Value == "维修", 15, "V802's new state in the grid");
                        // State 2 is picked by name and the dialog's add and send buttons are
                        // pressed; the label reaching 完成 marks the end.
                        UI.Choose(send, "ztComboBox", "使用中");
                        UI.Click(send, "ztAddBtn");
                        UI.Click(send, "sendBtn");
                        ToolStripStatusLabel label = UI.Get<ToolStripStatusLabel>(send, "jdtLabel");
                        UI.Until(() => label.Text == "完成", 15, "the sending to finish");
                        // The label text is copied out so that the check after the dialog closes
                        // can see it.
                        done = label.Text;
                        send.Close();
                    };
                    UI.Click(form, "sendBtn");
                    Assert.Equal("完成", done);
                    foreach (string ip in new[] { "127.0.0.2", "127.0.0.4" })
                    {
                        // Both ticked rooms' controllers get state 2's two commands in SX order,
                        // and V802's controller gets none.
                        UI.Until(() => controllers.Lines(ip + " received command").Count == 2, 5, ip + "'s commands");
                        Assert.Equal(new[] { Spaced(Light), Spaced(Air) }, controllers.Lines(ip + " received command").Select(l => l.Substring(l.IndexOf(": ") + 2)));
                    }
                    Assert.Empty(controllers.Lines("127.0.0.3 received command"));
                    CloseManagement(form);
                });
            }
        }

        [Fact]
        public void ExportWritesTheGridToAnXlsFile()
        {
            // The file gets a fresh name in the temp folder and is deleted once the window is
            // gone.
            string file = Path.Combine(Path.GetTempPath(), "zk-export-" + Guid.NewGuid().ToString("N") + ".xls");
            UI.Run(() =>
            {
                ZkZtGlForm form = OpenManagement();
                DataGridView dgv = UI.Get<DataGridView>(form, "dgv");
                // The export method is called directly with the path, and its success box is
                // answered and recorded.
                UI.Call(form, "DatatableToExcel", file);
                Assert.True(UI.Said("导出成功"));
                using (FileStream stream = File.OpenRead(file))
                {
                    ISheet sheet = new HSSFWorkbook(stream).GetSheet("中控管理系统");
                    // Row 0 is the header, so with three grid rows the last zero-based sheet row
                    // is 3, equal to RowCount.
                    Assert.Equal(dgv.RowCount, sheet.LastRowNum);
                    Assert.Equal("包厢", sheet.GetRow(0).GetCell(0).StringCellValue);
                    for (int i = 0; i < dgv.RowCount; i++)
                    {
                        // Grid column j lands in sheet column j−1 and grid row i in sheet row i+1,
                        // so the grid's first column is not exported.
                        for (int j = 1; j < dgv.ColumnCount; j++)
                        {
                            Assert.Equal(Convert.ToString(dgv[j, i].Value), sheet.GetRow(i + 1).GetCell(j - 1).StringCellValue);
                        }
                    }
                }
                CloseManagement(form);
            });
            File.Delete(file);
        }

        [Fact]
        public void LinkTestsShowLatencyAndMarkAControllerThatDoesNotAnswer()
        {
            // V802 gets an address whose pings are dropped below, V803 is switched off, and V804
            // gets an address with an octet over 255 that cannot resolve.
            ZkSqlServer.ExecuteNonQuery("UPDATE BXXX SET ZKIP = '127.0.0.9' WHERE BXBH = 'V802'");
            ZkSqlServer.ExecuteNonQuery("UPDATE BXXX SET BXZT = '停用' WHERE BXBH = 'V803'");
            Room("V804", "127.0.0.300", "1", "4");
            int before = ProgramLog.Text("中控状态管理err").Length;
            // This setting makes the management window open the link window when it starts; the
            // ini file outlives the test, so the setting is switched back off in finally.
            IniService ini = new IniService();
            ini.IniWriteValue("中控状态管理", "软件启动时是否自动打开中控连接测试", "true");
            // An nftables table drops echo requests to V802's address, so its pings time out while
            // other loopback addresses still answer.
            Nft("add table inet zktest");
            Nft("add chain inet zktest in { type filter hook input priority 0 ; }");
            Nft("add rule inet zktest in ip daddr 127.0.0.9 icmp type echo-request drop");
            try
            {
                UI.Run(() =>
                {
                    ZkZtGlForm form = OpenManagement();
                    ControlLinkForm link = Application.OpenForms.OfType<ControlLinkForm>().Single();
                    DataGridView linkDgv = UI.Get<DataGridView>(link, "dgv");
                    Func<string, DataGridViewRow> linkRow = ip => linkDgv.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["ZKIP"].Value == ip);
                    bool offThread = false;
                    ((DataTable)linkDgv.DataSource).ColumnChanged += (s, e) => offThread |= link.InvokeRequired;
                    // There are four rooms, but V803 is switched off, so three addresses are
                    // tested.
                    Assert.Equal(3, linkDgv.RowCount);
                    UI.Until(() => Convert.ToString(linkRow("127.0.0.9").Cells["YC"].Value) == "超时", 15, "超时 for 127.0.0.9");
                    // The address that cannot resolve also shows 超时, and its row is red.
                    UI.Until(() => Convert.ToString(linkRow("127.0.0.300").Cells["YC"].Value) == "超时", 15, "超时 for the address that does not resolve");
                    Assert.Equal(Color.Red, linkRow("127.0.0.300").DefaultCellStyle.ForeColor);
                    // A reachable address shows a latency ending in ms and keeps its normal
                    // colour.
                    UI.Until(() => Convert.ToString(linkRow("127.0.0.2").Cells["YC"].Value).EndsWith(" ms"), 5, "127.0.0.2's latency");
                    Assert.Equal(Color.Red, linkRow("127.0.0.9").DefaultCellStyle.ForeColor);
                    Assert.NotEqual(Color.Red, linkRow("127.0.0.2").DefaultCellStyle.ForeColor);

                    DataGridView dgv = UI.Get<DataGridView>(form, "dgv");
                    // The failed link also turns V802's address cell red in the management grid,
                    // but not V801's.
                    UI.Until(() => Row(dgv, "V802").Cells["ZKIP"].Style.ForeColor == Color.Red, 15, "V802's controller address in red");
                    Assert.NotEqual(Color.Red, Row(dgv, "V801").Cells["ZKIP"].Style.ForeColor);
                    Assert.False(offThread, "the link table was written from another thread");
                    // The management window logs V804's ping error itself, separately from the
                    // link window.
                    UI.Until(() => ProgramLog.Text("中控状态管理err").Substring(before).Contains("V804包厢Ping过程中出现的异常"), 10, "the management window's link test to log the address that does not resolve");
                    link.Close();
                    CloseManagement(form);
                });
            }
            finally
            {
                // Deleting the table restores ping to that address whatever the test's outcome.
                Nft("delete table inet zktest");
                ini.IniWriteValue("中控状态管理", "软件启动时是否自动打开中控连接测试", "false");
            }
        }

        private static void Nft(string args)
        {
            // nft must exit with 0, so a rule that cannot be added fails the test before any
            // window opens.
            using (Process nft = Process.Start(new ProcessStartInfo("nft", args) { UseShellExecute = false }))
            {
                nft.WaitForExit();
                Assert.Equal(0, nft.ExitCode);
            }
        }
    }
}
