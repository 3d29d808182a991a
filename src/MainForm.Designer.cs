using System.Windows.Forms;

namespace 金回中控服务系统
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.bxxxBtn = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.webSqBtn = new System.Windows.Forms.Button();
            this.zkglBtn = new System.Windows.Forms.Button();
            this.ztmlBtn = new System.Windows.Forms.Button();
            this.mldmBtn = new System.Windows.Forms.Button();
            this.runTypeBtn = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.logText = new System.Windows.Forms.RichTextBox();
            this.clearLogBtn = new System.Windows.Forms.Button();
            this.saveLogBtn = new System.Windows.Forms.Button();
            this.rwlIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.MenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showForm = new System.Windows.Forms.ToolStripMenuItem();
            this.hideForm = new System.Windows.Forms.ToolStripMenuItem();
            this.exitForm = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.MenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // bxxxBtn
            // 
            this.bxxxBtn.Location = new System.Drawing.Point(6, 24);
            this.bxxxBtn.Name = "bxxxBtn";
            this.bxxxBtn.Size = new System.Drawing.Size(150, 42);
            this.bxxxBtn.TabIndex = 0;
            this.bxxxBtn.Text = "包厢信息管理";
            this.bxxxBtn.UseVisualStyleBackColor = true;
            this.bxxxBtn.Click += new System.EventHandler(this.bxxxBtn_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.webSqBtn);
            this.groupBox1.Controls.Add(this.zkglBtn);
            this.groupBox1.Controls.Add(this.ztmlBtn);
            this.groupBox1.Controls.Add(this.mldmBtn);
            this.groupBox1.Controls.Add(this.bxxxBtn);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(788, 79);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "服务操作";
            // 
            // webSqBtn
            // 
            this.webSqBtn.Location = new System.Drawing.Point(630, 24);
            this.webSqBtn.Name = "webSqBtn";
            this.webSqBtn.Size = new System.Drawing.Size(150, 42);
            this.webSqBtn.TabIndex = 4;
            this.webSqBtn.Text = "Web授权";
            this.webSqBtn.UseVisualStyleBackColor = true;
            this.webSqBtn.Click += new System.EventHandler(this.webSqBtn_Click);
            // 
            // zkglBtn
            // 
            this.zkglBtn.Location = new System.Drawing.Point(474, 24);
            this.zkglBtn.Name = "zkglBtn";
            this.zkglBtn.Size = new System.Drawing.Size(150, 42);
            this.zkglBtn.TabIndex = 3;
            this.zkglBtn.Text = "中控状态管理";
            this.zkglBtn.UseVisualStyleBackColor = true;
            this.zkglBtn.Click += new System.EventHandler(this.zkglBtn_Click);
            // 
            // ztmlBtn
            // 
            this.ztmlBtn.Location = new System.Drawing.Point(318, 24);
            this.ztmlBtn.Name = "ztmlBtn";
            this.ztmlBtn.Size = new System.Drawing.Size(150, 42);
            this.ztmlBtn.TabIndex = 2;
            this.ztmlBtn.Text = "状态命令管理";
            this.ztmlBtn.UseVisualStyleBackColor = true;
            this.ztmlBtn.Click += new System.EventHandler(this.ztmlBtn_Click);
            // 
            // mldmBtn
            // 
            this.mldmBtn.Location = new System.Drawing.Point(162, 24);
            this.mldmBtn.Name = "mldmBtn";
            this.mldmBtn.Size = new System.Drawing.Size(150, 42);
            this.mldmBtn.TabIndex = 1;
            this.mldmBtn.Text = "命令代码管理";
            this.mldmBtn.UseVisualStyleBackColor = true;
            this.mldmBtn.Click += new System.EventHandler(this.mldmBtn_Click);
            // 
            // runTypeBtn
            // 
            this.runTypeBtn.Location = new System.Drawing.Point(15, 24);
            this.runTypeBtn.Name = "runTypeBtn";
            this.runTypeBtn.Size = new System.Drawing.Size(167, 42);
            this.runTypeBtn.TabIndex = 1;
            this.runTypeBtn.Text = "未启动";
            this.runTypeBtn.UseVisualStyleBackColor = true;
            this.runTypeBtn.Click += new System.EventHandler(this.runTypeBtn_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.runTypeBtn);
            this.groupBox2.Location = new System.Drawing.Point(808, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(196, 79);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "服务状态";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 105);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 15);
            this.label1.TabIndex = 4;
            this.label1.Text = "运行日志：";
            // 
            // logText
            // 
            this.logText.AcceptsTab = true;
            this.logText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.logText.Font = new System.Drawing.Font("宋体", 13F);
            this.logText.Location = new System.Drawing.Point(12, 128);
            this.logText.Name = "logText";
            this.logText.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
            this.logText.Size = new System.Drawing.Size(992, 483);
            this.logText.TabIndex = 5;
            this.logText.Text = "";
            // 
            // clearLogBtn
            // 
            this.clearLogBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.clearLogBtn.Location = new System.Drawing.Point(12, 620);
            this.clearLogBtn.Name = "clearLogBtn";
            this.clearLogBtn.Size = new System.Drawing.Size(131, 32);
            this.clearLogBtn.TabIndex = 6;
            this.clearLogBtn.Text = "清除日志";
            this.clearLogBtn.UseVisualStyleBackColor = true;
            this.clearLogBtn.Click += new System.EventHandler(this.clearLogBtn_Click);
            // 
            // saveLogBtn
            // 
            this.saveLogBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveLogBtn.Location = new System.Drawing.Point(873, 620);
            this.saveLogBtn.Name = "saveLogBtn";
            this.saveLogBtn.Size = new System.Drawing.Size(131, 32);
            this.saveLogBtn.TabIndex = 7;
            this.saveLogBtn.Text = "保存日志";
            this.saveLogBtn.UseVisualStyleBackColor = true;
            this.saveLogBtn.Click += new System.EventHandler(this.saveLogBtn_Click);
            // 
            // rwlIcon
            // 
            this.rwlIcon.ContextMenuStrip = this.MenuStrip;
            this.rwlIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("rwlIcon.Icon")));
            this.rwlIcon.Text = "中控服务";
            this.rwlIcon.Visible = true;
            this.rwlIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.rwlIcon_MouseDoubleClick);
            // 
            // MenuStrip
            // 
            this.MenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showForm,
            this.hideForm,
            this.exitForm});
            this.MenuStrip.Name = "MenuStrip";
            this.MenuStrip.Size = new System.Drawing.Size(139, 76);
            // 
            // showForm
            // 
            this.showForm.Name = "showForm";
            this.showForm.Size = new System.Drawing.Size(138, 24);
            this.showForm.Text = "显示窗体";
            this.showForm.Click += new System.EventHandler(this.showForm_Click);
            // 
            // hideForm
            // 
            this.hideForm.Name = "hideForm";
            this.hideForm.Size = new System.Drawing.Size(138, 24);
            this.hideForm.Text = "隐藏窗体";
            this.hideForm.Click += new System.EventHandler(this.hideForm_Click);
            // 
            // exitForm
            // 
            this.exitForm.Name = "exitForm";
            this.exitForm.Size = new System.Drawing.Size(138, 24);
            this.exitForm.Text = "退出";
            this.exitForm.Click += new System.EventHandler(this.exitForm_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 661);
            this.Controls.Add(this.saveLogBtn);
            this.Controls.Add(this.clearLogBtn);
            this.Controls.Add(this.logText);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "金回中控服务系统";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.MenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

  

        #endregion

        private Button bxxxBtn;
        private GroupBox groupBox1;
        private Button runTypeBtn;
        private GroupBox groupBox2;
        private Label label1;
        private Button clearLogBtn;
        private Button saveLogBtn;
        private RichTextBox logText;
        private Button mldmBtn;
        private Button zkglBtn;
        private Button ztmlBtn;
        private NotifyIcon rwlIcon;
        private ContextMenuStrip MenuStrip;
        private ToolStripMenuItem showForm;
        private ToolStripMenuItem hideForm;
        private ToolStripMenuItem exitForm;
        private Button webSqBtn;
    }
}
