/*
 * Drives MainForm, the enhance window, through its pages by calling private handlers through
 * reflection. It uses the shared ServerFixture and the dictionary folders from DicEngFixture. Each
 * test opens a form, usually on a deck built by Deck, and moves through the login, details, slide
 * selection or preview page. It checks the new presentation through Looks and the stored values
 * through Stored. A timer started in the constructor handles every modal window while the test
 * blocks: it drives the replace-pictures dialog when _search is set and the save dialog when
 * _saveAs is set. Any other modal window is closed and its title recorded in _boxes. Dispose stops
 * the timer, deletes the test's registry key and closes the log.
 */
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
    public class MainFormTests : IClassFixture<ServerFixture>, IClassFixture<DicEngFixture>, IDisposable
    {
        private readonly ServerFixture _server;
        private readonly Settings _settings;
        /// <summary>
        /// Titles of the modal windows the timer closed, in order; tests compare it to show which
        /// boxes appeared, if any.
        /// </summary>
        private readonly List<string> _boxes = new List<string>();
        private string _saveAs; // the file name the save dialog is given
        private string _search; // what the replace-pictures dialog searches for
        /// <summary>
        /// A Windows Forms timer ticks only while the UI thread pumps messages, which happens
        /// inside modal loops, DoEvents and WaitFor.
        /// </summary>
        private readonly System.Windows.Forms.Timer _boxCloser = new System.Windows.Forms.Timer { Interval = 100 };

        public MainFormTests(ServerFixture server, DicEngFixture dic)
        {
            _server = server;
            Settings home = TempHome.Folders();
            // A registry path unique to each test instance keeps stored credentials apart between
            // tests; Dispose deletes it. The guide folder is resolved four levels up from the test
            // binaries.
            _settings = new Settings { RegistryPath = @"Software\VelleTecTest\" + Guid.NewGuid().ToString("N"), ComServiceURI = server.ComUri,
                ClientSN = 7, TrackId = "", VersionMajor = 2, LogDirectory = home.LogDirectory, TempDirectory = home.TempDirectory, LocalDBDirectory = home.LocalDBDirectory,
                DomainDirectory = home.DomainDirectory, GuideDirectory = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/GuideFiles/")), WordNetDirectory = dic.Dir + @"\Dic-Eng\", HunPosDirectory = dic.Dir + @"\Dic-Eng\" };
            _boxCloser.Tick += delegate
            {
                // ToList takes a snapshot, because closing a form changes OpenForms during the
                // loop.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // Each tick makes one step in this dialog: first it types and searches, and on
                    // later ticks it picks the first thumbnail once any are listed.
                    if (box is FormReplacePictures && _search != null)
                    {
                        // Search the library; once its thumbnails are there, pick the first and press OK.
                        List<ControlReplacePicture> found = Find<FlowLayoutPanel>(box, "flowPanelThumbs").Controls.OfType<ControlReplacePicture>().ToList();
                        TextBox search = Find<TextBox>(box, "textboxSearch");
                        if (search.Text != _search)
                        {
                            // As a user can, search only once the first download has enabled the box.
                            if (!search.Enabled) continue;
                            search.Text = _search;
                            box.GetType().GetMethod("performSearch", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, null);
                        }
                        else if (found.Count > 0)
                        {
                            Call(found[0], "pictureBox_Click");
                            Call(box, "buttonOK2_Click");
                        }
                        // This dialog is neither recorded in _boxes nor closed by the timer.
                        continue;
                    }
                    // The save dialog is recognised by a combo box whose text ends in .pptx; while
                    // _saveAs is null it is treated like any other box.
                    ComboBox fileName = box.Controls.OfType<ComboBox>().FirstOrDefault(c => c.Text.EndsWith(".pptx"));
                    if (fileName != null && _saveAs != null)
                    {
                        fileName.Text = _saveAs;
                        box.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                        continue;
                    }
                    _boxes.Add(box.Text);
                    box.Close();
                }
            };
            _boxCloser.Start();
        }

        public void Dispose()
        {
            _boxCloser.Stop();
            // With false, no error is raised if the key was never created.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(_settings.RegistryPath, false);
            Log.CloseLogFile();
        }

        private MainForm Open(string username, string password, bool isEnhance = true, Microsoft.Office.Interop.PowerPoint.Application app = null)
        {
            _settings.Username = username;
            _settings.Password = password;
            // A static flag, so it is set before the form is created and stays as set until the
            // next Open.
            N_EngineGlobals.CustomTags.reenhancePresentation = !isEnhance; // as the ribbon does
            ClientComService com = new ClientComService();
            MainForm form = new MainForm(app ?? new Microsoft.Office.Interop.PowerPoint.Application(), _settings, isEnhance, com,
                new N_Database.Database(com, _settings.LocalDBDirectory, _settings.TempDirectory), null);
            form.Show();
            return form;
        }

        /// <summary>
        /// Polls find while pumping messages every 20 ms for up to 60 seconds and returns the first
        /// non-null result. A timeout fails through Assert.NotNull. Callers turn a false condition
        /// into null, as Redesign does.
        /// </summary>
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
            // Calls a private event handler with a null sender and empty event args.
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { null, EventArgs.Empty });
        }

        private string Stored(string name)
        {
            // Reads a value the form stored under this test's registry key.
            return (string)Microsoft.Win32.Registry.CurrentUser.OpenSubKey(_settings.RegistryPath).GetValue(name);
        }

        private static void Close(MainForm form)
        {
            // closeForm is private; the call is skipped when the test already ended with the form
            // disposed.
            if (!form.IsDisposed)
                typeof(MainForm).GetMethod("closeForm", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
        }

        /// <summary>A saved three-slide deck from the shipped library's layouts (a title slide, two title-and-content slides), open in PowerPoint.</summary>
        private Microsoft.Office.Interop.PowerPoint.Application Deck()
        {
            // Layout decks from the library folder in the stubs tree.
            string library = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/Server/data/library/layouts/"));
            var app = new Microsoft.Office.Interop.PowerPoint.Application();
            var deck = app.Presentations.Add();
            foreach (string layout in new[] { "Layout1", "Layout2", "Layout2" })
                deck.Slides.InsertFromFile(library + layout + ".pptx", deck.Slides.Count);
            string[][] texts = { new[] { "Cloud Servers", "Storage for the company" }, new[] { "New ideas", "Every idea counts" }, new[] { "Our team", "People meet every week" } };
            // Fills the first two shapes of each slide, title then body. The first title is what
            // the share hub later shows.
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 2; j++)
                    deck.Slides[i + 1].Shapes[j + 1].TextFrame.TextRange.Text = texts[i][j];
            deck.SaveAs(_settings.LogDirectory + "deck.pptx");
            return app;
        }

        private static T Page<T>(MainForm form) where T : Control
        {
            // Returns the first control of type T inside mainPanel, or null while another page is
            // shown, so WaitFor keeps polling.
            return form.Controls.Find("mainPanel", true).Single().Controls.OfType<T>().FirstOrDefault();
        }

        /// <summary>Waits for the details page, chooses the first style (as its click does) and waits for the preview page.</summary>
        private static UCpreview Enhance(MainForm form)
        {
            UCDetailsAndProcess details = WaitFor(() => Page<UCDetailsAndProcess>(form));
            // Passes index 0 to the private executeTheme, choosing the first style.
            details.GetType().GetMethod("executeTheme", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(details, new object[] { 0 });
            return WaitFor(() => Page<UCpreview>(form));
        }

        [Fact]
        public void SaveWritesTheNewPresentationWhereAskedAndOpensTheShareHub()
        {
            MainForm form = Open("demo@example.com", "demo", true, Deck());
            try
            {
                UCpreview preview = Enhance(form);
                // Set just before Save, since the timer fills the save dialog only while _saveAs
                // is non-null.
                _saveAs = _settings.LogDirectory + "saved.pptx";
                Command(preview, "Save").PerformClick();
                // Saving closes the enhance window.
                Assert.True(form.IsDisposed);
                // A separate Application reopens the saved file to count its slides.
                Assert.Equal(3, new Microsoft.Office.Interop.PowerPoint.Application().Presentations.Open(_saveAs).Slides.Count);
                Form share = Application.OpenForms.OfType<N_Share.FormShare>().Single();
                // The share hub's private _title must equal the first slide's title from Deck.
                Assert.Equal("Cloud Servers", typeof(N_Share.FormShare).GetField("_title", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(share));
                Call(share, "buttonExit_Click");
                Assert.True(share.IsDisposed);
                Assert.Empty(_boxes);
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void ReplacingAPictureWithALibraryPictureOfAnotherKeywordPutsItOnTheSlide()
        {
            MainForm form = Open("demo@example.com", "demo", true, Deck());
            try
            {
                UCpreview preview = Enhance(form);
                SelectSlide(preview, 2);
                Assert.Contains("/3,", Looks(2)); // the idea picture (id 3)
                // Setting _search makes the timer search for clock and pick the first result in
                // the dialog that Choose Pictures opens.
                _search = "clock";
                Redesign(preview, "Choose Pictures");
                // The picture tag of slide 2 must now start with id 6 instead of 3.
                Assert.Contains("/6,", Looks(2));
                Assert.Empty(_boxes);
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void RegisteredUsersEnhanceEndsOnThePreviewPage()
        {
            MainForm form = Open("demo@example.com", "demo", true, Deck());
            try
            {
                UCpreview preview = Enhance(form);
                Assert.Empty(_boxes);
                // The engine's new presentation has three slides and is a different object from
                // the form's original.
                Assert.Equal(3, N_EngineGlobals.NewPresentation._newPres.Slides.Count);
                Assert.NotSame(form._origPresentation, N_EngineGlobals.NewPresentation._newPres);
                // One preview tile per slide, summed over all of the preview's flow panels.
                Assert.Equal(3, preview.Controls.OfType<FlowLayoutPanel>().Sum(p => p.Controls.OfType<PanelPreviewSlide>().Count()));
                // The library's idea picture (its size read from the file in the temp folder), put behind the layout's picture placeholder.
                Assert.Equal("3/3,300,400:msoPicture,440,260|msoTextBox,40,640|msoTextBox,40,380|msoPlaceholder,440,260", Looks(2));
                Assert.NotEqual(Microsoft.Office.Core.MsoShapeType.msoPicture, N_EngineGlobals.NewPresentation._newPres.Slides[2].Shapes[4].PlaceholderFormat.ContainedType); // and no blank picture over it
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void ReEnhanceOfTwoSelectedSlidesChangesOnlyThose()
        {
            var app = Deck();
            // These tags must be read back by getEnhanceProperties before the form opens with
            // isEnhance false.
            foreach (string[] tag in new[] { new[] { "VBSchemeID", "1" }, new[] { "VBStyleID", "1" }, new[] { "VBKeepTemplate", "0" }, new[] { "VBMood", "1" } })
                app.ActivePresentation.Tags.Add(tag[0], tag[1]);
            Assert.True(N_EngineGlobals.CustomTags.getEnhanceProperties(app.ActivePresentation));
            MainForm form = Open("demo@example.com", "demo", false, app);
            try
            {
                UCSelectSlides select = WaitFor(() => Page<UCSelectSlides>(form));
                Assert.Contains("Tick the slides to enhance", Find<RichTextBox>(select, "richTextBoxGuide").Text);
                // Paints the form and pumps messages before the slide tiles are listed.
                form.Refresh();
                Application.DoEvents();
                List<SelectSlideControl> tiles = Find<Panel>(select, "panelOfSlides").Controls.OfType<SelectSlideControl>().ToList();
                Assert.Equal(3, tiles.Count);
                // Ticks slides 2 and 3 only.
                Call(tiles[1], "pictureBox1_Click");
                Call(tiles[2], "pictureBox1_Click");
                Call(select, "reEnhance_Click");
                WaitFor(() => Page<UCpreview>(form));
                Assert.Empty(_boxes);
                bool notSelected, userCopy, nullLayout;
                // Only the notSelected output is compared: true for slide 1 and false for the
                // ticked slides 2 and 3.
                Assert.Equal(new[] { true, false, false }, new[] { 1, 2, 3 }.Select(i => { form.isCopiedSlide(i, out notSelected, out userCopy, out nullLayout); return notSelected; }));
            }
            finally
            {
                Close(form);
            }
        }

        private static Button Command(UCpreview preview, string text)
        {
            // Preview commands are buttons in the preview's flow panels, found by caption; Single
            // fails on a missing or repeated caption.
            return preview.Controls.OfType<FlowLayoutPanel>().SelectMany(p => p.Controls.OfType<Button>()).Single(b => b.Text == text);
        }

        private static void SelectSlide(UCpreview preview, int slide)
        {
            // The slide number is 1-based, matching Slides indexing in Looks.
            preview.GetType().GetMethod("slideSelected", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(preview, new object[] { slide });
        }

        private static void Redesign(UCpreview preview, string command)
        {
            // The command must be enabled. After the click, WaitFor treats a busy preview as null
            // and polls until _duringRedesign clears.
            Assert.True(Command(preview, command).Enabled);
            Command(preview, command).PerformClick();
            WaitFor(() => preview._duringRedesign ? null : preview);
        }

        /// <summary>What a slide of the new presentation shows: each shape's kind, place and text or picture.</summary>
        private static string Looks(int slide)
        {
            var s = N_EngineGlobals.NewPresentation._newPres.Slides[slide];
            // Format: layout tag, slash, picture tag, colon, then each shape's type, left and
            // width joined by bars.
            return s.Tags["VBLAYOUTID"] + "/" + s.Tags["VBPICTUREIDS"] + ":" + string.Join("|", s.Shapes.Cast<Microsoft.Office.Interop.PowerPoint.Shape>().Select(x => x.Type + "," + x.Left + "," + x.Width));
        }

        [Fact]
        public void PreviewRedesignOfSlide2ChangesOnlySlide2AndUndoBringsItBack()
        {
            MainForm form = Open("demo@example.com", "demo", true, Deck());
            try
            {
                UCpreview preview = Enhance(form);
                SelectSlide(preview, 2);
                // A snapshot of all three slides, so the redesign can be shown to touch only slide
                // 2 and Undo to restore every slide exactly.
                string[] before = { Looks(1), Looks(2), Looks(3) };
                Redesign(preview, "Redesign Slide");
                Assert.NotEqual(before[1], Looks(2));
                Assert.Equal(new[] { before[0], before[2] }, new[] { Looks(1), Looks(3) });
                Redesign(preview, "Undo");
                Assert.Equal(before, new[] { Looks(1), Looks(2), Looks(3) });
                Assert.Empty(_boxes);
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void PreviewTransitionGoesToEverySlideAndKeepsTheSlidesRedesignForUndo()
        {
            MainForm form = Open("demo@example.com", "demo", true, Deck());
            try
            {
                UCpreview preview = Enhance(form);
                SelectSlide(preview, 3);
                string before = Looks(3);
                Redesign(preview, "Redesign Slide"); // a text slide: the shipped library's second title-and-bullets layout
                string redesigned = Looks(3);
                Assert.NotEqual(before, redesigned);
                Command(preview, "Transition").PerformClick();
                Control transitions = (Control)typeof(UCpreview).GetField("panelTransitions", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(preview);
                Call(transitions.Controls.OfType<controlReplaceTransition>().ElementAt(2), "pictureBox_Click"); // Dissolve
                WaitFor(() => preview._duringRedesign ? null : preview);
                // The chosen transition must be set on every slide of the new presentation.
                Assert.All(N_EngineGlobals.NewPresentation._newPres.Slides.Cast<Microsoft.Office.Interop.PowerPoint.Slide>(),
                    s => Assert.Equal(Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectDissolve, s.SlideShowTransition.EntryEffect));
                // The transition leaves slide 3's redesign in place, and Undo afterwards still
                // reverts that redesign.
                Assert.Equal(redesigned, Looks(3));
                Redesign(preview, "Undo");
                Assert.Equal(before, Looks(3));
                Assert.Empty(_boxes);
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void PreviewOriginalSlidePutsBackTheOriginalSlidesShapes()
        {
            MainForm form = Open("demo@example.com", "demo", true, Deck());
            try
            {
                UCpreview preview = Enhance(form);
                SelectSlide(preview, 2);
                Assert.Contains("/3,", Looks(2)); // the idea picture
                Redesign(preview, "Original Slide");
                // Compares each shape's type, left, width and text, so moved, resized or rewritten
                // shapes all show as differences.
                Func<Microsoft.Office.Interop.PowerPoint.Slide, string> shapes = s => string.Join("|", s.Shapes.Cast<Microsoft.Office.Interop.PowerPoint.Shape>().Select(x => x.Type + "," + x.Left + "," + x.Width + "," + x.TextFrame.TextRange.Text));
                Assert.Equal(shapes(form._origPresentation.Slides[2]), shapes(N_EngineGlobals.NewPresentation._newPres.Slides[2]));
                // Original Slide can itself be undone.
                Assert.True(Command(preview, "Undo").Enabled);
                Assert.Empty(_boxes);
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void WrongPasswordOffersRepairRegistrationWhichClearsTheStoredUser()
        {
            MainForm form = Open("demo@example.com", "wrong");
            UCLogin login = form.Controls.Find("mainPanel", true).Single().Controls.OfType<UCLogin>().Single();
            // The register button appears after the failed login, and WaitFor polls until it is
            // visible.
            Button repair = WaitFor(() => Find<Button>(login, "buttonRegister").Visible ? Find<Button>(login, "buttonRegister") : null);
            Assert.Equal("Login Failed! Incorrect Username or Password", Find<TextBox>(login, "textBoxLogin").Text);
            Assert.Empty(_boxes);

            // Must set quitNow, close the window, show exactly one box titled Fixing Registration
            // and clear the stored username.
            Call(login, "buttonRegister_Click");
            Assert.True(login.quitNow);
            Assert.True(form.IsDisposed);
            Assert.Equal(new[] { "Fixing Registration" }, _boxes);
            Assert.Equal("", Stored("Username"));
        }

        [Fact]
        public void GuestRegistersThroughTheRegistrationPage()
        {
            // With this username the form reaches the registration page, which WaitFor polls for.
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
                // The stored password is protected under EP; unprotecting it and signing in shows
                // it matches the server account.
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
            // The two controls differ in index and in the first flag, which is true for the
            // premium picture.
            ControlReplacePicture premium = new ControlReplacePicture(0, thumb, "", true, false, (i, image) => picked.Add(i), () => upgrades++, com, _settings.DomainDirectory);
            ControlReplacePicture free = new ControlReplacePicture(1, thumb, "", false, false, (i, image) => picked.Add(i), () => upgrades++, com, _settings.DomainDirectory);

            // Clicking the premium picture shows one box titled Upgrade, and neither the pick
            // callback nor the upgrade callback runs.
            Call(premium, "pictureBox_Click");
            Assert.Equal(new[] { "Upgrade" }, _boxes);
            Assert.Empty(picked);
            Assert.Equal(0, upgrades);

            Call(free, "pictureBox_Click");
            // The free picture passes its own index to the pick callback.
            Assert.Equal(new[] { 1 }, picked);
        }

        [Fact]
        public void ExitAfterAnEnhanceClosesTheHiddenCopyOfTheDeck()
        {
            var app = Deck();
            MainForm form = Open("demo@example.com", "demo", true, app);
            try
            {
                Enhance(form);
                // Taken after Enhance; after Exit, this copy must no longer be among the app's
                // presentations.
                var copy = form._origPresentation;
                form.buttonCancel_Click(null, null);
                // Cancel opens the stop question, and its Yes handler closes the window.
                Call(Application.OpenForms.OfType<FormStopVelleTec>().Single(), "buttonYes_Click");
                Assert.True(form.IsDisposed);
                Assert.DoesNotContain(copy, app.Presentations.Cast<Microsoft.Office.Interop.PowerPoint.Presentation>());
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void CancelOpensOneExitQuestionAndYesClosesTheWindow()
        {
            MainForm form = Open("demo@example.com", "wrong");
            // A second Cancel must not open another question, so Single finds exactly one.
            form.buttonCancel_Click(null, null);
            form.buttonCancel_Click(null, null);
            FormStopVelleTec question = Application.OpenForms.OfType<FormStopVelleTec>().Single();
            Assert.False(form.IsDisposed);

            Call(question, "buttonYes_Click");
            Assert.True(form.IsDisposed);
            // The static _isOpen flag is cleared once Yes has closed the window, so a later Cancel
            // can ask again.
            Assert.False(FormStopVelleTec._isOpen);
        }
    }
}
