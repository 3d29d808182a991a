/*
 * Edits room states in BXZT and, for the selected state, the ordered commands stored in ZTML.
 * Loading fills the type combo, then the command combo filtered by that type, then the state grid,
 * whose refresh also reloads the command grid. Choosing a state reloads its commands, and choosing
 * a type reloads the command choices. Every insert, update or delete goes through ZkSqlServer and
 * is followed by a reload of the affected grid, so the grids show the database state rather than
 * local edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using 金回中控服务系统.ben;
using 金回中控服务系统.sqlUtil;

namespace 金回中控服务系统
{
    /// <summary>
    /// 状态命令管理：包厢状态（BXZT）和每个状态按顺序发送的命令（ZTML）
    /// </summary>
    public class ZtmlForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private DataGridView ztDgv;
        private DataGridViewTextBoxColumn ZTBH;
        private DataGridViewTextBoxColumn ZTMC;
        private Label label1;
        private TextBox ztbhText;
        private Label label2;
        private TextBox ztmcText;
        private Button ztAddBtn;
        private Button ztDelBtn;
        private GroupBox groupBox2;
        private DataGridView mlDgv;
        private DataGridViewTextBoxColumn SX;
        private DataGridViewTextBoxColumn MLMC;
        private DataGridViewTextBoxColumn DM;
        private DataGridViewTextBoxColumn LXMC;
        private DataGridViewTextBoxColumn SJ;
        private Label label3;
        private ComboBox lxComboBox;
        private ComboBox mlComboBox;
        private Label label4;
        private TextBox sxText;
        private Label label5;
        private TextBox sjText;
        private Button mlAddBtn;
        private Button mlUpdateBtn;
        private Button mlDelBtn;

        public ZtmlForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters: getMldm reads lxComboBox.SelectedValue, so getMllx must bind the type
        /// list first. Right after binding, the placeholder is selected, so the first command query
        /// runs with LXID "-1".
        /// </summary>
        private void ZtmlForm_Load(object sender, EventArgs e)
        {
            getMllx();
            getMldm();
            getBxzt();
        }

        /// <summary>
        /// Rebinding the grid may raise SelectionChanged, but getZtml is also called directly so
        /// the command grid is refreshed even when the state list comes back empty.
        /// </summary>
        private void getBxzt()
        {
            string sql = "SELECT ID,ZTBH,ZTMC FROM BXZT ORDER BY ZTBH";
            ztDgv.DataSource = ZkSqlServer.GetDataTable(sql);
            getZtml();
        }

        /// <summary>
        /// 选中状态的命令列表，按顺序排列
        /// </summary>
        private void getZtml()
        {
            // With no current state row the grid is bound to an empty list, which clears it, for
            // example after the last state is deleted.
            List<MldmBean> list = new List<MldmBean>();
            if (ztDgv.CurrentRow != null)
            {
                // The LEFT JOINs keep a ZTML row even when its command, state or type row is gone.
                // Those names then read as DBNull, and ToString turns them into empty strings.
                string sql = "SELECT A.ID ZTMLID,A.ZTID,C.ZTMC,A.MLID,B.MLMC,B.DM,A.LXID,D.LXMC,A.SX,A.SJ FROM ZTML A LEFT JOIN MLDM B ON A.MLID = B.ID LEFT JOIN BXZT C ON A.ZTID = C.ID LEFT JOIN MLLX D ON A.LXID = D.ID WHERE A.ZTID = @ZTID ORDER BY A.SX";
                using (SqlDataReader reader = ZkSqlServer.ExecuteReader(sql, new SqlParameter("@ZTID", getZtid())))
                {
                    while (reader.Read())
                    {
                        MldmBean bean = new MldmBean();
                        bean.ZTMLID = reader["ZTMLID"].ToString();
                        bean.ZTID = reader["ZTID"].ToString();
                        bean.ZTMC = reader["ZTMC"].ToString();
                        bean.MLID = reader["MLID"].ToString();
                        bean.MLMC = reader["MLMC"].ToString();
                        bean.DM = reader["DM"].ToString();
                        bean.LXID = reader["LXID"].ToString();
                        bean.LXMC = reader["LXMC"].ToString();
                        bean.SX = reader["SX"].ToString();
                        bean.SJ = reader["SJ"].ToString();
                        list.Add(bean);
                    }
                }
            }
            // A plain List raises no change notifications, so each change reloads and rebinds
            // instead of editing the list in place.
            mlDgv.DataSource = list;
            // Nothing is left preselected, so update and remove work only after the user clicks a
            // row.
            mlDgv.ClearSelection();
        }

        private string getZtid()
        {
            // Callers must ensure CurrentRow is not null. The value returned is the BXZT ID
            // column, not the displayed status number.
            return ((DataRowView)ztDgv.CurrentRow.DataBoundItem)["ID"].ToString();
        }

        private void getMllx()
        {
            string sql = "select ID,LXMC from MLLX";
            DataTable dt = ZkSqlServer.GetDataTable(sql);
            // A placeholder row with ID "-1" at index 0 makes the list start on a prompt; the add
            // handler rejects "-1".
            DataRow dr = dt.NewRow();
            dr["ID"] = "-1";
            dr["LXMC"] = "选择类型";
            dt.Rows.InsertAt(dr, 0);
            lxComboBox.DataSource = dt;
            lxComboBox.DisplayMember = "LXMC";
            lxComboBox.ValueMember = "ID";
        }

        /// <summary>
        /// 选中类型的命令
        /// </summary>
        private void getMldm()
        {
            string sql = "SELECT ID,MLMC FROM MLDM WHERE LXID = @LXID ORDER BY MLMC";
            // While the type placeholder is selected, this passes "-1". Each call also resets the
            // command combo to its own placeholder.
            DataTable dt = ZkSqlServer.GetDataTable(sql, new SqlParameter("@LXID", lxComboBox.SelectedValue.ToString()));
            DataRow dr = dt.NewRow();
            dr["ID"] = "-1";
            dr["MLMC"] = "选择命令";
            dt.Rows.InsertAt(dr, 0);
            mlComboBox.DataSource = dt;
            mlComboBox.DisplayMember = "MLMC";
            mlComboBox.ValueMember = "ID";
        }

        /// <summary>
        /// This event fires only for user choices, so binding the type list during load does not
        /// trigger an extra command reload.
        /// </summary>
        private void lxComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            getMldm();
        }

        private void ztDgv_SelectionChanged(object sender, EventArgs e)
        {
            getZtml();
        }

        private void mlDgv_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the column header give RowIndex -1 and are ignored.
            if (e.RowIndex < 0)
            {
                return;
            }
            // Copies the row's order and time into the edit boxes, where the update button reads
            // them back.
            MldmBean bean = (MldmBean)mlDgv.Rows[e.RowIndex].DataBoundItem;
            sxText.Text = bean.SX;
            sjText.Text = bean.SJ;
        }

        //添加状态
        private void ztAddBtn_Click(object sender, EventArgs e)
        {
            // Both values are trimmed before the check and the insert, so input of only spaces is
            // rejected.
            if (ztbhText.Text.Trim() == "")
            {
                MessageBox.Show("状态编号不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (ztmcText.Text.Trim() == "")
            {
                MessageBox.Show("状态名称不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            string sql = "INSERT INTO BXZT (ZTBH,ZTMC) VALUES (@ZTBH,@ZTMC)";
            ZkSqlServer.ExecuteNonQuery(sql, new SqlParameter("@ZTBH", ztbhText.Text.Trim()), new SqlParameter("@ZTMC", ztmcText.Text.Trim()));
            ztbhText.Text = "";
            ztmcText.Text = "";
            // Reloading shows the new state in ZTBH order and refreshes the command grid.
            getBxzt();
        }

        //删除状态和它的命令
        private void ztDelBtn_Click(object sender, EventArgs e)
        {
            if (ztDgv.CurrentRow == null)
            {
                MessageBox.Show("请选择要删除的状态", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (MessageBox.Show("确定要删除状态[" + ztDgv.CurrentRow.Cells["ZTMC"].Value + "]和它的命令吗?", "删除提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            // The ID is read before any delete. ZTML rows go first so that no command row is left
            // pointing at a removed state.
            string ztid = getZtid();
            ZkSqlServer.ExecuteNonQuery("DELETE FROM ZTML WHERE ZTID = @ZTID", new SqlParameter("@ZTID", ztid));
            ZkSqlServer.ExecuteNonQuery("DELETE FROM BXZT WHERE ID = @ID", new SqlParameter("@ID", ztid));
            getBxzt();
        }

        /// <summary>
        /// 顺序和时间都必须填写
        /// </summary>
        private bool checkSxSj()
        {
            // Only emptiness is checked here; the digits-only limit comes from numText_KeyPress on
            // both boxes.
            if (sxText.Text == "")
            {
                MessageBox.Show("顺序不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            if (sjText.Text == "")
            {
                MessageBox.Show("时间不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }

        //添加命令
        private void mlAddBtn_Click(object sender, EventArgs e)
        {
            if (ztDgv.CurrentRow == null)
            {
                MessageBox.Show("请选择状态", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // SelectedValue is null when the combo has no items, and "-1" means the placeholder is
            // still chosen.
            if (mlComboBox.SelectedValue == null || mlComboBox.SelectedValue.ToString() == "-1")
            {
                MessageBox.Show("请选择命令", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (!checkSxSj())
            {
                return;
            }
            // LXID comes from the type combo, which is the type the command list was filtered by
            // when the user last changed it.
            string sql = "INSERT INTO ZTML (ZTID,MLID,LXID,SX,SJ) VALUES (@ZTID,@MLID,@LXID,@SX,@SJ)";
            SqlParameter[] parameters =
            {
                new SqlParameter("@ZTID", getZtid()),
                new SqlParameter("@MLID", mlComboBox.SelectedValue.ToString()),
                new SqlParameter("@LXID", lxComboBox.SelectedValue.ToString()),
                new SqlParameter("@SX", sxText.Text),
                new SqlParameter("@SJ", sjText.Text)
            };
            ZkSqlServer.ExecuteNonQuery(sql, parameters);
            getZtml();
        }

        //修改选中命令的顺序和时间
        private void mlUpdateBtn_Click(object sender, EventArgs e)
        {
            // A selected row is required because the update targets that row's ZTMLID, not
            // whatever the edit boxes hold.
            if (mlDgv.SelectedRows.Count == 0)
            {
                MessageBox.Show("请选择要修改的命令", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (!checkSxSj())
            {
                return;
            }
            // MultiSelect is false, so index 0 is the only selected row.
            MldmBean bean = (MldmBean)mlDgv.SelectedRows[0].DataBoundItem;
            string sql = "UPDATE ZTML SET SX = @SX,SJ = @SJ WHERE ID = @ID";
            // Only order and time change; the command and type of the row stay as they were.
            ZkSqlServer.ExecuteNonQuery(sql, new SqlParameter("@SX", sxText.Text), new SqlParameter("@SJ", sjText.Text), new SqlParameter("@ID", bean.ZTMLID));
            getZtml();
        }

        //移除选中命令
        private void mlDelBtn_Click(object sender, EventArgs e)
        {
            if (mlDgv.SelectedRows.Count == 0)
            {
                MessageBox.Show("请选择要移除的命令", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            MldmBean bean = (MldmBean)mlDgv.SelectedRows[0].DataBoundItem;
            // Only the ZTML link is removed; the command itself in MLDM is left in place.
            ZkSqlServer.ExecuteNonQuery("DELETE FROM ZTML WHERE ID = @ID", new SqlParameter("@ID", bean.ZTMLID));
            getZtml();
        }

        //只能输入数字
        private void numText_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters such as Backspace pass, so digits can still be erased. For
            // example, typing "a" is swallowed while "5" and Backspace go through.
            if (!Char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Frees designer-held components before the base form releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Column DataPropertyName values must match the SQL column names and MldmBean property
        /// names. AutoGenerateColumns is off, so only these columns appear, and the query fields
        /// ID, ZTID, MLID and LXID stay hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.ztDgv = new DataGridView();
            this.ZTBH = new DataGridViewTextBoxColumn();
            this.ZTMC = new DataGridViewTextBoxColumn();
            this.label1 = new Label();
            this.ztbhText = new TextBox();
            this.label2 = new Label();
            this.ztmcText = new TextBox();
            this.ztAddBtn = new Button();
            this.ztDelBtn = new Button();
            this.groupBox2 = new GroupBox();
            this.mlDgv = new DataGridView();
            this.SX = new DataGridViewTextBoxColumn();
            this.MLMC = new DataGridViewTextBoxColumn();
            this.DM = new DataGridViewTextBoxColumn();
            this.LXMC = new DataGridViewTextBoxColumn();
            this.SJ = new DataGridViewTextBoxColumn();
            this.label3 = new Label();
            this.lxComboBox = new ComboBox();
            this.mlComboBox = new ComboBox();
            this.label4 = new Label();
            this.sxText = new TextBox();
            this.label5 = new Label();
            this.sjText = new TextBox();
            this.mlAddBtn = new Button();
            this.mlUpdateBtn = new Button();
            this.mlDelBtn = new Button();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)this.ztDgv).BeginInit();
            this.groupBox2.SuspendLayout();
            ((ISupportInitialize)this.mlDgv).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.groupBox1.Controls.Add(this.ztDgv);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.ztbhText);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.ztmcText);
            this.groupBox1.Controls.Add(this.ztAddBtn);
            this.groupBox1.Controls.Add(this.ztDelBtn);
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(300, 560);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "包厢状态";
            // 
            // ztDgv
            // 
            this.ztDgv.AllowUserToAddRows = false;
            this.ztDgv.AllowUserToResizeRows = false;
            this.ztDgv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ztDgv.AutoGenerateColumns = false;
            this.ztDgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.ztDgv.BackgroundColor = SystemColors.Control;
            this.ztDgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ztDgv.Columns.AddRange(new DataGridViewColumn[] {
                this.ZTBH,
                this.ZTMC});
            this.ztDgv.Location = new Point(6, 24);
            this.ztDgv.MultiSelect = false;
            this.ztDgv.Name = "ztDgv";
            this.ztDgv.ReadOnly = true;
            this.ztDgv.RowHeadersVisible = false;
            this.ztDgv.RowHeadersWidth = 51;
            this.ztDgv.RowTemplate.Height = 27;
            this.ztDgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.ztDgv.Size = new Size(288, 400);
            this.ztDgv.TabIndex = 1;
            this.ztDgv.SelectionChanged += new EventHandler(this.ztDgv_SelectionChanged);
            // 
            // ZTBH
            // 
            this.ZTBH.DataPropertyName = "ZTBH";
            this.ZTBH.FillWeight = 40F;
            this.ZTBH.HeaderText = "状态编号";
            this.ZTBH.Name = "ZTBH";
            // 
            // ZTMC
            // 
            this.ZTMC.DataPropertyName = "ZTMC";
            this.ZTMC.FillWeight = 60F;
            this.ZTMC.HeaderText = "状态名称";
            this.ZTMC.Name = "ZTMC";
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 438);
            this.label1.Name = "label1";
            this.label1.Size = new Size(82, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "状态编号：";
            // 
            // ztbhText
            // 
            this.ztbhText.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ztbhText.Location = new Point(94, 435);
            this.ztbhText.Name = "ztbhText";
            this.ztbhText.Size = new Size(200, 25);
            this.ztbhText.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(6, 474);
            this.label2.Name = "label2";
            this.label2.Size = new Size(82, 15);
            this.label2.TabIndex = 4;
            this.label2.Text = "状态名称：";
            // 
            // ztmcText
            // 
            this.ztmcText.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ztmcText.Location = new Point(94, 471);
            this.ztmcText.Name = "ztmcText";
            this.ztmcText.Size = new Size(200, 25);
            this.ztmcText.TabIndex = 5;
            // 
            // ztAddBtn
            // 
            this.ztAddBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ztAddBtn.Location = new Point(6, 510);
            this.ztAddBtn.Name = "ztAddBtn";
            this.ztAddBtn.Size = new Size(135, 36);
            this.ztAddBtn.TabIndex = 6;
            this.ztAddBtn.Text = "添加状态";
            this.ztAddBtn.UseVisualStyleBackColor = true;
            this.ztAddBtn.Click += new EventHandler(this.ztAddBtn_Click);
            // 
            // ztDelBtn
            // 
            this.ztDelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ztDelBtn.Location = new Point(159, 510);
            this.ztDelBtn.Name = "ztDelBtn";
            this.ztDelBtn.Size = new Size(135, 36);
            this.ztDelBtn.TabIndex = 7;
            this.ztDelBtn.Text = "删除状态";
            this.ztDelBtn.UseVisualStyleBackColor = true;
            this.ztDelBtn.Click += new EventHandler(this.ztDelBtn_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox2.Controls.Add(this.mlDgv);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.lxComboBox);
            this.groupBox2.Controls.Add(this.mlComboBox);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.sxText);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.sjText);
            this.groupBox2.Controls.Add(this.mlAddBtn);
            this.groupBox2.Controls.Add(this.mlUpdateBtn);
            this.groupBox2.Controls.Add(this.mlDelBtn);
            this.groupBox2.Location = new Point(318, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(670, 560);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "状态命令";
            // 
            // mlDgv
            // 
            this.mlDgv.AllowUserToAddRows = false;
            this.mlDgv.AllowUserToResizeRows = false;
            this.mlDgv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.mlDgv.AutoGenerateColumns = false;
            this.mlDgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.mlDgv.BackgroundColor = SystemColors.Control;
            this.mlDgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mlDgv.Columns.AddRange(new DataGridViewColumn[] {
                this.SX,
                this.MLMC,
                this.DM,
                this.LXMC,
                this.SJ});
            this.mlDgv.Location = new Point(6, 24);
            this.mlDgv.MultiSelect = false;
            this.mlDgv.Name = "mlDgv";
            this.mlDgv.ReadOnly = true;
            this.mlDgv.RowHeadersVisible = false;
            this.mlDgv.RowHeadersWidth = 51;
            this.mlDgv.RowTemplate.Height = 27;
            this.mlDgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.mlDgv.Size = new Size(658, 436);
            this.mlDgv.TabIndex = 9;
            this.mlDgv.CellClick += new DataGridViewCellEventHandler(this.mlDgv_CellClick);
            // 
            // SX
            // 
            this.SX.DataPropertyName = "SX";
            this.SX.FillWeight = 10F;
            this.SX.HeaderText = "顺序";
            this.SX.Name = "SX";
            // 
            // MLMC
            // 
            this.MLMC.DataPropertyName = "MLMC";
            this.MLMC.FillWeight = 25F;
            this.MLMC.HeaderText = "命令名称";
            this.MLMC.Name = "MLMC";
            // 
            // DM
            // 
            this.DM.DataPropertyName = "DM";
            this.DM.FillWeight = 40F;
            this.DM.HeaderText = "代码";
            this.DM.Name = "DM";
            // 
            // LXMC
            // 
            this.LXMC.DataPropertyName = "LXMC";
            this.LXMC.FillWeight = 15F;
            this.LXMC.HeaderText = "类型";
            this.LXMC.Name = "LXMC";
            // 
            // SJ
            // 
            this.SJ.DataPropertyName = "SJ";
            this.SJ.FillWeight = 10F;
            this.SJ.HeaderText = "时间";
            this.SJ.Name = "SJ";
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(6, 474);
            this.label3.Name = "label3";
            this.label3.Size = new Size(52, 15);
            this.label3.TabIndex = 10;
            this.label3.Text = "命令：";
            // 
            // lxComboBox
            // 
            this.lxComboBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lxComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.lxComboBox.FormattingEnabled = true;
            this.lxComboBox.Location = new Point(64, 471);
            this.lxComboBox.Name = "lxComboBox";
            this.lxComboBox.Size = new Size(140, 23);
            this.lxComboBox.TabIndex = 11;
            this.lxComboBox.SelectionChangeCommitted += new EventHandler(this.lxComboBox_SelectionChangeCommitted);
            // 
            // mlComboBox
            // 
            this.mlComboBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.mlComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.mlComboBox.FormattingEnabled = true;
            this.mlComboBox.Location = new Point(210, 471);
            this.mlComboBox.Name = "mlComboBox";
            this.mlComboBox.Size = new Size(200, 23);
            this.mlComboBox.TabIndex = 12;
            // 
            // label4
            // 
            this.label4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(420, 474);
            this.label4.Name = "label4";
            this.label4.Size = new Size(52, 15);
            this.label4.TabIndex = 13;
            this.label4.Text = "顺序：";
            // 
            // sxText
            // 
            this.sxText.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.sxText.Location = new Point(474, 471);
            this.sxText.Name = "sxText";
            this.sxText.Size = new Size(60, 25);
            this.sxText.TabIndex = 14;
            this.sxText.KeyPress += new KeyPressEventHandler(this.numText_KeyPress);
            // 
            // label5
            // 
            this.label5.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label5.AutoSize = true;
            this.label5.Location = new Point(540, 474);
            this.label5.Name = "label5";
            this.label5.Size = new Size(52, 15);
            this.label5.TabIndex = 15;
            this.label5.Text = "时间：";
            // 
            // sjText
            // 
            this.sjText.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.sjText.Location = new Point(594, 471);
            this.sjText.Name = "sjText";
            this.sjText.Size = new Size(60, 25);
            this.sjText.TabIndex = 16;
            this.sjText.KeyPress += new KeyPressEventHandler(this.numText_KeyPress);
            // 
            // mlAddBtn
            // 
            this.mlAddBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.mlAddBtn.Location = new Point(6, 510);
            this.mlAddBtn.Name = "mlAddBtn";
            this.mlAddBtn.Size = new Size(135, 36);
            this.mlAddBtn.TabIndex = 17;
            this.mlAddBtn.Text = "添加命令";
            this.mlAddBtn.UseVisualStyleBackColor = true;
            this.mlAddBtn.Click += new EventHandler(this.mlAddBtn_Click);
            // 
            // mlUpdateBtn
            // 
            this.mlUpdateBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.mlUpdateBtn.Location = new Point(147, 510);
            this.mlUpdateBtn.Name = "mlUpdateBtn";
            this.mlUpdateBtn.Size = new Size(135, 36);
            this.mlUpdateBtn.TabIndex = 18;
            this.mlUpdateBtn.Text = "修改顺序时间";
            this.mlUpdateBtn.UseVisualStyleBackColor = true;
            this.mlUpdateBtn.Click += new EventHandler(this.mlUpdateBtn_Click);
            // 
            // mlDelBtn
            // 
            this.mlDelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.mlDelBtn.Location = new Point(288, 510);
            this.mlDelBtn.Name = "mlDelBtn";
            this.mlDelBtn.Size = new Size(135, 36);
            this.mlDelBtn.TabIndex = 19;
            this.mlDelBtn.Text = "移除命令";
            this.mlDelBtn.UseVisualStyleBackColor = true;
            this.mlDelBtn.Click += new EventHandler(this.mlDelBtn_Click);
            // 
            // ZtmlForm
            // 
            this.AutoScaleDimensions = new SizeF(8f, 15f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1000, 584);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "ZtmlForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "状态命令管理";
            this.Load += new EventHandler(this.ZtmlForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)this.ztDgv).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((ISupportInitialize)this.mlDgv).EndInit();
            this.ResumeLayout(false);
        }
    }
}
