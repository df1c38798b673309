/*
 * These tests drive the copy-engine service through Settings and through the main window, with
 * each test getting a fresh instance. The constructor snapshots the program's registry values and
 * builds a temporary source tree with a one-line list file. It then loads the registry options and
 * enables the service, waiting until it reports running. Dispose disables the service, deletes the
 * key and writes the snapshot back, then removes the folder. Copy tests save the target first and
 * then use RunOnce, which polls GetLastCopyError until the run reports completion. Window tests
 * open frmMain minimized and call its private members by reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using QuikProtect;
using Xunit;

namespace QuikProtect.Tests
{
    /// <summary>
    /// Classes in this collection run one at a time, and DisableParallelization keeps the
    /// collection from running beside any other.
    /// </summary>
    [CollectionDefinition("CopyEngine", DisableParallelization = true)]
    public class CopyEngineCollection
    {
    }

    /// <summary>
    /// The window's jobs that go through the copy-engine service, run against the stand-in engine,
    /// which the program's own service control starts and stops. The registry key is put back and
    /// the engine stopped after each test.
    /// </summary>
    [Collection("CopyEngine")]
    public class ServiceTests : IDisposable
    {
        const string Key = @"SOFTWARE\Pribeza Corp\QuikProtect";
        /// <summary>
        /// Values are saved with their kinds, so restoring keeps their registry types; the field
        /// stays null when the key did not exist.
        /// </summary>
        readonly Dictionary<string, Tuple<object, RegistryValueKind>> saved;
        readonly string dir = Path.Combine(Path.GetTempPath(), "qp-" + Guid.NewGuid().ToString("N"));
        readonly Settings settings = new Settings();

        public ServiceTests()
        {
            // OpenSubKey opens read-only and returns null when the key is absent.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Key))
            {
                if (key != null)
                {
                    saved = new Dictionary<string, Tuple<object, RegistryValueKind>>();
                    foreach (string name in key.GetValueNames())
                        saved[name] = Tuple.Create(key.GetValue(name), key.GetValueKind(name));
                }
            }
            Directory.CreateDirectory(Path.Combine(dir, "src", "sub"));
            File.WriteAllText(Path.Combine(dir, "src", "a.txt"), "first");
            File.WriteAllText(Path.Combine(dir, "src", "sub", "b.txt"), "second");
            // The list file names one folder, src, holding a.txt and sub/b.txt.
            File.WriteAllText(Path.Combine(dir, "source.qp"), Path.Combine(dir, "src") + "\n");
            settings.LoadRegOptions();
            settings.enableQuikProtect();
            // The service must be running before any test sends it commands.
            Assert.True(WaitFor(() => settings.getServiceStatus() == "running"));
        }

        public void Dispose()
        {
            settings.disableQuikProtect();
            // When no key existed, the parent key is removed entirely. Otherwise only the
            // program's key goes, to be rebuilt from the snapshot; false means a missing key
            // raises nothing.
            Registry.LocalMachine.DeleteSubKeyTree(saved == null ? @"SOFTWARE\Pribeza Corp" : Key, false);
            if (saved != null)
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Key))
                {
                    foreach (KeyValuePair<string, Tuple<object, RegistryValueKind>> value in saved)
                        key.SetValue(value.Key, value.Value.Item1, value.Value.Item2);
                    // Flush writes the restored values to the store before the next test reads
                    // them.
                    key.Flush();
                }
            }
            Directory.Delete(dir, true);
        }

        static bool WaitFor(Func<bool> condition)
        {
            // Polls up to 100 times at 100 ms, about ten seconds, then checks once more for the
            // result.
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(100);
            return condition();
        }

        /// <summary>
        /// Points the settings at the test folders and saves them, as Finish does.
        /// </summary>
        void SaveTarget()
        {
            settings.TargetPath = Path.Combine(dir, "target");
            settings.SourceFile = Path.Combine(dir, "source.qp");
            Assert.True(settings.SaveRegOptions());
        }

        /// <summary>
        /// Runs a copy as the tray's Copy Now and Re-copy All do, and waits for its completion.
        /// </summary>
        string RunOnce(uint recopyAll)
        {
            settings.RecopyAll = recopyAll;
            settings.RunOnce = 1;
            settings.startRunOnce();
            string reply = string.Empty;
            // The last reply is kept, so callers can inspect it once it contains "status = 1".
            Assert.True(WaitFor(() => (reply = settings.sendServiceCommand("GetLastCopyError")).Contains("status = 1")));
            // Clearing the status keeps the next run from matching this one's completion.
            settings.sendServiceCommand("ClearLastCopyError");
            return reply;
        }

        static object Call(object target, string method, params object[] args)
        {
            // Invokes a private instance method; passing the wrong number of arguments throws.
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>
        /// Internal so the layout tests can reach the window's private fields too.
        /// </summary>
        internal static object Get(object target, string field)
        {
            return target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        string Copied(string name)
        {
            // The engine mirrors each source path under the target. The leading slash is trimmed
            // because Path.Combine would otherwise return the rooted path alone, e.g.
            // /tmp/qp-1/src/a.txt becomes target/tmp/qp-1/src/a.txt.
            return Path.Combine(dir, "target", (Path.Combine(dir, "src") + "/" + name).TrimStart('/'));
        }

        [Fact]
        public void FinishSavesTheSettingsIntoTheRegistry()
        {
            settings.TargetPath = Path.Combine(dir, "target");
            settings.MaxRevisions = 7;
            settings.CheckEveryXmin = 120;
            settings.TargetPassword = "secret";
            Assert.True(settings.SaveRegOptions());

            Settings loaded = new Settings();
            loaded.LoadRegOptions();
            Assert.Equal(Path.Combine(dir, "target"), loaded.TargetPath);
            Assert.Equal(7u, loaded.MaxRevisions);
            Assert.Equal(120u, loaded.CheckEveryXmin);
            Assert.Equal("secret", loaded.TargetPassword);
        }

        [Fact]
        public void CopyNowCopiesTheChosenFoldersAndReportsCompletion()
        {
            SaveTarget();
            string reply = RunOnce(0);

            Assert.Contains("<*>", reply);
            Assert.Equal("first", File.ReadAllText(Copied("a.txt")));
            Assert.Equal("second", File.ReadAllText(Copied("sub/b.txt")));
            // Settings reads RunOnce back as 0 once the run is done.
            Assert.Equal(0u, settings.RunOnce);
        }

        [Fact]
        public void ReCopyAllCopiesUnchangedFilesAgain()
        {
            SaveTarget();
            RunOnce(0);
            // Same size and time as the source, so only a full re-copy replaces it.
            File.WriteAllText(Copied("a.txt"), "FIRST");
            // "FIRST" has the same five characters as "first", so size and time both match the
            // source.
            File.SetLastWriteTimeUtc(Copied("a.txt"), File.GetLastWriteTimeUtc(Path.Combine(dir, "src", "a.txt")));

            // An ordinary run leaves the altered copy alone, while a run with RecopyAll set to 1
            // restores it.
            RunOnce(0);
            Assert.Equal("FIRST", File.ReadAllText(Copied("a.txt")));
            RunOnce(1);
            Assert.Equal("first", File.ReadAllText(Copied("a.txt")));
        }

        [Fact]
        public void PauseAndUnpauseChangeThePauseState()
        {
            Assert.Contains("S_OK", settings.sendServiceCommand("PauseCopyEngine"));
            Assert.Equal("Pause=1", settings.sendServiceCommand("GetPauseState"));
            Assert.Contains("S_OK", settings.sendServiceCommand("UnPauseCopyEngine"));
            Assert.Equal("Pause=0", settings.sendServiceCommand("GetPauseState"));
        }

        [Fact]
        public void DisableAndEnableStopAndStartTheService()
        {
            // Once the service has stopped, a command reply begins with "false".
            Assert.True(settings.disableQuikProtect());
            Assert.Equal("stopped", settings.getServiceStatus());
            Assert.StartsWith("false", settings.sendServiceCommand("GetPauseState"));

            // Options are reloaded before enabling, as the constructor does.
            settings.LoadRegOptions();
            settings.enableQuikProtect();
            Assert.True(WaitFor(() => settings.getServiceStatus() == "running"));
            Assert.Equal("Pause=0", settings.sendServiceCommand("GetPauseState"));
        }

        [Fact]
        public void CloseWithUnsavedChangesOffersToSaveThem()
        {
            // The window loads these; its network scan asks this machine only. A source file path
            // with a backslash before its name is what the window's settings expect.
            settings.TargetPath = Path.Combine(dir, "target");
            // Joined with a backslash rather than Path.Combine, as the comment above requires.
            settings.SourceFile = Path.Combine(dir, "settings") + @"\source.qp";
            Directory.CreateDirectory(Path.Combine(dir, "settings"));
            File.WriteAllText(settings.SourceFile, Path.Combine(dir, "src") + "\n");
            Assert.True(settings.SaveRegOptions());
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Key))
                key.SetValue("DiscoveryAddress", "127.0.0.1");

            // The window is never shown, so its Load handler is called directly below.
            frmMain form = new frmMain(FormWindowState.Minimized, false);
            System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 };
            try
            {
                Call(form, "frmMain_Load", null, EventArgs.Empty);
                Button close = (Button)Get(form, "btnClose");
                // Opens the summary view, with the close button as sender.
                Call(form, "lblBackupSummary_Click", close, EventArgs.Empty);
                ((RadioButton)Get(form, "radSaveRevisions")).Checked = true;
                ComboBox revisions = (ComboBox)Get(form, "drpMaxRevisions");
                // Picks the last revision count, so the saved value can be compared with it.
                revisions.SelectedIndex = revisions.Items.Count - 1;

                // Answers the box that Close shows with Yes, so the changes are saved.
                string offered = null;
                // The timer ticks inside the modal box's message loop and answers it from there.
                answer.Tick += (s, e) =>
                {
                    foreach (Form box in new ArrayList(Application.OpenForms))
                    {
                        if (box.Modal)
                        {
                            offered = box.Text;
                            box.DialogResult = DialogResult.Yes;
                        }
                    }
                };
                answer.Start();
                Call(form, "btnClose_Click", close, EventArgs.Empty);

                // The box's title must equal the close prompt text.
                Assert.Equal(QuikProtect.Properties.Resources.TextCloseQuikProtect, offered);
                Settings loaded = new Settings();
                loaded.LoadRegOptions();
                Assert.Equal(Convert.ToUInt32(revisions.SelectedItem), loaded.MaxRevisions);
            }
            finally
            {
                // The listener and restore thread are ended so they do not outlive the test into
                // the next one.
                answer.Dispose();
                ((TcpListener)Get(form, "serverSocket")).Stop();
                ((Thread)Get(form, "MaximizeWindow")).Abort();
                form.Dispose();
            }
        }

        [Fact]
        public void SavedScheduleAndRevisionsAreWhatTheWindowShows()
        {
            // Sunday and Monday at 1 PM, and a revision count the list does not offer.
            settings.CopyOnSave = 0;
            // 3 sets Sunday and Monday, and 780 minutes is 1 PM; unchecking Monday and choosing
            // 12:00 AM should save {1, 0, 15}.
            settings.CheckDays = 3;
            settings.CheckTime = 780;
            // 15 is kept even though the drop-down cannot show it.
            settings.MaxRevisions = 15;
            Assert.True(settings.SaveRegOptions());
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Key))
                key.SetValue("DiscoveryAddress", "127.0.0.1");

            frmMain form = new frmMain(FormWindowState.Minimized, false);
            try
            {
                Call(form, "frmMain_Load", null, EventArgs.Empty);
                ((CheckBox)Get(form, "chkMonday")).Checked = false;
                ((ComboBox)Get(form, "drpOnTheHour")).SelectedItem = "12:00";
                ((ComboBox)Get(form, "drpAmPm")).SelectedItem = "AM";
                Assert.True((bool)Call(form, "saveRegSettings"));

                Settings loaded = new Settings();
                loaded.LoadRegOptions();
                Assert.Equal(new uint[] { 1, 0, 15 }, new[] { loaded.CheckDays, loaded.CheckTime, loaded.MaxRevisions });

                // Midnight is read back as the schedule it is, as the tray's Open does over a changed view.
                ((RadioButton)Get(form, "radCopyOnSave")).Checked = true;
                ((ComboBox)Get(form, "drpAmPm")).SelectedItem = "PM";
                // Reading the registry back overrides the changed radio button and AM/PM choice.
                Call(form, "loadRegSettings");
                Assert.True(((RadioButton)Get(form, "radCheckOnDay")).Checked);
                Assert.Equal("12:00 AM", ((ComboBox)Get(form, "drpOnTheHour")).SelectedItem + " " + ((ComboBox)Get(form, "drpAmPm")).SelectedItem);
            }
            finally
            {
                ((TcpListener)Get(form, "serverSocket")).Stop();
                ((Thread)Get(form, "MaximizeWindow")).Abort();
                form.Dispose();
            }
        }

        [Fact]
        public void CredentialsDialogMarksTheSecureInstallAndRestartsTheService()
        {
            // Cleared first, so a 1 afterwards can only come from the dialog.
            settings.SecureInstalled = 0;
            userCreditials dialog = new userCreditials();
            dialog.Shown += (s, e) =>
            {
                // Types into the last text box and clicks the first button once the dialog is on
                // screen.
                dialog.Controls.OfType<TextBox>().Last().Text = "secret";
                dialog.Controls.OfType<Button>().First().PerformClick();
            };
            Assert.Equal(DialogResult.OK, dialog.ShowDialog());
            // A fresh Settings instance must now report 1.
            Assert.Equal(1u, new Settings().SecureInstalled);
            // The service is running again after the dialog's restart.
            Assert.Equal("running", settings.getServiceStatus());
        }
    }
}
