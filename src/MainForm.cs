/*
 * Runs a control service behind a WinForms window: on load it starts a TCP listener on port 90 and
 * a polling thread that copies room states from the TySqlServer database into the BXXX table
 * reached through ZkSqlServer. Each pass updates the stored state of every room that changed and
 * starts a per-room thread that looks up that state's command list and sends the codes in order,
 * with their delays, to the room's controller IP through TcpUtil. Each client that connects is
 * served on its own thread, which maps the sender's IP to a room through BXXX and logs the bytes
 * it receives. serverRunType is the flag both background loops depend on, and a null tcpServer
 * marks the listener as stopped. Every thread reports through WriteLog, which hands its work to
 * the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using 金回中控服务系统.src;
using 金回中控服务系统.ben;
using 金回中控服务系统.sqlUtil;
using System.Data.SqlClient;
using System.Reflection;
using System.Diagnostics;
using System.IO;

namespace 金回中控服务系统
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Static lock held around WriteLog's trim, append and file write, so those steps never
        /// interleave.
        /// </summary>
        private static object _lockObject = new object();

        /// <summary>
        /// Null means the listener is not running. runTypeBtn_Click sets it before starting, and
        /// tcpServerRun's catch clears it again.
        /// </summary>
        private Thread tcpServer;
        private TcpListener tcpListener;
        /// <summary>
        /// Fixed listening port, used for both binding and the start and stop log lines.
        /// </summary>
        private int port = 90;

        /// <summary>
        /// Checked by getBxZt at the top of every pass; clearing it ends polling after the current
        /// pass and its sleep.
        /// </summary>
        private bool serverRunType = false;
        public MainForm()
        {
            InitializeComponent();

            CheckForIllegalCrossThreadCalls = false;
            Thread.CurrentThread.IsBackground = true;
        }

        /// <summary>
        /// Import guard: returns -1 without writing while BXXX already holds any row. Otherwise it
        /// reads rooms from the source database and returns writeBxxx's count, or -1 on failure.
        /// </summary>
        public int getSySqlBxxx()
        {
            string sql = "SELECT COUNT(*) FROM BXXX";
            // COUNT(*) comes back from SQL Server as an int, so this direct cast matches the
            // scalar's type.
            int result = (int)ZkSqlServer.ExecuteScalar(sql);
            if (result > 0)
            {
                MessageBox.Show("数据库的BXXX表不为空，无法使用导入功能", "异常提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
            List<BxxxBean> bbList = getBxxxList();
            result = writeBxxx(bbList);
            return result;
        }

        /// <summary>
        /// Empties BXXX before bulk-writing the list. An exception from either step is logged in
        /// red and turned into -1.
        /// </summary>
        private int writeBxxx(List<BxxxBean> bbList)
        {
            try
            {
                string sql = "truncate table BXXX";

                ZkSqlServer.ExecuteNonQuery(sql);

                int result = ZkSqlServer.WorkExecuteNonQueryBxxxBenList(bbList);
                WriteLog(string.Format("成功导入{0}条包厢数据",result),true);
                return result;
                
            }
            catch (Exception e)
            {
                WriteLog(e.Message, false);
                return -1;
            }
        }

        /// <summary>
        /// The LEFT JOIN starts from the state table, so every state row yields a bean even when no
        /// room view row matches its RoomName; unmatched columns are DBNull and their ToString
        /// gives "". On an exception it logs and returns whatever rows were read before it,
        /// possibly none.
        /// </summary>
        private List<BxxxBean> getBxxxList()
        {
            List<BxxxBean> list = new List<BxxxBean>();
            string sql = "SELECT B.RoomSpellCode BXBH,B.SortNo OrderNumber,B.statusValue BXZT,B.RoomSortName BXLX,B.AreaName BXWZ,B.RoomName BXMC,B.RoomIP DGIP,B.LControlBoxIp ZKIP,A.RoomState ZTBH FROM BL_TBL_RoomStateInfo A LEFT JOIN BL_V_RoomInfo B ON A.RoomName = B.RoomName";

            SqlDataReader sqlDataReader = null;

            try
            {
                sqlDataReader = TySqlServer.ExecuteReader(sql);
                while (sqlDataReader.Read())
                {
                    BxxxBean bean = new BxxxBean();
                    bean.BXBH = sqlDataReader["BXBH"].ToString();
                    bean.BXMC = sqlDataReader["BXMC"].ToString();
                    bean.BXZT = sqlDataReader["BXZT"].ToString();
                    bean.OrderNumber = sqlDataReader["OrderNumber"].ToString();
                    bean.BXLX = sqlDataReader["BXLX"].ToString();
                    bean.BXWZ = sqlDataReader["BXWZ"].ToString();
                    // QJ has no column in the query and is always filled with this constant.
                    bean.QJ = "无";
                    bean.DGIP = sqlDataReader["DGIP"].ToString();
                    bean.ZKIP = sqlDataReader["ZKIP"].ToString();
                    bean.ZTBH = sqlDataReader["ZTBH"].ToString();

                    list.Add(bean);
                }
                
            }
            catch(Exception e)
            {
                WriteLog(e.Message, false);
            }
            finally
            {
                // Closing in finally releases the reader whether the loop finished or threw.
                sqlDataReader?.Close();
                sqlDataReader = null;
            }
            return list;
        }

        /// <summary>
        /// One sending thread per room, each named by its room number so getBxZt can find and
        /// replace it. Only the polling thread touches this list.
        /// </summary>
        private List<Thread> tList = new List<Thread>();
        private Thread tPoll;
        /// <summary>
        /// Toggles the service. MainForm_Load also calls it, so the service starts as soon as the
        /// window loads.
        /// </summary>
        private void runTypeBtn_Click(object sender, EventArgs e)
        {
            if (tcpServer == null)
            {
                runTypeBtn.Text = "运行中";
                serverRunType = true;
                // tcpServer is assigned before the thread starts, so a second click always takes
                // the stop branch.
                tcpServer = new Thread(tcpServerRun);
                tcpServer.Start();

                // A poll still running from before a quick stop carries on, so no second one
                // starts.
                if (tPoll == null || !tPoll.IsAlive)
                {
                    tPoll = new Thread(getBxZt);
                    tPoll.Start();
                }
            }
            else
            {
                runTypeBtn.Text = "未运行";
                serverRunType = false;
                // Stopping the listener makes AcceptTcpClient throw. The catch in tcpServerRun
                // then sets tcpServer back to null, so the next click starts again. The polling
                // loop exits at its next check of serverRunType, up to 5 s later, unless a start
                // sets it running again first.
                tcpListener.Stop();
            }
        }

        /// <summary>
        /// Each pass reads every room's state. The UPDATE matches only when the stored ZTBH
        /// differs, so a positive count means a change. Example: room A stored as 1 and read as 2
        /// updates one row and starts a send. On the next pass it reads 2 again, updates 0 rows and
        /// sends nothing. A room that has no BXXX row never triggers a send.
        /// </summary>
        private void getBxZt()
        {
            while (serverRunType)
            {

                SqlDataReader sqlDataReader = null;
                try
                {
                    string sql = "SELECT RoomName BXBH, RoomState BXZT FROM BL_TBL_RoomStateInfo WITH(NOLOCK)";
                    sqlDataReader = TySqlServer.ExecuteReader(sql);
                    while (sqlDataReader.Read())
                    {
                        string bxbh = sqlDataReader["BXBH"].ToString();
                        string bxzt = sqlDataReader["BXZT"].ToString();
                        sql = "UPDATE BXXX SET ZTBH = @BXZT WHERE BXBH = @BXBH AND ZTBH <> @BXZT";
                        SqlParameter[] sqlParameters =
                        {
                            new SqlParameter("@BXZT",bxzt),
                            new SqlParameter("@BXBH",bxbh)
                        };
                        int updateType = ZkSqlServer.ExecuteNonQuery(sql,sqlParameters);
                        if (updateType > 0)
                        {

                            // Aborts and drops an earlier sending thread for the same room, so a
                            // room only runs the commands of its newest state. The loop breaks at
                            // the first match because each name is kept at most once.
                            foreach (Thread t in tList)
                            {
                                if (t.Name == bxbh)
                                {
                                    t.Abort();
                                    tList.Remove(t);
                                    break;
                                }
                            }

                            // bxbh and bxzt are declared inside the read loop, so each lambda
                            // captures its own room's values.
                            Thread tsend = new Thread(() => getTypeCode(bxbh, bxzt));
                            tsend.Name = bxbh;
                            tsend.Start();
                            tList.Add(tsend);
                        }

                    }
                }
                catch (Exception ex)
                {
                    // A database error only skips the rest of this pass; polling resumes after the
                    // sleep.
                    WriteLog("数据库操作出现异常：" + ex.Message, false);
                }
                finally
                {
                    sqlDataReader?.Close();
                }
                
                // Five seconds between passes, which also bounds how late a stop is noticed.
                Thread.Sleep(5000);
            }

            //程序结束前处理
            foreach (Thread t in tList)
            {
                // After polling ends, threads left in the list are aborted, so a stop also halts
                // pending command sends.
                t.Abort();
            }
        }


        /// <summary>
        /// Three lookups feed the send loop: the room's controller IP, the first BXZT row for the
        /// state code (its ID and name), then that ID's commands ordered by SX. Each command waits
        /// SJ seconds plus 200 ms before sending; for example, SJ "2" waits 2200 ms. Sending stops
        /// at the first missing IP or code, or at the first send that fails after its retries.
        /// </summary>
        private void getTypeCode(string bxbh, string ztbh)
        {
            try
            {
                string sql = "select ZKIP from BXXX where BXBH = @BXBH";
                string zkip = ZkSqlServer.ExecuteScalar(sql, new SqlParameter[] { new SqlParameter("@BXBH", bxbh) }).ToString();

                sql = "select ID,ZTMC from BXZT where ZTBH = @ZTBH";
                string ztmc = "";
                string ztId = "";

                using (SqlDataReader dataReader = ZkSqlServer.ExecuteReader(sql, new SqlParameter[] { new SqlParameter("@ZTBH", ztbh) }))
                {
                    // Only the first matching state row is used. With none, ztmc and ztId stay
                    // empty and are still used below.
                    while (dataReader.Read())
                    {
                        ztmc = dataReader["ZTMC"].ToString();
                        ztId = dataReader["ID"].ToString();
                        break;
                    }
                }



                // The LEFT JOIN keeps commands whose MLID has no MLDM row; their DM reads as "",
                // which the loop below treats as a reason to stop.
                sql = "SELECT B.MLMC,B.DM,A.SX,A.SJ FROM ZTML A LEFT JOIN MLDM B ON A.MLID = B.ID WHERE A.ZTID = @ZTID ORDER BY A.SX";

                List<TypeCodeBean> typeCodeBeanList = new List<TypeCodeBean>();
                using (SqlDataReader dataReader = ZkSqlServer.ExecuteReader(sql, new SqlParameter[] { new SqlParameter("@ZTID", ztId) }))
                {
                    while (dataReader.Read())
                    {
                        TypeCodeBean typeCodeBean = new TypeCodeBean();
                        typeCodeBean.MLMC = dataReader["MLMC"].ToString();
                        typeCodeBean.DM = dataReader["DM"].ToString();
                        typeCodeBean.SX = dataReader["SX"].ToString();
                        typeCodeBean.SJ = dataReader["SJ"].ToString();
                        typeCodeBeanList.Add(typeCodeBean);
                    }
                }

                WriteLog(string.Format("准备向{0}包厢发送[{1}]状态的{2}条中控命令……", bxbh, ztmc, typeCodeBeanList.Count), true);

                foreach (TypeCodeBean typeCodeBean in typeCodeBeanList)
                {

                    // Checked before each command. An empty command list logs a count of 0 and
                    // sends nothing.
                    if (string.IsNullOrEmpty(zkip) || string.IsNullOrEmpty(typeCodeBean.DM))
                    {
                        WriteLog(bxbh + "包厢中控IP或命令不存在，停止发送", true);
                        break;
                    }

                    // An SJ that is empty or not a number makes int.Parse throw; the general catch
                    // logs it and skips the remaining commands.
                    Thread.Sleep((int.Parse(typeCodeBean.SJ) * 1000) + 200);
                    bool boo = SendCode(typeCodeBean.MLMC, typeCodeBean.DM, zkip, bxbh);
                    if (!boo)
                    {
                        WriteLog(bxbh + "包厢中控命令发送失败，停止[" + ztmc + "]状态命令", false);
                        break;
                    }
                }



            }
            catch (ThreadAbortException)
            {
                // Reached when getBxZt aborts this thread, either for a newer state of the same
                // room or at shutdown.
                WriteLog(bxbh + "包厢取消正在执行的线程", false);
            }
            catch (Exception ex)
            {
                WriteLog(ex.Message, false);
            }
        }



        /// <summary>
        /// TCP监听
        /// </summary>
        public void tcpServerRun()
        {
            // Listens on every local interface and hands each accepted client to its own thread.
            // Any exception ends the loop, whether from Start (for example, the port is already
            // taken) or from AcceptTcpClient after runTypeBtn_Click stops the listener; it is
            // logged as a stop, and tcpServer is cleared.
            try
            {
                tcpListener = new TcpListener(IPAddress.Any, port);
                tcpListener.Start();
                WriteLog(string.Format("TCP的{0}端口服务已启动", port), true);

                while (true)
                {
                    // 等待客户端连接
                    TcpClient client = tcpListener.AcceptTcpClient();
                    // The false flag makes WriteLog print this line in red.
                    WriteLog("客户端已连接", false);
                    // 启动一个新线程处理客户端通信
                    Thread clientThread = new Thread(HandleClientCommunication);
                    clientThread.Start(client);
                }
            }
            catch (Exception)
            {
                WriteLog(string.Format("TCP的{0}端口服务已停止", port), false);
                tcpServer = null;
            }


        }

        /// <summary>
        /// Reads chunks of up to 1024 bytes until Read returns 0 when the peer closes the
        /// connection. Each chunk is turned into a hex string and logged under the room name. The
        /// client is closed after a normal end or after a logged exception.
        /// </summary>
        private void HandleClientCommunication(object clientObj)
        {
            TcpClient client = (TcpClient)clientObj;
            try
            {
                NetworkStream stream = client.GetStream();
                byte[] buffer = new byte[1024];
                int bytesRead;

                while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) != 0)
                {
                    // The room lookup runs for each chunk, so BXXX changes apply while a
                    // connection is open.
                    string ip = getTcpClientIpAdd(client);
                    string bxbh = getBxbh(ip);
                    string receivedData = JZZH.ToHexStrFromByte(buffer, bytesRead);
                    if (receivedData.StartsWith("FB 0D 07"))
                    {
                        // Skips the first nine characters, the eight of the prefix plus the one
                        // after it, and logs the rest through JZZH.getDecimalString.
                        string cardId = receivedData.Substring(9);
                        WriteLog("收到" + bxbh + "的刷卡请求，卡号: " + JZZH.getDecimalString(cardId), true);
                        continue;
                    }
                    WriteLog("收到" + bxbh + "发来:" + receivedData, true);
                }
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), false);
            }
            client.Close();
        }

        /// <summary>
        /// Returns "" when the remote endpoint is not an IPEndPoint; getBxbh then searches for an
        /// empty ZKIP.
        /// </summary>
        private string getTcpClientIpAdd(TcpClient client)
        {
            string ipAddress = "";
            // 获取Socket对象
            Socket socket = client.Client;

            // 获取远程端点（EndPoint）
            EndPoint endPoint = socket.RemoteEndPoint;

            // 判断远程端点是否为IPEndPoint类型
            if (endPoint is IPEndPoint ipEndPoint)
            {
                // 获取IP地址
                IPAddress remoteAddress = ipEndPoint.Address;
                // 输出远程IP地址
                ipAddress = remoteAddress.ToString();
            }
            else
            {
                Log.Write("中控服务err", "无法获取远程IP地址");
            }

            return ipAddress;
        }

        /// <summary>
        /// Maps a controller IP to its room number and falls back to the IP itself when no row
        /// matches. ExecuteScalar takes the first row if several rooms share an IP.
        /// </summary>
        private string getBxbh(string ip)
        {
            string sql = "select BXBH from BXXX where ZKIP = @ZKIP";
            SqlParameter[] sqlParameters = new SqlParameter[]
            {
                new SqlParameter("@ZKIP",ip)
            };
            object result = ZkSqlServer.ExecuteScalar(sql, sqlParameters);
            if (result == null)
            {
                return ip;
            }
            else
            {
                return result.ToString();
            }



        }



        /// <summary>
        /// boo true appends a plain line and false a red one. Every line is stamped with the
        /// current time and also goes to the console and to Log under "中控服务".
        /// </summary>
        private void WriteLog(string str, bool boo)
        {
            // Mono's text box is not safe from other threads: their lines are written on the form's own thread.
            if (logText.InvokeRequired)
            {
                logText.BeginInvoke(new Action(() => WriteLog(str, boo)));
                return;
            }
            lock (_lockObject)
            {
                //解决打印过多内存不释放问题
                int lineNumber = logText.GetLineFromCharIndex(logText.SelectionStart) + 1;
                if (lineNumber > 600)
                {
                    logText.Clear();
                }

                string text = "[" + DateTime.Now.ToString() + "] " + str;
                if (boo)
                {
                    logText.AppendText(text + "\r\n");
                }
                else
                {
                    // Moving the caret to the end makes SelectionColor apply to the appended text.
                    // Resetting it afterwards keeps later plain lines in the default colour.
                    logText.SelectionStart = logText.TextLength;
                    logText.SelectionColor = Color.Red;
                    logText.AppendText(text + "\r\n");
                    logText.SelectionColor = logText.ForeColor;//重新设置文本颜色为之前文本的颜色
                }


                Console.WriteLine(text);
                Log.Write("中控服务", text);
            }
        }



        /// <summary>
        /// Yes opens the save dialog first, and the log is cleared even if that dialog is
        /// cancelled. No clears without saving, and Cancel leaves the log untouched.
        /// </summary>
        private void clearLogBtn_Click(object sender, EventArgs e)
        {
            // 显示保存提示
            DialogResult result = MessageBox.Show("在清空前是否需要保存日志", "清除提示", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            // 处理保存提示的响应
            switch (result)
            {
                case DialogResult.Yes:
                    saveLogBtn_Click(sender, e);
                    break;
                case DialogResult.No:
                    break;
                case DialogResult.Cancel:
                    return;
                default:
            break;
            }

            // 清空数据日志的内容
            logText.Clear();
        }

        /// <summary>
        /// The dialog's result is not checked; an empty FileName is what separates a cancel from a
        /// choice. An existing file at the chosen path is overwritten.
        /// </summary>
        private void saveLogBtn_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            // 设置保存文件对话框的相关属性，如文件类型等
            saveFileDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.Title = "保存日志";

            // 显示保存文件对话框
            saveFileDialog.ShowDialog();

            // 检查用户是否选择了保存文件
            if (saveFileDialog.FileName != "")
            {
                // 获取用户选择的文件路径
                string path = saveFileDialog.FileName;

                // 获取文本框中的文本内容
                string txt = logText.Text;

                // 将文本框中的文本内容保存到文件中
                File.WriteAllText(path, txt);

                // 提示用户保存成功
                MessageBox.Show("保存成功");
            }

        }



        /// <summary>
        /// Each of these buttons opens its form modally and disposes it once the form closes.
        /// </summary>
        private void mldmBtn_Click(object sender, EventArgs e)
        {
            MldmForm mldmForm = new MldmForm();
            mldmForm.ShowDialog();
            mldmForm.Dispose();
        }

        private void ztmlBtn_Click(object sender, EventArgs e)
        {
            ZtmlForm ztmlForm = new ZtmlForm();
            ztmlForm.ShowDialog();
            ztmlForm.Dispose();
        }


        /// <summary>
        /// Only a user close is turned into hiding, so the service keeps running from the tray
        /// icon. Other close reasons, such as Application.Exit, go through.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing) // 用户点击关闭按钮
            {
                e.Cancel = true; // 取消关闭操作
                Hide(); // 隐藏窗体
                ShowInTaskbar = false;// 隐藏任务栏中的窗体图标

            }
        }

        private void showForm_Click(object sender, EventArgs e)
        {


            Show();
            WindowState = FormWindowState.Normal; // 恢复窗体显示状态
            Activate(); // 激活窗体
            ShowInTaskbar = true;
        }

        private void hideForm_Click(object sender, EventArgs e)
        {
            Hide();
            ShowInTaskbar = false;
        }

        /// <summary>
        /// Hides the tray icon before closing so it does not linger, then exits. It also records in
        /// the ini file that the service is no longer started.
        /// </summary>
        private void exitForm_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("确定要退出程序?", "安全提示", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                rwlIcon.Visible = false;
                Close();
                Dispose();
                Application.Exit();

                new IniService().IniWriteValue("金回中控服务系统", "中控服务是否已经启动", "false");
            }

        }


        /// <summary>
        /// Only a left double-click restores the window; other buttons are ignored.
        /// </summary>
        private void rwlIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Visible = true;
                WindowState = FormWindowState.Normal; // 恢复窗体显示状态
                rwlIcon.Visible = true;
                Activate(); // 激活窗体
                ShowInTaskbar = true;
            }
        }

        /// <summary>
        /// Starts a new process from this assembly's own file, passing "中控管理" as its argument.
        /// </summary>
        private void zkglBtn_Click(object sender, EventArgs e)
        {
            string appPath = Assembly.GetExecutingAssembly().Location;

            ProcessStartInfo startInfo = new ProcessStartInfo(appPath);
            startInfo.Arguments = "中控管理";

            Process.Start(startInfo);
        }

        /// <summary>
        /// Starts the service as soon as the window loads, because tcpServer is still null at this
        /// point.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            runTypeBtn_Click(sender, e);
        }



        /// <summary>
        /// Makes up to three attempts and sleeps 3 s after each failed one. For example, fail,
        /// fail, succeed logs two red lines, takes about 6 s and returns true. Three failures take
        /// about 9 s and return false.
        /// </summary>
        private bool SendCode(string MLMC, string code, string IP, string BXBH)
        {
            for (int i = 0; i < 3; i++)
            {
                bool boo = TcpUtil.SendCode(IP, code);
                if (boo)
                {
                    WriteLog("成功向" + BXBH + "包厢发送中控命令[" + MLMC + "]: " + code, true);
                    return true;
                }
                else
                {
                    WriteLog(BXBH + "包厢发送中控命令[" + MLMC + "]出现异常", false);
                }
                Thread.Sleep(3000);
            }

            return false;
        }



        /// <summary>
        /// Shows the login form modally and disposes it once it closes.
        /// </summary>
        private void webSqBtn_Click(object sender, EventArgs e)
        {
            LoginForm loginForm = new LoginForm();
            loginForm.ShowDialog();
            loginForm.Dispose();
        }

        private void bxxxBtn_Click(object sender, EventArgs e)
        {
            BxxxGlForm bxxxGlForm = new BxxxGlForm();
            bxxxGlForm.ShowDialog();
            bxxxGlForm.Dispose();
        }
    }
}
