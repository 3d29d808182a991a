namespace 金回中控服务系统
{
    partial class CodeSendForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CodeSendForm));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ztComboBox = new System.Windows.Forms.ComboBox();
            this.lxComboBox = new System.Windows.Forms.ComboBox();
            this.mlComboBox = new System.Windows.Forms.ComboBox();
            this.ztAddBtn = new System.Windows.Forms.Button();
            this.mlAddBtn = new System.Windows.Forms.Button();
            this.codeDgv = new System.Windows.Forms.DataGridView();
            this.NAME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CODE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ztl = new System.Windows.Forms.StatusStrip();
            this.jdt = new System.Windows.Forms.ToolStripProgressBar();
            this.jdtLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.msgLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.allDelBtn = new System.Windows.Forms.Button();
            this.delBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.sendBtn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.codeDgv)).BeginInit();
            this.ztl.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 13F);
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 22);
            this.label1.TabIndex = 0;
            this.label1.Text = "状态：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 13F);
            this.label2.Location = new System.Drawing.Point(12, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 22);
            this.label2.TabIndex = 1;
            this.label2.Text = "命令：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 13F);
            this.label3.Location = new System.Drawing.Point(12, 108);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(76, 22);
            this.label3.TabIndex = 2;
            this.label3.Text = "执行：";
            // 
            // ztComboBox
            // 
            this.ztComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ztComboBox.Font = new System.Drawing.Font("宋体", 13F);
            this.ztComboBox.FormattingEnabled = true;
            this.ztComboBox.Location = new System.Drawing.Point(81, 12);
            this.ztComboBox.Name = "ztComboBox";
            this.ztComboBox.Size = new System.Drawing.Size(522, 30);
            this.ztComboBox.TabIndex = 3;
            // 
            // lxComboBox
            // 
            this.lxComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lxComboBox.Font = new System.Drawing.Font("宋体", 13F);
            this.lxComboBox.FormattingEnabled = true;
            this.lxComboBox.Location = new System.Drawing.Point(81, 59);
            this.lxComboBox.Name = "lxComboBox";
            this.lxComboBox.Size = new System.Drawing.Size(255, 30);
            this.lxComboBox.TabIndex = 4;
            this.lxComboBox.SelectionChangeCommitted += new System.EventHandler(this.lxComboBox_SelectionChangeCommitted);
            // 
            // mlComboBox
            // 
            this.mlComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mlComboBox.Font = new System.Drawing.Font("宋体", 13F);
            this.mlComboBox.FormattingEnabled = true;
            this.mlComboBox.Location = new System.Drawing.Point(348, 59);
            this.mlComboBox.Name = "mlComboBox";
            this.mlComboBox.Size = new System.Drawing.Size(255, 30);
            this.mlComboBox.TabIndex = 5;
            // 
            // ztAddBtn
            // 
            this.ztAddBtn.Font = new System.Drawing.Font("宋体", 13F);
            this.ztAddBtn.Location = new System.Drawing.Point(621, 12);
            this.ztAddBtn.Name = "ztAddBtn";
            this.ztAddBtn.Size = new System.Drawing.Size(170, 30);
            this.ztAddBtn.TabIndex = 6;
            this.ztAddBtn.Text = "添加";
            this.ztAddBtn.UseVisualStyleBackColor = true;
            this.ztAddBtn.Click += new System.EventHandler(this.ztAddBtn_Click);
            // 
            // mlAddBtn
            // 
            this.mlAddBtn.Font = new System.Drawing.Font("宋体", 13F);
            this.mlAddBtn.Location = new System.Drawing.Point(621, 58);
            this.mlAddBtn.Name = "mlAddBtn";
            this.mlAddBtn.Size = new System.Drawing.Size(170, 30);
            this.mlAddBtn.TabIndex = 7;
            this.mlAddBtn.Text = "添加";
            this.mlAddBtn.UseVisualStyleBackColor = true;
            this.mlAddBtn.Click += new System.EventHandler(this.mlAddBtn_Click);
            // 
            // codeDgv
            // 
            this.codeDgv.AllowUserToAddRows = false;
            this.codeDgv.AllowUserToOrderColumns = true;
            this.codeDgv.AllowUserToResizeRows = false;
            this.codeDgv.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.codeDgv.BackgroundColor = System.Drawing.SystemColors.Control;
            this.codeDgv.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.codeDgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.codeDgv.ColumnHeadersVisible = false;
            this.codeDgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.NAME,
            this.CODE});
            this.codeDgv.GridColor = System.Drawing.SystemColors.ControlLightLight;
            this.codeDgv.Location = new System.Drawing.Point(81, 108);
            this.codeDgv.Name = "codeDgv";
            this.codeDgv.RowHeadersVisible = false;
            this.codeDgv.RowHeadersWidth = 51;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            this.codeDgv.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.codeDgv.RowTemplate.Height = 27;
            this.codeDgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.codeDgv.Size = new System.Drawing.Size(709, 249);
            this.codeDgv.TabIndex = 8;
            // 
            // NAME
            // 
            this.NAME.DataPropertyName = "NAME";
            this.NAME.HeaderText = "名称";
            this.NAME.MinimumWidth = 6;
            this.NAME.Name = "NAME";
            this.NAME.ReadOnly = true;
            // 
            // CODE
            // 
            this.CODE.DataPropertyName = "CODE";
            this.CODE.HeaderText = "命令";
            this.CODE.MinimumWidth = 6;
            this.CODE.Name = "CODE";
            this.CODE.ReadOnly = true;
            // 
            // ztl
            // 
            this.ztl.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ztl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.jdt,
            this.jdtLabel,
            this.msgLabel});
            this.ztl.Location = new System.Drawing.Point(0, 415);
            this.ztl.Name = "ztl";
            this.ztl.Size = new System.Drawing.Size(808, 38);
            this.ztl.TabIndex = 9;
            this.ztl.Text = "statusStrip1";
            // 
            // jdt
            // 
            this.jdt.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.jdt.Margin = new System.Windows.Forms.Padding(10, 4, 1, 4);
            this.jdt.Name = "jdt";
            this.jdt.Size = new System.Drawing.Size(300, 30);
            // 
            // jdtLabel
            // 
            this.jdtLabel.Name = "jdtLabel";
            this.jdtLabel.Size = new System.Drawing.Size(0, 32);
            // 
            // msgLabel
            // 
            this.msgLabel.Name = "msgLabel";
            this.msgLabel.Size = new System.Drawing.Size(144, 32);
            this.msgLabel.Text = "请添加要发送的命令";
            // 
            // allDelBtn
            // 
            this.allDelBtn.Font = new System.Drawing.Font("宋体", 13F);
            this.allDelBtn.Location = new System.Drawing.Point(16, 296);
            this.allDelBtn.Name = "allDelBtn";
            this.allDelBtn.Size = new System.Drawing.Size(51, 60);
            this.allDelBtn.TabIndex = 10;
            this.allDelBtn.Text = "清空";
            this.allDelBtn.UseVisualStyleBackColor = true;
            this.allDelBtn.Click += new System.EventHandler(this.allDelBtn_Click);
            // 
            // delBtn
            // 
            this.delBtn.Font = new System.Drawing.Font("宋体", 13F);
            this.delBtn.Location = new System.Drawing.Point(16, 222);
            this.delBtn.Name = "delBtn";
            this.delBtn.Size = new System.Drawing.Size(51, 60);
            this.delBtn.TabIndex = 11;
            this.delBtn.Text = "移除";
            this.delBtn.UseVisualStyleBackColor = true;
            this.delBtn.Click += new System.EventHandler(this.delBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Font = new System.Drawing.Font("宋体", 13F);
            this.cancelBtn.Location = new System.Drawing.Point(81, 372);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(170, 40);
            this.cancelBtn.TabIndex = 12;
            this.cancelBtn.Text = "取消";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // sendBtn
            // 
            this.sendBtn.Font = new System.Drawing.Font("宋体", 13F);
            this.sendBtn.Location = new System.Drawing.Point(621, 372);
            this.sendBtn.Name = "sendBtn";
            this.sendBtn.Size = new System.Drawing.Size(170, 40);
            this.sendBtn.TabIndex = 13;
            this.sendBtn.Text = "发送";
            this.sendBtn.UseVisualStyleBackColor = true;
            this.sendBtn.Click += new System.EventHandler(this.sendBtn_Click);
            // 
            // CodeSendForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(808, 453);
            this.Controls.Add(this.sendBtn);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.delBtn);
            this.Controls.Add(this.allDelBtn);
            this.Controls.Add(this.ztl);
            this.Controls.Add(this.codeDgv);
            this.Controls.Add(this.mlAddBtn);
            this.Controls.Add(this.ztAddBtn);
            this.Controls.Add(this.mlComboBox);
            this.Controls.Add(this.lxComboBox);
            this.Controls.Add(this.ztComboBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "CodeSendForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "命令发送";
            this.Load += new System.EventHandler(this.CodeSendForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.codeDgv)).EndInit();
            this.ztl.ResumeLayout(false);
            this.ztl.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox ztComboBox;
        private System.Windows.Forms.ComboBox lxComboBox;
        private System.Windows.Forms.ComboBox mlComboBox;
        private System.Windows.Forms.Button ztAddBtn;
        private System.Windows.Forms.Button mlAddBtn;
        private System.Windows.Forms.DataGridView codeDgv;
        private System.Windows.Forms.StatusStrip ztl;
        private System.Windows.Forms.ToolStripProgressBar jdt;
        private System.Windows.Forms.Button allDelBtn;
        private System.Windows.Forms.Button delBtn;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Button sendBtn;
        private System.Windows.Forms.DataGridViewTextBoxColumn NAME;
        private System.Windows.Forms.DataGridViewTextBoxColumn CODE;
        private System.Windows.Forms.ToolStripStatusLabel msgLabel;
        private System.Windows.Forms.ToolStripStatusLabel jdtLabel;
    }
}
