namespace 金回中控服务系统
{
    partial class ControlLinkForm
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlLinkForm));
            this.dgv = new System.Windows.Forms.DataGridView();
            this.BXBH = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ZKIP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.YC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgv.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.BXBH,
            this.ZKIP,
            this.YC});
            this.dgv.Location = new System.Drawing.Point(12, 12);
            this.dgv.Name = "dgv";
            this.dgv.ReadOnly = true;
            this.dgv.RowHeadersVisible = false;
            this.dgv.RowHeadersWidth = 51;
            this.dgv.RowTemplate.Height = 27;
            this.dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new System.Drawing.Size(399, 691);
            this.dgv.TabIndex = 0;
            // 
            // BXBH
            // 
            this.BXBH.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.BXBH.DataPropertyName = "BXBH";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            this.BXBH.DefaultCellStyle = dataGridViewCellStyle1;
            this.BXBH.FillWeight = 30F;
            this.BXBH.HeaderText = "包厢号";
            this.BXBH.MinimumWidth = 6;
            this.BXBH.Name = "BXBH";
            this.BXBH.ReadOnly = true;
            this.BXBH.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // ZKIP
            // 
            this.ZKIP.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ZKIP.DataPropertyName = "ZKIP";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            this.ZKIP.DefaultCellStyle = dataGridViewCellStyle2;
            this.ZKIP.FillWeight = 40F;
            this.ZKIP.HeaderText = "中控IP";
            this.ZKIP.MinimumWidth = 6;
            this.ZKIP.Name = "ZKIP";
            this.ZKIP.ReadOnly = true;
            // 
            // YC
            // 
            this.YC.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.YC.DataPropertyName = "YC";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.YC.DefaultCellStyle = dataGridViewCellStyle3;
            this.YC.FillWeight = 30F;
            this.YC.HeaderText = "延迟";
            this.YC.MinimumWidth = 6;
            this.YC.Name = "YC";
            this.YC.ReadOnly = true;
            // 
            // ControlLinkForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(423, 715);
            this.Controls.Add(this.dgv);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ControlLinkForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "中控连接测试";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ControlLinkForm_FormClosing);
            this.Load += new System.EventHandler(this.ControlLinkForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.DataGridViewTextBoxColumn BXBH;
        private System.Windows.Forms.DataGridViewTextBoxColumn ZKIP;
        private System.Windows.Forms.DataGridViewTextBoxColumn YC;
    }
}
