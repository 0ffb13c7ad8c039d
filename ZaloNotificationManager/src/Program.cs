using System;
using System.Windows.Forms;

namespace ZaloNotificationManager
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
            // The send loops of each account never end; under Mono they would keep the process.
            Environment.Exit(0);
        }
    }
}
