using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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
            // The window's network scan asks this machine only.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Pribeza Corp\QuikProtect"))
                key.SetValue("DiscoveryAddress", "127.0.0.1");
            List<string> shown = new List<string>();
            Exception error = null;
            Thread ui = new Thread(() =>
            {
                frmMain form = null;
                try
                {
                    form = new frmMain(FormWindowState.Normal, false);
                    form.Show();
                    Application.DoEvents();
                    shown.Add(FrontView(form));
                    MethodInfo onClick = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
                    foreach (string nav in new[] { "lblBackUpWhatBtn", "lblBackUpWhereBtn", "lblBackupWhenBtn", "lblAdvSettingsBtn", "lblBackUpSummaryBtn" })
                    {
                        onClick.Invoke(form.Controls.Find(nav, true).Single(), new object[] { EventArgs.Empty });
                        Application.DoEvents();
                        shown.Add(FrontView(form));
                    }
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
                        ((System.Net.Sockets.TcpListener)typeof(frmMain).GetField("serverSocket", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Stop();
                        form.Dispose();
                    }
                }
            });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(60000));
            Assert.Null(error);
            Assert.Equal(new[] { "pnlHomePage", "pnlBackUpWhatMain", "pnlBackUpWhereMain", "pnlBackUpWhenMain", "pnlBackupOptions", "pnlBackupSummary" }, shown);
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
