/*
 * Builds a list of command codes and sends it over TCP to the controller of every checked room in
 * the grid passed in through Tag. The list comes from two sources: every command linked to a
 * chosen room state, or one command at a time from a list filtered by command type. Each combo box
 * is bound to a table whose first row is a "-1" placeholder, and the handlers treat "-1" as
 * nothing chosen. On send, a background task starts one thread per checked room and joins them
 * all. Each thread sends the codes in grid order, and the threads share one lock to step a common
 * progress bar.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using 金回中控服务系统.ben;
using 金回中控服务系统.src;
using 金回中控服务系统.sqlUtil;

namespace 金回中控服务系统
{
    public partial class CodeSendForm : Form
    {
        /// <summary>
        /// Static, so one lock is shared by every room thread of a send and by any other open
        /// instance of this form. It guards the progress step and percent label.
        /// </summary>
        private static object _lockObject = new object();
        /// <summary>
        /// Set only in Load from Tag; sendBtn_Click reads its XZ, BXBH and ZKIP cells to pick
        /// target rooms.
        /// </summary>
        private DataGridView bxlbDgv;

        public CodeSendForm()
        {
            InitializeComponent();
            // This switch is static and covers every control in the process; the send task and
            // room threads below write the progress bar and labels directly.
            Control.CheckForIllegalCrossThreadCalls = false;
            Thread.CurrentThread.IsBackground = true;
        }

        private void CodeSendForm_Load(object sender, EventArgs e)
        {
            if (this.Tag != null)
            {
                bxlbDgv = this.Tag as DataGridView;
            }
            else
            {
                MessageBox.Show("请先选择包厢", "异常提示");
                this.Close();
            }
            // Order matters: getMllx must bind the type combo before getMldm reads its
            // SelectedValue to build the filter.
            getBxzt();
            getMllx();
            getMldm();
        }

        #region 加载下拉选项框

        private void getMldm()
        {
            // "-1" is the placeholder ID, meaning no type filter. Example: a type named A with ID
            // 5 adds "and LXID = @LXID" with value 5, and the placeholder reads "选择A命令".
            String lxid = lxComboBox.SelectedValue.ToString();
            String mlmc = "选择命令";
            String sql = "SELECT MLMC,DM FROM MLDM WHERE 1 = 1";
            List<SqlParameter> paras = new List<SqlParameter>();
            if (!lxid.Equals("-1") )
            {
                sql += " and LXID = @LXID";
                paras.Add(new SqlParameter("@LXID", lxid));
                mlmc = "选择" + lxComboBox.Text + "命令";
            }
            sql += " ORDER BY MLMC";
            DataTable dt = ZkSqlServer.GetDataTable( sql, paras.ToArray());

            DataRow dr;
            dr = dt.NewRow();
            dr["DM"] = "-1";
            dr["MLMC"] = mlmc;
            // The placeholder goes first, so it is the selected item right after binding and both
            // add handlers see "-1" until the user picks something.
            dt.Rows.InsertAt(dr, 0);// 这里的0就表示插入的行位置

            mlComboBox.DataSource = dt;
            mlComboBox.DisplayMember = "MLMC";
            mlComboBox.ValueMember = "DM";
        }

        private void getMllx()
        {
            String sql = "select ID,LXMC from MLLX";
            DataTable dt = ZkSqlServer.GetDataTable( sql);

            DataRow dr;
            dr = dt.NewRow();
            dr["ID"] = "-1";
            dr["LXMC"] = "选择类型";
            dt.Rows.InsertAt(dr, 0);// 这里的0就表示插入的行位置

            lxComboBox.DataSource = dt;
            lxComboBox.DisplayMember = "LXMC";
            lxComboBox.ValueMember = "ID";
        }

        private void getBxzt()
        {
            // Only states with a non-empty ZTBH are offered.
            String sql = "select ID,ZTMC from BXZT WHERE ZTBH IS NOT NULL AND ZTBH <> ''";
            DataTable dt = ZkSqlServer.GetDataTable( sql);

            DataRow dr;
            dr = dt.NewRow();
            dr["ID"] = "-1";
            dr["ZTMC"] = "选择包厢状态";
            dt.Rows.InsertAt(dr, 0);// 这里的0就表示插入的行位置

            ztComboBox.DataSource = dt;
            ztComboBox.DisplayMember = "ZTMC";
            ztComboBox.ValueMember = "ID";
        }
        #endregion

        /// <summary>
        /// 命令类型选中后事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lxComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            getMldm();
        }

        /// <summary>
        /// 添加按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ztAddBtn_Click(object sender, EventArgs e)
        {
            msgLabel.Text = "";
            String ztid = ztComboBox.SelectedValue.ToString();
            if (ztid.Equals("-1") )
            {
                msgLabel.Text ="请选择要添加的状态名称";
                return;
            }
            // Appends, in SX order, every command linked to the chosen state; rows already in the
            // grid stay. Through the LEFT JOIN, a link whose MLID matches no MLDM row adds a row
            // with empty name and code.
            String sql = "SELECT B.MLMC,B.DM FROM ZTML A LEFT JOIN MLDM B ON A.MLID = B.ID WHERE A.ZTID = @ZTID ORDER BY A.SX";
            DataTable dt = ZkSqlServer.GetDataTable( sql, new SqlParameter("@ZTID", ztid));

            foreach (DataRow row in dt.Rows)
            {
                codeDgv.Rows.Add(row["MLMC"], row["DM"]);
            }
            // Leaves nothing selected, so the remove button acts only on rows the user picks
            // afterwards.
            codeDgv.ClearSelection();
        }

        /// <summary>
        /// 清除按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void allDelBtn_Click(object sender, EventArgs e)
        {
            codeDgv.Rows.Clear();
        }

        /// <summary>
        /// 移除按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void delBtn_Click(object sender, EventArgs e)
        {
            // With FullRowSelect every selection is made of whole rows, and each selected row is
            // removed.
            DataGridViewSelectedRowCollection selectedRowCollection =  codeDgv.SelectedRows;
            foreach (DataGridViewRow selectedRow in selectedRowCollection)
            {
                codeDgv.Rows.Remove(selectedRow);
            }
            codeDgv.ClearSelection();
        }

        /// <summary>
        /// 命令添加按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mlAddBtn_Click(object sender, EventArgs e)
        {
            msgLabel.Text = "";
            String dm = mlComboBox.SelectedValue.ToString();
            String mlmc = mlComboBox.Text;
            if (dm.Equals("-1") )
            {
                // The placeholder text forms the hint, e.g. "选择命令" becomes "请选择命令".
                msgLabel.Text = "请" + mlComboBox.Text;
                return;
            }
            codeDgv.Rows.Add(mlmc, dm);
            codeDgv.ClearSelection();
        }

        /// <summary>
        /// 取消按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cancelBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 发送按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sendBtn_Click(object sender, EventArgs e)
        {
            // Stays disabled until every room thread has finished, so a second send cannot start
            // while one is running.
            sendBtn.Enabled = false;

            // Runs off the UI thread so the Join calls below do not freeze the form.
            Task.Run(() =>
            {
                List<BxxxBean> bxlb = new List<BxxxBean>();
                foreach (DataGridViewRow row in bxlbDgv.Rows)
                {
                    // Only rooms whose XZ cell text is "True" (a checked box bound to a bool)
                    // receive the commands.
                    if (row.Cells["XZ"].Value.ToString().Equals("True") )
                    {
                        BxxxBean bean = new BxxxBean();
                        bean.BXBH = (string)row.Cells["BXBH"].Value;
                        bean.ZKIP = (string)row.Cells["ZKIP"].Value;
                        bxlb.Add(bean);
                    }
                }
                int zls = codeDgv.Rows.Count;

                this.jdt.Minimum = 0;
                // One step per successfully sent code per room, e.g. 2 checked rooms × 3 codes
                // gives Maximum 6.
                this.jdt.Maximum = bxlb.Count * zls;
                this.jdt.Value = 0;
                this.jdt.Step = 1;
                List<Thread> bxls = new List<Thread>();
                foreach (BxxxBean row in bxlb)
                {
                    // Each room gets its own thread; the foreach variable is fresh each iteration,
                    // so every lambda keeps its own room number and IP.
                    Thread t = new Thread(() => codeThread(row.BXBH, row.ZKIP));
                    t.Name = row.BXBH;
                    t.Start();
                    bxls.Add(t);
                }
                // Waits for every room so the reset below happens only after all sends end.
                foreach (Thread t in bxls)
                {
                    t.Join();
                }

               

                sendBtn.Enabled = true;
                // If a room stopped on a failure, the bar may not have reached Maximum before this
                // reset.
                this.jdt.Value = 0;
                this.jdtLabel.Text = "完成";
            });

        }

        /// <summary>
        /// 发送命令多线程
        /// </summary>
        /// <param name="bxbh"> 向哪个包厢发送命令</param>
        /// <param name="ip">向哪个中控发送命令</param>
        private void codeThread(String bxbh, String ip)
        {
            // Codes go out in grid order, one TCP send each to this room's controller IP.
            foreach (DataGridViewRow row in codeDgv.Rows)
            {
                string code = (string)row.Cells["CODE"].Value;
                bool sent = TcpUtil.SendCode(ip, code);
                if (sent)
                {
                    Log.Write("中控状态管理", "中控状态管理工具：" + bxbh + "成功发送" + code);
                    lock (_lockObject)
                    {
                        jdt.PerformStep();
                        // Example: 3 of 6 steps gives 0.5, shown as "50%"; 1 of 4 gives 0.25,
                        // shown as "25%".
                        double percent = (double)jdt.Value / jdt.Maximum;
                        percent = Math.Round(percent, 2);
                        jdtLabel.Text = String.Format("{0}%", percent * 100);
                    }
                    
                }
                else
                {
                    this.msgLabel.Text = bxbh + "发送"  + code + "失败";
                    Log.Write("中控状态管理", "中控状态管理工具：" + bxbh + "发送" + code + "失败");
                    // Skips the remaining codes for this room only; the other room threads go on,
                    // and msgLabel shows the latest failure.
                    break;
                }
            }
        }

    }
}
