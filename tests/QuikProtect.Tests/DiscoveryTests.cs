/*
 * These tests check that the backup-location tree finds devices on this machine's loopback address
 * and lists their shares. The fixture builds a temporary folder with two share folders and points
 * the registry's discovery address at 127.0.0.1. It then starts two helper programs under mono and
 * shows one BackUpLocationTree in a form that every test in the class shares. Each test
 * constructor scans only when the device list is empty, and the tests reach the tree's private
 * controls by reflection. Tests that stop the helpers start them again in finally, so later tests
 * still find them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using QuikProtect;
using Xunit;

namespace QuikProtect.Tests
{
    /// <summary>
    /// The WHERE view's network path, shown in a form, against the stand-in NAS (shares backups
    /// open, music secured) and the stand-in copy engine reporting one UPnP device; all loopback.
    /// </summary>
    public class NasFixture : IDisposable
    {
        const string Key = @"SOFTWARE\Pribeza Corp\QuikProtect";
        /// <summary>
        /// A random folder name keeps runs apart; Dispose deletes it recursively.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// These hold the values present before the test, or null when there was none, so Dispose
        /// restores only what existed.
        /// </summary>
        readonly object savedAddress, savedTarget;
        /// <summary>
        /// Public so tests can stop and restart the processes between scans.
        /// </summary>
        public Process Nas, Engine;
        public readonly Form Form = new Form();
        public readonly BackUpLocationTree Tree;

        public NasFixture()
        {
            Directory.CreateDirectory(Path.Combine(root, "TestNas", "backups"));
            Directory.CreateDirectory(Path.Combine(root, "TestNas", "music"));
            // CreateSubKey opens the key or creates it, and needs write access to HKLM.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Key))
            {
                savedAddress = key.GetValue("DiscoveryAddress");
                savedTarget = key.GetValue("TargetPath");
                key.SetValue("DiscoveryAddress", "127.0.0.1");
                // Passing false makes a missing TargetPath a no-op rather than an exception.
                key.DeleteValue("TargetPath", false);
            }
            // If any step fails, no caller receives this object to dispose, so the processes and
            // registry changes are undone here before rethrowing.
            try
            {
                StartDevices();
                Tree = new BackUpLocationTree();
                Form.Controls.Add(Tree);
                Form.Show();
                // Lets the form process its pending messages before any test reads the tree.
                Application.DoEvents();
                // Rescans in the tests wait one second per discovery round.
                typeof(BackUpLocationTree).GetField("WaitTimeInSec", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Tree, 1);
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public void StartDevices()
        {
            StartNas();
            // Passes the settings as one quoted argument; the shares test later expects photos
            // open and public secured from this list.
            Engine = Start("QPCopyEngine.exe", "\"deviceName=HomeNas;ipAddress=127.0.0.1;modelType=lifeline-emcc-Soho;shares=photos:0,public:3\"");
            // Waits up to 5 s for the service to answer GetPauseState, then up to 5 s for a UDP
            // listener on port 27820, so scans never run before the devices can answer.
            Assert.True(SpinWait.SpinUntil(() => new Settings().sendServiceCommand("GetPauseState").StartsWith("Pause"), 5000));
            Assert.True(SpinWait.SpinUntil(() => IPGlobalProperties.GetIPGlobalProperties().GetActiveUdpListeners().Any(e => e.Port == 27820), 5000));
        }

        public void StartNas()
        {
            // Serves the root's TestNas folder; the tests expect music secured and backups open.
            Nas = Start("NasDevice.exe", "\"" + Path.Combine(root, "TestNas") + "\" music=2");
        }

        static Process Start(string program, string arguments)
        {
            // Runs the program through mono by its full path beside the test assembly;
            // UseShellExecute false starts the process directly.
            return Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, program) + "\" " + arguments) { UseShellExecute = false });
        }

        public static void Stop(Process process)
        {
            // A process is null before it was ever started and may already have exited; Kill on an
            // exited process throws.
            if (process != null && !process.HasExited)
            {
                process.Kill();
                // Waiting ensures the process is gone before a restart or the folder delete.
                process.WaitForExit();
            }
        }

        public void Dispose()
        {
            Form.Dispose();
            Stop(Nas);
            Stop(Engine);
            // Runs after the NAS process serving this folder has stopped.
            Directory.Delete(root, true);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Key))
            {
                // Deleting first means a value that was absent before stays absent afterwards.
                key.DeleteValue("DiscoveryAddress", false);
                if (savedAddress != null)
                    key.SetValue("DiscoveryAddress", savedAddress);
                if (savedTarget != null)
                    key.SetValue("TargetPath", savedTarget);
            }
        }
    }

    /// <summary>
    /// Shares the CopyEngine collection so it never runs alongside the other tests that start the
    /// engine.
    /// </summary>
    [Collection("CopyEngine")]
    public class DiscoveryTests : IClassFixture<NasFixture>
    {
        readonly NasFixture f;

        public DiscoveryTests(NasFixture fixture)
        {
            f = fixture;
            // xUnit builds this class once per test, while the fixture lives on. A scan therefore
            // runs only on the first test, or after a test left the list empty.
            if (NasList.Items.Count == 0)
                f.Tree.ScanForDevices();
        }

        T Field<T>(string name)
        {
            // Reads a private instance field of the shared tree by name.
            return (T)typeof(BackUpLocationTree).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f.Tree);
        }

        ListBox NasList => Field<ListBox>("lstNasDevices");
        ListView Targets => Field<ListView>("lstviewTargets");
        /// <summary>
        /// The cast throws if the list ever holds anything but NetDevice items.
        /// </summary>
        List<BackUpLocationTree.NetDevice> Devices => NasList.Items.Cast<BackUpLocationTree.NetDevice>().ToList();

        // Picks a device in the drop-down the way a click does, which lists its shares afresh.
        string[] Choose(string server)
        {
            // Clearing the selection first makes choosing the same device again still raise a
            // change.
            NasList.SelectedIndex = -1;
            // Single throws unless exactly one device has that server name.
            NasList.SelectedItem = Devices.Single(d => d.serverName == server);
            // Each row becomes its text, a space and its image key, for example "backups
            // openbackups".
            return Targets.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.ImageKey).ToArray();
        }

        [Fact]
        public void NetworkListShowsTheStandInNasAndTheUpnpDevice()
        {
            Assert.Contains(Devices, d => d.serverName == "TestNas" && d.ipAddress == "127.0.0.1" && d.modelType == "Carbs");
            Assert.Contains(Devices, d => d.serverName == "HomeNas" && d.ipAddress == "127.0.0.1" && d.modelType == "lifeline-emcc-Soho");
        }

        [Fact]
        public void ChoosingTheNasListsItsSharesWithOpenAndSecuredIcons()
        {
            Assert.Equal(new[] { "backups openbackups", "music securedmusic" }, Choose("TestNas"));
        }

        [Fact]
        public void ChoosingTheUpnpDeviceListsTheSharesTheCopyEngineReports()
        {
            Assert.Equal(new[] { "photos openphotos", "public securedpublic" }, Choose("HomeNas"));
        }

        [Fact]
        public void ChoosingAnOpenShareSetsTheTargetPath()
        {
            Choose("TestNas");
            // Rows are keyed by the UNC path of the share.
            Targets.Items[@"\\127.0.0.1\backups"].Selected = true;
            Assert.Equal(@"\\127.0.0.1\backups\" + Environment.MachineName, f.Tree.SavePath);
            Assert.False(f.Tree.pnlAuthenticateVisible);
        }

        [Fact]
        public void ChoosingASecuredShareAsksForUserAndPassword()
        {
            Choose("TestNas");
            Targets.Items[@"\\127.0.0.1\music"].Selected = true;
            Assert.True(f.Tree.pnlAuthenticateVisible);
        }

        [Fact]
        public void ADeviceThatAnswersOnlyTheSecondDiscoveryRoundIsListed()
        {
            FieldInfo wait = typeof(BackUpLocationTree).GetField("WaitTimeInSec", BindingFlags.NonPublic | BindingFlags.Instance);
            Label status = Field<Label>("lblTreeViewStatus");
            // The status text changes more than once per scan; the null check starts the NAS only
            // on the first change.
            Thread starter = null;
            // The NAS starts a second into the first round of five, after its request went out.
            EventHandler searching = (s, e) =>
            {
                if (starter == null)
                {
                    starter = new Thread(() => { Thread.Sleep(1000); f.StartNas(); });
                    starter.Start();
                }
            };
            // With the NAS stopped, the first round's request gets no answer from it.
            NasFixture.Stop(f.Nas);
            // Five-second rounds leave room for the delayed start inside the first round.
            wait.SetValue(f.Tree, 5);
            status.TextChanged += searching;
            try
            {
                f.Tree.ScanForDevices();
                Assert.Contains(Devices, d => d.serverName == "TestNas");
            }
            finally
            {
                status.TextChanged -= searching;
                // Restores the fixture's one-second rounds for the other tests.
                wait.SetValue(f.Tree, 1);
                // Joining makes sure the NAS has started before the next test runs.
                starter?.Join();
            }
        }

        [Fact]
        public void WithNoDeviceAnsweringSearchingShowsAndTheListStaysEmptyWithinTheTimeOut()
        {
            Label status = Field<Label>("lblTreeViewStatus");
            List<string> shown = new List<string>();
            status.TextChanged += (s, e) => shown.Add(status.Text);
            NasFixture.Stop(f.Nas);
            // Both processes are stopped, so nothing can answer either kind of discovery.
            NasFixture.Stop(f.Engine);
            try
            {
                Stopwatch watch = Stopwatch.StartNew();
                f.Tree.ScanForDevices();
                // Two discovery rounds of a second, then the copy engine's 5 s for "upnpDevices".
                Assert.InRange(watch.ElapsedMilliseconds, 1900, 9000);
                Assert.Equal(Properties.Resources.lblTreeViewStatusSearching, shown.First());
                Assert.Equal(Properties.Resources.ERROR_NO_NETWORK_DEVICES_FOUND, status.Text);
                Assert.Empty(NasList.Items);
            }
            finally
            {
                // The list stays empty here, so the next test's constructor scans again.
                f.StartDevices();
            }
        }
    }
}
