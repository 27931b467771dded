using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ClientComServices;
using ClientUtilities;
using JalviRo;
using Xunit;

namespace DraviMex.Tests
{
    /// <summary>The enhance window against the server stand-in; every modal box is closed by a timer and its title kept.</summary>
    [Collection("Forms")]
    public class MainFormTests : IClassFixture<ServerFixture>, IDisposable
    {
        private readonly ServerFixture _server;
        private readonly Settings _settings;
        private readonly List<string> _boxes = new List<string>();
        private readonly System.Windows.Forms.Timer _boxCloser = new System.Windows.Forms.Timer { Interval = 100 };

        public MainFormTests(ServerFixture server)
        {
            _server = server;
            string root = Path.Combine(Path.GetTempPath(), "enhance_" + Guid.NewGuid().ToString("N")) + "/";
            _settings = new Settings { RegistryPath = @"Software\VelleTecTest\" + Guid.NewGuid().ToString("N"), ComServiceURI = server.ComUri,
                ClientSN = 7, TrackId = "", VersionMajor = 2, LogDirectory = root, TempDirectory = root + "tmp/",
                DomainDirectory = root + "domain/", GuideDirectory = root + "guide/" };
            foreach (string dir in new[] { _settings.TempDirectory, _settings.DomainDirectory }) Directory.CreateDirectory(dir);
            _boxCloser.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    _boxes.Add(box.Text);
                    box.Close();
                }
            };
            _boxCloser.Start();
        }

        public void Dispose()
        {
            _boxCloser.Stop();
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(_settings.RegistryPath, false);
            Log.CloseLogFile();
        }

        private MainForm Open(string username, string password)
        {
            _settings.Username = username;
            _settings.Password = password;
            ClientComService com = new ClientComService();
            MainForm form = new MainForm(new Microsoft.Office.Interop.PowerPoint.Application(), _settings, true, com,
                new N_Database.Database(com, _settings.TempDirectory, _settings.TempDirectory), null);
            form.Show();
            return form;
        }

        private static T WaitFor<T>(Func<T> find) where T : class
        {
            Stopwatch watch = Stopwatch.StartNew();
            T found;
            while ((found = find()) == null && watch.Elapsed.TotalSeconds < 60)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.NotNull(found);
            return found;
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        private static void Call(object target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { null, EventArgs.Empty });
        }

        private string Stored(string name)
        {
            return (string)Microsoft.Win32.Registry.CurrentUser.OpenSubKey(_settings.RegistryPath).GetValue(name);
        }

        private static void Close(MainForm form)
        {
            if (!form.IsDisposed)
                typeof(MainForm).GetMethod("closeForm", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
        }

        [Fact]
        public void WrongPasswordOffersRepairRegistrationWhichClearsTheStoredUser()
        {
            MainForm form = Open("demo@example.com", "wrong");
            UCLogin login = form.Controls.Find("mainPanel", true).Single().Controls.OfType<UCLogin>().Single();
            Button repair = WaitFor(() => Find<Button>(login, "buttonRegister").Visible ? Find<Button>(login, "buttonRegister") : null);
            Assert.Equal("Login Failed! Incorrect Username or Password", Find<TextBox>(login, "textBoxLogin").Text);
            Assert.Empty(_boxes);

            Call(login, "buttonRegister_Click");
            Assert.True(login.quitNow);
            Assert.True(form.IsDisposed);
            Assert.Equal(new[] { "Fixing Registration" }, _boxes);
            Assert.Equal("", Stored("Username"));
        }

        [Fact]
        public void GuestRegistersThroughTheRegistrationPage()
        {
            MainForm form = Open("[track1]", "");
            try
            {
                UCRegister register = WaitFor(() => form.Controls.Find("mainPanel", true).Single().Controls.OfType<UCRegister>().FirstOrDefault());
                Find<TextBox>(register, "textBoxFirstName").Text = "Ann";
                Find<TextBox>(register, "textBoxEmail").Text = "ann@example.com";
                Find<TextBox>(register, "textBoxRemail").Text = "ann@example.com";
                Call(register, "buttonRegister_Click");

                Assert.Equal("ann@example.com", form._settings.Username);
                Assert.Equal("ann@example.com", Stored("Username"));
                string password = DataProtection.Unprotect(Stored("EP"));
                bool ok;
                _server.Login("ann@example.com", password, out ok);
                Assert.True(ok);
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void FreeUserCannotPickAPremiumPicture()
        {
            bool ok;
            ClientComService com = _server.Login("demo@example.com", "demo", out ok);
            string thumb = _settings.TempDirectory + "pic_100.png";
            new Bitmap(4, 4).Save(thumb);
            List<int> picked = new List<int>();
            int upgrades = 0;
            ControlReplacePicture premium = new ControlReplacePicture(0, thumb, "", true, false, (i, image) => picked.Add(i), () => upgrades++, com, _settings.DomainDirectory);
            ControlReplacePicture free = new ControlReplacePicture(1, thumb, "", false, false, (i, image) => picked.Add(i), () => upgrades++, com, _settings.DomainDirectory);

            Call(premium, "pictureBox_Click");
            Assert.Equal(new[] { "Upgrade" }, _boxes);
            Assert.Empty(picked);
            Assert.Equal(0, upgrades);

            Call(free, "pictureBox_Click");
            Assert.Equal(new[] { 1 }, picked);
        }
    }
}
