/*
 * Manages YHXX accounts: every row is loaded into a list of UserBean for the grid, new accounts
 * are added from the text boxes below it, and the selected account's ZT is switched between 启用 and
 * 停用. getYhxx runs on load and after every write, so the grid always shows the database state and
 * the selection is cleared each time. A new account starts as 启用 with empty OPENID and IMG, and
 * the duplicate check on ZH runs before the insert.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using 金回中控服务系统.ben;
using 金回中控服务系统.sqlUtil;

namespace 金回中控服务系统
{
    /// <summary>
    /// Web授权管理：可以登录Web端的账号（YHXX）
    /// </summary>
    public class LoginForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private DataGridView dgv;
        private DataGridViewTextBoxColumn ZH;
        private DataGridViewTextBoxColumn XM;
        private DataGridViewTextBoxColumn QX;
        private DataGridViewTextBoxColumn ZT;
        private DataGridViewTextBoxColumn EMAIL;
        private DataGridViewTextBoxColumn TIME;
        private GroupBox groupBox1;
        private Label label1;
        private TextBox zhText;
        private Label label2;
        private TextBox mmText;
        private Label label3;
        private TextBox xmText;
        private Label label4;
        private ComboBox qxComboBox;
        private Label label5;
        private TextBox emailText;
        private Button addBtn;
        private Button qyBtn;
        private Button tyBtn;

        public LoginForm()
        {
            InitializeComponent();
        }

        private void LoginForm_Load(object sender, EventArgs e)
        {
            // Index 0 selects 员工, so QX is never empty on an add. The combo is a DropDownList, so
            // only its two items can be chosen.
            qxComboBox.SelectedIndex = 0;
            getYhxx();
        }

        private void getYhxx()
        {
            // The grid is bound to a plain List<UserBean>, which is why setZt can cast
            // DataBoundItem back to UserBean.
            List<UserBean> list = new List<UserBean>();
            string sql = "SELECT ZH,MM,XM,QX,OPENID,IMG,ZT,EMAIL,TIME FROM YHXX ORDER BY ID";
            // The using block closes the reader after all rows are read. Each column goes through
            // ToString, so NULL columns become empty strings.
            using (SqlDataReader reader = ZkSqlServer.ExecuteReader(sql))
            {
                while (reader.Read())
                {
                    UserBean bean = new UserBean();
                    bean.ZH = reader["ZH"].ToString();
                    bean.MM = reader["MM"].ToString();
                    bean.XM = reader["XM"].ToString();
                    bean.QX = reader["QX"].ToString();
                    bean.OPENID = reader["OPENID"].ToString();
                    bean.IMG = reader["IMG"].ToString();
                    bean.ZT = reader["ZT"].ToString();
                    bean.EMAIL = reader["EMAIL"].ToString();
                    bean.TIME = reader["TIME"].ToString();
                    list.Add(bean);
                }
            }
            // Only the six designer columns show because AutoGenerateColumns is off; MM, OPENID
            // and IMG are loaded but not displayed.
            dgv.DataSource = list;
            dgv.ClearSelection();
        }

        //添加按钮
        private void addBtn_Click(object sender, EventArgs e)
        {
            // The account is trimmed both for this check and for storage, so "  abc " is stored as
            // "abc". The password is checked and stored as typed, so a single space counts as a
            // password.
            if (zhText.Text.Trim() == "")
            {
                MessageBox.Show("账号不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (mmText.Text == "")
            {
                MessageBox.Show("密码不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            string sql = "SELECT COUNT(*) FROM YHXX WHERE ZH = @ZH";
            // COUNT(*) returns an int, so the cast holds. The same trimmed ZH is used here and in
            // the insert, so the duplicate check matches what gets stored.
            if ((int)ZkSqlServer.ExecuteScalar(sql, new SqlParameter("@ZH", zhText.Text.Trim())) > 0)
            {
                MessageBox.Show("账号已存在", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // OPENID and IMG are written as empty literals, and ZT always starts as 启用.
            sql = "INSERT INTO YHXX (ZH,MM,XM,QX,OPENID,IMG,ZT,EMAIL,TIME) VALUES (@ZH,@MM,@XM,@QX,'','',@ZT,@EMAIL,@TIME)";
            // TIME is stored as local time text in yyyy-MM-dd HH:mm:ss form, which sorts as text
            // in time order.
            SqlParameter[] parameters =
            {
                new SqlParameter("@ZH", zhText.Text.Trim()),
                new SqlParameter("@MM", mmText.Text),
                new SqlParameter("@XM", xmText.Text.Trim()),
                new SqlParameter("@QX", qxComboBox.Text),
                new SqlParameter("@ZT", "启用"),
                new SqlParameter("@EMAIL", emailText.Text.Trim()),
                new SqlParameter("@TIME", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
            };
            ZkSqlServer.ExecuteNonQuery(sql, parameters);
            // The inputs are cleared only after the insert call returns; the permission combo
            // keeps its current choice for the next account.
            zhText.Text = "";
            mmText.Text = "";
            xmText.Text = "";
            emailText.Text = "";
            getYhxx();
        }

        private void qyBtn_Click(object sender, EventArgs e)
        {
            setZt("启用");
        }

        private void tyBtn_Click(object sender, EventArgs e)
        {
            setZt("停用");
        }

        /// <summary>
        /// 启用或停用选中的账号
        /// </summary>
        private void setZt(string zt)
        {
            if (dgv.SelectedRows.Count == 0)
            {
                MessageBox.Show("请选择账号", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // The cast is valid because getYhxx binds a List<UserBean>. The update is keyed on ZH,
            // so every row with that account is changed.
            UserBean bean = (UserBean)dgv.SelectedRows[0].DataBoundItem;
            string sql = "UPDATE YHXX SET ZT = @ZT WHERE ZH = @ZH";
            // The new ZT is written even when the account already has it, and the refresh
            // afterwards clears the selection.
            ZkSqlServer.ExecuteNonQuery(sql, new SqlParameter("@ZT", zt), new SqlParameter("@ZH", bean.ZH));
            getYhxx();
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
        /// The grid is anchored on all sides and the account group only to the bottom, so the
        /// inputs stay under the grid on resize. mmText masks input with '*'.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgv = new DataGridView();
            this.ZH = new DataGridViewTextBoxColumn();
            this.XM = new DataGridViewTextBoxColumn();
            this.QX = new DataGridViewTextBoxColumn();
            this.ZT = new DataGridViewTextBoxColumn();
            this.EMAIL = new DataGridViewTextBoxColumn();
            this.TIME = new DataGridViewTextBoxColumn();
            this.groupBox1 = new GroupBox();
            this.label1 = new Label();
            this.zhText = new TextBox();
            this.label2 = new Label();
            this.mmText = new TextBox();
            this.label3 = new Label();
            this.xmText = new TextBox();
            this.label4 = new Label();
            this.qxComboBox = new ComboBox();
            this.label5 = new Label();
            this.emailText = new TextBox();
            this.addBtn = new Button();
            this.qyBtn = new Button();
            this.tyBtn = new Button();
            ((ISupportInitialize)this.dgv).BeginInit();
            this.groupBox1.SuspendLayout();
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
                this.ZH,
                this.XM,
                this.QX,
                this.ZT,
                this.EMAIL,
                this.TIME});
            this.dgv.Location = new Point(12, 12);
            this.dgv.MultiSelect = false;
            this.dgv.Name = "dgv";
            this.dgv.ReadOnly = true;
            this.dgv.RowHeadersVisible = false;
            this.dgv.RowHeadersWidth = 51;
            this.dgv.RowTemplate.Height = 27;
            this.dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new Size(776, 360);
            this.dgv.TabIndex = 0;
            // 
            // ZH
            // 
            this.ZH.DataPropertyName = "ZH";
            this.ZH.HeaderText = "账号";
            this.ZH.Name = "ZH";
            // 
            // XM
            // 
            this.XM.DataPropertyName = "XM";
            this.XM.HeaderText = "姓名";
            this.XM.Name = "XM";
            // 
            // QX
            // 
            this.QX.DataPropertyName = "QX";
            this.QX.HeaderText = "权限";
            this.QX.Name = "QX";
            // 
            // ZT
            // 
            this.ZT.DataPropertyName = "ZT";
            this.ZT.HeaderText = "状态";
            this.ZT.Name = "ZT";
            // 
            // EMAIL
            // 
            this.EMAIL.DataPropertyName = "EMAIL";
            this.EMAIL.HeaderText = "邮箱";
            this.EMAIL.Name = "EMAIL";
            // 
            // TIME
            // 
            this.TIME.DataPropertyName = "TIME";
            this.TIME.HeaderText = "创建时间";
            this.TIME.Name = "TIME";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.zhText);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.mmText);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.xmText);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.qxComboBox);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.emailText);
            this.groupBox1.Controls.Add(this.addBtn);
            this.groupBox1.Controls.Add(this.qyBtn);
            this.groupBox1.Controls.Add(this.tyBtn);
            this.groupBox1.Location = new Point(12, 380);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(776, 120);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "账号";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(10, 30);
            this.label1.Name = "label1";
            this.label1.Size = new Size(52, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "账号：";
            // 
            // zhText
            // 
            this.zhText.Location = new Point(64, 27);
            this.zhText.Name = "zhText";
            this.zhText.Size = new Size(150, 25);
            this.zhText.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(224, 30);
            this.label2.Name = "label2";
            this.label2.Size = new Size(52, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "密码：";
            // 
            // mmText
            // 
            this.mmText.Location = new Point(278, 27);
            this.mmText.Name = "mmText";
            this.mmText.PasswordChar = '*';
            this.mmText.Size = new Size(150, 25);
            this.mmText.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(438, 30);
            this.label3.Name = "label3";
            this.label3.Size = new Size(52, 15);
            this.label3.TabIndex = 4;
            this.label3.Text = "姓名：";
            // 
            // xmText
            // 
            this.xmText.Location = new Point(492, 27);
            this.xmText.Name = "xmText";
            this.xmText.Size = new Size(150, 25);
            this.xmText.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(10, 72);
            this.label4.Name = "label4";
            this.label4.Size = new Size(52, 15);
            this.label4.TabIndex = 6;
            this.label4.Text = "权限：";
            // 
            // qxComboBox
            // 
            this.qxComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.qxComboBox.FormattingEnabled = true;
            this.qxComboBox.Items.AddRange(new object[] {
            "员工",
            "管理员"});
            this.qxComboBox.Location = new Point(64, 69);
            this.qxComboBox.Name = "qxComboBox";
            this.qxComboBox.Size = new Size(150, 23);
            this.qxComboBox.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(224, 72);
            this.label5.Name = "label5";
            this.label5.Size = new Size(52, 15);
            this.label5.TabIndex = 8;
            this.label5.Text = "邮箱：";
            // 
            // emailText
            // 
            this.emailText.Location = new Point(278, 69);
            this.emailText.Name = "emailText";
            this.emailText.Size = new Size(364, 25);
            this.emailText.TabIndex = 9;
            // 
            // addBtn
            // 
            this.addBtn.Location = new Point(660, 22);
            this.addBtn.Name = "addBtn";
            this.addBtn.Size = new Size(100, 32);
            this.addBtn.TabIndex = 10;
            this.addBtn.Text = "添加";
            this.addBtn.UseVisualStyleBackColor = true;
            this.addBtn.Click += new EventHandler(this.addBtn_Click);
            // 
            // qyBtn
            // 
            this.qyBtn.Location = new Point(660, 64);
            this.qyBtn.Name = "qyBtn";
            this.qyBtn.Size = new Size(48, 32);
            this.qyBtn.TabIndex = 11;
            this.qyBtn.Text = "启用";
            this.qyBtn.UseVisualStyleBackColor = true;
            this.qyBtn.Click += new EventHandler(this.qyBtn_Click);
            // 
            // tyBtn
            // 
            this.tyBtn.Location = new Point(712, 64);
            this.tyBtn.Name = "tyBtn";
            this.tyBtn.Size = new Size(48, 32);
            this.tyBtn.TabIndex = 12;
            this.tyBtn.Text = "停用";
            this.tyBtn.UseVisualStyleBackColor = true;
            this.tyBtn.Click += new EventHandler(this.tyBtn_Click);
            // 
            // LoginForm
            // 
            this.AutoScaleDimensions = new SizeF(8f, 15f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(800, 512);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.dgv);
            this.Name = "LoginForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Web授权管理";
            this.Load += new EventHandler(this.LoginForm_Load);
            ((ISupportInitialize)this.dgv).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
