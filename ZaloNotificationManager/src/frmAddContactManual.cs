/*
 * Lets the user type contacts for one of an account's contact groups and saves them through
 * ZaloContactDataProvider. On load, LoadGroups and LoadTemplates run at the same time on pool
 * threads, and each ends by calling AddGroupTemplateName and GenerateTable, so whichever finishes
 * later sees both lists. The selected group's template decides the grid's columns: phone first,
 * then one column per template parameter. Saving reads the grid row by row, validates each contact
 * against SelectedTemplate, and inserts only when every filled row passes. Work touching controls
 * from background threads goes through InvokeIfNeeded.
 */
using Share;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace ZaloNotificationManager
{
    public partial class frmAddContactManual : Form
    {
        public Share.ZaloAccount Account { get; set; }
        /// <summary>
        /// Holds the loaded group list only so AddGroupTemplateName can reach it; the combo box is
        /// filled through Items, not bound to this source.
        /// </summary>
        private BindingSource bsGroups = new BindingSource();
        /// <summary>
        /// Set by LoadTemplates and sorted by templateName; stays null until that call succeeds,
        /// which makes the selection handler return early.
        /// </summary>
        public List<Share.ZaloTemplate> templateItems { get; set; }
        public Share.ZaloTemplate SelectedTemplate { get; set; }
        /// <summary>
        /// If set before the form loads, LoadGroups preselects the group with the same Id instead
        /// of the first one.
        /// </summary>
        public Share.ZaloContactGroup SelectedContactGroup { get; set; }
        public frmAddContactManual()
        {
            InitializeComponent();
        }

        private void LoadGroups()
        {
            try
            {
                MainForm.Instance.Log(Account.AccountName + " tải danh sách chiến dịch");
                var listContactGroup = MainForm.Instance.ZaloContactGroupDataProvider.Filter(new DataAccess.Filters.ZaloContactGroupFilter()
                {
                    AccountId = Account.Id
                });

                var groups = listContactGroup.ToList();

                // The list is kept in bsGroups and also copied into the combo box. Setting
                // SelectedIndex raises SelectedIndexChanged, which starts its own background task.
                this.InvokeIfNeeded(() =>
                {
                    bsGroups.DataSource = groups;
                    contactGroups_cbx.Items.Clear();
                    groups.ForEach(group => contactGroups_cbx.Items.Add(group));

                    if (groups.Any())
                    {
                        if (SelectedContactGroup is null)
                        {
                            contactGroups_cbx.SelectedIndex = 0;
                        }
                        else
                        {
                            // If no loaded group has a matching Id, FindIndex returns -1, and that
                            // index leaves the combo box with nothing selected.
                            contactGroups_cbx.SelectedIndex = groups.FindIndex(i => i.Id == SelectedContactGroup.Id);
                        }
                    }
                    else
                    {
                        template_name_lbl.Text = "Chưa chọn chiến dịch";
                    }
                });
            }
            catch (Exception ex)
            {
                MainForm.Instance.Log(ex);
            }
            finally
            {
                // Runs even after an exception, so group template names and grid columns are
                // refreshed with whatever has been loaded so far.
                AddGroupTemplateName();
                GenerateTable();
            }
        }

        public void LoadTemplates()
        {
            try
            {
                string msg = "";
                var templates = Helper.GetTemplates(Account, out msg, false, 5);
                // Sorting by template name fixes the order in which templates are matched below,
                // with the first match winning.
                templateItems = templates.OrderBy(i => i.templateName).ToList();

                this.InvokeIfNeeded(() =>
                {
                    if (!string.IsNullOrWhiteSpace(msg))
                    {
                        MessageBox.Show("OA " + Account.AccountName + " " + msg, "Thông báo");
                        // This return leaves only the lambda. The method still goes on to look up
                        // the selected group's template below.
                        return;
                    }
                    else if (templates is null || !templates.Any())
                    {
                        MainForm.Instance.Log("Thông báo: OA chưa có mẫu ZNS, hãy truy cập zalo.cloud để đăng ký mẫu ZNS");
                    }
                });

                Share.ZaloContactGroup contactGroup = null;
                this.InvokeIfNeeded(() =>
                {
                    // contactGroup is read on the next line, after this delegate has assigned it.
                    contactGroup = contactGroups_cbx.SelectedItem as Share.ZaloContactGroup;
                });

                if (contactGroup != null)
                {
                    var template = templates.FirstOrDefault(i => i.templateId == contactGroup.TemplateId);
                    if (template is null)
                    {
                        this.InvokeIfNeeded(() =>
                        {
                            template_name_lbl.Text = "Chưa chọn chiến dịch";
                        });
                    }
                    else
                    {
                        this.InvokeIfNeeded(() =>
                        {
                            template_name_lbl.Text = contactGroup.Name + "[" + template.templateName + "]";
                        });
                    }
                    // Assigned even when no template matched, so GenerateTable in the finally
                    // block returns and leaves the existing columns as they are.
                    SelectedTemplate = template;
                }
            }
            catch (Exception ex)
            {
                MainForm.Instance.Log(ex);
            }
            finally
            {
                AddGroupTemplateName();
                GenerateTable();
            }
        }

        /// <summary>
        /// Does nothing without a template. Otherwise it rebuilds every column: column 0 is the
        /// phone, and columns 1..n take the template's parameter names as headers.
        /// GetDataFromDataGridView depends on both of these facts.
        /// </summary>
        private void GenerateTable()
        {
            if (SelectedTemplate is null)
            {
                return;
            }

            this.InvokeIfNeeded(() =>
            {
                contacts_dgv.Columns.Clear();

                DataGridViewTextBoxColumn colPhone = new DataGridViewTextBoxColumn()
                {
                    HeaderText = "Số điện thoại",
                };
                contacts_dgv.Columns.Add(colPhone);

                SelectedTemplate.listParams.ForEach(param =>
                {
                    DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn()
                    {
                        HeaderText = param.name,
                    };
                    contacts_dgv.Columns.Add(col);
                });

                // The grid stays unbound: rows are read cell by cell, and under Mono a grid bound to
                // an empty BindingSource takes no new rows.
            });
        }

        public void AddGroupTemplateName()
        {
            // Returns early while LoadGroups has not yet stored the groups. The later of the two
            // loaders fills in the names.
            var listGroup = bsGroups.DataSource as List<Share.ZaloContactGroup>;
            if (listGroup is null || !listGroup.Any())
            {
                return;
            }
            foreach (var item in listGroup)
            {
                // A group whose TemplateId matches no template, or any group when templates failed
                // to load, gets a null TemplateName.
                item.TemplateName = templateItems?.FirstOrDefault(i => i.templateId == item.TemplateId)?.templateName;
            }
        }

        private void contactGroups_cbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs off the UI thread. The selection is read through InvokeIfNeeded, while the
            // template lookup and GenerateTable happen in the task.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                this.InvokeIfNeeded(() =>
                {
                    SelectedContactGroup = contactGroups_cbx.SelectedItem as Share.ZaloContactGroup;
                });

                // Until LoadTemplates finishes, a selection change only records the group.
                // LoadTemplates later resolves the template for whatever group is selected then.
                if (templateItems is null || !templateItems.Any())
                {
                    return;
                }

                if (SelectedContactGroup is null)
                {
                    return;
                }

                SelectedTemplate = templateItems.FirstOrDefault(x => x.templateId == SelectedContactGroup.TemplateId);

                this.InvokeIfNeeded(() =>
                {
                    // If the group's TemplateId matches no template, the label shows the group
                    // name followed by empty brackets, and GenerateTable keeps the old columns.
                    template_name_lbl.Text = SelectedContactGroup.Name + "[" + SelectedTemplate?.templateName + "]";
                });

                GenerateTable();
            });
        }

        /// <summary>
        /// Returns true when at least one row failed validation; outContacts then holds only the
        /// rows that passed. Rows with an empty phone cell are skipped without any error.
        /// </summary>
        private bool GetDataFromDataGridView(out List<Share.ZaloContact> outContacts)
        {
            var items = new List<Share.ZaloContact>();
            var rows = contacts_dgv.Rows;
            var invalidItems = new Dictionary<int, Share.ValidateContactResult>();

            var selectedGroup = contactGroups_cbx.SelectedItem as Share.ZaloContactGroup;
            foreach (DataGridViewRow row in rows)
            {
                if (row.IsNewRow) continue;

                var phone = row.Cells[0].Value?.ToString();
                if (string.IsNullOrWhiteSpace(phone))
                    continue;

                var item = new Share.ZaloContact(phone, selectedGroup.Id.ToString(), Account.Id.ToString());
                var parameters = new List<string>();

                // Column headers are used as parameter names, so this depends on the column order
                // set up by GenerateTable.
                for (var i = 1; i < row.Cells.Count; i++)
                {
                    var param_name = contacts_dgv.Columns[i].HeaderText;
                    if (string.IsNullOrWhiteSpace(param_name))
                        continue;

                    // Each parameter becomes a <var> element, e.g. name "otp" with value "1234"
                    // gives <var><name>otp</name><value>1234</value></var>. Angle brackets are
                    // removed from values, as GetParams does, so they cannot break the tags; a cell
                    // left empty yields an empty <value>.
                    parameters.Add(string.Format(Config.DataFormat, param_name, row.Cells[i].Value?.ToString().Replace("<", "").Replace(">", "")));
                }

                // A contact's parameters are joined one per line, in column order.
                item.Params = string.Join(Environment.NewLine, parameters);

                var validateResult = Helper.ValidateContact(SelectedTemplate, item);
                if (validateResult.Ok)
                    items.Add(item);
                else
                    invalidItems.Add(rows.IndexOf(row) + 1, validateResult);
            }

            if (invalidItems.Any())
            {
                var frmError = new FrmValidateError(string.Join(Environment.NewLine,
                    invalidItems.Select(i => string.Format("Dòng {0}: {1}", i.Key, i.Value.Message))));
                frmError.ShowDialog();
            }

            outContacts = items;
            return invalidItems.Any();
        }


        private void frmAddContactManual_Load(object sender, EventArgs e)
        {
            // Neither task waits for the other, so they may finish in either order. Each one ends
            // with the same refresh steps so that the result is the same either way.
            System.Threading.Tasks.Task.Run(LoadGroups);
            System.Threading.Tasks.Task.Run(LoadTemplates);
        }

        private void save_btn_Click(object sender, EventArgs e)
        {
            try
            {
                List<Share.ZaloContact> items = null;
                var hasInvalid = GetDataFromDataGridView(out items);
                // Saving is all or nothing. A single invalid row blocks the insert of all valid
                // rows, and the form stays open for editing.
                if (!hasInvalid)
                {
                    // If every phone cell is blank, Insert is called with an empty list and the
                    // form still closes with OK.
                    MainForm.Instance.ZaloContactDataProvider.Insert(items);
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                // Failures here, such as a missing group selection when contacts are created, are
                // logged and shown, and the form stays open.
                MainForm.Instance.Log(ex);
                MessageBox.Show(ex.Message, "Thông báo");
            }
        }

        private void cancel_btn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
