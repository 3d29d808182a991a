/*
 * Lists BXXX rows joined to BXZT so the grid shows the ZTMC name, and lets the user add, edit,
 * delete or import them. getBxxx is the single refresh path: every action that changes data ends
 * by calling it, and the add and edit paths also pass it as _ReLoad in the ObjTag given to
 * BxxxAddForm. Editing copies the selected grid row cell by cell into a BxxxBean, so the column
 * Names set in InitializeComponent must match the names read in updateBtn_Click. Import goes
 * through MainForm.getSySqlBxxx and reuses the open MainForm when there is one.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using 金回中控服务系统.ben;
using 金回中控服务系统.sqlUtil;
using 金回中控服务系统.Tag;

namespace 金回中控服务系统
{
    /// <summary>
    /// 包厢信息管理：BXXX的列表，添加、修改、删除和从通娱后台导入
    /// </summary>
    public class BxxxGlForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private Button addBtn;
        private Button updateBtn;
        private Button delBtn;
        private Button importBtn;
        private DataGridView dgv;
        /// <summary>
        /// Each column is bound by DataPropertyName to an alias in the getBxxx SELECT, and its Name
        /// is the key that updateBtn_Click and delBtn_Click use to read cells; ID is hidden but
        /// still holds the row key.
        /// </summary>
        private DataGridViewTextBoxColumn ID;
        private DataGridViewTextBoxColumn OrderNumber;
        private DataGridViewTextBoxColumn BXBH;
        private DataGridViewTextBoxColumn ZTMC;
        private DataGridViewTextBoxColumn BXLX;
        private DataGridViewTextBoxColumn BXWZ;
        private DataGridViewTextBoxColumn QJ;
        private DataGridViewTextBoxColumn ZKIP;
        private DataGridViewTextBoxColumn DGIP;
        private DataGridViewTextBoxColumn SCIP;
        private DataGridViewTextBoxColumn BXZT;

        public BxxxGlForm()
        {
            InitializeComponent();
        }

        private void BxxxGlForm_Load(object sender, EventArgs e)
        {
            getBxxx();
        }

        /// <summary>
        /// Reloads the whole grid from the database. ClearSelection afterwards leaves no row
        /// selected, so after any refresh update and delete ask the user to pick a row again.
        /// </summary>
        private void getBxxx()
        {
            // The LEFT JOIN keeps rooms whose ZTBH has no match in BXZT. For those rows ZTMC comes
            // back as DBNull and shows as an empty cell.
            string sql = "SELECT A.ID,A.OrderNumber,A.BXBH,B.ZTMC,A.BXLX,A.BXWZ,A.QJ,A.ZKIP,A.DGIP,A.SCIP,A.BXZT FROM BXXX A LEFT JOIN BXZT B ON A.ZTBH = B.ZTBH ORDER BY A.OrderNumber";
            DataTable dt = ZkSqlServer.GetDataTable(sql);
            dgv.DataSource = dt;
            dgv.ClearSelection();
        }

        //添加按钮
        private void addBtn_Click(object sender, EventArgs e)
        {
            BxxxAddForm bxxxAddForm = new BxxxAddForm();
            // The add path hands over an empty BxxxBean, while updateBtn_Click hands over one
            // filled from the selected row. Both give getBxxx as _ReLoad.
            bxxxAddForm.Tag = new ObjTag { _Obj = new BxxxBean(), _ReLoad = getBxxx };
            bxxxAddForm.ShowDialog();
            // ShowDialog blocks until the dialog closes, so Dispose is reached only after the user
            // is done with it.
            bxxxAddForm.Dispose();
        }

        //修改按钮
        private void updateBtn_Click(object sender, EventArgs e)
        {
            if (dgv.SelectedRows.Count == 0)
            {
                MessageBox.Show("请选择要修改的包厢", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            DataGridViewRow row = dgv.SelectedRows[0];
            BxxxBean bean = new BxxxBean();
            // Convert.ToString turns a DBNull cell into an empty string instead of throwing; for
            // example, a room with no matching BXZT gets ZTMC = "".
            bean.ID = Convert.ToString(row.Cells["ID"].Value);
            bean.OrderNumber = Convert.ToString(row.Cells["OrderNumber"].Value);
            bean.BXBH = Convert.ToString(row.Cells["BXBH"].Value);
            bean.ZTMC = Convert.ToString(row.Cells["ZTMC"].Value);
            bean.BXLX = Convert.ToString(row.Cells["BXLX"].Value);
            bean.BXWZ = Convert.ToString(row.Cells["BXWZ"].Value);
            bean.QJ = Convert.ToString(row.Cells["QJ"].Value);
            bean.DGIP = Convert.ToString(row.Cells["DGIP"].Value);
            bean.ZKIP = Convert.ToString(row.Cells["ZKIP"].Value);
            bean.SCIP = Convert.ToString(row.Cells["SCIP"].Value);
            bean.BXZT = Convert.ToString(row.Cells["BXZT"].Value);

            BxxxAddForm bxxxAddForm = new BxxxAddForm();
            bxxxAddForm.Tag = new ObjTag { _Obj = bean, _ReLoad = getBxxx };
            bxxxAddForm.ShowDialog();
            bxxxAddForm.Dispose();
        }

        private void dgv_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 when a column header is double-clicked, and Rows[-1] would throw.
            if (e.RowIndex < 0)
            {
                return;
            }
            // Selecting the row first is required because updateBtn_Click reads SelectedRows, not
            // the clicked index; MultiSelect is off, so this replaces any earlier selection.
            dgv.Rows[e.RowIndex].Selected = true;
            updateBtn_Click(sender, e);
        }

        //删除按钮
        private void delBtn_Click(object sender, EventArgs e)
        {
            if (dgv.SelectedRows.Count == 0)
            {
                MessageBox.Show("请选择要删除的包厢", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            DataGridViewRow row = dgv.SelectedRows[0];
            // Nothing is deleted unless the user answers Yes.
            if (MessageBox.Show("确定要删除" + row.Cells["BXBH"].Value + "包厢吗?", "删除提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            string sql = "DELETE FROM BXXX WHERE ID = @ID";
            // Deletion is keyed on the hidden ID column, not on the displayed BXBH.
            ZkSqlServer.ExecuteNonQuery(sql, new SqlParameter("@ID", Convert.ToString(row.Cells["ID"].Value)));
            getBxxx();
        }

        //导入按钮：服务窗口已打开时用它导入，否则用一个不显示的服务窗口，不启动服务
        private void importBtn_Click(object sender, EventArgs e)
        {
            // Application.OpenForms looks the form up by its Name, so this finds the form only
            // when it is named "MainForm".
            MainForm mainForm = Application.OpenForms["MainForm"] as MainForm;
            if (mainForm != null)
            {
                mainForm.getSySqlBxxx();
            }
            else
            {
                // The temporary MainForm is disposed when the using block ends, right after the
                // import call returns.
                using (mainForm = new MainForm())
                {
                    mainForm.getSySqlBxxx();
                }
            }
            // The grid is refreshed after both branches so imported rows show up.
            getBxxx();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// dgv is read-only with single full-row selection, and AutoGenerateColumns is off, so only
        /// the eleven declared columns appear even though the DataTable is bound directly.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.addBtn = new Button();
            this.updateBtn = new Button();
            this.delBtn = new Button();
            this.importBtn = new Button();
            this.dgv = new DataGridView();
            this.ID = new DataGridViewTextBoxColumn();
            this.OrderNumber = new DataGridViewTextBoxColumn();
            this.BXBH = new DataGridViewTextBoxColumn();
            this.ZTMC = new DataGridViewTextBoxColumn();
            this.BXLX = new DataGridViewTextBoxColumn();
            this.BXWZ = new DataGridViewTextBoxColumn();
            this.QJ = new DataGridViewTextBoxColumn();
            this.ZKIP = new DataGridViewTextBoxColumn();
            this.DGIP = new DataGridViewTextBoxColumn();
            this.SCIP = new DataGridViewTextBoxColumn();
            this.BXZT = new DataGridViewTextBoxColumn();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)this.dgv).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.addBtn);
            this.groupBox1.Controls.Add(this.updateBtn);
            this.groupBox1.Controls.Add(this.delBtn);
            this.groupBox1.Controls.Add(this.importBtn);
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(1056, 70);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "操作";
            // 
            // addBtn
            // 
            this.addBtn.Font = new Font("宋体", 12f);
            this.addBtn.Location = new Point(18, 22);
            this.addBtn.Name = "addBtn";
            this.addBtn.Size = new Size(109, 39);
            this.addBtn.TabIndex = 1;
            this.addBtn.Text = "添加";
            this.addBtn.UseVisualStyleBackColor = true;
            this.addBtn.Click += new EventHandler(this.addBtn_Click);
            // 
            // updateBtn
            // 
            this.updateBtn.Font = new Font("宋体", 12f);
            this.updateBtn.Location = new Point(137, 22);
            this.updateBtn.Name = "updateBtn";
            this.updateBtn.Size = new Size(109, 39);
            this.updateBtn.TabIndex = 2;
            this.updateBtn.Text = "修改";
            this.updateBtn.UseVisualStyleBackColor = true;
            this.updateBtn.Click += new EventHandler(this.updateBtn_Click);
            // 
            // delBtn
            // 
            this.delBtn.Font = new Font("宋体", 12f);
            this.delBtn.Location = new Point(256, 22);
            this.delBtn.Name = "delBtn";
            this.delBtn.Size = new Size(109, 39);
            this.delBtn.TabIndex = 3;
            this.delBtn.Text = "删除";
            this.delBtn.UseVisualStyleBackColor = true;
            this.delBtn.Click += new EventHandler(this.delBtn_Click);
            // 
            // importBtn
            // 
            this.importBtn.Font = new Font("宋体", 12f);
            this.importBtn.Location = new Point(375, 22);
            this.importBtn.Name = "importBtn";
            this.importBtn.Size = new Size(109, 39);
            this.importBtn.TabIndex = 4;
            this.importBtn.Text = "导入";
            this.importBtn.UseVisualStyleBackColor = true;
            this.importBtn.Click += new EventHandler(this.importBtn_Click);
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToResizeRows = false;
            this.dgv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgv.AutoGenerateColumns = false;
            this.dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv.BackgroundColor = SystemColors.Control;
            this.dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.Columns.AddRange(new DataGridViewColumn[] {
                this.ID,
                this.OrderNumber,
                this.BXBH,
                this.ZTMC,
                this.BXLX,
                this.BXWZ,
                this.QJ,
                this.ZKIP,
                this.DGIP,
                this.SCIP,
                this.BXZT});
            this.dgv.Location = new Point(12, 88);
            this.dgv.MultiSelect = false;
            this.dgv.Name = "dgv";
            this.dgv.ReadOnly = true;
            this.dgv.RowHeadersVisible = false;
            this.dgv.RowHeadersWidth = 51;
            this.dgv.RowTemplate.Height = 27;
            this.dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new Size(1056, 560);
            this.dgv.TabIndex = 5;
            this.dgv.CellDoubleClick += new DataGridViewCellEventHandler(this.dgv_CellDoubleClick);
            // 
            // ID
            // 
            this.ID.DataPropertyName = "ID";
            this.ID.Name = "ID";
            this.ID.Visible = false;
            // 
            // OrderNumber
            // 
            this.OrderNumber.DataPropertyName = "OrderNumber";
            this.OrderNumber.HeaderText = "排序";
            this.OrderNumber.Name = "OrderNumber";
            // 
            // BXBH
            // 
            this.BXBH.DataPropertyName = "BXBH";
            this.BXBH.HeaderText = "包厢名称";
            this.BXBH.Name = "BXBH";
            // 
            // ZTMC
            // 
            this.ZTMC.DataPropertyName = "ZTMC";
            this.ZTMC.HeaderText = "运营状态";
            this.ZTMC.Name = "ZTMC";
            // 
            // BXLX
            // 
            this.BXLX.DataPropertyName = "BXLX";
            this.BXLX.HeaderText = "类型";
            this.BXLX.Name = "BXLX";
            // 
            // BXWZ
            // 
            this.BXWZ.DataPropertyName = "BXWZ";
            this.BXWZ.HeaderText = "位置";
            this.BXWZ.Name = "BXWZ";
            // 
            // QJ
            // 
            this.QJ.DataPropertyName = "QJ";
            this.QJ.HeaderText = "前级";
            this.QJ.Name = "QJ";
            // 
            // ZKIP
            // 
            this.ZKIP.DataPropertyName = "ZKIP";
            this.ZKIP.HeaderText = "中控IP";
            this.ZKIP.Name = "ZKIP";
            // 
            // DGIP
            // 
            this.DGIP.DataPropertyName = "DGIP";
            this.DGIP.HeaderText = "点歌IP";
            this.DGIP.Name = "DGIP";
            // 
            // SCIP
            // 
            this.SCIP.DataPropertyName = "SCIP";
            this.SCIP.HeaderText = "素材IP";
            this.SCIP.Name = "SCIP";
            // 
            // BXZT
            // 
            this.BXZT.DataPropertyName = "BXZT";
            this.BXZT.HeaderText = "使用状态";
            this.BXZT.Name = "BXZT";
            // 
            // BxxxGlForm
            // 
            this.AutoScaleDimensions = new SizeF(8f, 15f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1080, 660);
            this.Controls.Add(this.dgv);
            this.Controls.Add(this.groupBox1);
            this.Name = "BxxxGlForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "包厢信息管理";
            this.Load += new EventHandler(this.BxxxGlForm_Load);
            this.groupBox1.ResumeLayout(false);
            ((ISupportInitialize)this.dgv).EndInit();
            this.ResumeLayout(false);
        }
    }
}
