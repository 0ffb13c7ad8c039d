/*
 * Shows the per-recipient results of one message-sending history in a paged grid, with status
 * counts in the status bar and Excel exports of chosen subsets of the rows. The caller sets
 * History before the form loads. Load fills in the campaign name and starts LoadData on a
 * background task. LoadData queries the shared detail provider by History.Id, binds one page to
 * the grid and, on a full load, recomputes the page total and four status counts. Next and
 * Previous move the shared pageIndex and reload only that page, while each export menu runs its
 * own query on a task, builds an EPPlus worksheet, then goes through InvokeIfNeeded to ask for a
 * path and write the file.
 */
using DataAccess.Filters;
using OfficeOpenXml;
using Share;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZaloNotificationManager
{
    public partial class SendMessageHistoryDetailForm : Form
    {
        /// <summary>
        /// Row count for the history from the last full load, and the number of pages it spans at
        /// pageSize rows each; paging reloads read these but never update them.
        /// </summary>
        private long totalItems;
        private long totalPages;

        /// <summary>
        /// Must be set before the form is shown: Load and every query dereference it for GroupName
        /// and Id.
        /// </summary>
        public SendMessageHistory History { get; set; }

        /// <summary>
        /// Rows per grid page. pageIndex is 1-based and is shared by LoadData and the paging
        /// buttons, which change it from worker tasks.
        /// </summary>
        private int pageSize = 500;
        private int pageIndex = 1;
        public SendMessageHistoryDetailForm()
        {
            InitializeComponent();
        }

        private void SendMessageHistoryDetailForm_Load(object sender, EventArgs e)
        {
            // The name is set here on the UI thread, and the query runs on a task so the form can
            // appear before the data arrives.
            tbxGroupNames.Text = History.GroupName;
            Task.Factory.StartNew(() => { LoadData(); });
        }

        /// <summary>
        /// Runs off the UI thread. With isFromPagingButton false it resets to page 1 and refreshes
        /// the totals and status counts. The paging buttons pass true after moving pageIndex
        /// themselves, so only the requested page is fetched.
        /// </summary>
        private void LoadData(bool isFromPagingButton = false)
        {
            if (!isFromPagingButton)
                pageIndex = 1;
            try
            {
                var provider = MainForm.Instance.SendMessageHistoryDetailDataProvider;
                var filter = new SendMessageHistoryDetailFilter { HistoryId = History.Id.ToString() };

                filter.PageIndex = pageIndex;
                filter.PageSize = pageSize;

                // ToList runs the query, and TotalRows is read from the same filter object only
                // after that.
                var data = provider.Filter(filter).ToList();

                if (!isFromPagingButton)
                {
                    totalItems = filter.TotalRows;
                    // Ceiling division: 1234 rows give 2 full pages plus a remainder of 234, so 3
                    // pages, and exactly 1000 rows give 2. With no rows totalPages is 0, so the
                    // label reads Page: 1/0 and Next never advances.
                    var pages = totalItems / pageSize;
                    totalPages = totalItems % pageSize == 0 ? pages : pages + 1;

                    // One filter is reused for all four counts by changing SendStatus between
                    // queries. The last query adds MessageStatus "1" on top of Sent, so seen is
                    // counted only among sent rows. These filters set no page fields, and Count
                    // enumerates whatever Filter returns.
                    var countFilter = new SendMessageHistoryDetailFilter { HistoryId = History.Id.ToString(), SendStatus = SendMessageStatus.Sent };
                    int countSent = provider.Filter(countFilter).Count();
                    countFilter.SendStatus = SendMessageStatus.NotSend;
                    int countNotSend = provider.Filter(countFilter).Count();
                    countFilter.SendStatus = SendMessageStatus.SendError;
                    int countSendError = provider.Filter(countFilter).Count();
                    countFilter.SendStatus = SendMessageStatus.Sent;
                    countFilter.MessageStatus = "1";
                    int countSeen = provider.Filter(countFilter).Count();

                    // The labels belong to the UI thread, so they are updated through
                    // InvokeIfNeeded rather than directly from this task.
                    this.InvokeIfNeeded(() =>
                    {
                        lblNotSendCount.Text = "Chưa gửi: " + countNotSend.ToString();
                        lblSentCount.Text = "Đã gửi: " + countSent.ToString();
                        lblSendErrorCount.Text = "Gửi lỗi: " + countSendError.ToString();
                        lblTotalSeen.Text = "Đã xem: " + countSeen.ToString();
                    });
                }

                // The binding source is built on the worker and handed to the grid inside the
                // invoke. AllowNew false matches the designer's AllowUserToAddRows false, so no
                // blank new row appears.
                var binding = new BindingSource();
                binding.AllowNew = false;
                binding.DataSource = data;
                this.InvokeIfNeeded(() =>
                {
                    // With auto-generation off, only the designer columns show, and they pick
                    // values by DataPropertyName such as PhoneNumber, Params and DisplaySendTime.
                    dgvDetail.AutoGenerateColumns = false;
                    dgvDetail.AllowUserToAddRows = false;
                    dgvDetail.DataSource = binding;

                    lblPaging.Text = string.Format("Page: {0}/{1}", pageIndex, totalPages);
                });
            }
            catch (Exception ex)
            {
                // A failure in the query or the counts lands here on the worker thread and is
                // shown by its message. A failure before the binding step leaves the grid showing
                // its previous data.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Exports rows still waiting to be sent, as phone number and template id. The no-data
        /// message returns before any workbook is made. An exception anywhere in the task reaches
        /// the OnlyOnFaulted continuation, which shows the first inner exception's message.
        /// </summary>
        private void menuExportNotSendExcel_Click(object sender, EventArgs e)
        {
            Task.Factory.StartNew(() =>
            {
                var provider = MainForm.Instance.SendMessageHistoryDetailDataProvider;
                var filter = new SendMessageHistoryDetailFilter
                {
                    HistoryId = History.Id.ToString(),
                    SendStatus = SendMessageStatus.NotSend
                };
                var data = provider.Filter(filter).ToList();
                if (data == null || data.Count == 0)
                {
                    MessageBox.Show("Không có dữ liệu", "Thông báo");
                    return;
                }
                // EPPlus needs a license context before a package is built, so every export sets
                // it first.
                ExcelPackage.LicenseContext = OfficeOpenXml.LicenseContext.Commercial;
                using var excel = new ExcelPackage();
                var workSheet = excel.Workbook.Worksheets.Add("Chưa gửi");
                // Row 1 holds the headers. Each item increments rowIndex before writing, so two
                // items fill rows 2 and 3, and colIndex is reset to 1 for each row.
                var rowIndex = 1;
                var colIndex = 1;
                workSheet.Cells[rowIndex, colIndex].Value = "Số điện thoại";
                colIndex++;
                workSheet.Cells[rowIndex, colIndex].Value = "Template";
                data.ForEach(item =>
                {
                    rowIndex++;
                    colIndex = 1;

                    workSheet.Cells[rowIndex, colIndex].Value = item.PhoneNumber;
                    colIndex++;
                    workSheet.Cells[rowIndex, colIndex].Value = item.TemplateId;
                });
                // The dialog's properties are set on this task, but ShowDialog itself runs inside
                // the invoke.
                saveFileDialog1.Filter = "Excel files (*.xlsx)|*.xlsx";
                saveFileDialog1.Title = "Export Excel File To";
                this.InvokeIfNeeded(() =>
                {
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            // Any existing file is deleted and an empty one created before
                            // WriteAllBytes writes the whole workbook. A locked or read-only
                            // target fails in these steps and is reported by the catch below.
                            if (System.IO.File.Exists(saveFileDialog1.FileName))
                            {
                                System.IO.File.Delete(saveFileDialog1.FileName);
                            }
                            System.IO.File.Create(saveFileDialog1.FileName).Close();
                            System.IO.File.WriteAllBytes(saveFileDialog1.FileName, excel.GetAsByteArray());
                            MessageBox.Show("Đã xuất file excel thành công", "Thông báo");
                        }
                        catch (Exception ex)
                        {
                            // Errors inside this invoke would be swallowed by
                            // InvokeIfNeeded, so they are shown here.
                            MessageBox.Show(ex.Message);
                        }
                    }
                });
                // The package is disposed when this task ends, also on a failure, after the
                // synchronous invoke returns, so it stays alive while GetAsByteArray runs in the
                // dialog callback. A failure of the query or the workbook is shown to the user.
            }).ContinueWith(t => MessageBox.Show(t.Exception.InnerException.Message), TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Same flow as the not-sent export, filtered to SendError, with a third column holding
        /// each row's Result text.
        /// </summary>
        private void menuExportSendError_Click(object sender, EventArgs e)
        {
            Task.Factory.StartNew(() =>
            {
                var provider = MainForm.Instance.SendMessageHistoryDetailDataProvider;
                var filter = new SendMessageHistoryDetailFilter
                {
                    HistoryId = History.Id.ToString(),
                    SendStatus = SendMessageStatus.SendError
                };
                var data = provider.Filter(filter).ToList();
                if (data == null || data.Count == 0)
                {
                    MessageBox.Show("Không có dữ liệu", "Thông báo");
                    return;
                }
                ExcelPackage.LicenseContext = OfficeOpenXml.LicenseContext.Commercial;
                using var excel = new ExcelPackage();
                // Sheet and header names differ per export. The data loop writes one cell per
                // header, in the same order.
                var workSheet = excel.Workbook.Worksheets.Add("Gửi lỗi");
                var rowIndex = 1;
                var colIndex = 1;
                workSheet.Cells[rowIndex, colIndex].Value = "Số điện thoại";
                colIndex++;
                workSheet.Cells[rowIndex, colIndex].Value = "Template";
                colIndex++;
                workSheet.Cells[rowIndex, colIndex].Value = "Thông báo";
                data.ForEach(item =>
                {
                    rowIndex++;
                    colIndex = 1;

                    workSheet.Cells[rowIndex, colIndex].Value = item.PhoneNumber;
                    colIndex++;
                    workSheet.Cells[rowIndex, colIndex].Value = item.TemplateId;
                    colIndex++;
                    workSheet.Cells[rowIndex, colIndex].Value = item.Result;
                });
                saveFileDialog1.Filter = "Excel files (*.xlsx)|*.xlsx";
                saveFileDialog1.Title = "Export Excel File To";
                this.InvokeIfNeeded(() =>
                {
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            if (System.IO.File.Exists(saveFileDialog1.FileName))
                            {
                                System.IO.File.Delete(saveFileDialog1.FileName);
                            }
                            System.IO.File.Create(saveFileDialog1.FileName).Close();
                            System.IO.File.WriteAllBytes(saveFileDialog1.FileName, excel.GetAsByteArray());
                            MessageBox.Show("Đã xuất file excel thành công", "Thông báo");
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }
                });
            }).ContinueWith(t => MessageBox.Show(t.Exception.InnerException.Message), TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Same flow, filtered to Sent, with Result and MessageId added as columns three and four.
        /// </summary>
        private void menuExportSent_Click(object sender, EventArgs e)
        {
            Task.Factory.StartNew(() =>
            {
                var provider = MainForm.Instance.SendMessageHistoryDetailDataProvider;
                var filter = new SendMessageHistoryDetailFilter
                {
                    HistoryId = History.Id.ToString(),
                    SendStatus = SendMessageStatus.Sent
                };
                var data = provider.Filter(filter).ToList();
                if (data == null || data.Count == 0)
                {
                    MessageBox.Show("Không có dữ liệu", "Thông báo");
                    return;
                }
                ExcelPackage.LicenseContext = OfficeOpenXml.LicenseContext.Commercial;
                using var excel = new ExcelPackage();
                var workSheet = excel.Workbook.Worksheets.Add("Đã gửi");
                var rowIndex = 1;
                var colIndex = 1;
                workSheet.Cells[rowIndex, colIndex].Value = "Số điện thoại";
                colIndex++;
                workSheet.Cells[rowIndex, colIndex].Value = "Template";
                colIndex++;
                workSheet.Cells[rowIndex, colIndex].Value = "Thông báo";
                colIndex++;
                workSheet.Cells[rowIndex, colIndex].Value = "Message Id";
                data.ForEach(item =>
                {
                    rowIndex++;
                    colIndex = 1;

                    workSheet.Cells[rowIndex, colIndex].Value = item.PhoneNumber;
                    colIndex++;
                    workSheet.Cells[rowIndex, colIndex].Value = item.TemplateId;
                    colIndex++;
                    workSheet.Cells[rowIndex, colIndex].Value = item.Result;
                    colIndex++;
                    workSheet.Cells[rowIndex, colIndex].Value = item.MessageId;
                });
                saveFileDialog1.Filter = "Excel files (*.xlsx)|*.xlsx";
                saveFileDialog1.Title = "Export Excel File To";
                this.InvokeIfNeeded(() =>
                {
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            if (System.IO.File.Exists(saveFileDialog1.FileName))
                            {
                                System.IO.File.Delete(saveFileDialog1.FileName);
                            }
                            System.IO.File.Create(saveFileDialog1.FileName).Close();
                            System.IO.File.WriteAllBytes(saveFileDialog1.FileName, excel.GetAsByteArray());
                            MessageBox.Show("Đã xuất file excel thành công", "Thông báo");
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }
                });
            }).ContinueWith(t => MessageBox.Show(t.Exception.InnerException.Message), TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// The bound is checked on the task before incrementing: with totalPages 3, pageIndex moves
        /// from 1 to 2 to 3 and then stops. The reload keeps the totals and counts from the last
        /// full load.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            Task.Factory.StartNew(() =>
            {
                if (pageIndex < totalPages)
                {
                    pageIndex++;
                    LoadData(isFromPagingButton: true);
                }
            });
        }

        /// <summary>
        /// Stops at page 1, so clicks while on the first page do nothing.
        /// </summary>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            Task.Factory.StartNew(() =>
            {
                if (pageIndex > 1)
                {
                    pageIndex--;
                    LoadData(isFromPagingButton: true);
                }
            });
        }

        /// <summary>
        /// Exports rows that were sent and have MessageStatus "1", the same pair the seen count in
        /// LoadData uses. The columns match the sent export.
        /// </summary>
        private void exportSeenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Task.Factory.StartNew(() =>
            {
                var provider = MainForm.Instance.SendMessageHistoryDetailDataProvider;
                var filter = new SendMessageHistoryDetailFilter
                {
                    HistoryId = History.Id.ToString(),
                    SendStatus = SendMessageStatus.Sent,
                    MessageStatus = "1"
                };
                var data = provider.Filter(filter).ToList();
                if (data == null || data.Count == 0)
                {
                    MessageBox.Show("Không có dữ liệu", "Thông báo");
                    return;
                }
                ExcelPackage.LicenseContext = OfficeOpenXml.LicenseContext.Commercial;
                using var excel = new ExcelPackage();
                var workSheet = excel.Workbook.Worksheets.Add("Đã xem");
                var rowIndex = 1;
                var colIndex = 1;
                workSheet.Cells[rowIndex, colIndex].Value = "Số điện thoại";
                colIndex++;
                workSheet.Cells[rowIndex, colIndex].Value = "Template";
                colIndex++;
                workSheet.Cells[rowIndex, colIndex].Value = "Thông báo";
                colIndex++;
                workSheet.Cells[rowIndex, colIndex].Value = "Message Id";
                data.ForEach(item =>
                {
                    rowIndex++;
                    colIndex = 1;

                    workSheet.Cells[rowIndex, colIndex].Value = item.PhoneNumber;
                    colIndex++;
                    workSheet.Cells[rowIndex, colIndex].Value = item.TemplateId;
                    colIndex++;
                    workSheet.Cells[rowIndex, colIndex].Value = item.Result;
                    colIndex++;
                    workSheet.Cells[rowIndex, colIndex].Value = item.MessageId;
                });
                saveFileDialog1.Filter = "Excel files (*.xlsx)|*.xlsx";
                saveFileDialog1.Title = "Export Excel File To";
                this.InvokeIfNeeded(() =>
                {
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            if (System.IO.File.Exists(saveFileDialog1.FileName))
                            {
                                System.IO.File.Delete(saveFileDialog1.FileName);
                            }
                            System.IO.File.Create(saveFileDialog1.FileName).Close();
                            System.IO.File.WriteAllBytes(saveFileDialog1.FileName, excel.GetAsByteArray());
                            MessageBox.Show("Đã xuất file excel thành công", "Thông báo");
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }
                });
            }).ContinueWith(t => MessageBox.Show(t.Exception.InnerException.Message), TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Header cells report index -1, so clicks there return before Rows is indexed.
        /// </summary>
        private void dgvDetail_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
                return;

            var item = dgvDetail.Rows[e.RowIndex].DataBoundItem as SendMessageHistoryDetail;
            // Only the copy button column acts. Clipboard.SetText throws on null or empty text, so
            // blank params are skipped. This handler is raised on the UI thread, as the clipboard
            // requires.
            if (this.dgvDetail.Columns[e.ColumnIndex].Name == colCopyParam.Name)
            {
                if (!string.IsNullOrWhiteSpace(item.Params))
                {
                    Clipboard.SetText(item.Params);
                }                
            }
        }

        /// <summary>
        /// Exports every row of the history with no status filter, adding columns for send status
        /// and seen.
        /// </summary>
        private void mnExportAll_Click(object sender, EventArgs e)
        {
            Task.Factory.StartNew(() =>
            {
                var provider = MainForm.Instance.SendMessageHistoryDetailDataProvider;
                var filter = new SendMessageHistoryDetailFilter
                {
                    HistoryId = History.Id.ToString()
                };
                var data = provider.Filter(filter).ToList();
                if (data == null || data.Count == 0)
                {
                    MessageBox.Show("Không có dữ liệu", "Thông báo");
                    return;
                }
                ExcelPackage.LicenseContext = OfficeOpenXml.LicenseContext.Commercial;
                using var excel = new ExcelPackage();
                var workSheet = excel.Workbook.Worksheets.Add("All");
                var rowIndex = 1;
                var colIndex = 1;
                workSheet.Cells[rowIndex, colIndex].Value = "Số điện thoại";
                colIndex++;
                workSheet.Cells[rowIndex, colIndex].Value = "Template";
                colIndex++;
                workSheet.Cells[rowIndex, colIndex].Value = "Trạng thái";
                colIndex++;
                workSheet.Cells[rowIndex, colIndex].Value = "Đã xem";
                colIndex++;
                workSheet.Cells[rowIndex, colIndex].Value = "Thông báo";
                colIndex++;
                workSheet.Cells[rowIndex, colIndex].Value = "Message Id";
                data.ForEach(item =>
                {
                    rowIndex++;
                    colIndex = 1;

                    workSheet.Cells[rowIndex, colIndex].Value = item.PhoneNumber;
                    colIndex++;
                    workSheet.Cells[rowIndex, colIndex].Value = item.TemplateId;
                    colIndex++;
                    // The SendStatus value is assigned to the cell as it is, without being mapped
                    // to text here.
                    workSheet.Cells[rowIndex, colIndex].Value = item.SendStatus;
                    colIndex++;
                    // Seen is written as text only for MessageStatus "1"; any other value, null
                    // included, leaves the cell empty.
                    workSheet.Cells[rowIndex, colIndex].Value = item.MessageStatus == "1" ? "Đã xem" : "";
                    colIndex++;
                    workSheet.Cells[rowIndex, colIndex].Value = item.Result;
                    colIndex++;
                    workSheet.Cells[rowIndex, colIndex].Value = item.MessageId;
                });
                saveFileDialog1.Filter = "Excel files (*.xlsx)|*.xlsx";
                saveFileDialog1.Title = "Export Excel File To";
                this.InvokeIfNeeded(() =>
                {
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            if (System.IO.File.Exists(saveFileDialog1.FileName))
                            {
                                System.IO.File.Delete(saveFileDialog1.FileName);
                            }
                            System.IO.File.Create(saveFileDialog1.FileName).Close();
                            System.IO.File.WriteAllBytes(saveFileDialog1.FileName, excel.GetAsByteArray());
                            MessageBox.Show("Đã xuất file excel thành công", "Thông báo");
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }
                });
            }).ContinueWith(t => MessageBox.Show(t.Exception.InnerException.Message), TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
