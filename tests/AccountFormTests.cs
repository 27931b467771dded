/*
 * Tests the account form by calling its private click handlers through reflection, against the
 * server at the fixture's ComUri. Each test gets its own temporary home and registry subkey, so
 * nothing one test saves reaches another. Open shows the form without blocking and pumps messages
 * until the AccountPanel appears. Run closes every modal box a handler opens and returns their
 * texts so they can be asserted. The tests share the log file, so they run one at a time in the
 * "Forms" collection, and Dispose closes that log after each test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ClientComServices;
using ClientUtilities;
using LanbeTor;
using TalneMex;
using Xunit;

namespace DraviMex.Tests
{
    /// <summary>The forms open the shared log file: their tests run alone, after the others.</summary>
    [CollectionDefinition("Forms", DisableParallelization = true)]
    public class FormsCollection { }

    /// <summary>The folders the program's own settings (ClientSettingsClass) name under a new temporary home, created as the ribbon does.</summary>
    public static class TempHome
    {
        /// <summary>
        /// Sets XDG_DATA_HOME to a new GUID-named temporary folder before building the settings, so
        /// ReadSettings names folders under it. CreateDirectories(false) must succeed. Only the
        /// directory paths of the returned settings are used by callers.
        /// </summary>
        public static Settings Folders()
        {
            // Mono reads HOME once at start; LocalApplicationData, which the settings build on, follows XDG_DATA_HOME.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "home_" + Guid.NewGuid().ToString("N"), ".local", "share"));
            ClientSettingsClass settings = new ClientSettingsClass();
            settings.ReadSettings();
            Assert.True(settings.CreateDirectories(false));
            return settings._settings;
        }
    }

    /// <summary>The account form against the server stand-in, signed in as its free user; modal boxes are answered by a timer.</summary>
    [Collection("Forms")]
    public class AccountFormTests : IClassFixture<ServerFixture>, IDisposable
    {
        /// <summary>
        /// IClassFixture shares one server instance across every test of the class, while xUnit
        /// creates a new test object, and so new settings, for each test.
        /// </summary>
        private readonly ServerFixture _server;
        private readonly Settings _settings;

        public AccountFormTests(ServerFixture server)
        {
            _server = server;
            Settings home = TempHome.Folders();
            // The user defaults to the free account; tests that need another user overwrite
            // Username and Password before calling Open.
            _settings = new Settings { RegistryPath = @"Software\VelleTecTest\" + Guid.NewGuid().ToString("N"), ComServiceURI = server.ComUri,
                Username = "demo@example.com", Password = "demo", ClientSN = 7, TrackId = "", VersionMajor = 2,
                LogDirectory = home.LogDirectory, TempDirectory = home.TempDirectory, LocalDBDirectory = home.LocalDBDirectory, DomainDirectory = home.DomainDirectory, UserDirectory = home.UserDirectory };
        }

        public void Dispose()
        {
            // Runs after each test, so the next test in the collection can open the log file
            // again.
            Log.CloseLogFile();
        }

        private AccountForm Open(out AccountPanel panel)
        {
            // The form and its database are given the same service instance.
            ClientComService com = new ClientComService();
            AccountForm form = new AccountForm(new Microsoft.Office.Interop.PowerPoint.Application(), _settings, com,
                new N_Database.Database(com, _settings.LocalDBDirectory, _settings.TempDirectory));
            // Show does not block, so messages are pumped with DoEvents until an AccountPanel is a
            // direct child of the form. After 60 s the loop gives up and the assertion fails on
            // null.
            form.Show();
            Stopwatch watch = Stopwatch.StartNew();
            while ((panel = form.Controls.OfType<AccountPanel>().FirstOrDefault()) == null && watch.Elapsed.TotalSeconds < 60)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.NotNull(panel);
            return form;
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants by name; Single throws if the name is missing or appears
            // twice.
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>Runs a handler of the control; every modal box it opens is closed, its texts returned.</summary>
        private static List<string> Run(Control control, string handler)
        {
            List<string> boxes = new List<string>();
            // A WinForms timer ticks on the UI thread's message loop. A modal box opened by the
            // handler runs its own loop, so the tick still fires while the handler is blocked in
            // ShowDialog.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // ToList takes a copy first, because closing a box changes Application.OpenForms
                // during the loop.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // A MessageForm shows its text in labelMain; Mono's message box keeps it in msgbox_text.
                    FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    // Each entry reads caption, colon, text, e.g. "Error: invalid activation
                    // code!.", the form the assertions compare against.
                    boxes.Add(box.Text + ": " + (text != null ? text.GetValue(box) : string.Join(" ", box.Controls.Find("labelMain", true).Select(c => c.Text))));
                    box.Close();
                }
            };
            timer.Start();
            // The handler is private and is called with a null sender. The call returns only after
            // every box it opened has been closed by the timer.
            control.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { null, EventArgs.Empty });
            timer.Stop();
            return boxes;
        }

        [Fact]
        public void FreeUserSeesThePaymentPanelWithTheServersPlans()
        {
            AccountPanel panel;
            using (Open(out panel))
            {
                Assert.Equal("Basic", Find<Label>(panel, "labelAccountTypeInfo").Text);
                PaymentPanel pay = Find<Panel>(panel, "panelPay").Controls.OfType<PaymentPanel>().Single();
                // The plans come from the private _pricingOptions field, i.e. what the server
                // sent. Only the Standard picture is clickable for a Basic user.
                PricingOptions[] plans = (PricingOptions[])typeof(PaymentPanel).GetField("_pricingOptions", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pay);
                Assert.Equal(new[] { "Standard", "Pro" }, plans.Select(p => p.label));
                Assert.True(Find<PictureBox>(pay, "pictureBoxStandart").Enabled);
                Assert.False(Find<PictureBox>(pay, "pictureBoxBasic").Enabled);
            }
        }

        [Fact]
        public void PaidUserSeesTheSubscriptionRow()
        {
            _settings.Username = "paid@example.com";
            _settings.Password = "paid";
            AccountPanel panel;
            using (Open(out panel))
            {
                Assert.Equal("Pro", Find<Label>(panel, "labelAccountTypeInfo").Text);
                Assert.Equal("(Recurring)", Find<Label>(panel, "labelRecurring").Text);
                Assert.True(Find<Label>(panel, "labelSubEnd").Visible);
            }
        }

        [Fact]
        public void WellFormedVoucherIsRefusedByTheServerAndSaidSo()
        {
            AccountPanel panel;
            using (AccountForm form = Open(out panel))
            {
                // This click replaces the pay panel's content with a KeyPaymentPanel, which is
                // looked up only afterwards.
                Run(panel, "buttonActivationCode_Click");
                KeyPaymentPanel key = Find<Panel>(panel, "panelPay").Controls.OfType<KeyPaymentPanel>().Single();
                Find<TextBox>(key, "textBoxActivationCode").Text = "AB12-CD34-EF56-GH78";
                Assert.Equal(new[] { "Error: This activation code already existed!." }, Run(key, "buttonActivate_Click"));
                // The box shows the client's text, while the service keeps the server's own error
                // message.
                Assert.Equal("Activation code refused.", form._comService.GetErrMessage());
            }
        }

        [Fact]
        public void MalformedVoucherIsRefusedBeforeAnyServerCall()
        {
            AccountPanel panel;
            using (AccountForm form = Open(out panel))
            {
                Run(panel, "buttonActivationCode_Click");
                KeyPaymentPanel key = Find<Panel>(panel, "panelPay").Controls.OfType<KeyPaymentPanel>().Single();
                // Two groups are too few, so the code is refused locally and the service's error
                // message stays empty.
                Find<TextBox>(key, "textBoxActivationCode").Text = "AB12-CD34";
                Assert.Equal(new[] { "Error: invalid activation code!." }, Run(key, "buttonActivate_Click"));
                Assert.Equal("", form._comService.GetErrMessage());
            }
        }

        [Fact]
        public void UnregisteredUserIsAskedToRegisterAndTheFormClosesWithYes()
        {
            // This name with an empty password signs in as an unregistered user. Clicking the
            // message picture ends the form with Yes.
            _settings.Username = "[track1]";
            _settings.Password = "";
            AccountPanel panel;
            using (AccountForm form = Open(out panel))
            {
                Assert.Equal("Unregistered User", Find<Label>(panel, "labelWelcomeUser").Text);
                Run(Find<Panel>(panel, "panelPay").Controls.OfType<MessagePanel>().Single(), "pictureBoxMsg_Click");
                Assert.Equal(DialogResult.Yes, form.DialogResult);
            }
        }

        [Fact]
        public void SaveWritesUsernameAndProtectedPassword()
        {
            AccountPanel panel;
            using (Open(out panel))
            {
                Find<TextBox>(panel, "textBoxUsername").Text = "demo@example.com";
                Find<TextBox>(panel, "textBoxPassword").Text = "s3cret";
                Run(panel, "buttonSave_Click");
            }
            // Read after the form is disposed, under the test's own subkey. EP must differ from
            // the plain password, yet DataProtection.Unprotect must give it back.
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(_settings.RegistryPath);
            Assert.Equal("demo@example.com", key.GetValue("Username"));
            string ep = (string)key.GetValue("EP");
            Assert.NotEqual("s3cret", ep);
            Assert.Equal("s3cret", DataProtection.Unprotect(ep));
        }

        [Fact]
        public void SaveWithATooShortPasswordOnlySaysSo()
        {
            AccountPanel panel;
            using (AccountForm form = Open(out panel))
            {
                Find<TextBox>(panel, "textBoxPassword").Text = "abc";
                Assert.Equal(new[] { "Error: Your password does not fulfill our strong password requirements." }, Run(panel, "buttonSave_Click"));
                // The form stays open after the error box.
                Assert.True(form.Visible);
            }
        }

        [Fact]
        public void ClearCacheEmptiesTheUserFolder()
        {
            // The file name is appended directly, so UserDirectory ends with a separator. The
            // assertion accepts either a removed folder or an empty one.
            File.WriteAllText(_settings.UserDirectory + "cached.xml", "<x/>");
            AccountPanel panel;
            using (Open(out panel))
            {
                Run(panel, "buttonClearCache_Click");
            }
            Assert.False(Directory.Exists(_settings.UserDirectory) && Directory.EnumerateFileSystemEntries(_settings.UserDirectory).Any());
        }
    }
}
