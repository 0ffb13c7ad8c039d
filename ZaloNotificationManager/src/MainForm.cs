/*
 * Main window: on load it marks sends left Running as SystemShutdown, lists the stored Zalo
 * accounts and builds one SendZnsProcessor per account. It then shows the shut-down histories in a
 * dialog and sends the ticked ones. Selecting an account fills the history grid from the history
 * provider, and a row's detail button opens that history's details. The constructor builds the
 * five LiteDB data providers, which other code reaches through Instance. Log writes each message
 * to NLog and to the on-screen log box.
 */
using AutoMarketing.UpdateHelpers;
using DataAccess.Filters;
using DataAccess.Interfaces;
using DataAccess.LitedbDataProviders;
using LiteDB;
using NLog;
using Share;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZaloNotificationManager.SendMessager;

namespace ZaloNotificationManager
{
    public partial class MainForm : Form
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Each constructed MainForm replaces this, so it names the newest form; every test builds
        /// its own.
        /// </summary>
        public static MainForm Instance { get; private set; }

        public IZaloAccountDataProvider ZaloAccountDataProvider { get; }
        public IZaloContactGroupDataProvider ZaloContactGroupDataProvider { get; }
        public IZaloContactDataProvider ZaloContactDataProvider { get; }
        public ISendMessageHistoryDataProvider SendMessageHistoryDataProvider { get; }
        public ISendMessageHistoryDetailDataProvider SendMessageHistoryDetailDataProvider { get; }

        /// <summary>
        /// One processor per account, keyed by the account Id as a string, as histories store it.
        /// </summary>
        private readonly Dictionary<string, SendZnsProcessor> processors = new Dictionary<string, SendZnsProcessor>();
        private UpdateHelper updateHelper;

        public MainForm()
        {
            InitializeComponent();
            Instance = this;
            ZaloAccountDataProvider = new ZaloAccountLitedbDataProvider();
            ZaloContactGroupDataProvider = new ZaloContactGroupLitedbDataProvider();
            ZaloContactDataProvider = new ZaloContactLitedbDataProvider();
            SendMessageHistoryDataProvider = new SendMessageHistoryLitedbDataProvider();
            SendMessageHistoryDetailDataProvider = new SendMessageHistoryDetailLitedbDataProvider();
        }

        public void Log(string message)
        {
            logger.Info(message);
            // SendNow's Task.Run workers also call Log, so the log box is updated through
            // InvokeIfNeeded.
            log_rtb.InvokeIfNeeded(() => log_rtb.AppendText($"[{DateTime.Now:HH:mm:ss}] {message}{Environment.NewLine}"));
        }

        public void Log(Exception ex)
        {
            logger.Error(ex);
            // NLog gets the whole exception at Error level; the log box gets only its message,
            // which Log(string) also writes at Info.
            Log(ex.Message);
        }

        public void LoadSendMessageHistory(ObjectId accountId)
        {
            try
            {
                // The histories are read into a list on the calling thread, so only the grid
                // assignment goes through InvokeIfNeeded.
                var histories = SendMessageHistoryDataProvider.Filter(new SendMessageHistoryFilter { AccountId = accountId }).ToList();
                this.InvokeIfNeeded(() =>
                {
                    // With this off, only the designer's columns show, each bound to a history
                    // property by its DataPropertyName.
                    dgvSendMessageHistory.AutoGenerateColumns = false;
                    dgvSendMessageHistory.DataSource = new BindingSource { AllowNew = false, DataSource = histories };
                });
            }
            catch (Exception ex)
            {
                Log(ex);
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            try
            {
                // A stop in the middle of a send leaves histories running; mark them as such.
                SendMessageHistoryDataProvider.Filter(new SendMessageHistoryFilter { Status = SendMessageHistoryStatus.Running }).ToList().ForEach(history =>
                {
                    history.Status = SendMessageHistoryStatus.SystemShutdown;
                    SendMessageHistoryDataProvider.Update(history);
                });

                var accounts = ZaloAccountDataProvider.GetAll().ToList();
                accounts_lbx.DataSource = accounts;
                Log($"Đã tải {accounts.Count} tài khoản");
                // Processors must exist before the resend below, because SendNow skips, without a
                // word, any history whose account has none.
                accounts.ForEach(account => processors[account.Id.ToString()] = new SendZnsProcessor(account));

                // This runs after the marking loop, so the histories just moved from Running are
                // among those offered.
                var overdue = SendMessageHistoryDataProvider.Filter(new SendMessageHistoryFilter { Status = SendMessageHistoryStatus.SystemShutdown }).ToList();
                if (overdue.Any())
                {
                    var form = new frmOverTimeSendMessageHistory(overdue);
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        // Only histories ticked in the dialog are sent, and only when the dialog
                        // closes with OK.
                        SendNow(overdue.Where(i => i.Checked).ToList());
                    }
                }
                // This is built last, so if an earlier step throws, updateHelper stays null and
                // the update button does nothing.
                updateHelper = new UpdateHelper();
            }
            catch (Exception ex)
            {
                Log(ex);
            }
        }

        private void SendNow(List<SendMessageHistory> histories)
        {
            histories.ForEach(history =>
            {
                // A null AccountId becomes an empty key because Dictionary.TryGetValue throws on a
                // null key.
                if (processors.TryGetValue(history.AccountId ?? "", out SendZnsProcessor processor))
                {
                    // Each history is sent on its own thread-pool task, which is never awaited; a
                    // non-empty reply is logged.
                    Task.Run(() =>
                    {
                        string msg = processor.SendNow(history.Id);
                        if (!string.IsNullOrEmpty(msg))
                        {
                            Log(msg);
                        }
                    });
                }
            });
        }

        private void accounts_lbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (accounts_lbx.SelectedItem is ZaloAccount account)
            {
                LoadSendMessageHistory(account.Id);
            }
        }

        private void addContact_btn_Click(object sender, EventArgs e)
        {
            if (accounts_lbx.SelectedItem is ZaloAccount account)
            {
                new frmAddContactManual { Account = account }.ShowDialog(this);
            }
        }

        private void checkUpdate_btn_Click(object sender, EventArgs e)
        {
            updateHelper?.ManualCheckForUpdate();
        }

        private void dgvSendMessageHistory_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A click on a header gives an index of -1, which would throw when used on Columns or
            // Rows.
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
            {
                return;
            }
            if (dgvSendMessageHistory.Columns[e.ColumnIndex].Name == colSendMessageHistory_Detail.Name
                && dgvSendMessageHistory.Rows[e.RowIndex].DataBoundItem is SendMessageHistory history)
            {
                // A form shown with ShowDialog is only hidden when it closes, so the using block
                // disposes it.
                using var form = new SendMessageHistoryDetailForm { History = history };
                form.ShowDialog(this);
            }
        }
    }
}
