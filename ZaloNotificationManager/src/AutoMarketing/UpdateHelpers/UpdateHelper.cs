/*
 * Configures the static AutoUpdater and runs update checks, both on a recurring DispatcherTimer
 * and on demand. The constructor applies the settings first, then starts a 12-hour timer whose
 * ticks call AutoUpdater.Start with UpdateLink. A manual check clears saved skip and remind-later
 * choices before it checks, so a skipped version is offered again.
 */
using AutoUpdaterDotNET;
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace AutoMarketing.UpdateHelpers
{
    public class UpdateHelper
    {
        /// <summary>
        /// These properties return an empty string or false while updateInfoArgs is null.
        /// </summary>
        public static string CurrentVersion => AutoUpdater.updateInfoArgs != null ? AutoUpdater.updateInfoArgs.CurrentVersion : string.Empty;
        public static bool IsUpdateAvailable => AutoUpdater.updateInfoArgs != null && AutoUpdater.updateInfoArgs.IsUpdateAvailable;
        public static string UpdateLink => Share.Config.AppSetting("UpdateLink", "https://updates.example/zns/update/update.xml");
        private DispatcherTimer updaterTimer;


        public UpdateHelper()
        {
            InitUpdater();
            AutoCheckForUpdate(TimeSpan.FromHours(12));
        }

        public void AutoCheckForUpdate(TimeSpan timeSpan)
        {
            // A blank link creates no timer, so periodic checks stay off.
            if (!string.IsNullOrWhiteSpace(UpdateLink))
            {
                updaterTimer = new DispatcherTimer { Interval = timeSpan };
                // The first tick comes only after one full interval, not at startup.
                updaterTimer.Tick += (sender, e) => { AutoUpdater.Start(UpdateLink); };
                updaterTimer.Start();
            }
        }
        public void ManualCheckForUpdate()
        {
            // to handle skip versions behaviour.
            AutoUpdater.PersistenceProvider.SetSkippedVersion(null);
            AutoUpdater.PersistenceProvider.SetRemindLater(null);

            AutoUpdater.SetTimer(DateTime.Now - TimeSpan.FromMinutes(1));
            CheckForUpdate();
        }

        public void CheckForUpdate()
        {
            if (!string.IsNullOrWhiteSpace(UpdateLink))
            {
                AutoUpdater.Start(UpdateLink);
            }
        }

        public void InitUpdater()
        {
            AutoUpdater.RunUpdateAsAdmin = true;
            AutoUpdater.AppTitle = "Top Zalo marketing";
            AutoUpdater.ReportErrors = true;
            AutoUpdater.ApplicationExitEvent += () =>
            {
                // Waits five seconds before the WinForms application exits.
                Thread.Sleep(5000);
                System.Windows.Forms.Application.Exit();
            };
            // The settings file is in the working directory, so its location depends on where the
            // app was launched from.
            AutoUpdater.PersistenceProvider = new JsonFilePersistenceProvider(Path.Combine(Environment.CurrentDirectory, "settings.json"));
            AutoUpdater.Synchronous = true;
            AutoUpdater.SetOwner(ZaloNotificationManager.MainForm.Instance);
            AutoUpdater.TopMost = true;
        }
    }
}
