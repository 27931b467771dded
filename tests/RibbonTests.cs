/*
 * Loads the add-in in-process onto a PowerPoint application object, clicks its ribbon buttons and
 * checks the modal forms, task panes, registry, temp files and server log that result. The
 * constructor saves the client key's values in both hives and points HKLM at the server fixture's
 * service URIs. It also starts the timer that records and closes modal boxes. Dispose stops that
 * timer, disposes leftover forms, unloads the add-in and writes the saved values back. Start must
 * come first in each test; after it, tests act through Click, Invoke or Register and poll with
 * WaitFor while pumping messages.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Win32;
using Xunit;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace DraviMex.Tests
{
    /// <summary>
    /// The ribbon as the host raises it: the add-in created and loaded on a stand-in application, its controls clicked.
    /// The add-in reads its settings from the fixed key Software\VelleTec\Client (HKLM for the service URIs, HKCU for
    /// the user): the values there are kept and put back after each test. Modal boxes are closed by a timer, their
    /// caption, text and form type kept.
    /// </summary>
    [Collection("Forms")]
    public class RibbonTests : IClassFixture<ServerFixture>, IDisposable
    {
        private const string KEY = @"Software\VelleTec\Client";
        private readonly ServerFixture _server;
        /// <summary>
        /// One line per closed box: type name, caption, every private string field and any welcome
        /// label text, plus a marker when a thumbnail was present.
        /// </summary>
        private readonly List<string> _boxes = new List<string>();
        /// <summary>
        /// A WinForms timer so its ticks run on the test thread, also while a click is blocked
        /// inside a modal loop.
        /// </summary>
        private readonly System.Windows.Forms.Timer _boxCloser = new System.Windows.Forms.Timer { Interval = 100 };
        /// <summary>
        /// Values of the client key in each hive as found before the test; Dispose writes them
        /// back.
        /// </summary>
        private readonly Dictionary<RegistryKey, Dictionary<string, object>> _saved = new Dictionary<RegistryKey, Dictionary<string, object>>();
        /// <summary>
        /// Reads the client settings for their temp folder, where the share buttons leave their
        /// publish copies and thumbnails.
        /// </summary>
        private static string Temp()
        {
            ClientSettingsClass settings = new ClientSettingsClass();
            settings.ReadSettings();
            // The boxes' closer looks in it before a run on a new machine has made it.
            Directory.CreateDirectory(settings._settings.TempDirectory);
            return settings._settings.TempDirectory;
        }
        private readonly string _temp = Temp();
        /// <summary>
        /// When set, the closer presses Share on the next SlideShare form, once only.
        /// </summary>
        private bool _share;
        private AddIn _addIn;
        private PowerPoint.Application _app;

        public RibbonTests(ServerFixture server)
        {
            _server = server;
            // CreateSubKey opens the key or creates it, so saving also works on a machine where it
            // is missing; each value is copied into a name-to-value map.
            foreach (RegistryKey hive in new[] { Registry.LocalMachine, Registry.CurrentUser })
                using (RegistryKey key = hive.CreateSubKey(KEY))
                    _saved[hive] = key.GetValueNames().ToDictionary(n => n, n => key.GetValue(n));
            Set(Registry.LocalMachine, "ComServiceURI", server.ComUri);
            Set(Registry.LocalMachine, "SoftwareUpdateURI", server.ComUri.Replace("ComService", "SwUpdateService"));
            // Passing null deletes these names from HKLM; tests that need them set them in HKCU.
            foreach (string name in new[] { "InstallDir", "Username", "EP" }) Set(Registry.LocalMachine, name, null);
            _boxCloser.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // Waits for My Account's panel and for an upload to end; the SlideShare form shares once, a promotion is taken up.
                    if (box is TalneMex.AccountForm && box.Controls.Find("labelWelcomeUser", true).Length == 0 || box is N_Share.FormSlideSharePleaseWait
                        || box is N_Share.FormSlideShare && box.Controls.Find("labelUploading", true).Single().Visible) continue;
                    // The && !(_share = false) clears the flag inside the condition, so only the
                    // first SlideShare form after it was set is shared. BeginInvoke posts the
                    // click so this tick returns first. The form is recorded and closed on a later
                    // tick, once its uploading label is hidden again.
                    if (box is N_Share.FormSlideShare && _share && !(_share = false)) { box.BeginInvoke(new Action(() => Invoke(box, "ButtonShare_Click"))); continue; }
                    // The promotion's done button is pressed before the form is recorded and
                    // closed.
                    if (box is N_Share.FormPromotion) Invoke(box, "buttonDonePosting_Click");
                    // Private string fields come first and the welcome label's text last, so a
                    // check with EndsWith sees the greeted name.
                    string text = string.Join(" ", box.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                        .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(box)).Concat(box.Controls.Find("labelWelcomeUser", true).Select(c => c.Text)));
                    // The share forms delete their thumbnail when they close: whether one is there is noted first.
                    _boxes.Add(box.GetType().Name + ": " + box.Text + ": " + text + (Directory.GetFiles(_temp, "publish_*.png").Any() ? " [thumbnail]" : ""));
                    box.Close();
                }
            };
            _boxCloser.Start();
        }

        public void Dispose()
        {
            _boxCloser.Stop();
            // Every open form is disposed, including ones a test left showing, before the add-in
            // is unloaded.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
            if (_addIn != null) _addIn.Unload();
            ClientUtilities.Log.CloseLogFile();
            foreach (var hive in _saved)
                using (RegistryKey key = hive.Key.CreateSubKey(KEY))
                {
                    // Every value now in the key is deleted before the saved ones are written
                    // back, so values a test added do not survive.
                    foreach (string name in key.GetValueNames()) key.DeleteValue(name);
                    foreach (var value in hive.Value) key.SetValue(name: value.Key, value: value.Value);
                }
        }

        private static void Set(RegistryKey hive, string name, string value)
        {
            // DeleteValue with false does nothing when the value is absent, so null is valid for
            // any name.
            using (RegistryKey key = hive.CreateSubKey(KEY))
                if (value == null) key.DeleteValue(name, false); else key.SetValue(name, value);
        }

        /// <summary>What the host does: the application with the deck open (none: no presentation), the add-in loaded.</summary>
        private OfficeRibbon Start(string user, string password, string deck = "Sample.pptx")
        {
            // A null user or password deletes the value, giving the unregistered start the first
            // test relies on.
            Set(Registry.CurrentUser, "Username", user);
            Set(Registry.CurrentUser, "EP", password);
            _app = new PowerPoint.Application();
            // A null deck leaves the application with no presentation open.
            if (deck != null)
                _app.Presentations.Open(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, deck));
            // The add-in comes from the assembly holding ClientSettingsClass; Single fails unless
            // loading produced exactly one ribbon.
            _addIn = AddIn.Create(typeof(ClientSettingsClass).Assembly);
            _addIn.Load(_app);
            return _addIn.Ribbons.Single();
        }

        private static void Click(OfficeRibbon ribbon, string control)
        {
            ((RibbonButton)ribbon.AllControls().Single(c => c.Name == control)).PerformClick();
            // Lets messages posted during the click run before the test checks results.
            Application.DoEvents();
        }

        private static void Invoke(Control control, string handler)
        {
            // Calls a private handler declared on the control's type with a null sender and empty
            // event args.
            control.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { null, EventArgs.Empty });
        }

        private string ServerLog()
        {
            return File.ReadAllText(Path.Combine(_server.DataDir, "server.log"));
        }

        /// <summary>Fills the registration page of the enhance window the load opened with the address and presses Register.</summary>
        private JalviRo.UCRegister Register(string email)
        {
            // Searches every nested control of the visible enhance window, polling until the
            // registration control exists.
            JalviRo.UCRegister register = WaitFor(() => Descendants(EnhanceWindow()).OfType<JalviRo.UCRegister>().FirstOrDefault());
            // The same address fills the first-name, email and repeat-email boxes.
            foreach (string box in new[] { "textBoxFirstName", "textBoxEmail", "textBoxRemail" }) register.Controls.Find(box, true).Single().Text = email;
            Invoke(register, "buttonRegister_Click");
            return register;
        }

        /// <summary>A service message the server holds for the user (messages/USER.txt).</summary>
        private void ServerHolds(string user, string message)
        {
            Directory.CreateDirectory(Path.Combine(_server.DataDir, "messages"));
            File.WriteAllText(Path.Combine(_server.DataDir, "messages", user + ".txt"), message);
        }

        private static T WaitFor<T>(Func<T> find) where T : class
        {
            Stopwatch watch = Stopwatch.StartNew();
            T found;
            // Polls until find returns non-null, for at most 60 seconds, pumping messages
            // meanwhile; the found object is returned for the caller to use.
            while ((found = find()) == null && watch.Elapsed.TotalSeconds < 60)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.NotNull(found);
            return found;
        }

        private static JalviRo.MainForm EnhanceWindow()
        {
            // Only a visible main form counts, so a hidden enhance window reads as null.
            return Application.OpenForms.OfType<JalviRo.MainForm>().FirstOrDefault(f => f.Visible);
        }

        [Fact]
        public void LoadOfAnUnregisteredUserOpensTheEnhanceWindowToRegister()
        {
            OfficeRibbon ribbon = Start(null, null);
            Assert.True(WaitFor(() => EnhanceWindow().Controls.Find("mainPanel", true).Single().Controls.OfType<JalviRo.UCRegister>().FirstOrDefault()).Visible);
            Assert.True(ribbon.AllControls().Single(c => c.Name == "groupLibrary").Visible);
        }

        [Fact]
        public void LoadOfARegisteredUserShowsTheLibraryGroupOnlyForAnEmailName()
        {
            OfficeRibbon ribbon = Start("demo@example.com", "demo");
            Assert.Null(EnhanceWindow());
            Assert.True(ribbon.AllControls().Single(c => c.Name == "groupLibrary").Visible);
            _addIn.Unload();
            // Reloaded with a name that has no @, which hides the library group.
            ribbon = Start("demo", "demo");
            Assert.False(ribbon.AllControls().Single(c => c.Name == "groupLibrary").Visible);
        }

        [Fact]
        public void LoadWithAForcedUpdateOnTheServerUnpacksItIntoTheInstallFolder()
        {
            _boxCloser.Stop(); // the update's progress dialog is modal and closes itself
            string install = Path.Combine(_server.DataDir, "install") + "/";
            Directory.CreateDirectory(install);
            Set(Registry.CurrentUser, "InstallDir", install);
            // Seeds an update marked FORCE_UPDATE in the server's data folder, using the update
            // tests' helper.
            SwUpdateTests.ServerHasUpdate(_server.DataDir, "FORCE_UPDATE");
            try
            {
                Start("demo@example.com", "demo");
                string log = Path.Combine(_server.DataDir, "server.log");
                // The update thread closes its connection once the progress dialog has closed itself (earlier loads closed theirs with no update).
                WaitFor(() => File.Exists(log) && System.Text.RegularExpressions.Regex.IsMatch(File.ReadAllText(log), ": FORCE_UPDATE .*SwUpdate CloseConnection",
                    System.Text.RegularExpressions.RegexOptions.Singleline) ? log : null);
                // After the update, the file in the install folder holds the text new.
                Assert.Equal("new", File.ReadAllText(install + "DraviMex.dll"));
                Assert.True(ClientSoftwareUpdate.SoftwareUpdate._isUpgradeInProcess); // until PowerPoint restarts
            }
            finally
            {
                // Runs even when an assert fails, resetting the static flag and removing the
                // seeded update so later loads find no update.
                ClientSoftwareUpdate.SoftwareUpdate._isUpgradeInProcess = false;
                File.Delete(Path.Combine(_server.DataDir, "swupdate", "update.xml"));
            }
        }

        [Fact]
        public void ReEnhanceOfANeverEnhancedDeckSaysSoAndOpensNothing()
        {
            Click(Start("demo@example.com", "demo"), "enhanceSlides");
            Assert.Contains(_boxes, b => b.Contains("never enhanced"));
            Assert.Null(EnhanceWindow());
        }

        [Fact]
        public void ReEnhanceOfAnEnhancedDeckOpensTheSlideSelection()
        {
            OfficeRibbon ribbon = Start("demo@example.com", "demo");
            PowerPoint.Presentation deck = _app.ActivePresentation;
            // With these four tags set to 1, the click re-enhances instead of showing the
            // never-enhanced box from the previous test.
            foreach (string tag in new[] { "VBSchemeID", "VBStyleID", "VBKeepTemplate", "VBMood" }) deck.Tags.Add(tag, "1");
            Click(ribbon, "enhanceSlides");
            Assert.True(N_EngineGlobals.CustomTags.reenhancePresentation);
            // Polls until the enhance window exists and holds a visible slide-selection control.
            WaitFor(() => EnhanceWindow() == null ? null : Descendants(EnhanceWindow()).OfType<JalviRo.UCSelectSlides>().FirstOrDefault(c => c.Visible));
        }

        private static IEnumerable<Control> Descendants(Control c)
        {
            // Depth first: each child comes before its own descendants.
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
        }

        [Fact]
        public void GalleryOpensItsPaneAndASecondGalleryAsksToCloseTheFirst()
        {
            OfficeRibbon ribbon = Start("demo@example.com", "demo");
            Click(ribbon, "buttonImageGallery");
            CustomTaskPane pane = _addIn.CustomTaskPanes.Single();
            Assert.True(pane.Visible);
            // The pane's control keeps its library kind in a private field, which must be the
            // image gallery.
            Assert.Equal(WeldeTec.VBLibrary.LIBRARY_TYPE.IMAGE_GALLERY, typeof(WeldeTec.VBLibraryGUI)
                .GetField("_libType", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pane.Control));
            Click(ribbon, "buttonIconGallery");
            Assert.Contains(_boxes, b => b.Contains("To open the Icon Gallery, please close the Image Gallery first."));
            Click(ribbon, "buttonSlideGallery");
            Assert.Contains(_boxes, b => b.Contains("To open the Slide Gallery, please close the Image Gallery first."));
            // The refused clicks added no second pane.
            Assert.Single(_addIn.CustomTaskPanes);
        }

        [Fact]
        public void AccountAboutLogoAndTemplatesOpenTheirForms()
        {
            OfficeRibbon ribbon = Start("demo@example.com", "demo");
            foreach (string button in new[] { "buttonAccount", "buttonAbout", "buttonMyLogo", "buttonMyTemplates" }) Click(ribbon, button);
            foreach (string form in new[] { "AccountForm", "AboutMainForm", "MyLogoForm" })
                Assert.Contains(_boxes, b => b.StartsWith(form + ":"));
        }

        [Fact]
        public void ShareButtonsSaveACopyAndAThumbnailAndOpenTheirForms()
        {
            // Old copies are deleted first so the count below sees only this test's three saves.
            foreach (string old in Directory.GetFiles(_temp, "publish_*.pptx")) File.Delete(old);
            OfficeRibbon ribbon = Start("demo@example.com", "demo");
            foreach (string button in new[] { "buttonShareFacebook", "buttonShareTwitter", "buttonSlideShare" }) Click(ribbon, button);
            foreach (string form in new[] { "FormFacebook", "FormTwitter", "FormSlideShare" })
                Assert.Contains(_boxes, b => b.StartsWith(form + ":"));
            Assert.Equal(3, Directory.GetFiles(_temp, "publish_*.pptx").Length);
            // Whether a thumbnail existed is noted before the Facebook form deletes it on closing.
            Assert.Contains(_boxes, b => b.StartsWith("FormFacebook:") && b.Contains("[thumbnail]"));
        }

        [Fact]
        public void ShareRightAfterLoadUploadsAsTheStoredUser()
        {
            _share = true;
            Click(Start("demo@example.com", "demo"), "buttonSlideShare");
            // The server log names the stored user for the share, so the upload used the
            // credentials loaded at start.
            Assert.Contains("Stat share: demo@example.com SlideShare", ServerLog());
            Assert.DoesNotContain(_boxes, b => b.Contains("Upload Failed"));
        }

        [Fact]
        public void AfterRegistrationMyAccountShowsTheNewUser()
        {
            OfficeRibbon ribbon = Start(null, null);
            Register("ann@example.com");
            Click(ribbon, "buttonAccount");
            // The welcome label text ends the recorded line, so EndsWith checks that the account
            // form greets the newly registered address.
            Assert.Contains(_boxes, b => b.StartsWith("AccountForm:") && b.EndsWith(" ann@example.com"));
        }

        [Fact]
        public void AKnownAddressRegistersWithTheMailedCode()
        {
            Start(null, null);
            JalviRo.UCRegister register = Register("paid@example.com");
            register.Controls.Find("textBoxToken", true).Single().Text =
                System.Text.RegularExpressions.Regex.Match(ServerLog(), "Mail to paid@example.com: your registration code is (\\d+)").Groups[1].Value;
            Invoke(register, "buttonConfirmation_Click");
            ClientComServices.ClientComService com = EnhanceWindow()._comService;
            Assert.Equal("paid@example.com", com.GetUsername());
            // The DB service is the new user's (user 4 of the server fixture, with a private library), not the guest's.
            Assert.Equal(new[] { 4 }, typeof(ClientComServices.ClientDBService).GetField("_userIDforUsersImages", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(com._dbService));
            bool ok;
            // The password saved in HKCU as EP is unprotected and used to log in, which only
            // succeeds if it is the user's current password on the server.
            _server.Login("paid@example.com", ClientUtilities.DataProtection.Unprotect((string)Registry.CurrentUser.OpenSubKey(KEY).GetValue("EP")), out ok);
            Assert.True(ok);
        }

        [Fact]
        public void ChangeCSNMessageSetsTheCSNTheSettingsRead()
        {
            ServerHolds("demo@example.com", "ChangeCSN 42");
            Click(Start("demo@example.com", "demo"), "EnhanceButton");
            // Each poll builds new settings and reads them again, until ClientSN reads 42.
            WaitFor(() => { ClientSettingsClass settings = new ClientSettingsClass(); settings.ReadSettings(); return settings._settings.ClientSN == 42 ? settings : null; });
        }

        [Fact]
        public void PromotionMessageShowsTheFormAndItsUpgradeIsRefused()
        {
            ServerHolds("demo@example.com", "ShowPromotion Twitter");
            Click(Start("demo@example.com", "demo"), "EnhanceButton");
            // A record's caption sits between two colons, so this waits for a box captioned Thank
            // You.
            WaitFor(() => _boxes.FirstOrDefault(b => b.Contains(": Thank You:")));
            Assert.Contains(_boxes, b => b.StartsWith("FormPromotion:"));
            // The user class stays FREE after the promotion.
            Assert.Equal(N_EngineGlobals.UserPaymentProfile.FREE, N_EngineGlobals.EngineSettings._userClass);
        }

        [Fact]
        public void ShareAndSearchWithNoActivePresentationSaySo()
        {
            OfficeRibbon ribbon = Start("demo@example.com", "demo", null);
            Click(ribbon, "buttonShareTwitter");
            Assert.Contains(_boxes, b => b.Contains("no active presentation"));
            Assert.DoesNotContain(_boxes, b => b.StartsWith("FormTwitter:"));
            _boxes.Clear();
            Click(ribbon, "buttonSearch");
            Assert.Contains(_boxes, b => b.Contains("no active presentation"));
            // No pane is created without a presentation.
            Assert.Empty(_addIn.CustomTaskPanes);
        }

        [Fact]
        public void SearchOpensAPaneForTheDeckAndASecondClickHidesIt()
        {
            OfficeRibbon ribbon = Start("demo@example.com", "demo");
            Click(ribbon, "buttonSearch");
            CustomTaskPane pane = _addIn.CustomTaskPanes.Single();
            Assert.IsType<SybeLix.ControlSearchPresentations>(pane.Control);
            // The pane's Window is the active presentation object itself.
            Assert.Same(_app.ActivePresentation, pane.Window);
            Click(ribbon, "buttonSearch");
            // The second click hides the same pane instead of adding another.
            Assert.False(pane.Visible);
        }
    }
}
