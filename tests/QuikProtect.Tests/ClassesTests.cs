using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using QuikProtect;
using Xunit;

namespace QuikProtect.Tests
{
    // The service ports 127.0.0.1:27809/27810 are shared with the copy-engine tests, so these run in their collection.
    [Collection("CopyEngine")]
    public class ClassesTests
    {
        [Fact]
        public void ServiceCommandReadsFalseWithinTimeOutWhenNoServiceListens()
        {
            string reply = null;
            // The call runs on a thread so the Join below bounds the wait; a hung call fails the
            // test instead of stalling it.
            Thread command = new Thread(() => reply = new Settings().sendServiceCommand("CopyEngineStatus"));
            command.IsBackground = true;
            command.Start();
            Assert.True(command.Join(3000));
            // A failed exchange comes back as "false" plus the empty rest of a reply.
            Assert.Equal("false" + Environment.NewLine, reply);
        }

        [Fact]
        public void DontShowAgainWritesUserPromptsZeroThroughTheService()
        {
            using (UdpClient service = new UdpClient(new IPEndPoint(IPAddress.Loopback, 27809)))
            {
                // If no request comes within 5 seconds, Receive throws SocketException, which the
                // thread swallows, so the Join still returns and the byte check fails.
                service.Client.ReceiveTimeout = 5000;
                byte[] request = null;
                Thread serve = new Thread(() =>
                {
                    try
                    {
                        IPEndPoint sender = null;
                        request = service.Receive(ref sender);
                        byte[] reply = Encoding.Unicode.GetBytes("S_OK");
                        service.Send(reply, reply.Length, sender);
                    }
                    catch (SocketException)
                    {
                    }
                });
                serve.Start();

                UserPrompt prompt = new UserPrompt();
                // Ticking the prompt's only CheckBox and closing it gives the user's
                // don't-show-again answer; Single throws if there are none or several.
                prompt.Shown += (s, e) =>
                {
                    prompt.Controls.OfType<CheckBox>().Single().Checked = true;
                    prompt.Close();
                };
                prompt.showUserPrompt("paused");
                Assert.True(serve.Join(5000));

                // "WriteRegistry\0UserPrompts\0", header (type 1 = DWORD, length 4), value 0.
                byte[] expected = Encoding.Unicode.GetBytes("WriteRegistry\0UserPrompts\0")
                    .Concat(new byte[] { 1, 0, 0, 0, 4, 0, 0, 0, 0, 0 }).ToArray();
                // The length 4 sits in the third header byte because the engine reads the length
                // bytes in the order [1],[2],[0],[3], so 0,0,4,0 decodes to 4.
                Assert.Equal(expected, request);
            }
        }

        [Fact]
        public void SplashShowsStatusAndClosesFromAnotherThread()
        {
            SplashScreen splash = new SplashScreen();
            Thread splashThread = SplashThread(splash);
            splashThread.Start();
            // Polls up to 100 times at 50 ms, five seconds in all, for the splash to register
            // under its form name.
            for (int i = 0; i < 100 && Application.OpenForms["SplashScreen"] == null; i++)
                Thread.Sleep(50);

            splash.loadstatus("loading");
            // loadstatus is called from the test thread, not the splash thread, so the label is
            // polled until it shows the text.
            Assert.True(SpinWait.SpinUntil(() => splash.Controls.OfType<Label>().Single().Text == "loading", 5000));
            Assert.Same(splash, Application.OpenForms["SplashScreen"]);
            splash.closeMe();
            // The close has taken effect: the window is gone before the load's Abort fallback would run.
            Assert.True(splash.IsDisposed);
            Assert.True(splashThread.Join(5000));
        }

        [Fact]
        public void SplashWhoseThreadFailsLeavesTheScreenAndHoldsNoCallerUp()
        {
            SplashScreen splash = new SplashScreen();
            Thread splashThread = SplashThread(splash);
            // Mono's X11 driver can throw out of the dialog's message loop; an idle handler throwing there does the same.
            EventHandler fail = (sender, e) => { if (Thread.CurrentThread == splashThread) throw new InvalidOperationException("Collection was modified"); };
            // Idle is a static event; the finally removes the handler so it cannot reach other
            // tests' threads.
            Application.Idle += fail;
            try
            {
                splashThread.Start();
                Assert.True(splashThread.Join(10000));
            }
            finally
            {
                Application.Idle -= fail;
            }

            Assert.True(splash.IsDisposed);
            Assert.Null(Application.OpenForms["SplashScreen"]);
            // With the splash thread gone, loadstatus and closeMe must still return; the Join
            // fails the test if either call blocks.
            Thread load = new Thread(() => { splash.loadstatus("loading"); splash.closeMe(); });
            load.IsBackground = true;
            load.Start();
            Assert.True(load.Join(5000));
        }

        // frmMain's splash thread (ShowSplash) for the given splash; nothing else of the window is needed.
        static Thread SplashThread(SplashScreen splash)
        {
            // The window is made without running frmMain's constructor; SuppressFinalize keeps the
            // finalizer off that half-made object.
            frmMain window = (frmMain)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(frmMain));
            GC.SuppressFinalize(window);
            typeof(frmMain).GetField("mySplash", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window, splash);
            Thread thread = new Thread(() => typeof(frmMain).GetMethod("ShowSplash", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, null));
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            return thread;
        }

        [Fact]
        public void ChosenFoldersAreListedAndSavedToTheSourceFile()
        {
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string docs = Directory.CreateDirectory(Path.Combine(root, "Docs")).FullName;
            string temp = Directory.CreateDirectory(Path.Combine(root, "Temp")).FullName;
            try
            {
                CustomTreeView tree = new CustomTreeView();
                tree.SourcePath = Path.Combine(root, "settings", "source.qp");
                tree.CustomTreeView_Load();

                // Tick Docs in the tree the way a user does: open the folders down to it.
                TreeNode node = tree.Nodes.Cast<TreeNode>().Where(n => docs.StartsWith(n.Name)).OrderBy(n => n.Name.Length).Last();
                // Starting from the top node whose name is the longest prefix of docs, each pass
                // expands one level and takes the child on the path; the separator added to both
                // sides keeps a sibling such as Docs2 from matching.
                while (node.Name != docs)
                {
                    node.Expand();
                    node = node.Nodes.Cast<TreeNode>().Single(n => (docs + Path.DirectorySeparatorChar).StartsWith(n.Name + Path.DirectorySeparatorChar));
                }
                node.Checked = true;
                tree.MarkSelections(temp);
                Assert.Equal(new object[] { docs, temp }, tree.getBackUpFolders.ToArray());

                // After these two calls the saved file lists docs alone, though Temp is among the
                // folders above.
                tree.findInternetFiles(root, "Temp");
                tree.writingFiles = true;
                Assert.Equal(new[] { docs }, File.ReadAllLines(tree.SourcePath));

                node.Checked = false;
                Assert.Empty(tree.getBackUpFolders);
                // Reloading reads the source file back, so the unticked Docs returns in both
                // lists.
                tree.CustomTreeView_Load();
                Assert.Equal(new object[] { docs }, tree.getSourceFiles().ToArray());
                Assert.Equal(new object[] { docs }, tree.getBackUpFolders.ToArray());
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
