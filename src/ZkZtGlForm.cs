/*
 * Shows every enabled room from BXXX in a grid, with optional state, type and location filters,
 * and keeps the grid current from three background threads started on Load. The UDP listener on
 * port 90 starts a parsing thread for each datagram. That thread writes the five device states
 * into BXXX and ZKZT, then into the grid row whose ZKIP matches the sender. A second thread copies
 * room state names from TySqlServer every ten seconds. A third pings each controller IP, turns
 * unreachable ones red and plays a sound. Each state cell is colored by comparing a slice of the
 * row's hidden CODE string with the command codes listed for the room's state name. Worker threads
 * change the grid only through Invoke, and they share _lockObject with the check-box handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Media;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using 金回中控服务系统.ben;
using 金回中控服务系统.src;
using 金回中控服务系统.sqlUtil;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace 金回中控服务系统
{

    /// <summary>
    /// Only one instance exists at a time, created through getZkGlForm; the constructor is private.
    /// </summary>
    public class ZkZtGlForm : Form
    {
        /// <summary>
        /// Guards grid row iteration and check-box changes. Every holder runs on the UI thread,
        /// either in an event handler or inside Invoke, and Monitor locks are reentrant, so nesting
        /// it on one thread does not block.
        /// </summary>
        private static object _lockObject = new object();
        /// <summary>
        /// Cached instance handed out by getZkGlForm; it is replaced once the form has been closed
        /// and disposed.
        /// </summary>
        public static ZkZtGlForm zkglForm = null;
        /// <summary>
        /// Last value that allCheckBoxes wrote to every check box; a click on the check column
        /// header flips it.
        /// </summary>
        private bool allCheckBoxesType = false;
        private Thread upDateBxztThread;
        /// <summary>
        /// Long-running threads started in Load, so FormClosing can abort them. Per-datagram parse
        /// threads and sound threads are not added here.
        /// </summary>
        List<Thread> threads = new List<Thread>();
        private System.Threading.Thread linkThread = null;

        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private Button dcBtn;
        private DataGridView dgv;
        private ComboBox wzComboBox;
        private Label label3;
        private ComboBox lxComboBox;
        private Label label2;
        private ComboBox ztComboBox;
        private Label label1;
        private Button queryBtn;
        private Button sendBtn;
        private Button sxBtn;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel msgLabel;
        private GroupBox groupBox2;
        private DataGridViewCheckBoxColumn XZ;
        private DataGridViewTextBoxColumn BXBH;
        private DataGridViewTextBoxColumn ZTMC;
        private DataGridViewTextBoxColumn BXLX;
        private DataGridViewTextBoxColumn BXWZ;
        private DataGridViewTextBoxColumn MBZT;
        private DataGridViewTextBoxColumn PFZT;
        private DataGridViewTextBoxColumn DGZT;
        private DataGridViewTextBoxColumn KTZT;
        private DataGridViewTextBoxColumn SXQZT;
        private DataGridViewTextBoxColumn ZKIP;
        private DataGridViewTextBoxColumn CODE;
        private GroupBox groupBox3;
        private Button zkLinkTestBtn;
        private NotifyIcon rwlIcon;
        private ContextMenuStrip MenuStrip;
        private ToolStripMenuItem mldmMenuItem;
        private ToolStripMenuItem ztmlMenuItem;
        private ToolStripMenuItem webMenuItem;
        private ToolStripMenuItem bxxxMenuItem;

        private ZkZtGlForm()
        {
            InitializeComponent();
            // Marks the thread that constructs the form as a background thread, so it does not
            // keep the process alive on its own.
            System.Threading.Thread.CurrentThread.IsBackground = true;
            // Turns off the cross-thread control check, so touching a control from a worker thread
            // does not throw; grid and label updates below still go through Invoke.
            Form.CheckForIllegalCrossThreadCalls = false;
        }

        public static ZkZtGlForm getZkGlForm()
        {
            // A closed form is disposed, so this check gives callers a fresh, usable instance
            // instead of a dead one.
            if (zkglForm == null || zkglForm.IsDisposed)
            {
                zkglForm = new ZkZtGlForm();
                zkglForm.Name = "中控管理";
            }
            return zkglForm;
        }

        /// <summary>
        /// Order matters here. setSqlZt blanks the stored states first. The three combo loaders
        /// must bind before getBxxx reads their SelectedValue. Only after the grid has rows are the
        /// UDP, polling and ping threads started.
        /// </summary>
        private void ZkZtGl_Load(object sender, EventArgs e)
        {
            setSqlZt();
            getBxztLb();
            getBxlxLb();
            getBxwzLb();
            getBxxx();

            Thread t = new Thread(new ThreadStart(udpServerRun));
            t.Name = "UDP服务";
            threads.Add(t);
            t.Start();

            upDateBxztThread = new Thread(new ThreadStart(upDateBxzt));
            upDateBxztThread.Name = "自动更新包厢状态";
            threads.Add(upDateBxztThread);
            upDateBxztThread.Start();

            linkThread = new Thread(new ThreadStart(linkTest));
            linkThread.Name = "中控连接测试";
            threads.Add(linkThread);
            linkThread.Start();


            IniService iniService = new IniService();
            String isFlag = iniService.IniReadValue("中控状态管理", "软件启动时是否自动打开中控连接测试");
            // Only the exact text "true" opens the link-test window at startup. Any other value,
            // including a missing key, is written back as "false", so the key always exists for
            // editing.
            if (isFlag == "true")
            {
                zkLinkTestBtn_Click(sender, e);
            }
            else
            {
                iniService.IniWriteValue("中控状态管理", "软件启动时是否自动打开中控连接测试", "false");
            }
        }

        /// <summary>
        /// Runs on its own short-lived thread after each failed ping check. It reloads music.wav
        /// from the application folder each time and only logs a missing file.
        /// </summary>
        private void playMusic()
        {
            try
            {
                SoundPlayer player = new SoundPlayer();
                player.SoundLocation = AppDomain.CurrentDomain.BaseDirectory + "music.wav";
                player.Load();
                player.Play();
            }
            catch (System.IO.FileNotFoundException e)
            {
                Log.Write("中控状态管理", "播放提示音异常：" + e.Message);
            }
        }

        /// <summary>
        /// Ping monitor. The room list is read once, so rooms enabled after this thread starts are
        /// not pinged until the form is opened again. xyt_List holds the IPs currently painted red,
        /// so colors change only when an IP goes down or comes back.
        /// </summary>
        private void linkTest()
        {
            List<string> xyt_List = new List<string>();
            // Waits three seconds before the first scan.
            System.Threading.Thread.Sleep(3000);
            //扫描频率，默认3秒
            int sl = 3000;
            try
            {
                // A missing or non-numeric interval keeps the 3000 ms default and writes "3000"
                // back to the ini file.
                sl = int.Parse(new IniService().IniReadValue("金回中控服务系统", "中控连接测试间隔"));
            }
            catch (Exception)
            {
                new IniService().IniWriteValue("金回中控服务系统", "中控连接测试间隔", "3000");
            }

            string sql = "SELECT BXBH,ZKIP FROM BXXX where BXZT = '启用'";
            List<BxxxBean> list = new List<BxxxBean>();
            using (SqlDataReader reader_XY = ZkSqlServer.ExecuteReader(sql))
            {
                while (reader_XY.Read())
                {
                    BxxxBean bean = new BxxxBean();
                    bean.BXBH = reader_XY["BXBH"].ToString();
                    bean.ZKIP = reader_XY["ZKIP"].ToString();
                    list.Add(bean);
                }
            }

            //死循环
            while (true)
            {
                foreach (var item in list)
                {
                    // An IP counts as down only if two 100 ms pings sent 50 ms apart both fail.
                    // For example, a timeout followed by a reply is treated as connected.
                    Ping ping = new Ping();
                    try
                    {
                        //第一次发送Ping，超时时间100ms
                        PingReply reply = ping.Send(item.ZKIP, 100);
                        if (reply.Status != IPStatus.Success)//第一次没有连通
                        {
                            //程序睡眠50ms
                            System.Threading.Thread.Sleep(50);
                            reply = ping.Send(item.ZKIP, 100);
                            if (reply.Status != IPStatus.Success)//第二次没有连同
                            {
                                // The label always shows the newest failure. Because of the
                                // xyt_List check, the red color is applied once per outage, but
                                // the sound thread below starts on every failed cycle. An IP down
                                // for five cycles plays the sound five times.
                                Invoke(new Action(() =>
                                {
                                    msgLabel.Text = item.BXBH + "包厢 [ " + item.ZKIP + " ] Ping不通，请检查！";

                                    if (!xyt_List.Contains(item.ZKIP))
                                    {
                                        xyt_List.Add(item.ZKIP);
                                        setZkIpColor(Color.Red, item.ZKIP);
                                    }
                                }));
                                //开始播放线程
                                new Thread(playMusic).Start();
                            }
                        }
                        //连通
                        if (reply.Status == IPStatus.Success)
                        {
                            // The welcome text is restored only if the label still names this IP,
                            // so a newer failure message about another room stays visible.
                            Invoke(new Action(() =>
                            {
                                if (msgLabel.Text.Contains("[ " + item.ZKIP + " ]") && !string.IsNullOrWhiteSpace(item.ZKIP))
                                {
                                    msgLabel.Text = "欢迎使用中控管理系统";
                                }
                                if (xyt_List.Contains(item.ZKIP))
                                {
                                    xyt_List.Remove(item.ZKIP);
                                    setZkIpColor(Color.Black, item.ZKIP);
                                }
                            }));
                        }
                    }
                    catch (PingException e)
                    {
                        Log.Write("中控状态管理err", item.BXBH + "包厢Ping过程中出现的异常" + e.Message);
                    }
                    catch (ArgumentNullException e2)
                    {
                        Log.Write("中控状态管理err", item.BXBH + "包厢中控ip不能为空" + e2.Message);
                    }
                    catch (SocketException e3)
                    {
                        Log.Write("中控状态管理err", item.BXBH + "包厢Ping过程中出现的异常" + e3.Message);
                    }
                    ping.Dispose();

                }
                try
                {
                    //可以按时间重新扫描
                    System.Threading.Thread.Sleep(sl);
                }
                catch
                {

                }
            }
        }



        /// <summary>
        /// Colors the ZKIP cell of the first row whose IP text matches, then stops. A second row
        /// with the same IP is left unchanged.
        /// </summary>
        private void setZkIpColor(Color color, String ip)
        {
            foreach (DataGridViewRow dr1 in dgv.Rows)
            {
                if (dr1.Cells["ZKIP"].Value.ToString() == ip)
                {
                    dr1.Cells["ZKIP"].Style.ForeColor = color;
                    return;
                }
            }
        }

        /// <summary>
        /// Returns red if any cell from column 5 (MBZT) to 10 (ZKIP) other than column v is red.
        /// This keeps the room number red while any other state, or an unreachable IP, is still
        /// flagged. Example: clearing DGZT (7) while PFZT (6) is red gives Red. Reordering columns
        /// in the grid changes DisplayIndex, not these indices.
        /// </summary>
        private Color getBxbhColor(DataGridViewRow row, int v)
        {
            for (int i = 5; i <= 10; i++)
            {
                if (row.Cells[i].Style.ForeColor == Color.Red && i != v)
                {
                    return Color.Red;
                }
            }
            return Color.Black;
        }

        /// <summary>
        /// Polls every ten seconds. For each record, the reader is read inside the Invoke delegate;
        /// Invoke waits for the delegate to finish, so the reader is still on that same record. An
        /// exception skips the ten-second wait and is only logged.
        /// </summary>
        private void upDateBxzt()
        {
            Thread.Sleep(1000);
            while (true)
            {
                string sql = "SELECT B.RoomName BXBH,A.RoomStateName ZTMC,A.RoomState ZTBH,B.LControlBoxIp ZKIP FROM BL_TBL_RoomStateInfo A LEFT JOIN BL_V_RoomInfo B ON A.RoomName = B.RoomName";
                SqlDataReader reader = null;
                try
                {
                    reader = TySqlServer.ExecuteReader(sql);
                    while (reader.Read())
                    {
                        //显示状态
                        Invoke(new Action(() =>
                        {
                            lock (_lockObject)
                            {
                                foreach (DataGridViewRow row in dgv.Rows)
                                {
                                    //更新数据库的包厢状态
                                    updateZkSqlBxzt(reader["BXBH"].ToString(), reader["ZTBH"].ToString());

                                    // 设置包厢状态开始
                                    if ((String)row.Cells["BXBH"].Value == reader["BXBH"].ToString())
                                    {
                                        row.Cells["ZTMC"].Value = reader["ZTMC"].ToString();
                                        setFontColor(row);
                                        break;
                                    }
                                    // 设置包厢状态结束
                                }
                            }
                        }));
                    }
                    Thread.Sleep(10000);
                }
                catch (Exception e)
                {
                    Log.Write("中控状态管理err", "中控管理自动更新包厢状态异常：" + e.Message);
                }
                finally
                {
                    // Closes the reader on every pass, whether the pass succeeded or failed.
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    reader = null;
                }
            }
        }

        /// <summary>
        /// Adds a filter only when a combo holds something other than its sentinel ("-1" for state,
        /// "全部" for type and location). Values go in as parameters, and rows are ordered by
        /// OrderNumber. Rebinding creates new rows, so the unbound CODE column is empty until the
        /// next UDP report, and color checks skip rows with an empty CODE.
        /// </summary>
        private void getBxxx()
        {
            string sql = "SELECT A.BXBH,B.ZTMC,A.BXLX,A.BXWZ,A.ZKIP,A.MBZT,A.PFZT,A.DGZT,A.KTZT,A.SXQZT FROM BXXX A LEFT JOIN BXZT B ON A.ZTBH = B.ZTBH WHERE BXZT = '启用'";
            List<SqlParameter> parameters = new List<SqlParameter>();
            String zt = ztComboBox.SelectedValue.ToString();
            if (zt != "-1")
            {
                sql += " and B.ZTBH = @ZTBH";
                parameters.Add(new SqlParameter("@ZTBH", zt));
            }
            String lx = lxComboBox.SelectedValue.ToString();
            if (lx != "全部")
            {
                sql += " and A.BXLX = @BXLX";
                parameters.Add(new SqlParameter("@BXLX", lx));
            }
            String wz = wzComboBox.SelectedValue.ToString();
            if (wz != "全部")
            {
                sql += " and A.BXWZ = @BXWZ";
                parameters.Add(new SqlParameter("@BXWZ", wz));
            }

            sql += " ORDER BY A.OrderNumber";
            DataTable dt = ZkSqlServer.GetDataTable(sql, parameters.ToArray());
            dgv.DataSource = dt;
            // Clears the selection that binding creates, then unchecks every row, so a new query
            // starts with nothing selected.
            dgv.ClearSelection();
            allCheckBoxes(false);
        }
        /// <summary>
        /// The "全部" row inserted at index 0 becomes the default selection and is the sentinel that
        /// getBxxx ignores.
        /// </summary>
        private void getBxwzLb()
        {
            string sql = "SELECT DISTINCT BXWZ FROM BXXX ORDER BY BXWZ";
            DataTable dt = ZkSqlServer.GetDataTable(sql);
            DataRow dr = dt.NewRow();
            dr["BXWZ"] = "全部";
            dt.Rows.InsertAt(dr, 0);
            this.wzComboBox.DataSource = dt;
            this.wzComboBox.DisplayMember = "BXWZ";
            this.wzComboBox.ValueMember = "BXWZ";
        }
        /// <summary>
        /// Same pattern as the location list; the query has no ORDER BY, so the order of types is
        /// up to the database.
        /// </summary>
        private void getBxlxLb()
        {
            string sql = "SELECT DISTINCT BXLX FROM BXXX";
            DataTable dt = ZkSqlServer.GetDataTable(sql);
            DataRow dr = dt.NewRow();
            dr["BXLX"] = "全部";
            dt.Rows.InsertAt(dr, 0);
            this.lxComboBox.DataSource = dt;
            this.lxComboBox.DisplayMember = "BXLX";
            this.lxComboBox.ValueMember = "BXLX";
        }
        /// <summary>
        /// Rows with a null or blank ZTBH are left out. The "-1" sentinel for "全部" therefore never
        /// collides with a real state code.
        /// </summary>
        private void getBxztLb()
        {
            string sql = "SELECT ZTMC,ZTBH FROM BXZT WHERE ZTBH IS NOT NULL AND ZTBH <> ''";
            DataTable dt = ZkSqlServer.GetDataTable(sql);
            DataRow dr = dt.NewRow();
            dr["ZTBH"] = "-1";
            dr["ZTMC"] = "全部";
            dt.Rows.InsertAt(dr, 0);
            this.ztComboBox.DataSource = dt;
            this.ztComboBox.DisplayMember = "ZTMC";
            this.ztComboBox.ValueMember = "ZTBH";
        }


        /// <summary>
        /// Blanks the stored states, rebinds the grid, then truncates ZKZT and broadcasts, so
        /// controllers report fresh states into the new rows.
        /// </summary>
        private void queryBtn_Click(object sender, EventArgs e)
        {
            setSqlZt();
            getBxxx();
            sxBtn_Click(sender, e);
        }

        /// <summary>
        /// Blanks the five state columns of every BXXX row, so states from before this query or
        /// session are not shown.
        /// </summary>
        private void setSqlZt()
        {
            string sql = "update BXXX SET MBZT='',PFZT='',DGZT='',KTZT='',SXQZT=''";
            int count = ZkSqlServer.ExecuteNonQuery(sql);
            System.Console.WriteLine(count);
        }

        /// <summary>
        /// Three cases. A click on the check column header toggles all rows. A click on any other
        /// data cell makes that row the only checked one. A click on a row's check box adds that
        /// row and never unchecks it. Example: row 2 checked, then a click on row 5's name leaves
        /// only row 5 checked.
        /// </summary>
        private void dgv_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 && e.ColumnIndex == 0)
            {
                dgv.ClearSelection();
                allCheckBoxes(!allCheckBoxesType);
            }
            if (e.RowIndex >= 0 && e.ColumnIndex > 0)
            {
                allCheckBoxes(false);
                dgv.Rows[e.RowIndex].Cells["XZ"].Value = true;
            }
            if (e.RowIndex >= 0 && e.ColumnIndex == 0)
            {
                dgv.Rows[e.RowIndex].Cells["XZ"].Value = true;
            }

        }

        private void allCheckBoxes(bool zt)
        {
            lock (_lockObject)
            {
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    // Writes every row's check box under the lock and records the value, so the
                    // next header click can invert it.
                    row.Cells["XZ"].Value = zt;
                }
                allCheckBoxesType = zt;
                // Commits the new values to a cell that is in edit mode, so the current cell shows
                // the change too.
                dgv.RefreshEdit();
            }
        }

        /// <summary>
        /// After a drag or shift selection of more than one row, checks all selected rows; single
        /// clicks are left to dgv_CellClick.
        /// </summary>
        private void dgv_MouseUp(object sender, MouseEventArgs e)
        {
            DataGridViewSelectedRowCollection selectedRows = dgv.SelectedRows;
            if (selectedRows.Count > 1)
            {
                lock (_lockObject)
                {
                    foreach (DataGridViewRow row in selectedRows)
                    {
                        int index = row.Index;
                        row.Cells["XZ"].Value = true;
                        if (index < 0)
                        {
                            continue;
                        }
                        row.Cells["XZ"].Value = true;
                    }
                }
            }
        }

        /// <summary>
        /// Empties ZKZT and then broadcasts "server#" to every host. If the truncate fails, the
        /// error is logged and the broadcast is still sent; replies arrive through udpServerRun.
        /// </summary>
        private void sxBtn_Click(object sender, EventArgs e)
        {
            //删除zkzt表数据
            try
            {
                string sql = "truncate table ZKZT";
                ZkSqlServer.ExecuteNonQuery(sql);
            }
            catch (Exception e2)
            {
                Log.Write("中控状态管理", "刷新操作时，清空数据ZKZT库表异常：" + e2.Message);
            }
            UdpUtil.sendUdp("255.255.255.255", "server#");
        }

        /// <summary>
        /// Opens the command dialog once if at least one row is checked, passing the whole grid
        /// through Tag. The check value's text is "True" for a checked bool cell. With nothing
        /// checked, only the status label changes.
        /// </summary>
        private void sendBtn_Click(object sender, EventArgs e)
        {
            lock (_lockObject)
            {
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    String xz = row.Cells["XZ"].Value.ToString();
                    if (xz == "True")
                    {
                        CodeSendForm codeSendForm = new CodeSendForm();
                        codeSendForm.Tag = dgv;
                        codeSendForm.MdiParent = this.MdiParent;
                        codeSendForm.ShowDialog();
                        codeSendForm.Dispose();
                        msgLabel.Text = "欢迎使用中控管理系统";
                        return;
                    }
                }
                msgLabel.Text = "请选择包厢";
            }
        }

        private void dgv_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores header cells and the check column. Otherwise it checks only this row through
            // the click handler, then opens the send dialog.
            if (e.RowIndex < 0 || e.ColumnIndex < 1)
            {
                return;
            }
            dgv_CellClick(sender, e);
            sendBtn_Click(sender, e);
        }

        private void dcBtn_Click(object sender, EventArgs e)
        {
            //获取保存文件路径
            string saveFilePath = FileUtil.getSaveFilePath();
            // A null path is how FileUtil reports that no file was chosen, so nothing is written.
            if (saveFilePath == null)
            {
                return;
            }
            DatatableToExcel(saveFilePath);
        }


        /// <summary>
        /// Writes an .xls sheet through NPOI. Column 0 (the check box) is skipped, so with 12 grid
        /// columns the sheet gets 11, from BXBH to the hidden CODE. Grid row i goes to sheet row
        /// i+1 under the header. Null cells become empty text through Convert.ToString.
        /// </summary>
        private void DatatableToExcel(string filePath)
        {
            int ColCount = dgv.ColumnCount;  //得到总列数  
            //实例化workbook对象  
            IWorkbook book = new HSSFWorkbook();
            //创建Excel中sheet命名为“中控管理系统”  
            ISheet sheet = book.CreateSheet("中控管理系统");
            //创建表格，第0行  
            IRow headerRow = sheet.CreateRow(0);
            //*****************************设置表头行的数据
            for (int i = 1, j = 0; i < ColCount; i++, j++)
            {
                headerRow.CreateCell(j).SetCellValue(dgv.Columns[i].HeaderText);
            }

            for (int i = 0; i < dgv.RowCount; i++)
            {               //从第0行开始，第0行是标题列，导出数据时不包含标题列  
                IRow row = sheet.CreateRow(i + 1);
                for (int j = 1, m = 0; j < ColCount; j++, m++)
                {
                    ICell cell = row.CreateCell(m);   //第一个表格，从第0行第0列开始创建，通过row与cell相结合确定数据存放格子  
                    cell.SetCellValue(Convert.ToString(this.dgv[j, i].Value));  //数据写入  
                }
            }

            // File.Create overwrites an existing file at the chosen path.
            using (System.IO.FileStream fs = System.IO.File.Create(filePath))
            {
                book.Write(fs, false);      //向打开的这个Excel文件中写入表单并保存。  
                MessageBox.Show("导出成功", "导出提示");
            }
        }
        //接收广播线程
        private void udpServerRun()
        {
            //为了数据库连接
            Thread.Sleep(5000);
            UdpClient udpServerClient = null;
            IPEndPoint iep = new IPEndPoint(IPAddress.Any, 0);
            try
            {
                udpServerClient = new UdpClient(90);
                Log.Write("中控状态管理", "等待广播");
                UdpUtil.sendUdp("255.255.255.255", "server#");
                while (true)
                {
                    byte[] recvdata = udpServerClient.Receive(ref iep);

                    UdpData data = new UdpData();
                    data.IP = iep.Address.ToString();
                    data.DATA = JZZH.getStringFromBytes(recvdata);
                    //开始解析线程
                    new Thread(udpAnalysis).Start(data);
                }
            }
            catch (SocketException e)
            {
                Log.Write("中控状态管理err", e.ToString());
            }
            finally
            {
                udpServerClient?.Close();
            }
        }


        //数据解析线程
        private void udpAnalysis(Object obj)
        {
            try
            {
                UdpData data = (UdpData)obj;
                string[] strings = data.getAnalysisData();
                if (strings == null)
                {
                    return;//空值返回
                }

                string ip = data.IP;
                string sql = "UPDATE BXXX SET MBZT=@MBZT,PFZT=@PFZT,DGZT=@DGZT,KTZT=@KTZT,SXQZT=@SXQZT WHERE ZKIP = @ZKIP";
                string zktzsql = "INSERT INTO ZKZT (ZKIP, MBZT, PFZT, DGZT, KTZT, SXQZT) VALUES (@ZKIP, @MBZT, @PFZT, @DGZT, @KTZT, @SXQZT)";
                // A SqlParameter can belong to only one parameter collection at a time, so the
                // INSERT gets its own copies of the same values.
                SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@MBZT",strings[2]),
                    new SqlParameter("@PFZT",strings[4]),
                    new SqlParameter("@DGZT",strings[3]),
                    new SqlParameter("@KTZT",strings[1]),
                    new SqlParameter("@SXQZT",strings[0]),
                    new SqlParameter("@ZKIP",ip)
                };
                SqlParameter[] parameters2 = new SqlParameter[]{
                    new SqlParameter("@MBZT",strings[2]),
                    new SqlParameter("@PFZT",strings[4]),
                    new SqlParameter("@DGZT",strings[3]),
                    new SqlParameter("@KTZT",strings[1]),
                    new SqlParameter("@SXQZT",strings[0]),
                    new SqlParameter("@ZKIP",ip)
                };

                //写入数据库
                ZkSqlServer.ExecuteNonQuery(sql, parameters);
                // BXXX keeps only the latest state for each controller, while ZKZT gets one new
                // row per report until sxBtn truncates it.
                ZkSqlServer.ExecuteNonQuery(zktzsql, parameters2);

                //刷新页面
                Invoke(new Action(() =>
                {
                    lock (_lockObject)
                    {
                        foreach (DataGridViewRow row in dgv.Rows)
                        {
                            if ((String)row.Cells["ZKIP"].Value == ip)
                            {
                                lock (_lockObject)
                                {
                                    row.Cells["CODE"].Value = strings[5];
                                    row.Cells["SXQZT"].Value = strings[0];
                                    row.Cells["KTZT"].Value = strings[1];
                                    row.Cells["DGZT"].Value = strings[3];
                                    row.Cells["PFZT"].Value = strings[4];
                                    row.Cells["MBZT"].Value = strings[2];
                                    setFontColor(row);
                                    return;
                                }
                            }
                        }
                    }
                }));
            }
            catch (System.InvalidOperationException err)
            {
                Log.Write("中控状态管理err", err.Message??"");
            }
            catch (System.ArgumentOutOfRangeException err)
            {
                Log.Write("中控状态管理err", err.Message??"");
            }
            catch (System.NullReferenceException err)
            {
                Log.Write("中控状态管理err", err.Message??"");
            }
            catch (Exception err)
            {
                Log.Write("中控状态管理err", err.Message??"");
            }
        }
        //设置表格字体颜色
        private void setFontColor(DataGridViewRow row)
        {
            String zt = (String)row.Cells["ZTMC"].Value;
            String Ztm = (String)row.Cells["CODE"].Value;
            setSxqColor(zt, row, Ztm, row.Cells["SXQZT"].ColumnIndex);
            setDgColor(zt, row, Ztm, row.Cells["DGZT"].ColumnIndex);
            setKtColor(zt, row, Ztm, row.Cells["KTZT"].ColumnIndex);
            setPfColor(zt, row, Ztm, row.Cells["PFZT"].ColumnIndex);
            setMbColor(zt, row, Ztm, row.Cells["MBZT"].ColumnIndex);
        }

        //设置面板字体颜色
        private void setMbColor(string bxzt, DataGridViewRow row, string Ztm, int Szl)
        {
            if (string.IsNullOrWhiteSpace(Ztm))
            {
                return;
            }
            try
            {
                string strSQL = "select BXZT.ZTMC,MLDM.DM from ((ZTML LEFT JOIN MLDM ON ZTML.MLID = MLDM.ID) LEFT JOIN BXZT ON ZTML.ZTID = BXZT.ID) LEFT JOIN MLLX ON ZTML.LXID = MLLX.ID WHERE 1 = 1 AND BXZT.ZTMC = @ZTMC AND MLLX.LXMC = '面板' ORDER BY BXZT.ID,ZTML.SX";
                bool ztBool = false;
                using (SqlDataReader m_DBReader = ZkSqlServer.ExecuteReader(strSQL, new SqlParameter[] { new SqlParameter("@ZTMC", bxzt ?? "") }))
                {
                    while (m_DBReader.Read())
                    {
                        string dm = Ztm.Substring(60, 2);
                        //数据库中的状态
                        string dm2 = m_DBReader["DM"].ToString().Substring(8, 2);
                        //如果数据库中状态判断为00，则当前中控器状态为00才认为是正常状态
                        if (dm2 == "00")
                        {
                            if (dm == dm2)
                            {
                                ztBool = true;
                            }
                            else
                            {
                                ztBool = false;
                            }
                        }
                        else
                        {
                            ztBool = true;
                        }
                    }
                }
                if (ztBool)
                {
                    row.Cells["BXBH"].Style.ForeColor = getBxbhColor(row, Szl);
                    row.Cells[Szl].Style.ForeColor = Color.Black;
                }
                else
                {
                    row.Cells["BXBH"].Style.ForeColor = Color.Red;
                    row.Cells[Szl].Style.ForeColor = Color.Red;
                }
            }
            catch (System.NullReferenceException err)
            {
                Log.Write("中控状态管理err", err.Message??"");
            }
        }
        //设置排风字体颜色
        private void setPfColor(String bxzt, DataGridViewRow row, String Ztm, int Szl)
        {
            if (String.IsNullOrWhiteSpace(Ztm))
            {
                return;
            }
            try
            {
                string strSQL = "select BXZT.ZTMC,MLDM.DM from ((ZTML LEFT JOIN MLDM ON ZTML.MLID = MLDM.ID) LEFT JOIN BXZT ON ZTML.ZTID = BXZT.ID) LEFT JOIN MLLX ON ZTML.LXID = MLLX.ID WHERE 1 = 1 AND BXZT.ZTMC = @ZTMC AND MLLX.LXMC = '排风' ORDER BY BXZT.ID,ZTML.SX";
                bool ztBool = false;
                using (SqlDataReader m_DBReader = ZkSqlServer.ExecuteReader(strSQL, new SqlParameter[] { new SqlParameter("@ZTMC", bxzt ?? "") }))
                {
                    while (m_DBReader.Read())
                    {
                        string dm = Ztm.Substring(78, 2);
                        //数据库中的状态
                        string dm2 = m_DBReader["DM"].ToString().Substring(4, 2);
                        //如果数据库中状态判断为CC，则当前中控器状态为CC才认为是正常状态
                        if (dm2 == "CC")
                        {
                            if (dm == dm2)
                            {
                                ztBool = true;
                            }
                            else
                            {
                                ztBool = false;
                            }
                        }
                        else
                        {
                            ztBool = true;
                        }
                    }
                }

                if (ztBool)
                {
                    row.Cells["BXBH"].Style.ForeColor = getBxbhColor(row, Szl);
                    row.Cells[Szl].Style.ForeColor = Color.Black;
                }
                else
                {
                    row.Cells["BXBH"].Style.ForeColor = Color.Red;
                    row.Cells[Szl].Style.ForeColor = Color.Red;
                }
            }
            catch (System.NullReferenceException err)
            {
                Log.Write("中控状态管理err", err.Message??"");
            }
        }

        //设置空调字体颜色
        private void setKtColor(string bxzt, DataGridViewRow row, string Ztm, int ktSzl)
        {
            if (string.IsNullOrWhiteSpace(Ztm))
            {
                return;
            }
            try
            {
                string strSQL = "select BXZT.ZTMC,MLDM.DM from ((ZTML LEFT JOIN MLDM ON ZTML.MLID = MLDM.ID) LEFT JOIN BXZT ON ZTML.ZTID = BXZT.ID) LEFT JOIN MLLX ON ZTML.LXID = MLLX.ID WHERE 1 = 1 AND BXZT.ZTMC = @ZTMC AND MLLX.LXMC = '空调' ORDER BY BXZT.ID,ZTML.SX";
                bool ztBool = false;
                using (SqlDataReader m_DBReader = ZkSqlServer.ExecuteReader(strSQL, new SqlParameter[] { new SqlParameter("@ZTMC", bxzt ?? "") }))
                {
                    while (m_DBReader.Read())
                    {
                        String dm = Ztm.Substring(44, 2);
                        //数据库中的状态
                        String dm2 = m_DBReader["DM"].ToString().Substring(10, 2);
                        //如果数据库中状态判断为8E，则当前中控器状态为8E才认为是正常状态
                        if (dm2 == "8E")
                        {
                            if (dm == dm2)
                            {
                                ztBool = true;
                            }
                            else
                            {
                                ztBool = false;
                            }
                        }
                        else
                        {
                            ztBool = true;
                        }
                    }
                }

                if (ztBool)
                {
                    row.Cells["BXBH"].Style.ForeColor = getBxbhColor(row, ktSzl);
                    row.Cells[ktSzl].Style.ForeColor = Color.Black;
                }
                else
                {
                    row.Cells["BXBH"].Style.ForeColor = Color.Red;
                    row.Cells[ktSzl].Style.ForeColor = Color.Red;
                }
            }
            catch (System.NullReferenceException err)
            {
                Log.Write("中控状态管理err", err.Message??"");
            }
        }
        //设置灯光字体颜色
        private void setDgColor(string bxzt, DataGridViewRow row, string Ztm, int dgSzl)
        {
            if (string.IsNullOrWhiteSpace(Ztm))
            {
                return;
            }
            try
            {
                string strSQL = "select BXZT.ZTMC,MLDM.DM from ((ZTML LEFT JOIN MLDM ON ZTML.MLID = MLDM.ID) LEFT JOIN BXZT ON ZTML.ZTID = BXZT.ID) LEFT JOIN MLLX ON ZTML.LXID = MLLX.ID WHERE 1 = 1 AND BXZT.ZTMC = @ZTMC AND MLLX.LXMC = '灯光场景' ORDER BY BXZT.ID,ZTML.SX";
                bool ztBool = false;
                using (SqlDataReader m_DBReader = ZkSqlServer.ExecuteReader(strSQL, new SqlParameter[] { new SqlParameter("@ZTMC", bxzt ?? "") }))
                {
                    while (m_DBReader.Read())
                    {
                        string dm = Ztm.Substring(66, 6);
                        //数据库中的状态
                        string dm2 = m_DBReader["DM"].ToString().Substring(2, 6);
                        //如果数据库中状态判断为04D00B，则当前中控器状态为04D00B才认为是正常状态
                        if (dm2 == "04D00B")
                        {
                            if (dm == dm2)
                            {
                                ztBool = true;
                            }
                            else
                            {
                                ztBool = false;
                            }
                        }
                        else
                        {
                            ztBool = true;
                        }
                    }
                }


                if (ztBool)
                {
                    row.Cells["BXBH"].Style.ForeColor = getBxbhColor(row, dgSzl);
                    row.Cells[dgSzl].Style.ForeColor = Color.Black;
                }
                else
                {
                    row.Cells["BXBH"].Style.ForeColor = Color.Red;
                    row.Cells[dgSzl].Style.ForeColor = Color.Red;
                }
            }
            catch (System.NullReferenceException err)
            {
                Log.Write("中控状态管理err", err.Message??"");
            }
        }
        //设置时序器字体颜色
        private void setSxqColor(String bxzt, DataGridViewRow row, String Ztm, int sxqSzl)
        {
            if (String.IsNullOrWhiteSpace(Ztm))
            {
                return;
            }
            try
            {
                String strSQL = "select BXZT.ZTMC,MLDM.DM from ((ZTML LEFT JOIN MLDM ON ZTML.MLID = MLDM.ID) LEFT JOIN BXZT ON ZTML.ZTID = BXZT.ID) LEFT JOIN MLLX ON ZTML.LXID = MLLX.ID WHERE 1 = 1 AND BXZT.ZTMC = @ZTMC AND MLLX.LXMC = '时序器' ORDER BY BXZT.ID,ZTML.SX";
                Boolean ztBool = false;
                using (SqlDataReader m_DBReader = ZkSqlServer.ExecuteReader(strSQL, new SqlParameter[] { new SqlParameter("@ZTMC", bxzt ?? "") }))
                {
                    while (m_DBReader.Read())
                    {
                        ztBool = sxqZtDb(Ztm.Substring(16, 16), m_DBReader["DM"].ToString());
                        if (ztBool)
                        {
                            //如果一个状态是正常的，则跳出循环
                            break;
                        }
                    }
                }


                if (ztBool)
                {
                    row.Cells["BXBH"].Style.ForeColor = getBxbhColor(row, sxqSzl);
                    row.Cells[sxqSzl].Style.ForeColor = Color.Black;
                }
                else
                {
                    row.Cells["BXBH"].Style.ForeColor = Color.Red;
                    row.Cells[sxqSzl].Style.ForeColor = Color.Red;
                }
            }
            catch (System.NullReferenceException err)
            {
                Log.Write("中控状态管理err", err.Message??"");
            }
        }

        /// <summary>
        /// Splits the 16 characters into eight two-character pairs and checks pair k against DM
        /// characters 8+2k and 9+2k. All eight must pass, and evaluation stops at the first
        /// failure.
        /// </summary>
        private Boolean sxqZtDb(String code, String sqlZt)
        {
            return sxqDlDb(code.Substring(0, 2), sqlZt.Substring(8, 2))
            && sxqDlDb(code.Substring(2, 2), sqlZt.Substring(10, 2))
            && sxqDlDb(code.Substring(4, 2), sqlZt.Substring(12, 2))
            && sxqDlDb(code.Substring(6, 2), sqlZt.Substring(14, 2))
            && sxqDlDb(code.Substring(8, 2), sqlZt.Substring(16, 2))
            && sxqDlDb(code.Substring(10, 2), sqlZt.Substring(18, 2))
            && sxqDlDb(code.Substring(12, 2), sqlZt.Substring(20, 2))
            && sxqDlDb(code.Substring(14, 2), sqlZt.Substring(22, 2));
        }

        /// <summary>
        /// "FF" in the stored DM means any value is accepted. Example: CODE pair "3A" with DM "FF"
        /// passes, "3A" with "3B" fails, and "3A" with "3A" passes.
        /// </summary>
        private Boolean sxqDlDb(String code, String sqlZt)
        {
            if (sqlZt == "FF")
            {
                return true;
            }
            else if (code == sqlZt)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void dgv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A right-click on a data cell opens the send dialog without changing which rows are
            // checked.
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                sendBtn_Click(sender, e);
            }
        }

        private void ZkZtGlForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Records that the management form is no longer running and hides the tray icon, so it
            // does not stay in the tray after exit.
            new IniService().IniWriteValue("金回中控服务系统", "中控管理是否已经启动", "false");
            rwlIcon.Visible = false;
            // Stops the UDP, polling and ping loops; none of them ends on its own.
            foreach (Thread t in threads)
            {
                t.Abort();
            }
        }

        private void zkLinkTestBtn_Click(object sender, EventArgs e)
        {
            // Opens a non-modal window; each click opens another instance.
            ControlLinkForm clf = new ControlLinkForm();
            clf.Show();
        }

        private void mldmMenuItem_Click(object sender, EventArgs e)
        {
            // Each management dialog from the tray menu is shown modally and disposed once it
            // closes.
            MldmForm mldmForm = new MldmForm();
            mldmForm.ShowDialog();
            mldmForm.Dispose();
        }

        private void ztmlMenuItem_Click(object sender, EventArgs e)
        {
            ZtmlForm ztmlForm = new ZtmlForm();
            ztmlForm.ShowDialog();
            ztmlForm.Dispose();
        }

        private void webMenuItem_Click(object sender, EventArgs e)
        {
            LoginForm loginform = new LoginForm();
            loginform.ShowDialog();
            loginform.Dispose();

        }

        private void bxxxMenuItem_Click(object sender, EventArgs e)
        {
            BxxxGlForm bxxxGlForm = new BxxxGlForm();
            bxxxGlForm.ShowDialog();
            bxxxGlForm.Dispose();
        }

        int updateZkSqlBxzt(string bxbh, string bxzt)
        {
            string sql = "UPDATE BXXX SET ZTBH = @BXZT WHERE BXBH = @BXBH AND ZTBH <> @BXZT";
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@BXZT", bxzt),
                new SqlParameter("@BXBH", bxbh)

            };
            int count = ZkSqlServer.ExecuteNonQuery(sql, parameters);
            return count;

        }

        protected override void Dispose(bool disposing)
        {
            // Disposes designer-owned components, including the tray icon and its menu.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Column order here fixes the indices that other code uses: getBxbhColor relies on 5 to
        /// 10, and the export skips 0. CODE has no DataPropertyName, so binding never fills it;
        /// only udpAnalysis does. The tray icon's context menu is the only way to reach the four
        /// management dialogs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ZkZtGlForm));
            this.groupBox1 = new GroupBox();
            this.queryBtn = new Button();
            this.wzComboBox = new ComboBox();
            this.label3 = new Label();
            this.lxComboBox = new ComboBox();
            this.label2 = new Label();
            this.ztComboBox = new ComboBox();
            this.label1 = new Label();
            this.sendBtn = new Button();
            this.sxBtn = new Button();
            this.dcBtn = new Button();
            this.dgv = new DataGridView();
            this.XZ = new DataGridViewCheckBoxColumn();
            this.BXBH = new DataGridViewTextBoxColumn();
            this.ZTMC = new DataGridViewTextBoxColumn();
            this.BXLX = new DataGridViewTextBoxColumn();
            this.BXWZ = new DataGridViewTextBoxColumn();
            this.MBZT = new DataGridViewTextBoxColumn();
            this.PFZT = new DataGridViewTextBoxColumn();
            this.DGZT = new DataGridViewTextBoxColumn();
            this.KTZT = new DataGridViewTextBoxColumn();
            this.SXQZT = new DataGridViewTextBoxColumn();
            this.ZKIP = new DataGridViewTextBoxColumn();
            this.CODE = new DataGridViewTextBoxColumn();
            this.statusStrip1 = new StatusStrip();
            this.msgLabel = new ToolStripStatusLabel();
            this.groupBox2 = new GroupBox();
            this.groupBox3 = new GroupBox();
            this.zkLinkTestBtn = new Button();
            this.rwlIcon = new NotifyIcon(this.components);
            this.MenuStrip = new ContextMenuStrip(this.components);
            this.bxxxMenuItem = new ToolStripMenuItem();
            this.mldmMenuItem = new ToolStripMenuItem();
            this.ztmlMenuItem = new ToolStripMenuItem();
            this.webMenuItem = new ToolStripMenuItem();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)this.dgv).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.MenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.queryBtn);
            this.groupBox1.Controls.Add(this.wzComboBox);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.lxComboBox);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.ztComboBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(711, 70);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "查询";
            // 
            // queryBtn
            // 
            this.queryBtn.Font = new Font("宋体", 12f);
            this.queryBtn.Location = new Point(588, 22);
            this.queryBtn.Name = "queryBtn";
            this.queryBtn.Size = new Size(109, 39);
            this.queryBtn.TabIndex = 6;
            this.queryBtn.Text = "查询";
            this.queryBtn.UseVisualStyleBackColor = true;
            this.queryBtn.Click += new EventHandler(this.queryBtn_Click);
            // 
            // wzComboBox
            // 
            this.wzComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.wzComboBox.Font = new Font("宋体", 12f);
            this.wzComboBox.FormattingEnabled = true;
            this.wzComboBox.Location = new Point(442, 28);
            this.wzComboBox.Name = "wzComboBox";
            this.wzComboBox.Size = new Size(129, 28);
            this.wzComboBox.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("宋体", 12f);
            this.label3.Location = new Point(386, 31);
            this.label3.Name = "label3";
            this.label3.Size = new Size(69, 20);
            this.label3.TabIndex = 4;
            this.label3.Text = "位置：";
            // 
            // lxComboBox
            // 
            this.lxComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.lxComboBox.Font = new Font("宋体", 12f);
            this.lxComboBox.FormattingEnabled = true;
            this.lxComboBox.Location = new Point(251, 28);
            this.lxComboBox.Name = "lxComboBox";
            this.lxComboBox.Size = new Size(129, 28);
            this.lxComboBox.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("宋体", 12f);
            this.label2.Location = new Point(197, 31);
            this.label2.Name = "label2";
            this.label2.Size = new Size(69, 20);
            this.label2.TabIndex = 2;
            this.label2.Text = "类型：";
            // 
            // ztComboBox
            // 
            this.ztComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ztComboBox.Font = new Font("宋体", 12f);
            this.ztComboBox.FormattingEnabled = true;
            this.ztComboBox.Location = new Point(62, 28);
            this.ztComboBox.Name = "ztComboBox";
            this.ztComboBox.Size = new Size(129, 28);
            this.ztComboBox.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("宋体", 12f);
            this.label1.Location = new Point(6, 31);
            this.label1.Name = "label1";
            this.label1.Size = new Size(69, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "状态：";
            // 
            // sendBtn
            // 
            this.sendBtn.Font = new Font("宋体", 12f);
            this.sendBtn.Location = new Point(256, 23);
            this.sendBtn.Name = "sendBtn";
            this.sendBtn.Size = new Size(109, 39);
            this.sendBtn.TabIndex = 6;
            this.sendBtn.Text = "发送命令";
            this.sendBtn.UseVisualStyleBackColor = true;
            this.sendBtn.Click += new EventHandler(this.sendBtn_Click);
            // 
            // sxBtn
            // 
            this.sxBtn.Font = new Font("宋体", 12f);
            this.sxBtn.Location = new Point(18, 22);
            this.sxBtn.Name = "sxBtn";
            this.sxBtn.Size = new Size(109, 39);
            this.sxBtn.TabIndex = 6;
            this.sxBtn.Text = "刷新";
            this.sxBtn.UseVisualStyleBackColor = true;
            this.sxBtn.Click += new EventHandler(this.sxBtn_Click);
            // 
            // dcBtn
            // 
            this.dcBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.dcBtn.Location = new Point(137, 23);
            this.dcBtn.Name = "dcBtn";
            this.dcBtn.Size = new Size(109, 39);
            this.dcBtn.TabIndex = 0;
            this.dcBtn.Text = "导出";
            this.dcBtn.UseVisualStyleBackColor = true;
            this.dcBtn.Click += new EventHandler(this.dcBtn_Click);
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToOrderColumns = true;
            this.dgv.AllowUserToResizeRows = false;
            this.dgv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgv.BackgroundColor = SystemColors.Control;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.dgv.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.Columns.AddRange(new DataGridViewColumn[] {
                this.XZ,
                this.BXBH,
                this.ZTMC,
                this.BXLX,
                this.BXWZ,
                this.MBZT,
                this.PFZT,
                this.DGZT,
                this.KTZT,
                this.SXQZT,
                this.ZKIP,
                this.CODE});
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            cellStyle.BackColor = SystemColors.Window;
            cellStyle.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            cellStyle.ForeColor = SystemColors.ControlText;
            cellStyle.SelectionBackColor = SystemColors.Highlight;
            cellStyle.SelectionForeColor = SystemColors.HighlightText;
            cellStyle.WrapMode = DataGridViewTriState.False;
            this.dgv.DefaultCellStyle = cellStyle;
            this.dgv.GridColor = SystemColors.ControlLight;
            this.dgv.Location = new Point(12, 88);
            this.dgv.Name = "dgv";
            this.dgv.RowHeadersVisible = false;
            this.dgv.RowHeadersWidth = 51;
            this.dgv.RowTemplate.Height = 27;
            this.dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new Size(1416, 768);
            this.dgv.TabIndex = 1;
            this.dgv.CellClick += new DataGridViewCellEventHandler(this.dgv_CellClick);
            this.dgv.CellDoubleClick += new DataGridViewCellEventHandler(this.dgv_CellDoubleClick);
            this.dgv.CellMouseDown += new DataGridViewCellMouseEventHandler(this.dgv_CellMouseDown);
            this.dgv.MouseUp += new MouseEventHandler(this.dgv_MouseUp);
            // 
            // XZ
            // 
            this.XZ.DataPropertyName = "XZ";
            this.XZ.Frozen = true;
            this.XZ.HeaderText = "[ ]";
            this.XZ.MinimumWidth = 6;
            this.XZ.Name = "XZ";
            this.XZ.Width = 30;
            // 
            // BXBH
            // 
            this.BXBH.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.BXBH.DataPropertyName = "BXBH";
            this.BXBH.Frozen = true;
            this.BXBH.HeaderText = "包厢";
            this.BXBH.MinimumWidth = 6;
            this.BXBH.Name = "BXBH";
            this.BXBH.ReadOnly = true;
            this.BXBH.Width = 65;
            // 
            // ZTMC
            // 
            this.ZTMC.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ZTMC.DataPropertyName = "ZTMC";
            this.ZTMC.Frozen = true;
            this.ZTMC.HeaderText = "状态";
            this.ZTMC.MinimumWidth = 6;
            this.ZTMC.Name = "ZTMC";
            this.ZTMC.ReadOnly = true;
            this.ZTMC.Width = 65;
            // 
            // BXLX
            // 
            this.BXLX.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.BXLX.DataPropertyName = "BXLX";
            this.BXLX.Frozen = true;
            this.BXLX.HeaderText = "类型";
            this.BXLX.MinimumWidth = 6;
            this.BXLX.Name = "BXLX";
            this.BXLX.ReadOnly = true;
            this.BXLX.Width = 70;
            // 
            // BXWZ
            // 
            this.BXWZ.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.BXWZ.DataPropertyName = "BXWZ";
            this.BXWZ.Frozen = true;
            this.BXWZ.HeaderText = "位置";
            this.BXWZ.MinimumWidth = 6;
            this.BXWZ.Name = "BXWZ";
            this.BXWZ.ReadOnly = true;
            this.BXWZ.Width = 70;
            // 
            // MBZT
            // 
            this.MBZT.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.MBZT.DataPropertyName = "MBZT";
            this.MBZT.Frozen = true;
            this.MBZT.HeaderText = "面板状态";
            this.MBZT.MinimumWidth = 6;
            this.MBZT.Name = "MBZT";
            this.MBZT.ReadOnly = true;
            this.MBZT.Width = 90;
            // 
            // PFZT
            // 
            this.PFZT.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.PFZT.DataPropertyName = "PFZT";
            this.PFZT.Frozen = true;
            this.PFZT.HeaderText = "排风状态";
            this.PFZT.MinimumWidth = 6;
            this.PFZT.Name = "PFZT";
            this.PFZT.ReadOnly = true;
            this.PFZT.Width = 90;
            // 
            // DGZT
            // 
            this.DGZT.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.DGZT.DataPropertyName = "DGZT";
            this.DGZT.Frozen = true;
            this.DGZT.HeaderText = "灯光状态";
            this.DGZT.MinimumWidth = 6;
            this.DGZT.Name = "DGZT";
            this.DGZT.ReadOnly = true;
            this.DGZT.Width = 90;
            // 
            // KTZT
            // 
            this.KTZT.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.KTZT.DataPropertyName = "KTZT";
            this.KTZT.HeaderText = "空调状态";
            this.KTZT.MinimumWidth = 6;
            this.KTZT.Name = "KTZT";
            this.KTZT.ReadOnly = true;
            // 
            // SXQZT
            // 
            this.SXQZT.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.SXQZT.DataPropertyName = "SXQZT";
            this.SXQZT.HeaderText = "时序器状态";
            this.SXQZT.MinimumWidth = 6;
            this.SXQZT.Name = "SXQZT";
            this.SXQZT.ReadOnly = true;
            // 
            // ZKIP
            // 
            this.ZKIP.DataPropertyName = "ZKIP";
            this.ZKIP.HeaderText = "中控IP";
            this.ZKIP.MinimumWidth = 6;
            this.ZKIP.Name = "ZKIP";
            this.ZKIP.ReadOnly = true;
            this.ZKIP.Width = 125;
            // 
            // CODE
            // 
            this.CODE.HeaderText = "状态码";
            this.CODE.MinimumWidth = 6;
            this.CODE.Name = "CODE";
            this.CODE.ReadOnly = true;
            this.CODE.Visible = false;
            this.CODE.Width = 125;
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new Size(20, 20);
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
                this.msgLabel});
            this.statusStrip1.Location = new Point(0, 874);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(1440, 26);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // msgLabel
            // 
            this.msgLabel.Name = "msgLabel";
            this.msgLabel.Size = new Size(159, 20);
            this.msgLabel.Text = "欢迎使用中控管理系统";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.sxBtn);
            this.groupBox2.Controls.Add(this.dcBtn);
            this.groupBox2.Controls.Add(this.sendBtn);
            this.groupBox2.Location = new Point(741, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(381, 70);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "操作";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.groupBox3.Controls.Add(this.zkLinkTestBtn);
            this.groupBox3.Location = new Point(1128, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(300, 70);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "服务";
            // 
            // zkLinkTestBtn
            // 
            this.zkLinkTestBtn.Font = new Font("宋体", 12f);
            this.zkLinkTestBtn.Location = new Point(6, 22);
            this.zkLinkTestBtn.Name = "zkLinkTestBtn";
            this.zkLinkTestBtn.Size = new Size(288, 39);
            this.zkLinkTestBtn.TabIndex = 6;
            this.zkLinkTestBtn.Text = "中控连接测试";
            this.zkLinkTestBtn.UseVisualStyleBackColor = true;
            this.zkLinkTestBtn.Click += new EventHandler(this.zkLinkTestBtn_Click);
            // 
            // rwlIcon
            // 
            this.rwlIcon.ContextMenuStrip = this.MenuStrip;
            this.rwlIcon.Icon = (Icon)resources.GetObject("rwlIcon.Icon");
            this.rwlIcon.Text = "中控状态管理";
            this.rwlIcon.Visible = true;
            // 
            // MenuStrip
            // 
            this.MenuStrip.ImageScalingSize = new Size(20, 20);
            this.MenuStrip.Items.AddRange(new ToolStripItem[] {
                this.bxxxMenuItem,
                this.mldmMenuItem,
                this.ztmlMenuItem,
                this.webMenuItem});
            this.MenuStrip.Name = "MenuStrip";
            this.MenuStrip.Size = new Size(170, 100);
            // 
            // bxxxMenuItem
            // 
            this.bxxxMenuItem.Name = "bxxxMenuItem";
            this.bxxxMenuItem.Size = new Size(169, 24);
            this.bxxxMenuItem.Text = "包厢信息管理";
            this.bxxxMenuItem.Click += new EventHandler(this.bxxxMenuItem_Click);
            // 
            // mldmMenuItem
            // 
            this.mldmMenuItem.Name = "mldmMenuItem";
            this.mldmMenuItem.Size = new Size(169, 24);
            this.mldmMenuItem.Text = "命令代码管理";
            this.mldmMenuItem.Click += new EventHandler(this.mldmMenuItem_Click);
            // 
            // ztmlMenuItem
            // 
            this.ztmlMenuItem.Name = "ztmlMenuItem";
            this.ztmlMenuItem.Size = new Size(169, 24);
            this.ztmlMenuItem.Text = "状态命令管理";
            this.ztmlMenuItem.Click += new EventHandler(this.ztmlMenuItem_Click);
            // 
            // webMenuItem
            // 
            this.webMenuItem.Name = "webMenuItem";
            this.webMenuItem.Size = new Size(169, 24);
            this.webMenuItem.Text = "web授权管理";
            this.webMenuItem.Click += new EventHandler(this.webMenuItem_Click);
            // 
            // ZkZtGlForm
            // 
            this.AutoScaleDimensions = new SizeF(8f, 15f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1440, 900);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.dgv);
            this.Controls.Add(this.groupBox1);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "ZkZtGlForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "中控状态管理v3.9";
            this.FormClosing += new FormClosingEventHandler(this.ZkZtGlForm_FormClosing);
            this.Load += new EventHandler(this.ZkZtGl_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)this.dgv).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.MenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
