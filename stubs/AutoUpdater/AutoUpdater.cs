// Stand-in for the AutoUpdater.NET library, which no package registry serves here: only the
// members UpdateHelper calls. Start reads the update XML (<item><version/><url/></item>) at an
// http or file address, compares its version with the owner program's, and offers the download.
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;

namespace AutoUpdaterDotNET
{
    public class UpdateInfoEventArgs : EventArgs
    {
        /// <summary>
        /// The newest version the update feed offers.
        /// </summary>
        public string CurrentVersion { get; set; }
        public bool IsUpdateAvailable { get; set; }
        internal string DownloadURL { get; set; }
    }

    /// <summary>
    /// Keeps the skipped version and the remind-later time in a JSON file.
    /// </summary>
    public class JsonFilePersistenceProvider
    {
        private class State
        {
            public string SkippedVersion { get; set; }
            public DateTime? RemindLaterAt { get; set; }
        }

        private readonly string path;

        public JsonFilePersistenceProvider(string path)
        {
            this.path = path;
        }

        private State Read() => File.Exists(path) ? JsonConvert.DeserializeObject<State>(File.ReadAllText(path)) ?? new State() : new State();

        private void Write(State state) => File.WriteAllText(path, JsonConvert.SerializeObject(state));

        public void SetSkippedVersion(Version version)
        {
            var state = Read();
            state.SkippedVersion = version?.ToString();
            Write(state);
        }

        public void SetRemindLater(DateTime? remindLaterAt)
        {
            var state = Read();
            state.RemindLaterAt = remindLaterAt;
            Write(state);
        }

        internal Version GetSkippedVersion() => Read().SkippedVersion is string v ? new Version(v) : null;

        internal DateTime? GetRemindLater() => Read().RemindLaterAt;
    }

    public static class AutoUpdater
    {
        public delegate void ApplicationExitEventHandler();

        public static event ApplicationExitEventHandler ApplicationExitEvent;

        public static UpdateInfoEventArgs updateInfoArgs;
        public static JsonFilePersistenceProvider PersistenceProvider { get; set; }
        public static bool RunUpdateAsAdmin { get; set; }
        public static string AppTitle { get; set; }
        public static bool ReportErrors { get; set; }
        public static bool Synchronous { get; set; }
        public static bool TopMost { get; set; }

        private static Form owner;
        private static DateTime? remindLaterAt;

        public static void SetOwner(Form form) => owner = form;

        /// <summary>
        /// No offer is made before this time.
        /// </summary>
        public static void SetTimer(DateTime remindLater) => remindLaterAt = remindLater;

        public static void Start(string url)
        {
            if (Synchronous)
            {
                Check(url);
            }
            else
            {
                Task.Run(() => Check(url));
            }
        }

        private static void Check(string url)
        {
            try
            {
                string xml;
                using (var client = new WebClient())
                {
                    xml = client.DownloadString(url);
                }
                XElement item = XDocument.Parse(xml).Root;
                var version = new Version(item.Element("version").Value.Trim());
                Version installed = (owner?.GetType().Assembly ?? Assembly.GetEntryAssembly()).GetName().Version;
                updateInfoArgs = new UpdateInfoEventArgs
                {
                    CurrentVersion = version.ToString(),
                    IsUpdateAvailable = version > installed,
                    DownloadURL = item.Element("url")?.Value.Trim()
                };
                DateTime? remindLater = PersistenceProvider?.GetRemindLater() ?? remindLaterAt;
                if (!updateInfoArgs.IsUpdateAvailable || version == PersistenceProvider?.GetSkippedVersion() || remindLater > DateTime.Now)
                {
                    // When no newer version is offered this stub returns silently, whereas
                    // AutoUpdater.NET with ReportErrors set tells the user that no update is
                    // available.
                    return;
                }
                string text = $"{AppTitle} {version} is available. You are using version {installed}. Do you want to update the application now?";
                // This stub offers the update in a yes/no message box; AutoUpdater.NET shows its
                // own update dialog, with skip and remind-later choices.
                if (Show(text, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // This stub hands the download address to the shell to open; AutoUpdater.NET
                    // downloads the update itself and starts it.
                    Process.Start(updateInfoArgs.DownloadURL);
                    ApplicationExitEvent?.Invoke();
                }
            }
            catch (Exception ex)
            {
                if (ReportErrors)
                {
                    Show(ex.Message, MessageBoxButtons.OK);
                }
            }
        }

        private static DialogResult Show(string text, MessageBoxButtons buttons)
        {
            if (owner != null && owner.InvokeRequired)
            {
                return (DialogResult)owner.Invoke(new Func<DialogResult>(() => MessageBox.Show(owner, text, AppTitle, buttons)));
            }
            return MessageBox.Show(owner, text, AppTitle, buttons);
        }
    }
}
