/*
 * These tests drive the program's windows through their controls, found by name. They click
 * buttons, type into grid cells and answer dialogs. Each dialog is handled by a TestApp.WhenShown
 * task, which waits on a worker thread for the window to appear and acts on it through TestApp.Ui.
 * Each waiter is registered before the step that opens its window, and the test thread then pumps
 * with WaitFor or blocks on the task. Private handlers and fields are reached by reflection where
 * no control leads to them.
 */
using DataAccess.Base;
using DataAccess.Filters;
using Share;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ZaloNotificationManager.Tests
{
    /// <summary>
    /// The windows, driven through their controls under Xvfb.
    /// </summary>
    public class WindowTests
    {
        /// <summary>
        /// Finds a menu or status item by name inside the named strip.
        /// </summary>
        private static T Item<T>(Form form, string strip, string name) where T : ToolStripItem
            => (T)TestApp.Find<ToolStrip>(form, strip).Items.Find(name, true).Single();

        /// <summary>
        /// Flattens every nested control depth-first. It is used to find the Save button of the
        /// export dialog by its text, since that button's name is not used.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> Controls(Control parent)
            => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));

        /// <summary>
        /// Enters a cell's text as a person does; a new row is added by typing into the last one.
        /// </summary>
        private static void Type(DataGridView grid, int row, int column, string text)
        {
            // Selecting the cell, editing it, setting the editor's text and ending the edit
            // commits the value as typing would; on the new-row index this also adds a row.
            grid.CurrentCell = grid.Rows[row].Cells[column];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            grid.EndEdit();
        }

        [Fact]
        public void Start_lists_accounts_and_continues_sends_left_running()
        {
            // The program's datadb.db beside itself, opened here at once: the send loops of earlier tests still poll, and
            // two of them opening the file together would collide.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "datadb.db"));
            // The data file and its log file are both removed, so the program starts with an empty
            // store.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "datadb-log.db"));
            // Set before MainForm is built, so the window's providers use the file store.
            // NewMainForm is not used because it would switch to an in-memory database.
            LiteDbExtentions.DB = new LiteDB.LiteDatabase(new DataAccess.LitedbDataProviders.ZaloAccountLitedbDataProvider().GetConnectionString());
            using var main = new MainForm();
            var account = TestApp.AddAccount(main);
            // A history left Running, the state of a send cut off while in progress.
            var history = TestApp.AddHistory(main, account, SendMessageHistoryStatus.Running, ("0912345678", "1234"));
            string shown = null, checkedAll = null, uncheckedAll = null;
            // Registered before main.Show, so the worker is already polling when startup opens the
            // dialog.
            var dialog = TestApp.WhenShown<frmOverTimeSendMessageHistory>(form =>
            {
                var grid = TestApp.Find<DataGridView>(form, "dgvSendMessageHistory");
                // Lists each bound history's Checked value, for example "True" when the grid holds
                // one row.
                string Checks() => string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(r => ((SendMessageHistory)r.DataBoundItem).Checked));
                // The history inserted as Running is shown as SystemShutdown.
                shown = TestApp.Ui(form, () => ((SendMessageHistory)grid.Rows[0].DataBoundItem).Status);
                checkedAll = TestApp.Ui(form, () => { TestApp.Find<Button>(form, "btnSendMessageHistory_CheckAll").PerformClick(); return Checks(); });
                uncheckedAll = TestApp.Ui(form, () => { TestApp.Find<Button>(form, "btnSendMessageHistory_UncheckAll").PerformClick(); return Checks(); });
                // With every row checked, keepMessageHistory_btb resumes those sends; the wait
                // below expects the history to reach Finished.
                TestApp.Ui(form, () =>
                {
                    TestApp.Find<Button>(form, "btnSendMessageHistory_CheckAll").PerformClick();
                    TestApp.Find<Button>(form, "keepMessageHistory_btb").PerformClick();
                });
            });

            main.Show();
            dialog.Wait();
            TestApp.WaitFor(() => main.SendMessageHistoryDataProvider.FindById(history.Id).Status == SendMessageHistoryStatus.Finished);

            Assert.Equal(SendMessageHistoryStatus.SystemShutdown, shown);
            Assert.Equal("True", checkedAll);
            Assert.Equal("False", uncheckedAll);
            Assert.Equal("OA Demo", ((ZaloAccount)TestApp.Find<ListBox>(main, "accounts_lbx").Items[0]).AccountName);
            Assert.Contains("Đã tải 1 tài khoản", TestApp.Find<RichTextBox>(main, "log_rtb").Text);
            // The resumed send turns the single NotSend detail into Sent.
            Assert.Equal(SendMessageStatus.Sent, main.SendMessageHistoryDetailDataProvider.Filter(new SendMessageHistoryDetailFilter { HistoryId = history.Id.ToString() }).Single().SendStatus);
        }

        [Fact]
        public void Detail_window_counts_pages_copies_and_exports()
        {
            using var main = TestApp.NewMainForm();
            var account = TestApp.AddAccount(main);
            var history = TestApp.AddHistory(main, account, SendMessageHistoryStatus.Finished);
            // 501 details. i = 0 is NotSend, i = 1 is SendError and the other 499 are Sent.
            // MessageStatus "1" is set for i from 2 to 11, which gives the 10 seen rows counted
            // below.
            main.SendMessageHistoryDetailDataProvider.Insert(Enumerable.Range(0, 501).Select(i => new SendMessageHistoryDetail
            {
                HistoryId = history.Id.ToString(),
                PhoneNumber = "09" + i.ToString("D8"),
                Params = string.Format(Config.DataFormat, "otp", i),
                SendStatus = i == 0 ? SendMessageStatus.NotSend : i == 1 ? SendMessageStatus.SendError : SendMessageStatus.Sent,
                MessageStatus = i > 1 && i < 12 ? "1" : null
            }).ToList());
            // History is set before Show, so the form loads its details when it is shown.
            using var form = new SendMessageHistoryDetailForm { History = history };
            var paging = Item<ToolStripStatusLabel>(form, "statusStrip1", "lblPaging");
            var grid = TestApp.Find<DataGridView>(form, "dgvDetail");

            form.Show();
            // 501 rows come out as two pages, the first holding 500 rows.
            TestApp.WaitFor(() => paging.Text == "Page: 1/2" && grid.Rows.Count == 500);
            Assert.Equal(new[] { "Chưa gửi: 1", "Đã gửi: 499", "Gửi lỗi: 1", "Đã xem: 10" },
                new[] { "lblNotSendCount", "lblSentCount", "lblSendErrorCount", "lblTotalSeen" }.Select(n => Item<ToolStripStatusLabel>(form, "statusStrip1", n).Text));
            // Page 2 holds only detail 500.
            TestApp.Find<Button>(form, "btnNext").PerformClick();
            TestApp.WaitFor(() => paging.Text == "Page: 2/2" && grid.Rows.Count == 1);

            // The handler is private, so it is invoked by reflection for the copy column of row 0.
            // On page 2 that row is detail 500, whose Params are expected on the clipboard.
            typeof(SendMessageHistoryDetailForm).GetMethod("dgvDetail_CellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { grid, new DataGridViewCellEventArgs(grid.Columns["colCopyParam"].Index, 0) });
            Assert.Equal("<var><name>otp</name><value>500</value></var>", Clipboard.GetText());

            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            // Setting the FileName of the form's own save dialog makes it open on this path; the
            // waiter then only has to press Save.
            var saveDialog = (SaveFileDialog)typeof(SendMessageHistoryDetailForm).GetField("saveFileDialog1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            saveDialog.FileName = file;
            // Both waiters are registered before the menu click. They tell the save dialog and the
            // result message apart by title.
            var save = TestApp.WhenShown<Form>(f => TestApp.Ui(f, () => Controls(f).OfType<Button>().Single(b => b.Text == "Save").PerformClick()), f => f.Text == "Export Excel File To");
            var done = TestApp.WhenShown<Form>(f => TestApp.Ui(f, () => f.DialogResult = DialogResult.OK), f => f.Text == "Thông báo");
            Item<ToolStripMenuItem>(form, "menuStrip1", "menuExportSendError").PerformClick();
            // WaitFor pumps the UI thread, so the dialogs opened by the click can run.
            TestApp.WaitFor(() => save.IsCompleted && done.IsCompleted);

            // An .xlsx file is a zip. The workbook names a sheet "Gửi lỗi". The shared strings
            // hold 0900000001, the only SendError row, and not 0900000002, a Sent row, so this
            // export keeps only failed sends.
            using var zip = ZipFile.OpenRead(file);
            var sheet = new StreamReader(zip.GetEntry("xl/workbook.xml").Open()).ReadToEnd();
            var strings = new StreamReader(zip.GetEntry("xl/sharedStrings.xml").Open()).ReadToEnd();
            Assert.Contains("name=\"Gửi lỗi\"", sheet);
            Assert.Contains("0900000001", strings);
            Assert.DoesNotContain("0900000002", strings);

            // A folder that no user may write to, not even root: the export says why it failed.
            saveDialog.FileName = "/sys/" + Guid.NewGuid() + ".xlsx";
            // The failure message is matched by its window type and by a title other than "Thông
            // báo".
            save = TestApp.WhenShown<Form>(f => TestApp.Ui(f, () => Controls(f).OfType<Button>().Single(b => b.Text == "Save").PerformClick()), f => f.Text == "Export Excel File To");
            var failed = TestApp.WhenShown<Form>(f => TestApp.Ui(f, () => f.DialogResult = DialogResult.OK), f => f.GetType().Name == "MessageBoxForm" && f.Text != "Thông báo");
            Item<ToolStripMenuItem>(form, "menuStrip1", "mnExportAll").PerformClick();
            TestApp.WaitFor(() => save.IsCompleted && failed.IsCompleted, 90);
            // If no such message appears within 60 seconds, the waiter's action runs with a null
            // window and its task faults, so this checks that the failure was shown.
            Assert.False(failed.IsFaulted);
        }

        [Fact]
        public void Add_contacts_window_validates_rows_and_saves_the_group()
        {
            ZaloContactGroup group = null;
            // The seed runs before Show, so the account and its group already exist when the main
            // window loads.
            using var main = TestApp.NewMainForm(m =>
            {
                var account = TestApp.AddAccount(m);
                group = m.ZaloContactGroupDataProvider.Insert(new ZaloContactGroup { Name = "Khách hàng", AccountId = account.Id.ToString(), TemplateId = TestApp.OtpTemplateId });
            });
            string columns = null, errors = null;
            int savedAfterError = -1;
            var flow = TestApp.WhenShown<frmAddContactManual>(form =>
            {
                var grid = TestApp.Find<DataGridView>(form, "contacts_dgv");
                // Waits until the grid has its phone column plus one column per template param,
                // and the label shows the group and its template.
                TestApp.WaitOn(form, () => grid.Columns.Count == 2 && TestApp.Find<Label>(form, "template_name_lbl").Text == "Khách hàng[Mã xác thực]");
                columns = TestApp.Ui(form, () => string.Join(",", grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText)));
                TestApp.Ui(form, () =>
                {
                    // Row 1 gets "912345678" and "<1234>"; row 2 gets "0912" and "12". Only row 2
                    // is reported: its phone is invalid and its otp is shorter than 4.
                    Type(grid, grid.NewRowIndex, 0, "912345678");
                    Type(grid, 0, 1, "<1234>");
                    Type(grid, grid.NewRowIndex, 0, "0912");
                    Type(grid, 1, 1, "12");
                });
                // Registered before Save, which opens the error list.
                var errorDialog = TestApp.WhenShown<FrmValidateError>(dialog =>
                {
                    errors = TestApp.Ui(dialog, () => TestApp.Find<RichTextBox>(dialog, "errorRows_Rtb").Text);
                    TestApp.Ui(dialog, () => TestApp.Find<Button>(dialog, "coppyBtn").PerformClick());
                });
                TestApp.Ui(form, () => TestApp.Find<Button>(form, "save_btn").PerformClick());
                errorDialog.Wait();
                // No contact is saved while any row fails validation.
                savedAfterError = main.ZaloContactDataProvider.GetAll().Count();
                TestApp.Ui(form, () =>
                {
                    // With both rows fixed, Save stores the group's contacts.
                    Type(grid, 0, 1, "1234");
                    Type(grid, 1, 0, "0912345679");
                    Type(grid, 1, 1, "5678");
                    TestApp.Find<Button>(form, "save_btn").PerformClick();
                });
            });

            // The add-contact window opens from the main window; the flow task drives it from here
            // on.
            TestApp.Find<Button>(main, "addContact_btn").PerformClick();
            flow.Wait();

            Assert.Equal("Số điện thoại,otp", columns);
            Assert.Equal("Dòng 2: Liên lạc không hợp lệ; Liên lạc có tham số otp ngắn hơn 4; ", errors);
            Assert.Equal(errors, Clipboard.GetText());
            Assert.Equal(0, savedAfterError);
            var contacts = main.ZaloContactDataProvider.Filter(new ZaloContactFilter { GroupId = group.Id.ToString() }).ToList();
            // Saved numbers gain the 84 prefix, and each row's otp is stored in the var text
            // format.
            Assert.Equal(new[] { "84912345678", "84912345679" }, contacts.Select(c => c.PhoneNumberFull));
            Assert.Equal("<var><name>otp</name><value>5678</value></var>", contacts[1].Params);
        }
    }
}
