/*
 * Shows validation error rows in a read-only text box, filled by the constructor. OK closes the
 * dialog with DialogResult.OK. Copy puts the whole text on the clipboard and then closes the form
 * without setting a result.
 */
using Newtonsoft.Json;
using Share;
using System;
using System.Threading;
using System.Windows.Forms;

namespace ZaloNotificationManager
{
    public partial class FrmValidateError : Form
    {
        public FrmValidateError(string errorRows)
        {
            InitializeComponent();
            errorRows_Rtb.Text = errorRows;
        }

        private void ok_Btn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void coppyBtn_Click(object sender, EventArgs e)
        {
            this.Invoke(new Action(() =>
            {
                try
                {
                    var copiedStr = errorRows_Rtb.Text;
                    // The clipboard needs a single-threaded apartment thread, so the text is read
                    // first on the UI thread and then set on a new STA thread. Join waits for the
                    // copy to finish before Close runs.
                    Thread thread = new Thread(delegate ()
                    {
                        Clipboard.SetText(copiedStr);
                    });
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                    thread.Join();
                    Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }));
        }

        private void FrmValidateError_Load(object sender, EventArgs e)
        {
            this.CenterToParent();
        }
    }
}
