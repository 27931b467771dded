/*
 * Drives the logo form by reflection against the server fixture. Each test opens the form for a
 * stored user and waits until either the chooser panel or the upgrade panel shows, then calls
 * private handlers through Run, whose timer records and closes any modal box. All tests share one
 * settings object and a per-instance temp folder. Open writes the credentials into those settings
 * before the form is built. The checks cover an upload ending up as the default logo on the server
 * and in the local database, a refused non-image file, and a user without a private library who
 * only gets the upgrade page.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ClientComServices;
using ClientUtilities;
using N_Database;
using ValteRen;
using Xunit;

namespace DraviMex.Tests
{
    /// <summary>My Logo against the server stand-in; the buttons' methods are driven, modal boxes closed by a timer.</summary>
    [Collection("Forms")]
    public class MyLogoFormTests : IClassFixture<ServerFixture>, IDisposable
    {
        private readonly ServerFixture _server;
        private readonly Settings _settings;
        /// <summary>
        /// The GUID in the name keeps each test instance's files apart, and the trailing slash lets
        /// tests append file names by plain concatenation.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "logo_" + Guid.NewGuid().ToString("N")) + "/";

        public MyLogoFormTests(ServerFixture server)
        {
            _server = server;
            _settings = LibraryPaneTests.ProgramSettings(server, null, null);
            Directory.CreateDirectory(_root);
        }

        public void Dispose()
        {
            // xUnit builds a new instance per test and calls Dispose after each one, so the log
            // file is closed between tests of the Forms collection.
            Log.CloseLogFile();
        }

        private static T Get<T>(object form, string field)
        {
            // Reads a private instance field of the form by name; a wrong name makes GetField
            // return null and the GetValue call throw, failing the test.
            return (T)typeof(MyLogoForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void WaitFor(Func<bool> done)
        {
            // Pumps the message loop every 20 ms so form handlers and timers run on this thread,
            // for at most 60 seconds; the final assert fails the test on timeout.
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed.TotalSeconds < 60)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        private MyLogoForm Open(string username, string password, ClientComService com, Database database)
        {
            // Written into the shared settings before the form is constructed from them.
            _settings.Username = username;
            _settings.Password = password;
            MyLogoForm form = new MyLogoForm(new Microsoft.Office.Interop.PowerPoint.Application(), _settings, com, database, false);
            form.Show();
            // Waiting for either panel lets users with and without a private library both get a
            // usable form back.
            WaitFor(() => Get<Panel>(form, "panelChooser").Visible || Get<Panel>(form, "panelUpgrade").Visible);
            return form;
        }

        /// <summary>Calls a method of the form; the modal boxes it opens are closed, their main lines returned.</summary>
        private static List<string> Run(MyLogoForm form, string method, params object[] args)
        {
            // Invoke blocks while a modal box is open, but a WinForms timer still ticks inside the
            // modal loop. It records the text of every control named labelMain in each modal form
            // and then closes that form.
            List<string> boxes = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    boxes.AddRange(box.Controls.Find("labelMain", true).Select(c => c.Text));
                    box.Close();
                }
            };
            timer.Start();
            // Only private instance methods are looked up; an exception thrown by the handler
            // comes back wrapped in a TargetInvocationException.
            typeof(MyLogoForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
            timer.Stop();
            return boxes;
        }

        [Fact]
        public void PickedImageIsUploadedAndBecomesTheDefaultLogo()
        {
            ClientComService com = new ClientComService();
            Database database = new Database(com, _settings.LocalDBDirectory, _settings.TempDirectory);
            string png = _root + "logo.png";
            // A blank 40 x 20 PNG; that size is how the logo is recognised when the form is
            // reopened.
            using (Bitmap bitmap = new Bitmap(40, 20)) bitmap.Save(png, ImageFormat.Png);
            using (MyLogoForm form = Open("paid@example.com", "paid", com, database))
            {
                Assert.Equal(0, database.getLogoImageID());
                Assert.Empty(Run(form, "SelectImageFile", png));
                // The click handler's sender and args are passed as null and EventArgs.Empty; an
                // empty result means no modal box appeared.
                Assert.Empty(Run(form, "buttonSave_Click", null, EventArgs.Empty));
                WaitFor(() => Get<Label>(form, "labelStatus").Text == "Your logo was saved.");
            }
            // Read after the form is disposed, through the same com service the form used.
            int logoID = com._dbService.GetMyDefaultLogo(com.GetUserId());
            Assert.NotEqual(0, logoID);
            // The test waits for the status to leave Reading only when ReadDatabase returns true;
            // after that, the local id must equal the server's.
            if (database.ReadDatabase()) WaitFor(() => database.GetStatus() != Database.DBStatus.Reading);
            Assert.Equal(logoID, database.getLogoImageID());
            // Opened again, the form shows the current logo.
            using (MyLogoForm form = Open("paid@example.com", "paid", com, database))
                WaitFor(() => Get<PictureBox>(form, "pictureBoxImage").Image.Size == new Size(40, 20));
        }

        [Fact]
        public void NonImageFileIsRefused()
        {
            ClientComService com = new ClientComService();
            string text = _root + "notes.png";
            // Text content under a .png name, so the refusal must come from the content and not
            // from the extension.
            File.WriteAllText(text, "no image");
            using (MyLogoForm form = Open("paid@example.com", "paid", com, new Database(com, _settings.LocalDBDirectory, _settings.TempDirectory)))
            {
                Assert.Equal(new[] { "Unsupported image type (.png, .jpeg, .jpg)." }, Run(form, "SelectImageFile", text));
                Assert.False(Get<Button>(form, "buttonSave").Enabled);
            }
        }

        [Fact]
        public void UserWithoutPrivateLibraryGetsTheUpgradePage()
        {
            ClientComService com = new ClientComService();
            string uploads = Path.Combine(_server.DataDir, "uploads");
            // Counts every file under the server's uploads folder, or 0 when it does not exist
            // yet, so the final assert proves nothing was uploaded.
            int before = Directory.Exists(uploads) ? Directory.GetFiles(uploads, "*", SearchOption.AllDirectories).Length : 0;
            using (MyLogoForm form = Open("demo@example.com", "demo", com, new Database(com, _settings.LocalDBDirectory, _settings.TempDirectory)))
            {
                Assert.False(Get<Panel>(form, "panelChooser").Visible);
                Assert.StartsWith("Your own logo and templates need a private library.", Get<Label>(form, "labelUpgrade").Text);
            }
            Assert.Equal(0, com._dbService.GetMyDefaultLogo(com.GetUserId()));
            Assert.Equal(before, Directory.Exists(uploads) ? Directory.GetFiles(uploads, "*", SearchOption.AllDirectories).Length : 0);
        }
    }
}
