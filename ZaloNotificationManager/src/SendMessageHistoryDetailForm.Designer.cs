namespace ZaloNotificationManager
{
    partial class SendMessageHistoryDetailForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendMessageHistoryDetailForm));
            this.dgvDetail = new System.Windows.Forms.DataGridView();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblNotSendCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblSentCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblSendErrorCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblTotalSeen = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblPaging = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuExportNotSendExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExportSendError = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExportSent = new System.Windows.Forms.ToolStripMenuItem();
            this.exportSeenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnExportAll = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tbxGroupNames = new System.Windows.Forms.RichTextBox();
            this.colPhoneNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSendStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInfo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSentDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMessageId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCopyParam = new System.Windows.Forms.DataGridViewButtonColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDetail)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvDetail
            // 
            this.dgvDetail.AllowUserToAddRows = false;
            this.dgvDetail.AllowUserToDeleteRows = false;
            this.dgvDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvDetail.BackgroundColor = System.Drawing.Color.White;
            this.dgvDetail.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDetail.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPhoneNumber,
            this.Column1,
            this.colSendStatus,
            this.colInfo,
            this.colSentDate,
            this.colMessageId,
            this.colCopyParam});
            this.dgvDetail.Location = new System.Drawing.Point(0, 109);
            this.dgvDetail.Margin = new System.Windows.Forms.Padding(2);
            this.dgvDetail.Name = "dgvDetail";
            this.dgvDetail.RowTemplate.Height = 35;
            this.dgvDetail.Size = new System.Drawing.Size(861, 205);
            this.dgvDetail.TabIndex = 0;
            this.dgvDetail.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDetail_CellContentClick);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblNotSendCount,
            this.toolStripStatusLabel1,
            this.lblSentCount,
            this.toolStripStatusLabel2,
            this.lblSendErrorCount,
            this.toolStripStatusLabel4,
            this.lblTotalSeen,
            this.toolStripStatusLabel3,
            this.lblPaging});
            this.statusStrip1.Location = new System.Drawing.Point(0, 311);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 11, 0);
            this.statusStrip1.Size = new System.Drawing.Size(861, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lblNotSendCount
            // 
            this.lblNotSendCount.Name = "lblNotSendCount";
            this.lblNotSendCount.Size = new System.Drawing.Size(55, 17);
            this.lblNotSendCount.Text = "Chưa gửi";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(22, 17);
            this.toolStripStatusLabel1.Text = "  |  ";
            // 
            // lblSentCount
            // 
            this.lblSentCount.Name = "lblSentCount";
            this.lblSentCount.Size = new System.Drawing.Size(41, 17);
            this.lblSentCount.Text = "Đã gửi";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(22, 17);
            this.toolStripStatusLabel2.Text = "  |  ";
            // 
            // lblSendErrorCount
            // 
            this.lblSendErrorCount.Name = "lblSendErrorCount";
            this.lblSendErrorCount.Size = new System.Drawing.Size(41, 17);
            this.lblSendErrorCount.Text = "Gửi lỗi";
            // 
            // toolStripStatusLabel4
            // 
            this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            this.toolStripStatusLabel4.Size = new System.Drawing.Size(22, 17);
            this.toolStripStatusLabel4.Text = "  |  ";
            // 
            // lblTotalSeen
            // 
            this.lblTotalSeen.Name = "lblTotalSeen";
            this.lblTotalSeen.Size = new System.Drawing.Size(47, 17);
            this.lblTotalSeen.Text = "Đã xem";
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(22, 17);
            this.toolStripStatusLabel3.Text = "  |  ";
            // 
            // lblPaging
            // 
            this.lblPaging.Name = "lblPaging";
            this.lblPaging.Size = new System.Drawing.Size(33, 17);
            this.lblPaging.Text = "Page";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Font = new System.Drawing.Font("Times New Roman", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuExportNotSendExcel,
            this.menuExportSendError,
            this.menuExportSent,
            this.exportSeenToolStripMenuItem,
            this.mnExportAll});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(5, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(861, 25);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // menuExportNotSendExcel
            // 
            this.menuExportNotSendExcel.Name = "menuExportNotSendExcel";
            this.menuExportNotSendExcel.Size = new System.Drawing.Size(153, 21);
            this.menuExportNotSendExcel.Text = "Xuất tin nhắn chưa gửi";
            this.menuExportNotSendExcel.Click += new System.EventHandler(this.menuExportNotSendExcel_Click);
            // 
            // menuExportSendError
            // 
            this.menuExportSendError.Name = "menuExportSendError";
            this.menuExportSendError.Size = new System.Drawing.Size(137, 21);
            this.menuExportSendError.Text = "Xuất tin nhắn gửi lỗi";
            this.menuExportSendError.Click += new System.EventHandler(this.menuExportSendError_Click);
            // 
            // menuExportSent
            // 
            this.menuExportSent.Name = "menuExportSent";
            this.menuExportSent.Size = new System.Drawing.Size(139, 21);
            this.menuExportSent.Text = "Xuất tin nhắn đã gửi";
            this.menuExportSent.Click += new System.EventHandler(this.menuExportSent_Click);
            // 
            // exportSeenToolStripMenuItem
            // 
            this.exportSeenToolStripMenuItem.Name = "exportSeenToolStripMenuItem";
            this.exportSeenToolStripMenuItem.Size = new System.Drawing.Size(90, 21);
            this.exportSeenToolStripMenuItem.Text = "Export seen";
            this.exportSeenToolStripMenuItem.Visible = false;
            this.exportSeenToolStripMenuItem.Click += new System.EventHandler(this.exportSeenToolStripMenuItem_Click);
            // 
            // mnExportAll
            // 
            this.mnExportAll.Name = "mnExportAll";
            this.mnExportAll.Size = new System.Drawing.Size(135, 21);
            this.mnExportAll.Text = "Xuất tất cả tin nhắn";
            this.mnExportAll.Click += new System.EventHandler(this.mnExportAll_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(2, 79);
            this.btnPrevious.Margin = new System.Windows.Forms.Padding(2);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(86, 26);
            this.btnPrevious.TabIndex = 11;
            this.btnPrevious.Text = "Trang sau";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(92, 79);
            this.btnNext.Margin = new System.Windows.Forms.Padding(2);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(71, 26);
            this.btnNext.TabIndex = 12;
            this.btnNext.Text = "Trang kế";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 15);
            this.label1.TabIndex = 13;
            this.label1.Text = "Tên chiến dịch";
            // 
            // tbxGroupNames
            // 
            this.tbxGroupNames.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxGroupNames.Location = new System.Drawing.Point(104, 38);
            this.tbxGroupNames.Name = "tbxGroupNames";
            this.tbxGroupNames.ReadOnly = true;
            this.tbxGroupNames.Size = new System.Drawing.Size(757, 27);
            this.tbxGroupNames.TabIndex = 14;
            this.tbxGroupNames.Text = "";
            // 
            // colPhoneNumber
            // 
            this.colPhoneNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colPhoneNumber.DataPropertyName = "PhoneNumber";
            this.colPhoneNumber.HeaderText = "Số điện thoại";
            this.colPhoneNumber.Name = "colPhoneNumber";
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "Params";
            this.Column1.HeaderText = "Tham số";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // colSendStatus
            // 
            this.colSendStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSendStatus.DataPropertyName = "SendStatus";
            this.colSendStatus.HeaderText = "Trạng thái gửi";
            this.colSendStatus.Name = "colSendStatus";
            this.colSendStatus.ReadOnly = true;
            // 
            // colInfo
            // 
            this.colInfo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colInfo.DataPropertyName = "Result";
            this.colInfo.HeaderText = "Thông báo";
            this.colInfo.Name = "colInfo";
            // 
            // colSentDate
            // 
            this.colSentDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSentDate.DataPropertyName = "DisplaySendTime";
            this.colSentDate.HeaderText = "Ngày gửi";
            this.colSentDate.Name = "colSentDate";
            this.colSentDate.ReadOnly = true;
            // 
            // colMessageId
            // 
            this.colMessageId.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colMessageId.DataPropertyName = "MessageId";
            this.colMessageId.HeaderText = "MessageId";
            this.colMessageId.Name = "colMessageId";
            this.colMessageId.Visible = false;
            // 
            // colCopyParam
            // 
            this.colCopyParam.HeaderText = "";
            this.colCopyParam.Name = "colCopyParam";
            this.colCopyParam.Text = "Copy tham số";
            this.colCopyParam.UseColumnTextForButtonValue = true;
            this.colCopyParam.Visible = false;
            // 
            // SendMessageHistoryDetailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(861, 333);
            this.Controls.Add(this.tbxGroupNames);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.dgvDetail);
            this.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "SendMessageHistoryDetailForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Chi tiết gửi tin nhắn";
            this.Load += new System.EventHandler(this.SendMessageHistoryDetailForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDetail)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView dgvDetail;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblNotSendCount;
        private System.Windows.Forms.ToolStripStatusLabel lblSentCount;
        private System.Windows.Forms.ToolStripStatusLabel lblSendErrorCount;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuExportNotSendExcel;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem menuExportSendError;
        private System.Windows.Forms.ToolStripMenuItem menuExportSent;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.ToolStripStatusLabel lblPaging;
        private System.Windows.Forms.Button btnPrevious;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel4;
        private System.Windows.Forms.ToolStripStatusLabel lblTotalSeen;
        private System.Windows.Forms.ToolStripMenuItem exportSeenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnExportAll;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RichTextBox tbxGroupNames;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPhoneNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSendStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn colInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSentDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMessageId;
        private System.Windows.Forms.DataGridViewButtonColumn colCopyParam;
    }
}
