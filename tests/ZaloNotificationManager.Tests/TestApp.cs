using DataAccess.Base;
using LiteDB;
using Share;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;
using ZaloNotificationManager;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZaloNotificationManager.Tests
{
    /// <summary>
    /// Joins the program as it starts: a fresh database, a MainForm for MainForm.Instance, and the
    /// values the Zalo API stand-in (stubs/ZaloApi/data.json) knows.
    /// </summary>
    public static class TestApp
    {
        public const string AccessToken = "demo-access-token";
        public const long OtpTemplateId = 231002;

        /// <summary>
        /// A shown main window over a fresh database, seeded before its start runs; log lines from worker threads reach it while
        /// the test pumps (WaitFor, Run).
        /// </summary>
        public static MainForm NewMainForm(Action<MainForm> seed = null)
        {
            LiteDbExtentions.DB = new LiteDatabase(new MemoryStream());
            var main = new MainForm();
            seed?.Invoke(main);
            main.Show();
            return main;
        }

        /// <summary>
        /// Runs program work on a worker thread, as the program does, pumping meanwhile.
        /// </summary>
        public static T Run<T>(Func<T> work, int seconds = 120)
        {
            var task = Task.Run(work);
            WaitFor(() => task.IsCompleted, seconds);
            return task.Result;
        }

        public static ZaloAccount AddAccount(MainForm main, string accessToken = AccessToken, string refreshToken = "none", int accessMinutesLeft = 600)
        {
            return main.ZaloAccountDataProvider.Insert(new ZaloAccount
            {
                AccountName = "OA Demo",
                AccessToken = accessToken,
                RefreshToken = refreshToken,
                AppId = "1234567890",
                SecretKey = "demo-secret-key",
                AccessTokenExpiredTime = DateTime.Now.AddMinutes(accessMinutesLeft).DateTimeToUnixTimestamp(),
                RefreshTokenExpiredTime = DateTime.Now.AddDays(80).DateTimeToUnixTimestamp()
            });
        }

        /// <summary>
        /// A history of the OTP template with one detail per phone and otp value.
        /// </summary>
        public static SendMessageHistory AddHistory(MainForm main, ZaloAccount account, string status, params (string phone, string otp)[] details)
        {
            var history = main.SendMessageHistoryDataProvider.Insert(new SendMessageHistory
            {
                AccountId = account.Id.ToString(),
                Status = status,
                SendType = SendMessageType.DelaySend,
                SendDate = DateTime.Now.AddMinutes(-1).DateTimeToUnixTimestamp(),
                TemplateId = OtpTemplateId,
                TemplateName = "Mã xác thực",
                GroupName = "Khách hàng"
            });
            main.SendMessageHistoryDetailDataProvider.Insert(details.Select(d => new SendMessageHistoryDetail
            {
                HistoryId = history.Id.ToString(),
                AccountId = account.Id.ToString(),
                PhoneNumber = d.phone,
                TemplateId = OtpTemplateId,
                Params = string.Format(Config.DataFormat, "otp", d.otp),
                SendStatus = SendMessageStatus.NotSend
            }).ToList());
            return history;
        }

        public static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        /// <summary>
        /// Pumps the UI thread until the condition holds; fails after the timeout.
        /// </summary>
        public static void WaitFor(Func<bool> condition, int seconds = 30)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Once a window of type T opens, runs the action with it on a worker thread; the action
        /// reaches the window through Ui.
        /// </summary>
        public static Task WhenShown<T>(Action<T> action, Func<T, bool> match = null) where T : Form
        {
            return Task.Run(() =>
            {
                T form = null;
                var end = DateTime.Now.AddSeconds(60);
                while (form == null && DateTime.Now < end)
                {
                    Thread.Sleep(100);
                    try
                    {
                        form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (match == null || match(f)));
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }
                Thread.Sleep(300);
                try
                {
                    action(form);
                }
                catch
                {
                    // Closes the window, so that the test waiting on it goes on and reports this.
                    form?.Invoke(new Action(form.Close));
                    throw;
                }
            });
        }

        public static void Ui(Control control, Action action) => control.Invoke(action);

        public static TResult Ui<TResult>(Control control, Func<TResult> func) => (TResult)control.Invoke(func);

        /// <summary>
        /// Waits on a worker thread until the condition, read on the window's thread, holds.
        /// </summary>
        public static void WaitOn(Control control, Func<bool> condition, int seconds = 30)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!Ui(control, condition))
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(100);
            }
        }
    }
}
