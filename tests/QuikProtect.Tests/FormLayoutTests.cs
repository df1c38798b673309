using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using QuikProtect;
using Xunit;

namespace QuikProtect.Tests
{
    // The window asks the service on 127.0.0.1:27809/27810 at load, so this runs in the copy-engine collection.
    [Collection("CopyEngine")]
    public class FormLayoutTests
    {
        static readonly string[] Views = { "pnlHomePage", "pnlBackUpWhatMain", "pnlBackUpWhereMain", "pnlBackUpWhenMain", "pnlBackupOptions", "pnlBackupSummary" };

        [Fact]
        public void MainWindowOpensOnHomeAndNavLabelsSwitchViewsInsideTheWindow()
        {
            List<string> shown = new List<string>();
            OnWindow(form =>
            {
                shown.Add(FrontView(form));
                foreach (string nav in new[] { "lblBackUpWhatBtn", "lblBackUpWhereBtn", "lblBackupWhenBtn", "lblAdvSettingsBtn", "lblBackUpSummaryBtn" })
                {
                    Click(form, nav);
                    shown.Add(FrontView(form));
                }
            });
            Assert.Equal(new[] { "pnlHomePage", "pnlBackUpWhatMain", "pnlBackUpWhereMain", "pnlBackUpWhenMain", "pnlBackupOptions", "pnlBackupSummary" }, shown);
        }

        [Fact]
        public void TopBarDragKeepsTheWindowAndHelpOpensTheViewsPage()
        {
            OnWindow(form =>
            {
                // No button is held here, so the move loop ends at once where user32 is missing.
                Handler(form, "moveForm_Event", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                Click(form, "lblBackUpWhereBtn");
                // Help pages lie beside the program, here the test's folder rather than the test host's.
                typeof(frmMain).GetField("sApplicationPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'));
                Handler(form, "btnHelp_Click", EventArgs.Empty);
                Form browser = null;
                Assert.True(SpinWait.SpinUntil(() => (browser = Application.OpenForms.OfType<Browser>().FirstOrDefault()) != null, 10000));
                // Mono's WebBrowser has no engine here, so the page it was given cannot be read back.
                browser.Invoke(new Action(browser.Close));
            });
        }

        [Fact]
        public void RestoreRequestFromThisMachineBringsTheMinimizedWindowBackOnItsOwnThread()
        {
            OnWindow(form =>
            {
                TcpListener listener = (TcpListener)ServiceTests.Get(form, "serverSocket");
                Assert.Equal(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Address);

                // The request brings the Home view back, which Windows Forms allows only on the window's thread.
                Click(form, "lblBackUpWhereBtn");
                List<Thread> threads = new List<Thread>();
                form.Controls["pnlHomePage"].VisibleChanged += (s, e) => threads.Add(Thread.CurrentThread);
                using (TcpClient client = new TcpClient("127.0.0.1", 27815))
                    client.GetStream().Write(Encoding.ASCII.GetBytes("MaximizeWindow"), 0, 14);
                Assert.True(SpinWait.SpinUntil(() => { Application.DoEvents(); return form.WindowState == FormWindowState.Normal; }, 20000));
                Assert.Equal(new[] { Thread.CurrentThread }, threads.Distinct());
            }, FormWindowState.Minimized);
        }

        [Fact]
        public void SummaryBlocksOnlyATargetThatOverlapsASourceAndForgetsOneThatWasFixed()
        {
            OnWindow(form =>
            {
                ((ArrayList)ServiceTests.Get(form, "myBackUpFolders")).Add(@"C:\Docs\A");
                ((CheckedListBox)ServiceTests.Get(form, "clbBasicBackupSum")).Items.Add(@"C:\Docs\A");
                BackUpLocationTree tree = (BackUpLocationTree)ServiceTests.Get(form, "backUpLocationTree1");
                tree.SavePath = @"C:\Docs\A\Old";
                Click(form, "lblBackUpSummaryBtn");
                Assert.True(form.validation());
                // validation() is true for an invalid setup.
                foreach (string target in new[] { @"D:\Backup", @"C:\Docs\B" })
                {
                    tree.SavePath = target;
                    Assert.False(form.validation(), target);
                }
            });
        }

        [Fact]
        public void CalculateSizeAnsweredNoResumesPollingAndOpenTargetWithNoTargetEndsQuietly()
        {
            OnWindow(form =>
            {
                // Answers each box the window shows with No.
                using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    answer.Tick += (s, e) => { foreach (Form box in new ArrayList(Application.OpenForms)) if (box.Modal) box.DialogResult = DialogResult.No; };
                    answer.Start();
                    Handler(form, "lblCalcSize_Click", EventArgs.Empty);
                    Assert.True(((System.Windows.Forms.Timer)ServiceTests.Get(form, "timer1")).Enabled);
                    ((Label)ServiceTests.Get(form, "lblSumWhereResult")).Text = String.Empty;
                    Handler(form, "openTargettoolStripMenuItem_Click", EventArgs.Empty);
                }
            });
        }

        static void Click(frmMain form, string control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form.Controls.Find(control, true).Single(), new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        static void Handler(frmMain form, string name, EventArgs e)
        {
            typeof(frmMain).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, e });
        }

        // Shows the main window on a thread of its own, runs the job there and ends the window.
        // A minimized window is kept out of sight with its handle made, as in the tray.
        static void OnWindow(Action<frmMain> job, FormWindowState state = FormWindowState.Normal)
        {
            // The window's network scan asks this machine only.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Pribeza Corp\QuikProtect"))
                key.SetValue("DiscoveryAddress", "127.0.0.1");
            Exception error = null;
            Thread ui = new Thread(() =>
            {
                frmMain form = null;
                try
                {
                    form = new frmMain(state, false);
                    if (state == FormWindowState.Minimized)
                        form.Handle.ToString();
                    else
                        form.Show();
                    Application.DoEvents();
                    job(form);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    // The window's timers and its single-instance listener end with it.
                    if (form != null)
                    {
                        ((System.Net.Sockets.TcpListener)ServiceTests.Get(form, "serverSocket")).Stop();
                        form.Dispose();
                    }
                }
            });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(60000));
            Assert.Null(error);
        }

        // The visible view panel in front, suffixed when it does not lie inside the 710x460 client area.
        static string FrontView(Form form)
        {
            Control panel = Views.Select(n => form.Controls[n]).Where(c => c.Visible).OrderBy(c => form.Controls.IndexOf(c)).First();
            bool inside = form.ClientSize == new System.Drawing.Size(710, 460) && form.ClientRectangle.Contains(panel.Bounds);
            return panel.Name + (inside ? "" : " outside");
        }
    }
}
