/*
 * Dialog for adding or editing one row of the BXXX table. On load it takes the record and a reload
 * callback from the form's Tag, or starts a blank record if there is no Tag. It fills the text
 * boxes when the record has an ID, then fills the five combo boxes and selects the entry that
 * matches the record, falling back to index 0. The save button validates the inputs and picks
 * INSERT or UPDATE from its own caption. It runs the statement with parameters and, on success,
 * invokes the callback and then either clears the text boxes for another add or closes.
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
    public class BxxxAddForm : Form
    {
        BxxxBean bxBen;
        private Label label1;
        private ComboBox bxlxComboBox;
        private Label label2;
        private TextBox zkipText;
        private Button cancelBtn;
        private Button addBtn;
        private Label label4;
        private Label label5;
        private Label label6;
        private ComboBox ztmcComboBox;
        private Label label7;
        private ComboBox bxwzComboBox;
        private Label label8;
        private ComboBox qjComboBox;
        private TextBox bxbhText;
        private TextBox pxText;
        private TextBox dgipText;
        private Label label9;
        private TextBox scipText;
        private Label label10;
        private ComboBox bxztComboBox;
        private Label label11;
        /// <summary>
        /// Callback taken from the Tag and invoked after a successful save. It stays null when the
        /// form opens without a Tag, so the call site uses ?.Invoke.
        /// </summary>
        private Action _ReLoad = null;
        private System.ComponentModel.IContainer components = null;
        
        public BxxxAddForm()
        {
            InitializeComponent();
        }

        private void BxxxAddForm_Load(object sender, EventArgs e)
        {
            // Tag is read as an ObjTag carrying the record and the callback. Without a Tag a fresh
            // blank record is used and there is no callback.
            if (Tag != null)
            {
                金回中控服务系统.Tag.ObjTag tag = Tag as 金回中控服务系统.Tag.ObjTag;
                bxBen = tag._Obj as BxxxBean;
                _ReLoad = tag._ReLoad;
                
            }
            else
            {
                bxBen = new BxxxBean();
            }

            // A non-null ID means edit mode: the text boxes are filled from the record and the
            // caption becomes 修改, which addBtn_Click reads to choose UPDATE.
            if (bxBen.ID !=null)
            {
                pxText.Text = bxBen.OrderNumber.ToString();
                bxbhText.Text = bxBen.BXBH.ToString();
                zkipText.Text = bxBen.ZKIP.ToString();
                dgipText.Text = bxBen.DGIP.ToString();
                scipText.Text = bxBen.SCIP.ToString();
                addBtn.Text = "修改";
            }
            else
            {
                // Gives @ID a string value in add mode, even though the INSERT statement does not
                // reference it.
                bxBen.ID = "";
            }

            // The combo boxes are filled only after bxBen is set, because each matching loop
            // compares items against a field of bxBen.
            getBxztLb();
            getBxlxLb();
            getBxwzLb();
            getBxQj();
            getBxSyZt();
        }
        /// <summary>
        /// bxztComboBox holds the fixed items 启用 and 停用. The item whose text equals BXZT is
        /// selected; otherwise index 0 (启用) is. The break keeps matchCount at most 1, so it acts as
        /// a found flag.
        /// </summary>
        public void getBxSyZt()
        {
            int matchCount = 0;
            for (int i = 0; i < bxztComboBox.Items.Count; i++)
            {
                if (bxztComboBox.GetItemText(this.bxztComboBox.Items[i]) == bxBen.BXZT)
                {
                    bxztComboBox.SelectedIndex = i;
                    matchCount++;
                    break;
                }
            }
            if (matchCount == 0)
            {
                bxztComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Same matching over the fixed items 无, 效果器 and 处理器. A missing or unknown QJ selects 无.
        /// </summary>
        public void getBxQj()
        {
            int matchCount = 0;
            for (int i = 0; i < qjComboBox.Items.Count; i++)
            {
                if (qjComboBox.GetItemText(this.qjComboBox.Items[i]) == bxBen.QJ)
                {
                    qjComboBox.SelectedIndex = i;
                    matchCount++;
                    break;
                }
            }
            if (matchCount == 0)
            {
                qjComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Lists the distinct positions already stored in BXXX, sorted, with a prompt row at index
        /// 0. addBtn_Click rejects a save while the prompt is selected. Because the box is
        /// data-bound, GetItemText returns each row's BXWZ column.
        /// </summary>
        private void getBxwzLb()
        {
            string sql = "SELECT DISTINCT BXWZ FROM BXXX ORDER BY BXWZ";
            DataTable dt = ZkSqlServer.GetDataTable(sql);
            // NewRow on the query's own table gives the prompt row the same schema. InsertAt(0)
            // places it first before binding.
            DataRow dr_0 = dt.NewRow();
            dr_0["BXWZ"] = "请选择包厢位置";
            dt.Rows.InsertAt(dr_0, 0);
            bxwzComboBox.DataSource = dt;
            bxwzComboBox.DisplayMember = "BXWZ";
            bxwzComboBox.ValueMember = "BXWZ";
            //下拉到在修改，直接进来的时候，没有选择对应的值
            int matchCount = 0;
            for (int i = 0; i < bxwzComboBox.Items.Count; i++)
            {
                if (bxwzComboBox.GetItemText(this.bxwzComboBox.Items[i]) == bxBen.BXWZ)
                {
                    bxwzComboBox.SelectedIndex = i;
                    matchCount++;
                    break;
                }
            }
            if (matchCount == 0)
            {
                bxwzComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Same as getBxlxLb's sibling for positions, but without ORDER BY, so item order is
        /// whatever the server returns.
        /// </summary>
        private void getBxlxLb()
        {
            string sql = "SELECT DISTINCT BXLX FROM BXXX";
            DataTable dt = ZkSqlServer.GetDataTable(sql);
            DataRow dr_0 = dt.NewRow();
            dr_0["BXLX"] = "请选择包厢类型";
            dt.Rows.InsertAt(dr_0, 0);
            bxlxComboBox.DataSource = dt;
            bxlxComboBox.DisplayMember = "BXLX";
            bxlxComboBox.ValueMember = "BXLX";
            //下拉到在修改，直接进来的时候，没有选择对应的值
            int matchCount = 0;
            for (int i = 0; i < bxlxComboBox.Items.Count; i++)
            {
                if (bxlxComboBox.GetItemText(this.bxlxComboBox.Items[i]) == bxBen.BXLX)
                {
                    bxlxComboBox.SelectedIndex = i;
                    matchCount++;
                    break;
                }
            }
            if (matchCount == 0)
            {
                bxlxComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Displays ZTMC and uses ZTBH as the value, skipping rows with an empty code. The record
        /// is matched by display name, but the ZTBH of the selected row is what gets saved.
        /// </summary>
        private void getBxztLb()
        {
            string sql = "SELECT ZTMC,ZTBH FROM BXZT WHERE ZTBH IS NOT NULL AND ZTBH <> ''";
            DataTable dt = ZkSqlServer.GetDataTable(sql);
            DataRow dr_0 = dt.NewRow();
            // The -1 code marks the prompt row; addBtn_Click refuses to save while it is selected.
            dr_0["ZTBH"] = "-1";
            dr_0["ZTMC"] = "请选择状态名称";
            dt.Rows.InsertAt(dr_0, 0);
            ztmcComboBox.DataSource = dt;
            ztmcComboBox.DisplayMember = "ZTMC";
            ztmcComboBox.ValueMember = "ZTBH";
            //下拉到在修改，直接进来的时候，没有选择对应的值
            int matchCount = 0;
            for (int i = 0; i < ztmcComboBox.Items.Count; i++)
            {
                if (ztmcComboBox.GetItemText(this.ztmcComboBox.Items[i]) == bxBen.ZTMC)
                {
                    ztmcComboBox.SelectedIndex = i;
                    matchCount++;
                    break;
                }
            }
            if (matchCount == 0)
            {
                ztmcComboBox.SelectedIndex = 0;
            }                    
        }

        //取消按钮
        private void cancelBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //添加按钮
        private void addBtn_Click(object sender, EventArgs e)
        {
            // Checks run in order. The first failure shows a message and returns before any
            // database call.
            if (pxText.Text == "")
            {
                MessageBox.Show("排序不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (bxbhText.Text == "")
            {
                MessageBox.Show("包厢号不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // This box is editable, so the user can type a new type. When the typed text matches
            // no item, SelectedValue is null and the value falls back to Text. For example, typing
            // 豪华 with no such row gives "" and then BxlxValue = 豪华.
            string BxlxValue = bxlxComboBox.SelectedValue?.ToString() ?? "";
            if (BxlxValue == "请选择包厢类型")
            {
                MessageBox.Show("包厢类型不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (BxlxValue == "")
            {
                BxlxValue = bxlxComboBox.Text;
            }

            string BxwzValue = bxwzComboBox.SelectedValue?.ToString() ?? "";
            if (BxwzValue == "请选择包厢位置")
            {
                MessageBox.Show("包厢位置不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (BxwzValue == "")
            {
                BxwzValue = bxwzComboBox.Text;
            }

            // ztmcComboBox is a DropDownList, so a row is always selected; -1 can only be the
            // prompt row.
            if (ztmcComboBox.SelectedValue.ToString() == "-1")
            {
                MessageBox.Show("状态名称不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            string sql = "";
            // The caption set in Load decides the statement: 添加 inserts, and anything else updates
            // by ID.
            if (addBtn.Text == "添加")
            {
                sql = "insert into BXXX (BXBH,BXZT,OrderNumber,ZTBH,BXLX,BXWZ,QJ,DGIP,ZKIP,SCIP) values (@BXBH,@BXZT,@OrderNumber,@ZTBH,@BXLX,@BXWZ,@QJ,@DGIP,@ZKIP,@SCIP)";
            }
            else
            {
                sql = "update BXXX set BXBH=@BXBH,BXZT=@BXZT,OrderNumber=@OrderNumber,ZTBH=@ZTBH,BXLX=@BXLX,BXWZ=@BXWZ,QJ=@QJ,DGIP=@DGIP,ZKIP=@ZKIP,SCIP=@SCIP where ID=@ID";
            }
            
            // @ID is always supplied and the INSERT simply ignores it. Usage status and QJ are
            // saved as the selected item's text, and the sort order as the raw text.
            SqlParameter[] pars = 
            {
                new SqlParameter("@BXBH",bxbhText.Text),
                new SqlParameter("@BXZT",bxztComboBox.SelectedItem.ToString()),
                new SqlParameter("@OrderNumber",pxText.Text),
                new SqlParameter("@ZTBH",ztmcComboBox.SelectedValue.ToString()),
                new SqlParameter("@BXLX",BxlxValue),
                new SqlParameter("@BXWZ",BxwzValue),
                new SqlParameter("@QJ",qjComboBox.SelectedItem.ToString()),
                new SqlParameter("@DGIP",dgipText.Text),
                new SqlParameter("@ZKIP",zkipText.Text),
                new SqlParameter("@SCIP",scipText.Text),
                new SqlParameter("@ID",bxBen.ID)
            };

            // A count above 0 means a row was affected. An UPDATE whose ID matches no row returns
            // 0 and shows the failure message.
            int count = ZkSqlServer.ExecuteNonQuery(sql, pars);
            if (count > 0)
            {
                MessageBox.Show(addBtn.Text + "成功", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                _ReLoad?.Invoke();
                // After an add, the text boxes are cleared for the next entry while the combo
                // selections are kept. After an edit, the form closes.
                if (addBtn.Text == "添加")
                {
                    delText();
                }
                else
                {
                    this.Close();
                }
            }
            else
            {
                MessageBox.Show(addBtn.Text + "失败，请重新输入", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Clears only the five text boxes; combo boxes and bxBen stay as they are.
        /// </summary>
        private void delText()
        {
            pxText.Text = "";
            bxbhText.Text = "";
            zkipText.Text = "";
            dgipText.Text = "";
            scipText.Text = "";
        }

        //只能输入数字和小键盘
        //ip输入框
        private void ipText_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Allows digits, '.' (46) and control keys such as Backspace. Every other key is
            // swallowed by setting Handled.
            if (!Char.IsDigit(e.KeyChar) && e.KeyChar != 46 && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }
        //只能输入数字和小键盘
        //别的输入框
        private void pxText_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits and control keys only; this handler is wired to the sort-order box.
            if (!Char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It wires ipText_KeyPress to the three IP boxes and pxText_KeyPress to
        /// the sort box, leaves the room-name box unfiltered, and attaches the Load handler last.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BxxxAddForm));
            this.label1 = new System.Windows.Forms.Label();
            this.bxlxComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.zkipText = new System.Windows.Forms.TextBox();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.addBtn = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.ztmcComboBox = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.bxwzComboBox = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.qjComboBox = new System.Windows.Forms.ComboBox();
            this.bxbhText = new System.Windows.Forms.TextBox();
            this.pxText = new System.Windows.Forms.TextBox();
            this.dgipText = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.scipText = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.bxztComboBox = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 12F);
            this.label1.Location = new System.Drawing.Point(47, 154);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(109, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "包厢类型：";
            // 
            // bxlxComboBox
            // 
            this.bxlxComboBox.Font = new System.Drawing.Font("宋体", 12F);
            this.bxlxComboBox.FormattingEnabled = true;
            this.bxlxComboBox.Location = new System.Drawing.Point(162, 151);
            this.bxlxComboBox.Name = "bxlxComboBox";
            this.bxlxComboBox.Size = new System.Drawing.Size(347, 28);
            this.bxlxComboBox.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 12F);
            this.label2.Location = new System.Drawing.Point(67, 286);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 20);
            this.label2.TabIndex = 2;
            this.label2.Text = "中控IP：";
            // 
            // zkipText
            // 
            this.zkipText.Font = new System.Drawing.Font("宋体", 12F);
            this.zkipText.Location = new System.Drawing.Point(162, 283);
            this.zkipText.Name = "zkipText";
            this.zkipText.Size = new System.Drawing.Size(346, 30);
            this.zkipText.TabIndex = 7;
            this.zkipText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ipText_KeyPress);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Location = new System.Drawing.Point(12, 471);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(187, 48);
            this.cancelBtn.TabIndex = 12;
            this.cancelBtn.Text = "取消";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // addBtn
            // 
            this.addBtn.Location = new System.Drawing.Point(321, 471);
            this.addBtn.Name = "addBtn";
            this.addBtn.Size = new System.Drawing.Size(187, 48);
            this.addBtn.TabIndex = 11;
            this.addBtn.Text = "添加";
            this.addBtn.UseVisualStyleBackColor = true;
            this.addBtn.Click += new System.EventHandler(this.addBtn_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 12F);
            this.label4.Location = new System.Drawing.Point(88, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 20);
            this.label4.TabIndex = 8;
            this.label4.Text = "排序：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("宋体", 12F);
            this.label5.Location = new System.Drawing.Point(48, 64);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(109, 20);
            this.label5.TabIndex = 9;
            this.label5.Text = "包厢名称：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("宋体", 12F);
            this.label6.Location = new System.Drawing.Point(8, 110);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(149, 20);
            this.label6.TabIndex = 10;
            this.label6.Text = "运营状态名称：";
            // 
            // ztmcComboBox
            // 
            this.ztmcComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ztmcComboBox.Font = new System.Drawing.Font("宋体", 12F);
            this.ztmcComboBox.FormattingEnabled = true;
            this.ztmcComboBox.Location = new System.Drawing.Point(162, 107);
            this.ztmcComboBox.Name = "ztmcComboBox";
            this.ztmcComboBox.Size = new System.Drawing.Size(346, 28);
            this.ztmcComboBox.TabIndex = 3;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("宋体", 12F);
            this.label7.Location = new System.Drawing.Point(47, 198);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(109, 20);
            this.label7.TabIndex = 12;
            this.label7.Text = "包厢位置：";
            // 
            // bxwzComboBox
            // 
            this.bxwzComboBox.Font = new System.Drawing.Font("宋体", 12F);
            this.bxwzComboBox.FormattingEnabled = true;
            this.bxwzComboBox.Location = new System.Drawing.Point(162, 195);
            this.bxwzComboBox.Name = "bxwzComboBox";
            this.bxwzComboBox.Size = new System.Drawing.Size(346, 28);
            this.bxwzComboBox.TabIndex = 5;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("宋体", 12F);
            this.label8.Location = new System.Drawing.Point(87, 242);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(69, 20);
            this.label8.TabIndex = 14;
            this.label8.Text = "前级：";
            // 
            // qjComboBox
            // 
            this.qjComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.qjComboBox.Font = new System.Drawing.Font("宋体", 12F);
            this.qjComboBox.FormattingEnabled = true;
            this.qjComboBox.Items.AddRange(new object[] {
            "无",
            "效果器",
            "处理器"});
            this.qjComboBox.Location = new System.Drawing.Point(162, 239);
            this.qjComboBox.Name = "qjComboBox";
            this.qjComboBox.Size = new System.Drawing.Size(346, 28);
            this.qjComboBox.TabIndex = 6;
            // 
            // bxbhText
            // 
            this.bxbhText.Font = new System.Drawing.Font("宋体", 12F);
            this.bxbhText.Location = new System.Drawing.Point(162, 61);
            this.bxbhText.Name = "bxbhText";
            this.bxbhText.Size = new System.Drawing.Size(346, 30);
            this.bxbhText.TabIndex = 2;
            // 
            // pxText
            // 
            this.pxText.Font = new System.Drawing.Font("宋体", 12F);
            this.pxText.Location = new System.Drawing.Point(162, 15);
            this.pxText.Name = "pxText";
            this.pxText.Size = new System.Drawing.Size(347, 30);
            this.pxText.TabIndex = 1;
            this.pxText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.pxText_KeyPress);
            // 
            // dgipText
            // 
            this.dgipText.Font = new System.Drawing.Font("宋体", 12F);
            this.dgipText.Location = new System.Drawing.Point(162, 329);
            this.dgipText.Name = "dgipText";
            this.dgipText.Size = new System.Drawing.Size(346, 30);
            this.dgipText.TabIndex = 8;
            this.dgipText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ipText_KeyPress);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("宋体", 12F);
            this.label9.Location = new System.Drawing.Point(67, 332);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(89, 20);
            this.label9.TabIndex = 18;
            this.label9.Text = "点歌IP：";
            // 
            // scipText
            // 
            this.scipText.Font = new System.Drawing.Font("宋体", 12F);
            this.scipText.Location = new System.Drawing.Point(162, 368);
            this.scipText.Name = "scipText";
            this.scipText.Size = new System.Drawing.Size(346, 30);
            this.scipText.TabIndex = 9;
            this.scipText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ipText_KeyPress);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("宋体", 12F);
            this.label10.Location = new System.Drawing.Point(67, 378);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(89, 20);
            this.label10.TabIndex = 20;
            this.label10.Text = "素材IP：";
            // 
            // bxztComboBox
            // 
            this.bxztComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.bxztComboBox.Font = new System.Drawing.Font("宋体", 12F);
            this.bxztComboBox.FormattingEnabled = true;
            this.bxztComboBox.Items.AddRange(new object[] {
            "启用",
            "停用"});
            this.bxztComboBox.Location = new System.Drawing.Point(163, 421);
            this.bxztComboBox.Name = "bxztComboBox";
            this.bxztComboBox.Size = new System.Drawing.Size(346, 28);
            this.bxztComboBox.TabIndex = 10;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("宋体", 12F);
            this.label11.Location = new System.Drawing.Point(48, 424);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(109, 20);
            this.label11.TabIndex = 22;
            this.label11.Text = "使用状态：";
            // 
            // BxxxAddForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(522, 529);
            this.Controls.Add(this.bxztComboBox);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.scipText);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.dgipText);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.pxText);
            this.Controls.Add(this.bxbhText);
            this.Controls.Add(this.qjComboBox);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.bxwzComboBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.ztmcComboBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.addBtn);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.zkipText);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.bxlxComboBox);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "BxxxAddForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "添加包厢信息";
            this.Load += new System.EventHandler(this.BxxxAddForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
