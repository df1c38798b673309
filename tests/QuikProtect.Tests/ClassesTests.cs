using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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
                Assert.Equal(expected, request);
            }
        }

        [Fact]
        public void SplashShowsStatusAndClosesFromAnotherThread()
        {
            SplashScreen splash = new SplashScreen();
            Thread splashThread = new Thread(() => splash.ShowDialog());
            splashThread.SetApartmentState(ApartmentState.STA);
            splashThread.Start();
            for (int i = 0; i < 100 && Application.OpenForms["SplashScreen"] == null; i++)
                Thread.Sleep(50);

            splash.loadstatus("loading");
            Assert.Equal("loading", splash.Controls.OfType<Label>().Single().Text);
            Assert.Same(splash, Application.OpenForms["SplashScreen"]);
            splash.closeMe();
            Assert.True(splashThread.Join(5000));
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
                while (node.Name != docs)
                {
                    node.Expand();
                    node = node.Nodes.Cast<TreeNode>().Single(n => (docs + Path.DirectorySeparatorChar).StartsWith(n.Name + Path.DirectorySeparatorChar));
                }
                node.Checked = true;
                tree.MarkSelections(temp);
                Assert.Equal(new object[] { docs, temp }, tree.getBackUpFolders.ToArray());

                tree.findInternetFiles(root, "Temp");
                tree.writingFiles = true;
                Assert.Equal(new[] { docs }, File.ReadAllLines(tree.SourcePath));

                node.Checked = false;
                Assert.Empty(tree.getBackUpFolders);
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
