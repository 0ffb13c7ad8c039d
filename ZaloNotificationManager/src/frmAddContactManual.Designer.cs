namespace ZaloNotificationManager
{
    partial class frmAddContactManual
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAddContactManual));
            this.contactGroups_cbx = new System.Windows.Forms.ComboBox();
            this.template_name_lbl = new System.Windows.Forms.Label();
            this.contacts_dgv = new System.Windows.Forms.DataGridView();
            this.save_btn = new System.Windows.Forms.Button();
            this.cancel_btn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.contacts_dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // contactGroups_cbx
            // 
            this.contactGroups_cbx.DisplayMember = "Name";
            this.contactGroups_cbx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.contactGroups_cbx.FormattingEnabled = true;
            this.contactGroups_cbx.Location = new System.Drawing.Point(12, 31);
            this.contactGroups_cbx.Name = "contactGroups_cbx";
            this.contactGroups_cbx.Size = new System.Drawing.Size(206, 21);
            this.contactGroups_cbx.TabIndex = 0;
            this.contactGroups_cbx.SelectedIndexChanged += new System.EventHandler(this.contactGroups_cbx_SelectedIndexChanged);
            // 
            // template_name_lbl
            // 
            this.template_name_lbl.AutoSize = true;
            this.template_name_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.template_name_lbl.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.template_name_lbl.Location = new System.Drawing.Point(12, 9);
            this.template_name_lbl.Name = "template_name_lbl";
            this.template_name_lbl.Size = new System.Drawing.Size(52, 18);
            this.template_name_lbl.TabIndex = 1;
            this.template_name_lbl.Text = "label1";
            // 
            // contacts_dgv
            // 
            this.contacts_dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.contacts_dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.contacts_dgv.Location = new System.Drawing.Point(12, 62);
            this.contacts_dgv.Name = "contacts_dgv";
            this.contacts_dgv.Size = new System.Drawing.Size(776, 348);
            this.contacts_dgv.TabIndex = 2;
            // 
            // save_btn
            // 
            this.save_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.save_btn.Location = new System.Drawing.Point(632, 416);
            this.save_btn.Name = "save_btn";
            this.save_btn.Size = new System.Drawing.Size(75, 23);
            this.save_btn.TabIndex = 3;
            this.save_btn.Text = "Save";
            this.save_btn.UseVisualStyleBackColor = true;
            this.save_btn.Click += new System.EventHandler(this.save_btn_Click);
            // 
            // cancel_btn
            // 
            this.cancel_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancel_btn.Location = new System.Drawing.Point(713, 415);
            this.cancel_btn.Name = "cancel_btn";
            this.cancel_btn.Size = new System.Drawing.Size(75, 23);
            this.cancel_btn.TabIndex = 4;
            this.cancel_btn.Text = "Cancel";
            this.cancel_btn.UseVisualStyleBackColor = true;
            this.cancel_btn.Click += new System.EventHandler(this.cancel_btn_Click);
            // 
            // frmAddContactManual
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 447);
            this.Controls.Add(this.cancel_btn);
            this.Controls.Add(this.save_btn);
            this.Controls.Add(this.contacts_dgv);
            this.Controls.Add(this.template_name_lbl);
            this.Controls.Add(this.contactGroups_cbx);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmAddContactManual";
            this.Text = "Thêm liên hệ";
            this.Load += new System.EventHandler(this.frmAddContactManual_Load);
            ((System.ComponentModel.ISupportInitialize)(this.contacts_dgv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox contactGroups_cbx;
        private System.Windows.Forms.Label template_name_lbl;
        private System.Windows.Forms.DataGridView contacts_dgv;
        private System.Windows.Forms.Button save_btn;
        private System.Windows.Forms.Button cancel_btn;
    }
}
