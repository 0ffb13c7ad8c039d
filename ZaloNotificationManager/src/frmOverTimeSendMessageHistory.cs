/*
 * Lists send histories handed in by the caller and lets the user tick the ones to resend. The
 * binding source wraps the caller's own list, so ticking a box or using check/uncheck all changes
 * the Checked flags on the caller's objects. Before binding, each Unix SendDate is turned into the
 * SendDateStr text that the date column shows. The Detail button opens a modal detail form for its
 * row. The confirm button returns DialogResult.OK only when at least one item is checked.
 */
using Share;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZaloNotificationManager
{
    public partial class frmOverTimeSendMessageHistory : Form
    {
        private string templateTabTitle;

        public ZaloAccount Account { get; set; }
        public BindingSource dgvSendMessageHistoryBindingSource;
        public ZaloTemplate selectedTemplate = null;
        public List<ZaloTemplate> templateItems;
        public frmOverTimeSendMessageHistory(List<SendMessageHistory> sendMessageHistories)
        {
            InitializeComponent();
            LoadSendMessageHistory(sendMessageHistories);
        }
        public void LoadSendMessageHistory(List<SendMessageHistory> sendMessageHistories)
        {
            try
            {
                // Builds the display text in place, with no leading zero on the day and a
                // two-digit month. Any other column bound to SendDate would still show the raw
                // timestamp.
                sendMessageHistories.ForEach(i =>
                {
                    var date = i.SendDate.UnixTimeStampToDateTime();
                    i.SendDateStr = date.ToString("d/MM/yyyy HH:mm:ss");
                });
                // AllowNew false stops the binding source from adding blank items. The caller's
                // list, not a copy, becomes the data source.
                dgvSendMessageHistoryBindingSource = new BindingSource { AllowNew = false };
                dgvSendMessageHistoryBindingSource.DataSource = sendMessageHistories;
                this.InvokeIfNeeded(() =>
                {
                    // Column generation is turned off, so only the designer columns appear, each
                    // matched to a property by its DataPropertyName.
                    dgvSendMessageHistory.AutoGenerateColumns = false;
                    dgvSendMessageHistory.AllowUserToAddRows = false;
                    dgvSendMessageHistory.DataSource = dgvSendMessageHistoryBindingSource;
                });
            }
            catch (Exception e)
            {
                // Exceptions are logged, not rethrown. The form still opens, but the grid may be
                // empty or unbound.
                MainForm.Instance.Log(e);
            }
        }
        private void btnSendMessageHistory_CheckAll_Click(object sender, EventArgs e)
        {
            // Both check-all handlers go from the grid back to the underlying list and do nothing
            // unless it is a BindingSource over List<SendMessageHistory>.
            BindingSource binding = dgvSendMessageHistory.DataSource as BindingSource;
            if (binding == null)
            {
                return;
            }
            List<SendMessageHistory> sendMessageHistory = binding.DataSource as List<SendMessageHistory>;
            if (sendMessageHistory == null)
            {
                return;
            }
            sendMessageHistory.ForEach(i => i.Checked = true);
            // List<T> raises no change events, so ResetBindings is needed to redraw the changed
            // checkboxes. Passing false means only values changed, not the schema.
            binding.ResetBindings(false);
        }

        private void btnSendMessageHistory_UncheckAll_Click(object sender, EventArgs e)
        {
            BindingSource binding = dgvSendMessageHistory.DataSource as BindingSource;
            if (binding == null)
            {
                return;
            }
            List<SendMessageHistory> sendMessageHistory = binding.DataSource as List<SendMessageHistory>;
            if (sendMessageHistory == null)
            {
                return;
            }
            sendMessageHistory.ForEach(i => i.Checked = false);
            binding.ResetBindings(false);
        }

        private void frmOverTimeSendMessageHistory_Load(object sender, EventArgs e)
        {
            this.CenterToParent();
        }

        private void dgvSendMessageHistory_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A click on a header reports index -1.
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
            {
                return;
            }
            // Only the Detail column is handled. The Delete and update-status columns are hidden,
            // and clicks there do nothing.
            SendMessageHistory sendMessageHistory = dgvSendMessageHistory.Rows[e.RowIndex].DataBoundItem as SendMessageHistory;
            if (dgvSendMessageHistory.Columns[e.ColumnIndex].Name == colSendMessageHistory_Detail.Name)
            {
                using SendMessageHistoryDetailForm form = new SendMessageHistoryDetailForm { History = sendMessageHistory };
                form.ShowDialog();
            }
        }

        private void keepMessageHistory_btb_Click(object sender, EventArgs e)
        {
            // Reads the same list the grid edits. On a modal form, setting DialogResult closes it,
            // and the caller then finds the chosen items by their Checked flag.
            var isValid = (dgvSendMessageHistoryBindingSource.DataSource as List<SendMessageHistory>).Where(i => i.Checked).ToList().Any();
            if (!isValid)
            {
                MessageBox.Show("Vui lòng chọn ít nhất dòng");
                return;
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
