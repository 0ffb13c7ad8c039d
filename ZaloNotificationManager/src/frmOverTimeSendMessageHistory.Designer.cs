namespace ZaloNotificationManager
{
    partial class frmOverTimeSendMessageHistory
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOverTimeSendMessageHistory));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSendMessageHistory_UncheckAll = new System.Windows.Forms.Button();
            this.btnSendMessageHistory_CheckAll = new System.Windows.Forms.Button();
            this.dgvSendMessageHistory = new System.Windows.Forms.DataGridView();
            this.colSendMessageHistory_Checked = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colSendMessageHistory_Date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSendMessageHistory_State = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.msgHistoryStatus_dvg_row = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSendMessageHistory_SendType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSendMessageHistory_Template = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSendMessageHistory_Detail = new System.Windows.Forms.DataGridViewButtonColumn();
            this.colSendMessageHistory_Delete = new System.Windows.Forms.DataGridViewButtonColumn();
            this.colSendMessageHistory_UpdateMessageSatus = new System.Windows.Forms.DataGridViewButtonColumn();
            this.keepMessageHistory_btb = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSendMessageHistory)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.MediumBlue;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(453, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "Các tin nhắn sau đã quá thời gian gửi tin bạn có muốn gửi tiếp không";
            // 
            // btnSendMessageHistory_UncheckAll
            // 
            this.btnSendMessageHistory_UncheckAll.Image = ((System.Drawing.Image)(resources.GetObject("btnSendMessageHistory_UncheckAll.Image")));
            this.btnSendMessageHistory_UncheckAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSendMessageHistory_UncheckAll.Location = new System.Drawing.Point(108, 36);
            this.btnSendMessageHistory_UncheckAll.Margin = new System.Windows.Forms.Padding(2);
            this.btnSendMessageHistory_UncheckAll.Name = "btnSendMessageHistory_UncheckAll";
            this.btnSendMessageHistory_UncheckAll.Size = new System.Drawing.Size(107, 28);
            this.btnSendMessageHistory_UncheckAll.TabIndex = 5;
            this.btnSendMessageHistory_UncheckAll.Text = "Bỏ chọn tất cả";
            this.btnSendMessageHistory_UncheckAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSendMessageHistory_UncheckAll.UseVisualStyleBackColor = true;
            this.btnSendMessageHistory_UncheckAll.Click += new System.EventHandler(this.btnSendMessageHistory_UncheckAll_Click);
            // 
            // btnSendMessageHistory_CheckAll
            // 
            this.btnSendMessageHistory_CheckAll.Image = ((System.Drawing.Image)(resources.GetObject("btnSendMessageHistory_CheckAll.Image")));
            this.btnSendMessageHistory_CheckAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSendMessageHistory_CheckAll.Location = new System.Drawing.Point(9, 36);
            this.btnSendMessageHistory_CheckAll.Margin = new System.Windows.Forms.Padding(2);
            this.btnSendMessageHistory_CheckAll.Name = "btnSendMessageHistory_CheckAll";
            this.btnSendMessageHistory_CheckAll.Size = new System.Drawing.Size(95, 28);
            this.btnSendMessageHistory_CheckAll.TabIndex = 6;
            this.btnSendMessageHistory_CheckAll.Text = "Chọn tất cả";
            this.btnSendMessageHistory_CheckAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSendMessageHistory_CheckAll.UseVisualStyleBackColor = true;
            this.btnSendMessageHistory_CheckAll.Click += new System.EventHandler(this.btnSendMessageHistory_CheckAll_Click);
            // 
            // dgvSendMessageHistory
            // 
            this.dgvSendMessageHistory.AllowUserToAddRows = false;
            this.dgvSendMessageHistory.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Blue;
            this.dgvSendMessageHistory.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvSendMessageHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvSendMessageHistory.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.DeepSkyBlue;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSendMessageHistory.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvSendMessageHistory.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSendMessageHistory.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSendMessageHistory_Checked,
            this.colSendMessageHistory_Date,
            this.Column4,
            this.colSendMessageHistory_State,
            this.msgHistoryStatus_dvg_row,
            this.colSendMessageHistory_SendType,
            this.colSendMessageHistory_Template,
            this.colSendMessageHistory_Detail,
            this.colSendMessageHistory_Delete,
            this.colSendMessageHistory_UpdateMessageSatus});
            this.dgvSendMessageHistory.Location = new System.Drawing.Point(11, 68);
            this.dgvSendMessageHistory.Margin = new System.Windows.Forms.Padding(2);
            this.dgvSendMessageHistory.Name = "dgvSendMessageHistory";
            this.dgvSendMessageHistory.RowTemplate.Height = 35;
            this.dgvSendMessageHistory.Size = new System.Drawing.Size(1003, 457);
            this.dgvSendMessageHistory.TabIndex = 4;
            this.dgvSendMessageHistory.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSendMessageHistory_CellContentClick);
            // 
            // colSendMessageHistory_Checked
            // 
            this.colSendMessageHistory_Checked.DataPropertyName = "Checked";
            this.colSendMessageHistory_Checked.HeaderText = "";
            this.colSendMessageHistory_Checked.Name = "colSendMessageHistory_Checked";
            this.colSendMessageHistory_Checked.Width = 50;
            // 
            // colSendMessageHistory_Date
            // 
            this.colSendMessageHistory_Date.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSendMessageHistory_Date.DataPropertyName = "SendDateStr";
            this.colSendMessageHistory_Date.HeaderText = "Ngày gửi";
            this.colSendMessageHistory_Date.Name = "colSendMessageHistory_Date";
            // 
            // Column4
            // 
            this.Column4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column4.DataPropertyName = "GroupName";
            this.Column4.HeaderText = "Tên nhóm";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            // 
            // colSendMessageHistory_State
            // 
            this.colSendMessageHistory_State.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSendMessageHistory_State.DataPropertyName = "Status";
            this.colSendMessageHistory_State.HeaderText = "Trạng thái";
            this.colSendMessageHistory_State.Name = "colSendMessageHistory_State";
            // 
            // msgHistoryStatus_dvg_row
            // 
            this.msgHistoryStatus_dvg_row.DataPropertyName = "MessageStatus";
            this.msgHistoryStatus_dvg_row.HeaderText = "Trạng thái tin nhắn";
            this.msgHistoryStatus_dvg_row.Name = "msgHistoryStatus_dvg_row";
            this.msgHistoryStatus_dvg_row.ReadOnly = true;
            // 
            // colSendMessageHistory_SendType
            // 
            this.colSendMessageHistory_SendType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSendMessageHistory_SendType.DataPropertyName = "SendType";
            this.colSendMessageHistory_SendType.HeaderText = "Hình thức gửi";
            this.colSendMessageHistory_SendType.Name = "colSendMessageHistory_SendType";
            // 
            // colSendMessageHistory_Template
            // 
            this.colSendMessageHistory_Template.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSendMessageHistory_Template.DataPropertyName = "TemplateName";
            this.colSendMessageHistory_Template.HeaderText = "Mẫu ZNS";
            this.colSendMessageHistory_Template.Name = "colSendMessageHistory_Template";
            this.colSendMessageHistory_Template.ReadOnly = true;
            // 
            // colSendMessageHistory_Detail
            // 
            this.colSendMessageHistory_Detail.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSendMessageHistory_Detail.HeaderText = "Xem chi tiết";
            this.colSendMessageHistory_Detail.Name = "colSendMessageHistory_Detail";
            this.colSendMessageHistory_Detail.Text = "Xem chi tiết";
            this.colSendMessageHistory_Detail.UseColumnTextForButtonValue = true;
            // 
            // colSendMessageHistory_Delete
            // 
            this.colSendMessageHistory_Delete.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSendMessageHistory_Delete.HeaderText = "Xóa";
            this.colSendMessageHistory_Delete.Name = "colSendMessageHistory_Delete";
            this.colSendMessageHistory_Delete.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colSendMessageHistory_Delete.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colSendMessageHistory_Delete.Text = "Xóa";
            this.colSendMessageHistory_Delete.UseColumnTextForButtonValue = true;
            this.colSendMessageHistory_Delete.Visible = false;
            // 
            // colSendMessageHistory_UpdateMessageSatus
            // 
            this.colSendMessageHistory_UpdateMessageSatus.HeaderText = "";
            this.colSendMessageHistory_UpdateMessageSatus.Name = "colSendMessageHistory_UpdateMessageSatus";
            this.colSendMessageHistory_UpdateMessageSatus.Text = "Cập nhật trạng thái tin nhắn";
            this.colSendMessageHistory_UpdateMessageSatus.UseColumnTextForButtonValue = true;
            this.colSendMessageHistory_UpdateMessageSatus.Visible = false;
            this.colSendMessageHistory_UpdateMessageSatus.Width = 250;
            // 
            // keepMessageHistory_btb
            // 
            this.keepMessageHistory_btb.Image = global::ZaloNotificationManager.Properties.Resources.icons8_sent_25;
            this.keepMessageHistory_btb.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.keepMessageHistory_btb.Location = new System.Drawing.Point(861, 36);
            this.keepMessageHistory_btb.Margin = new System.Windows.Forms.Padding(2);
            this.keepMessageHistory_btb.Name = "keepMessageHistory_btb";
            this.keepMessageHistory_btb.Size = new System.Drawing.Size(153, 28);
            this.keepMessageHistory_btb.TabIndex = 6;
            this.keepMessageHistory_btb.Text = "Tiếp tục gửi tin đã chọn";
            this.keepMessageHistory_btb.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.keepMessageHistory_btb.UseVisualStyleBackColor = true;
            this.keepMessageHistory_btb.Click += new System.EventHandler(this.keepMessageHistory_btb_Click);
            // 
            // frmOverTimeSendMessageHistory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1018, 536);
            this.Controls.Add(this.btnSendMessageHistory_UncheckAll);
            this.Controls.Add(this.keepMessageHistory_btb);
            this.Controls.Add(this.btnSendMessageHistory_CheckAll);
            this.Controls.Add(this.dgvSendMessageHistory);
            this.Controls.Add(this.label1);
            this.Name = "frmOverTimeSendMessageHistory";
            this.Text = "frmOverTimeSendMessageHistory";
            this.Load += new System.EventHandler(this.frmOverTimeSendMessageHistory_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSendMessageHistory)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSendMessageHistory_UncheckAll;
        private System.Windows.Forms.Button btnSendMessageHistory_CheckAll;
        private System.Windows.Forms.DataGridView dgvSendMessageHistory;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colSendMessageHistory_Checked;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSendMessageHistory_Date;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSendMessageHistory_State;
        private System.Windows.Forms.DataGridViewTextBoxColumn msgHistoryStatus_dvg_row;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSendMessageHistory_SendType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSendMessageHistory_Template;
        private System.Windows.Forms.DataGridViewButtonColumn colSendMessageHistory_Detail;
        private System.Windows.Forms.DataGridViewButtonColumn colSendMessageHistory_Delete;
        private System.Windows.Forms.DataGridViewButtonColumn colSendMessageHistory_UpdateMessageSatus;
        private System.Windows.Forms.Button keepMessageHistory_btb;
    }
}
