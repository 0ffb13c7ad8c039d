namespace ZaloNotificationManager
{
    partial class FrmValidateError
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmValidateError));
            this.ok_Btn = new System.Windows.Forms.Button();
            this.coppyBtn = new System.Windows.Forms.Button();
            this.errorMessage = new System.Windows.Forms.Label();
            this.errorRows_Rtb = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // ok_Btn
            // 
            this.ok_Btn.Location = new System.Drawing.Point(312, 380);
            this.ok_Btn.Name = "ok_Btn";
            this.ok_Btn.Size = new System.Drawing.Size(75, 23);
            this.ok_Btn.TabIndex = 1;
            this.ok_Btn.Text = "OK";
            this.ok_Btn.UseVisualStyleBackColor = true;
            this.ok_Btn.Click += new System.EventHandler(this.ok_Btn_Click);
            // 
            // coppyBtn
            // 
            this.coppyBtn.Location = new System.Drawing.Point(393, 380);
            this.coppyBtn.Name = "coppyBtn";
            this.coppyBtn.Size = new System.Drawing.Size(75, 23);
            this.coppyBtn.TabIndex = 1;
            this.coppyBtn.Text = "Copy";
            this.coppyBtn.UseVisualStyleBackColor = true;
            this.coppyBtn.Click += new System.EventHandler(this.coppyBtn_Click);
            // 
            // errorMessage
            // 
            this.errorMessage.AutoSize = true;
            this.errorMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.errorMessage.ForeColor = System.Drawing.SystemColors.Highlight;
            this.errorMessage.Location = new System.Drawing.Point(8, 7);
            this.errorMessage.Name = "errorMessage";
            this.errorMessage.Size = new System.Drawing.Size(326, 18);
            this.errorMessage.TabIndex = 2;
            this.errorMessage.Text = "Dữ liệu nhập vào bị lỗi vui lòng kiểm tra lại dữ liệu";
            // 
            // errorRows_Rtb
            // 
            this.errorRows_Rtb.Location = new System.Drawing.Point(5, 35);
            this.errorRows_Rtb.Name = "errorRows_Rtb";
            this.errorRows_Rtb.ReadOnly = true;
            this.errorRows_Rtb.Size = new System.Drawing.Size(463, 339);
            this.errorRows_Rtb.TabIndex = 3;
            this.errorRows_Rtb.Text = "";
            // 
            // FrmValidateError
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(474, 406);
            this.Controls.Add(this.errorRows_Rtb);
            this.Controls.Add(this.errorMessage);
            this.Controls.Add(this.coppyBtn);
            this.Controls.Add(this.ok_Btn);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmValidateError";
            this.Text = "Thông báo lỗi";
            this.Load += new System.EventHandler(this.FrmValidateError_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button ok_Btn;
        private System.Windows.Forms.Button coppyBtn;
        private System.Windows.Forms.Label errorMessage;
        private System.Windows.Forms.RichTextBox errorRows_Rtb;
    }
}
