/*
 * Tests the client software update against the server fixture: the update check, a declined
 * voluntary update and a download the user cancels. ServerHasUpdate writes an update zip and its
 * XML description into the server's data folder, and deleting that XML means no update is on
 * offer. The fixture is shared by all tests, so each test sets up or clears this state itself.
 * Private steps are called through reflection, and background threads answer the dialogs that
 * block the test thread.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ClientSoftwareUpdate;
using ClientUtilities;
using Xunit;

namespace DraviMex.Tests
{
    public class SwUpdateTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _server;
        private readonly string _install, _download;

        public SwUpdateTests(ServerFixture server)
        {
            _server = server;
            // Each instance gets its own client folder, so the install and download folders of
            // different tests never overlap.
            string client = Path.Combine(server.DataDir, "client_" + Guid.NewGuid().ToString("N"));
            _install = Path.Combine(client, "install") + "/";
            _download = Path.Combine(client, "download");
            Directory.CreateDirectory(_install);
            Directory.CreateDirectory(_download);
            // The "old" content is the baseline that shows whether an update was installed.
            File.WriteAllText(_install + "DraviMex.dll", "old");
        }

        private SoftwareUpdate NewUpdate()
        {
            // The update service URI is made by swapping the endpoint name in the fixture's com
            // URI; logs go to the client folder, the parent of the download folder.
            Settings settings = new Settings { SoftwareUpdateURI = _server.ComUri.Replace("ComService.rem", "SwUpdateService.rem"),
                LogDirectory = _download + "/../", InstallDirectory = _install, DownloadToDirectory = _download, ClientSN = 7, VersionMajor = 2 };
            return new SoftwareUpdate(settings);
        }

        private static object Call(object obj, string method)
        {
            // Invokes a private parameterless method and returns its result, or null for void.
            return obj.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(obj, null);
        }

        /// <summary>Puts an update of the given type bringing the given version (zip holding DraviMex.dll = "new") into the server's data folder.</summary>
        internal static void ServerHasUpdate(string dataDir, string type, string brings = "9.0")
        {
            string dir = Path.Combine(dataDir, "swupdate");
            Directory.CreateDirectory(dir);
            // ZipFile.Open in Create mode throws if the file already exists, so any earlier zip is
            // removed first.
            File.Delete(Path.Combine(dir, "update.zip"));
            using (ZipArchive zip = ZipFile.Open(Path.Combine(dir, "update.zip"), ZipArchiveMode.Create))
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry("DraviMex.dll").Open())) writer.Write("new");
            // The zip path is relative and is resolved against the file service of the server.
            File.WriteAllText(Path.Combine(dir, "update.xml"), "<SwUpdateResponse1><Version>" + brings + "</Version><_type>" + type + "</_type>" +
                "<_messageBefore>Update now?</_messageBefore><_zipFileURI>swupdate/update.zip</_zipFileURI></SwUpdateResponse1>");
        }

        [Fact]
        public void NoUpdateOnServerEndsWithNothingDownloaded()
        {
            // Removes any update left by another test.
            File.Delete(Path.Combine(_server.DataDir, "swupdate", "update.xml"));
            Call(NewUpdate(), "UpdateThread");
            // The static in-process flag must be cleared again once the thread ends.
            Assert.False(SoftwareUpdate._isUpgradeInProcess);
            Assert.Empty(Directory.GetFileSystemEntries(_download));
            Assert.Equal("old", File.ReadAllText(_install + "DraviMex.dll"));
            Assert.Contains(": no update", File.ReadAllText(Path.Combine(_server.DataDir, "server.log")));
        }

        [Fact]
        public void UpdateIsOfferedOnlyToAnOlderVersion()
        {
            // Uses the settings read by the client itself, changing only the service URI.
            ClientSettingsClass program = new ClientSettingsClass();
            program.ReadSettings();
            program._settings.SoftwareUpdateURI = _server.ComUri.Replace("ComService.rem", "SwUpdateService.rem");
            foreach (string brings in new[] { "9.0", "1.0" })
            {
                ServerHasUpdate(_server.DataDir, "FORCE_UPDATE", brings);
                SoftwareUpdate update = new SoftwareUpdate(program._settings);
                Assert.True((bool)Call(update, "OpenConnection"));
                // A check result comes back only when the server's version (9.0) is newer than the
                // client's; 1.0 gets none.
                Assert.Equal(brings == "9.0", Call(update, "CheckSwUpdate") != null);
            }
            // Clears the update so later tests see none on the server.
            File.Delete(Path.Combine(_server.DataDir, "swupdate", "update.xml"));
        }

        [Fact]
        public void VoluntaryUpdateDeclinedLeavesInstallFolderUntouched()
        {
            ServerHasUpdate(_server.DataDir, "VOLUNTARY_UPDATE");
            // Answers No to the update question once it is shown.
            Thread answer = new Thread(() =>
            {
                // Polls every 100 ms for about 30 s; BeginInvoke sets the answer on the thread
                // that owns the box.
                for (int i = 0; i < 300; i++, Thread.Sleep(100))
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        if (open.Text != "Update VelleTec Client?") continue;
                        open.BeginInvoke(new Action(() => open.DialogResult = DialogResult.No));
                        return;
                    }
                }
            });
            answer.Start();
            // Runs the update on the test thread; it blocks at the question until the helper
            // thread answers.
            Call(NewUpdate(), "UpdateThread");
            answer.Join();
            Assert.Equal("old", File.ReadAllText(_install + "DraviMex.dll"));
            Assert.Empty(Directory.GetFileSystemEntries(_download));
            Assert.Contains("User answer no update.", File.ReadAllText(Path.Combine(_server.DataDir, "server.log")));
        }

        [Fact]
        public void DownloadCancelledByTheUserReportsNoFailure()
        {
            // Port 0 takes any free port; the accepted connection gets no reply, so the download
            // hangs until cancelled.
            TcpListener fileServer = new TcpListener(IPAddress.Loopback, 0); // takes the download and never answers
            fileServer.Start();
            // The marker lets the test see the folder being emptied when the download ends.
            File.WriteAllText(Path.Combine(_download, "pending"), ""); // the form empties its temp folder when its download ends
            SwUpdateForm form = new SwUpdateForm(new SwUpdateMsg { FileServiceURI = "http://127.0.0.1:" + ((IPEndPoint)fileServer.LocalEndpoint).Port,
                zipFileURI = "swupdate/update.zip", TempDir = _download, InstallDir = _install });
            bool failureShown = false;
            Socket download = null;
            // Clicks Cancel once the download runs, answers Yes to the question, and closes any failure box.
            Thread user = new Thread(() =>
            {
                // Blocks until the form's download connects, so Cancel is only clicked while the
                // download is running.
                download = fileServer.AcceptSocket();
                form.BeginInvoke(new Action(() => ((Button)form.Controls["buttonCancel"]).PerformClick()));
                for (int i = 0; i < 300 && Directory.GetFileSystemEntries(_download).Length > 0; i++, Thread.Sleep(100))
                {
                    // Copied to an array because closing boxes changes OpenForms during the loop.
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        if (open.Text == "Abort?") open.BeginInvoke(new Action(() => open.DialogResult = DialogResult.Yes));
                        if (open.Text != "Error") continue;
                        failureShown = true;
                        open.BeginInvoke(new Action(() => open.DialogResult = DialogResult.OK));
                    }
                }
            });
            // Started on Shown so the form has a handle before BeginInvoke is called on it.
            form.Shown += (sender, e) => user.Start();
            Assert.True(form.StartDownloadFilesThread());
            // A cancelled download closes the dialog with No.
            Assert.Equal(DialogResult.No, form.ShowDialog());
            user.Join();
            download.Close();
            fileServer.Stop();
            Assert.Empty(Directory.GetFileSystemEntries(_download));
            // A cancel must not be reported as an error, and the installed file must stay "old".
            Assert.False(failureShown);
            Assert.Equal("old", File.ReadAllText(_install + "DraviMex.dll"));
        }
    }
}
