namespace ZaloNotificationManager
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.accounts_lbx = new System.Windows.Forms.ListBox();
            this.addContact_btn = new System.Windows.Forms.Button();
            this.checkUpdate_btn = new System.Windows.Forms.Button();
            this.dgvSendMessageHistory = new System.Windows.Forms.DataGridView();
            this.colSendMessageHistory_Date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSendMessageHistory_Group = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSendMessageHistory_State = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSendMessageHistory_MessageStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSendMessageHistory_SendType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSendMessageHistory_Template = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSendMessageHistory_Detail = new System.Windows.Forms.DataGridViewButtonColumn();
            this.log_rtb = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSendMessageHistory)).BeginInit();
            this.SuspendLayout();
            // 
            // accounts_lbx
            // 
            this.accounts_lbx.DisplayMember = "AccountName";
            this.accounts_lbx.Location = new System.Drawing.Point(12, 12);
            this.accounts_lbx.Name = "accounts_lbx";
            this.accounts_lbx.Size = new System.Drawing.Size(200, 316);
            this.accounts_lbx.TabIndex = 0;
            this.accounts_lbx.SelectedIndexChanged += new System.EventHandler(this.accounts_lbx_SelectedIndexChanged);
            // 
            // addContact_btn
            // 
            this.addContact_btn.Location = new System.Drawing.Point(12, 334);
            this.addContact_btn.Name = "addContact_btn";
            this.addContact_btn.Size = new System.Drawing.Size(200, 28);
            this.addContact_btn.TabIndex = 1;
            this.addContact_btn.Text = "Thêm liên hệ";
            this.addContact_btn.UseVisualStyleBackColor = true;
            this.addContact_btn.Click += new System.EventHandler(this.addContact_btn_Click);
            // 
            // checkUpdate_btn
            // 
            this.checkUpdate_btn.Location = new System.Drawing.Point(12, 368);
            this.checkUpdate_btn.Name = "checkUpdate_btn";
            this.checkUpdate_btn.Size = new System.Drawing.Size(200, 28);
            this.checkUpdate_btn.TabIndex = 2;
            this.checkUpdate_btn.Text = "Kiểm tra cập nhật";
            this.checkUpdate_btn.UseVisualStyleBackColor = true;
            this.checkUpdate_btn.Click += new System.EventHandler(this.checkUpdate_btn_Click);
            // 
            // dgvSendMessageHistory
            // 
            this.dgvSendMessageHistory.AllowUserToAddRows = false;
            this.dgvSendMessageHistory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvSendMessageHistory.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSendMessageHistory.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSendMessageHistory_Date,
            this.colSendMessageHistory_Group,
            this.colSendMessageHistory_State,
            this.colSendMessageHistory_MessageStatus,
            this.colSendMessageHistory_SendType,
            this.colSendMessageHistory_Template,
            this.colSendMessageHistory_Detail});
            this.dgvSendMessageHistory.Location = new System.Drawing.Point(220, 12);
            this.dgvSendMessageHistory.Name = "dgvSendMessageHistory";
            this.dgvSendMessageHistory.Size = new System.Drawing.Size(852, 384);
            this.dgvSendMessageHistory.TabIndex = 3;
            this.dgvSendMessageHistory.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSendMessageHistory_CellContentClick);
            // 
            // colSendMessageHistory_Date
            // 
            this.colSendMessageHistory_Date.DataPropertyName = "SendDateStr";
            this.colSendMessageHistory_Date.HeaderText = "Ngày gửi";
            this.colSendMessageHistory_Date.Name = "colSendMessageHistory_Date";
            // 
            // colSendMessageHistory_Group
            // 
            this.colSendMessageHistory_Group.DataPropertyName = "GroupName";
            this.colSendMessageHistory_Group.HeaderText = "Tên nhóm";
            this.colSendMessageHistory_Group.Name = "colSendMessageHistory_Group";
            // 
            // colSendMessageHistory_State
            // 
            this.colSendMessageHistory_State.DataPropertyName = "Status";
            this.colSendMessageHistory_State.HeaderText = "Trạng thái";
            this.colSendMessageHistory_State.Name = "colSendMessageHistory_State";
            // 
            // colSendMessageHistory_MessageStatus
            // 
            this.colSendMessageHistory_MessageStatus.DataPropertyName = "MessageStatus";
            this.colSendMessageHistory_MessageStatus.HeaderText = "Trạng thái tin nhắn";
            this.colSendMessageHistory_MessageStatus.Name = "colSendMessageHistory_MessageStatus";
            // 
            // colSendMessageHistory_SendType
            // 
            this.colSendMessageHistory_SendType.DataPropertyName = "SendType";
            this.colSendMessageHistory_SendType.HeaderText = "Hình thức gửi";
            this.colSendMessageHistory_SendType.Name = "colSendMessageHistory_SendType";
            // 
            // colSendMessageHistory_Template
            // 
            this.colSendMessageHistory_Template.DataPropertyName = "TemplateName";
            this.colSendMessageHistory_Template.HeaderText = "Mẫu ZNS";
            this.colSendMessageHistory_Template.Name = "colSendMessageHistory_Template";
            // 
            // colSendMessageHistory_Detail
            // 
            this.colSendMessageHistory_Detail.HeaderText = "Xem chi tiết";
            this.colSendMessageHistory_Detail.Name = "colSendMessageHistory_Detail";
            this.colSendMessageHistory_Detail.Text = "Xem chi tiết";
            this.colSendMessageHistory_Detail.UseColumnTextForButtonValue = true;
            // 
            // log_rtb
            // 
            this.log_rtb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.log_rtb.Location = new System.Drawing.Point(12, 404);
            this.log_rtb.Name = "log_rtb";
            this.log_rtb.ReadOnly = true;
            this.log_rtb.Size = new System.Drawing.Size(1060, 145);
            this.log_rtb.TabIndex = 4;
            this.log_rtb.Text = "";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1084, 561);
            this.Controls.Add(this.log_rtb);
            this.Controls.Add(this.dgvSendMessageHistory);
            this.Controls.Add(this.checkUpdate_btn);
            this.Controls.Add(this.addContact_btn);
            this.Controls.Add(this.accounts_lbx);
            this.Name = "MainForm";
            this.Text = "Zalo Notification Manager";
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSendMessageHistory)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListBox accounts_lbx;
        private System.Windows.Forms.Button addContact_btn;
        private System.Windows.Forms.Button checkUpdate_btn;
        private System.Windows.Forms.DataGridView dgvSendMessageHistory;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSendMessageHistory_Date;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSendMessageHistory_Group;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSendMessageHistory_State;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSendMessageHistory_MessageStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSendMessageHistory_SendType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSendMessageHistory_Template;
        private System.Windows.Forms.DataGridViewButtonColumn colSendMessageHistory_Detail;
        private System.Windows.Forms.RichTextBox log_rtb;
    }
}
