/*
 * Edits MLDM command rows: the grid lists them with their MLLX type name, a click copies a row
 * into the name, code and type fields, and add or update writes those fields back. checkInput
 * gates both writes, and getParameters builds the shared @MLMC, @DM and @LXID values, which update
 * extends with @ID. MldmForm_Load loads the type list before the grid, adding a placeholder whose
 * ID is -1 to stand for no choice. Every write ends with getMldm, which reloads the grid and
 * clears the selection.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using 金回中控服务系统.sqlUtil;

namespace 金回中控服务系统
{
    /// <summary>
    /// 命令代码管理：MLDM的名称、代码（十六进制，不带空格）和类型
    /// </summary>
    public class MldmForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private DataGridView dgv;
        private DataGridViewTextBoxColumn ID;
        private DataGridViewTextBoxColumn MLMC;
        private DataGridViewTextBoxColumn DM;
        private DataGridViewTextBoxColumn LXMC;
        private Label label1;
        private TextBox mlmcText;
        private Label label2;
        private TextBox dmText;
        private Label label3;
        private ComboBox lxComboBox;
        private Button addBtn;
        private Button updateBtn;
        private Button delBtn;

        public MldmForm()
        {
            InitializeComponent();
        }

        private void MldmForm_Load(object sender, EventArgs e)
        {
            getMllx();
            getMldm();
        }

        private void getMldm()
        {
            // LXID is selected but has no grid column; dgv_CellClick reads it from the bound
            // DataRowView to set the combo. Ordering by LXID and then MLMC groups the commands by
            // type.
            string sql = "SELECT A.ID,A.MLMC,A.DM,A.LXID,B.LXMC FROM MLDM A LEFT JOIN MLLX B ON A.LXID = B.ID ORDER BY A.LXID,A.MLMC";
            DataTable dt = ZkSqlServer.GetDataTable(sql);
            dgv.DataSource = dt;
            dgv.ClearSelection();
        }

        private void getMllx()
        {
            string sql = "select ID,LXMC from MLLX";
            DataTable dt = ZkSqlServer.GetDataTable(sql);
            // The placeholder is inserted into the fetched table before binding, so it sits at
            // index 0 and shows first; checkInput rejects its -1.
            DataRow dr = dt.NewRow();
            dr["ID"] = "-1";
            dr["LXMC"] = "选择类型";
            dt.Rows.InsertAt(dr, 0);
            lxComboBox.DataSource = dt;
            lxComboBox.DisplayMember = "LXMC";
            lxComboBox.ValueMember = "ID";
        }

        //选中行的内容放入编辑框
        private void dgv_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            // Reading through the DataRowView rather than the cells gives access to LXID, which
            // the grid does not show. Clicking only fills the fields and writes nothing to the
            // database.
            DataRowView row = (DataRowView)dgv.Rows[e.RowIndex].DataBoundItem;
            mlmcText.Text = row["MLMC"].ToString();
            dmText.Text = row["DM"].ToString();
            // SelectedValue picks the combo item whose ID equals the row's LXID.
            lxComboBox.SelectedValue = row["LXID"];
        }

        /// <summary>
        /// 名称、代码和类型都必须填写
        /// </summary>
        private bool checkInput()
        {
            if (mlmcText.Text.Trim() == "")
            {
                MessageBox.Show("名称不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            if (dmText.Text.Trim() == "")
            {
                MessageBox.Show("代码不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            // SelectedValue can be null, for example when nothing is chosen, and the -1 test
            // catches the placeholder. Comparing through ToString works whether ID is numeric or
            // text.
            if (lxComboBox.SelectedValue == null || lxComboBox.SelectedValue.ToString() == "-1")
            {
                MessageBox.Show("请选择类型", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }

        private SqlParameter[] getParameters()
        {
            // DM is normalized by removing every space and upper-casing it, so "aa 0b 1c" is
            // stored as "AA0B1C"; the name is only trimmed. checkInput must run first, because
            // SelectedValue.ToString would throw on null.
            return new SqlParameter[]
            {
                new SqlParameter("@MLMC", mlmcText.Text.Trim()),
                new SqlParameter("@DM", dmText.Text.Replace(" ", "").ToUpper()),
                new SqlParameter("@LXID", lxComboBox.SelectedValue.ToString())
            };
        }

        //添加按钮
        private void addBtn_Click(object sender, EventArgs e)
        {
            if (!checkInput())
            {
                return;
            }
            // Nothing checks for duplicates, so the same name or code can be added twice.
            string sql = "INSERT INTO MLDM (MLMC,DM,LXID) VALUES (@MLMC,@DM,@LXID)";
            ZkSqlServer.ExecuteNonQuery(sql, getParameters());
            getMldm();
        }

        //修改按钮
        private void updateBtn_Click(object sender, EventArgs e)
        {
            // Update needs a selected row only for its ID. The values written are whatever is in
            // the fields, even if they were not loaded from that row.
            if (dgv.SelectedRows.Count == 0)
            {
                MessageBox.Show("请选择要修改的命令", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (!checkInput())
            {
                return;
            }
            string sql = "UPDATE MLDM SET MLMC = @MLMC,DM = @DM,LXID = @LXID WHERE ID = @ID";
            SqlParameter[] parameters = getParameters();
            // Array.Resize copies the three shared parameters into a four-slot array so that @ID
            // can go in the last slot.
            Array.Resize(ref parameters, 4);
            // The ID is taken from the hidden ID column of the selected row.
            parameters[3] = new SqlParameter("@ID", dgv.SelectedRows[0].Cells["ID"].Value.ToString());
            ZkSqlServer.ExecuteNonQuery(sql, parameters);
            getMldm();
        }

        //删除按钮
        private void delBtn_Click(object sender, EventArgs e)
        {
            if (dgv.SelectedRows.Count == 0)
            {
                MessageBox.Show("请选择要删除的命令", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            DataGridViewRow row = dgv.SelectedRows[0];
            // Nothing is deleted unless the user answers Yes.
            if (MessageBox.Show("确定要删除命令[" + row.Cells["MLMC"].Value + "]吗?", "删除提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            string sql = "DELETE FROM MLDM WHERE ID = @ID";
            // After the delete, the edit fields still hold the last clicked row's values.
            ZkSqlServer.ExecuteNonQuery(sql, new SqlParameter("@ID", row.Cells["ID"].Value.ToString()));
            getMldm();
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
        /// The edit controls and buttons are anchored to the bottom so they stay under the grid on
        /// resize. The FillWeight values 30, 50 and 20 split the grid width among name, code and
        /// type in that ratio.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgv = new DataGridView();
            this.ID = new DataGridViewTextBoxColumn();
            this.MLMC = new DataGridViewTextBoxColumn();
            this.DM = new DataGridViewTextBoxColumn();
            this.LXMC = new DataGridViewTextBoxColumn();
            this.label1 = new Label();
            this.mlmcText = new TextBox();
            this.label2 = new Label();
            this.dmText = new TextBox();
            this.label3 = new Label();
            this.lxComboBox = new ComboBox();
            this.addBtn = new Button();
            this.updateBtn = new Button();
            this.delBtn = new Button();
            ((ISupportInitialize)this.dgv).BeginInit();
            this.SuspendLayout();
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
                this.MLMC,
                this.DM,
                this.LXMC});
            this.dgv.Location = new Point(12, 12);
            this.dgv.MultiSelect = false;
            this.dgv.Name = "dgv";
            this.dgv.ReadOnly = true;
            this.dgv.RowHeadersVisible = false;
            this.dgv.RowHeadersWidth = 51;
            this.dgv.RowTemplate.Height = 27;
            this.dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new Size(776, 400);
            this.dgv.TabIndex = 0;
            this.dgv.CellClick += new DataGridViewCellEventHandler(this.dgv_CellClick);
            // 
            // ID
            // 
            this.ID.DataPropertyName = "ID";
            this.ID.Name = "ID";
            this.ID.Visible = false;
            // 
            // MLMC
            // 
            this.MLMC.DataPropertyName = "MLMC";
            this.MLMC.FillWeight = 30F;
            this.MLMC.HeaderText = "名称";
            this.MLMC.Name = "MLMC";
            // 
            // DM
            // 
            this.DM.DataPropertyName = "DM";
            this.DM.FillWeight = 50F;
            this.DM.HeaderText = "代码";
            this.DM.Name = "DM";
            // 
            // LXMC
            // 
            this.LXMC.DataPropertyName = "LXMC";
            this.LXMC.FillWeight = 20F;
            this.LXMC.HeaderText = "类型";
            this.LXMC.Name = "LXMC";
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Font = new Font("宋体", 12f);
            this.label1.Location = new Point(12, 428);
            this.label1.Name = "label1";
            this.label1.Size = new Size(69, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "名称：";
            // 
            // mlmcText
            // 
            this.mlmcText.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.mlmcText.Font = new Font("宋体", 12f);
            this.mlmcText.Location = new Point(76, 425);
            this.mlmcText.Name = "mlmcText";
            this.mlmcText.Size = new Size(200, 30);
            this.mlmcText.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Font = new Font("宋体", 12f);
            this.label2.Location = new Point(290, 428);
            this.label2.Name = "label2";
            this.label2.Size = new Size(69, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "类型：";
            // 
            // lxComboBox
            // 
            this.lxComboBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lxComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.lxComboBox.Font = new Font("宋体", 12f);
            this.lxComboBox.FormattingEnabled = true;
            this.lxComboBox.Location = new Point(354, 425);
            this.lxComboBox.Name = "lxComboBox";
            this.lxComboBox.Size = new Size(150, 28);
            this.lxComboBox.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Font = new Font("宋体", 12f);
            this.label3.Location = new Point(12, 470);
            this.label3.Name = "label3";
            this.label3.Size = new Size(69, 20);
            this.label3.TabIndex = 5;
            this.label3.Text = "代码：";
            // 
            // dmText
            // 
            this.dmText.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.dmText.Font = new Font("宋体", 12f);
            this.dmText.Location = new Point(76, 467);
            this.dmText.Name = "dmText";
            this.dmText.Size = new Size(428, 30);
            this.dmText.TabIndex = 6;
            // 
            // addBtn
            // 
            this.addBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.addBtn.Font = new Font("宋体", 12f);
            this.addBtn.Location = new Point(520, 440);
            this.addBtn.Name = "addBtn";
            this.addBtn.Size = new Size(84, 39);
            this.addBtn.TabIndex = 7;
            this.addBtn.Text = "添加";
            this.addBtn.UseVisualStyleBackColor = true;
            this.addBtn.Click += new EventHandler(this.addBtn_Click);
            // 
            // updateBtn
            // 
            this.updateBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.updateBtn.Font = new Font("宋体", 12f);
            this.updateBtn.Location = new Point(612, 440);
            this.updateBtn.Name = "updateBtn";
            this.updateBtn.Size = new Size(84, 39);
            this.updateBtn.TabIndex = 8;
            this.updateBtn.Text = "修改";
            this.updateBtn.UseVisualStyleBackColor = true;
            this.updateBtn.Click += new EventHandler(this.updateBtn_Click);
            // 
            // delBtn
            // 
            this.delBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.delBtn.Font = new Font("宋体", 12f);
            this.delBtn.Location = new Point(704, 440);
            this.delBtn.Name = "delBtn";
            this.delBtn.Size = new Size(84, 39);
            this.delBtn.TabIndex = 9;
            this.delBtn.Text = "删除";
            this.delBtn.UseVisualStyleBackColor = true;
            this.delBtn.Click += new EventHandler(this.delBtn_Click);
            // 
            // MldmForm
            // 
            this.AutoScaleDimensions = new SizeF(8f, 15f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(800, 510);
            this.Controls.Add(this.delBtn);
            this.Controls.Add(this.updateBtn);
            this.Controls.Add(this.addBtn);
            this.Controls.Add(this.dmText);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lxComboBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.mlmcText);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dgv);
            this.Name = "MldmForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "命令代码管理";
            this.Load += new EventHandler(this.MldmForm_Load);
            ((ISupportInitialize)this.dgv).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
