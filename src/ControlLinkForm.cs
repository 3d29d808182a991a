/*
 * Lists every enabled room with its controller IP and keeps pinging those IPs from a dedicated
 * thread until the form closes. Each round re-sorts the grid, pings every row, and writes the
 * round-trip time or "超时" into a YC column added to the bound table. Timed-out rows turn red and
 * start an alarm sound. The pause between rounds is read from an INI file, and 3000 ms is written
 * back when it cannot be read.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Media;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using 金回中控服务系统.src;
using 金回中控服务系统.sqlUtil;

namespace 金回中控服务系统
{
    /// <summary>
    /// 中控连接测试窗体
    /// </summary>
    public partial class ControlLinkForm : Form
    {
        
        /// <summary>
        /// Bound to the grid; filled by getBxxx before the ping thread starts, then updated only
        /// inside Invoke.
        /// </summary>
        private DataTable dt;
        /// <summary>
        /// A foreground thread started in Load and aborted in FormClosing.
        /// </summary>
        private Thread linkThread;

        public ControlLinkForm()
        {
            InitializeComponent();
            Thread.CurrentThread.IsBackground = true;
            // The ping thread hands its grid and bound table work to the form's own thread (Invoke).
            Control.CheckForIllegalCrossThreadCalls = false;
            dgv.Columns[0].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgv.Columns[1].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgv.Columns[2].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

        }
        /// <summary>
        /// 窗体加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlLinkForm_Load(object sender, EventArgs e)
        {
            // The table must exist before the thread starts iterating dt.Rows.
            getBxxx();
            this.linkThread = new Thread(linkTest);
            this.linkThread.Name = "测试中控";
            this.linkThread.Start();
        }

        /// <summary>
        /// 获取包厢信息
        /// </summary>
        private void getBxxx()
        {
            String sql = "SELECT BXBH,ZKIP FROM BXXX WHERE BXZT = '启用'";
            dt = ZkSqlServer.GetDataTable( sql); //数据库连接
            // Not part of the query; holds the latest ping result, and the designer's YC column
            // binds to it by name.
            dt.Columns.Add("YC", typeof(string));
            dgv.DataSource = dt;
        }

        /// <summary>
        /// 测试中控线程方法
        /// </summary>
        private void linkTest()
        {
            Invoke(new Action(() =>
            {
                dgv.ClearSelection();
                this.BringToFront();
            }));
            // Delay before the first round.
            Thread.Sleep(3000);
            int Interval = 3000;
            try
            {
                // A missing or non-numeric value throws, so the default is written back and
                // Interval stays 3000.
                Interval = Int32.Parse(new IniService().IniReadValue("金回中控服务系统", "中控连接测试间隔"));
            }
            catch (Exception)
            {
                new IniService().IniWriteValue("金回中控服务系统", "中控连接测试间隔", "3000");
            }
            while (true)
            {
                // An exception ends the current round, and the next round starts after Interval.
                try
                {
                    Invoke(new Action(() =>
                    {
                        dgv.ClearSelection();
                        // The sort is textual and only reorders the view, e.g. "9 ms" lists above
                        // "10 ms"; the loop below still walks dt.Rows in table order.
                        dgv.Sort(dgv.Columns[2], ListSortDirection.Descending);//排序
                    }));
                    foreach (DataRow row in dt.Rows)
                    {
                        // A null ZKIP is passed as "", which Ping rejects with
                        // ArgumentNullException; sendPing logs it and the row shows "超时".
                        string[] result = sendPing(row["ZKIP"]?.ToString() ?? "");
                        Invoke(new Action(() =>
                        {
                            // Any ping that did not succeed (no latency) marks the row "超时" and
                            // sounds the alarm. A success writes result[2].
                            if (result[2] == null)
                            {
                                row["YC"] = "超时";
                                // Every timeout starts its own sound thread, so several dead
                                // controllers in one round each trigger the alarm.
                                new Thread(playMusic).Start();
                            }
                            else
                            {
                                row["YC"] = result[2];
                            }
                            // Recolors the whole grid after every update, because sorted grid
                            // positions differ from table order.
                            setZkIpColor();
                        }));
                    }
                    Invoke(new Action(() =>
                    {
                        dgv.FirstDisplayedScrollingRowIndex = 0; // 滚动到第一行
                        dgv.ClearSelection();
                    }));
                    Thread.Sleep(Interval);
                }
                catch (Exception)
                {
                    Thread.Sleep(Interval);
                }
            }
        }

        /// <summary>
        /// 播放提示音
        /// 只针对中控无响应时
        /// </summary>
        private void playMusic()
        {
            try
            {
                SoundPlayer player = new SoundPlayer();
                // Expects music.wav in the application folder; only a missing file is caught.
                player.SoundLocation =AppDomain.CurrentDomain.BaseDirectory + "music.wav"; // 要播放的音频文件路径
                player.Load();
                player.Play();
            }
            catch (System.IO.FileNotFoundException e)
            {
                Log.Write("中控状态管理", "播放提示音异常：" + e.Message);
            }
        }

        private void setZkIpColor()
        {
            foreach (DataGridViewRow row in dgv.Rows)
            {
                // Rows not yet pinged hold DBNull, whose text is "", so they stay black.
                if(row.Cells["YC"].Value.ToString().Equals("超时"))
                {
                    row.DefaultCellStyle.ForeColor = Color.Red;
                }
                else
                {
                    row.DefaultCellStyle.ForeColor = Color.Black;
                }
            }
        }

        /// <summary>
        /// 发送ping请求检测中控存活
        /// </summary>
        /// <param name="ip">中控ip</param>
        /// <returns></returns>
        private string[] sendPing(string ip)
        {
            // [0] holds the IP and [1] the status name. [2] is set to "N ms" only on success. All
            // three stay null if an exception is caught (an address that cannot be resolved or
            // reached can also come as SocketException).
            string[] result = new string[3];
            Ping pingClient = new Ping();
            try
            {
                // Up to two tries, each with a 100 ms timeout and a 50 ms pause between. Example:
                // TimedOut, then Success at 12 ms gives [ip, "Success", "12 ms"]; two failures
                // give [ip, "TimedOut", null].
                PingReply reply = pingClient.Send(ip, 100);
                if (!reply.Status.Equals(IPStatus.Success))
                {
                    Thread.Sleep(50);
                    reply = pingClient.Send(ip, 100);
                    if (!reply.Status.Equals(IPStatus.Success))
                    {
                        result[0] = ip;
                        result[1] = reply.Status.ToString();
                    }
                }
                if (reply.Status.Equals(IPStatus.Success))
                {
                    result[0] = ip;
                    result[1] = reply.Status.ToString();
                    result[2] = string.Format("{0} ms", reply.RoundtripTime);
                }
                
            }
            catch (PingException pingExp)
            {
                Log.Write("中控状态管理err", ip + "Ping过程中出现的异常" + pingExp.Message);
            }
            catch (ArgumentNullException pingExp)
            {
                Log.Write("中控状态管理err", ip + "中控ip不能为空" + pingExp.Message);
            }
            catch (SocketException pingExp)
            {
                Log.Write("中控状态管理err", ip + "Ping过程中出现的异常" + pingExp.Message);
            }
            // Reached after the three handled exception types too; any other exception skips it
            // and reaches linkTest's catch.
            pingClient.Dispose();
            return result;
        }

        /// <summary>
        /// 关闭当前窗口线程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlLinkForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The ping loop has no exit, and the thread is not marked background, so without this
            // it would keep running after the form closes.
            this.linkThread.Abort();
        }


    }
}
