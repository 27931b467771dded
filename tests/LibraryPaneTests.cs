/*
 * Drives the library pane end to end. Each test signs in through the shared ServerFixture and
 * builds a VBLibraryGUI inside a real Form with a VBLibrary controller. It then works the pane
 * through its named child controls and context menus, while Pump runs the message loop until a
 * condition holds. Images are added through LibraryDB or the EditBasic dialog. Because the server
 * scales thumbnails to 100 on the longer side, results are told apart by the thumbnail sizes of
 * the visible slots. Each VBLibrary is kept in _panes so Dispose can call closing on it, and decks
 * come from OneSlideDeck.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ClientComServices;
using ClientUtilities;
using LanbeTor;
using N_Database;
using WeldeTec;
using Xunit;
using DocumentFormat.OpenXml.Packaging;
using P = DocumentFormat.OpenXml.Presentation;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace DraviMex.Tests
{
    /// <summary>The library pane (VBLibraryGUI driven by VBLibrary) against the server stand-in, hosted in a form under Xvfb.</summary>
    [Collection("Forms")]
    public class LibraryPaneTests : IClassFixture<ServerFixture>, IDisposable
    {
        private readonly ServerFixture _server;
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test writes into its own
        /// folder. The trailing separator allows plain concatenation in MakePng and OneSlideDeck.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "library_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public LibraryPaneTests(ServerFixture server)
        {
            _server = server;
            Directory.CreateDirectory(_dir);
        }

        /// <summary>
        /// A test may close the last pane itself, as the failed-login test does, so closing can
        /// reach that pane a second time here.
        /// </summary>
        private readonly System.Collections.Generic.List<VBLibrary> _panes = new System.Collections.Generic.List<VBLibrary>();

        /// <summary>Closes the panes as the ribbon does when one is hidden (their download threads stop).</summary>
        public void Dispose()
        {
            _panes.ForEach(pane => pane.closing());
        }

        /// <summary>
        /// Checks the condition first, so a condition that already holds returns at once. Otherwise
        /// it runs DoEvents every 20 ms so pane events get handled on this thread, and it fails the
        /// test after 60 seconds.
        /// </summary>
        private static void Pump(Func<bool> until)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!until())
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(20);
                Assert.True(watch.ElapsedMilliseconds < 60000, "timed out");
            }
        }

        /// <summary>The program's own settings and folders (TempHome), for a user of the server.</summary>
        internal static Settings ProgramSettings(ServerFixture server, string user, string password)
        {
            // Only the credentials and the server URI change; the folders stay those from
            // TempHome, so the pane's local database and temp files live there.
            Settings settings = TempHome.Folders();
            settings.Username = user;
            settings.Password = password;
            settings.ComServiceURI = server.ComUri;
            return settings;
        }

        /// <summary>Opens a pane as the ribbon does, for a signed-in session, and waits until it shows thumbnails or a message.</summary>
        private VBLibraryGUI OpenPane(ClientComService com, Settings settings, VBLibrary.LIBRARY_TYPE type, PowerPoint.Application app)
        {
            VBLibraryGUI gui = new VBLibraryGUI(() => { }, () => { }, type, "", () => { });
            Form form = new Form { ClientSize = new Size(286, 520) };
            form.Controls.Add(gui);
            form.Show();
            // The controller is recorded before any wait, so Dispose still closes it when a Pump
            // below times out.
            _panes.Add(new VBLibrary(gui, app, settings, com, new Database(com, settings.LocalDBDirectory, settings.TempDirectory), type));
            Label message = (Label)Find(gui, "labelMessage");
            // Ends when any slot is visible, or when the message panel shows a text that does not
            // start with Retrieving or Connecting; those two prefixes mean loading is still under
            // way.
            Pump(() => Slots(gui).Any(s => s.Visible) || Find(gui, "panelMessage").Visible && !message.Text.StartsWith("Retrieving") && !message.Text.StartsWith("Connecting"));
            // The first page is loaded before anything else is asked (the thumbnails are 100 on their longer side).
            Pump(() => Thumbs(gui).All(t => Math.Max(t.Width, t.Height) == 100));
            return gui;
        }

        private static Control Find(Control parent, string name)
        {
            // Searches all descendants; Single throws when the name matches no control or several.
            return parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Callers that check thumbnails afterwards wait for them with Pump.
        /// </summary>
        private static void Search(VBLibraryGUI gui, string text)
        {
            ((TextBox)Find(gui, "textBoxSearch")).Text = text;
            ((Button)Find(gui, "buttonSearch")).PerformClick();
        }

        private static singlePicControl[] Slots(VBLibraryGUI gui)
        {
            // Slots are named singlePicControl0 up to getNumControls minus one; hidden ones are
            // included, so callers filter on Visible.
            return Enumerable.Range(0, gui.getNumControls()).Select(i => (singlePicControl)Find(gui, "singlePicControl" + i)).ToArray();
        }

        /// <summary>Thumbnail sizes of the visible slots once all are loaded (the server makes them 100 on the longer side).</summary>
        private static Size[] Thumbs(VBLibraryGUI gui)
        {
            // Keeps slot order, so index 0 is the first listed item.
            return Slots(gui).Where(s => s.Visible).Select(s => ((PictureBox)Find(s, "pictureBox")).Image.Size).ToArray();
        }

        /// <summary>
        /// A blank PNG of the given size. Only its dimensions matter, since every check looks at
        /// the scaled thumbnail size.
        /// </summary>
        private string MakePng(string name, int width, int height)
        {
            string file = _dir + name;
            using (Bitmap bitmap = new Bitmap(width, height))
                bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            return file;
        }

        /// <summary>Adds an image to the user's private library through LibraryDB, as the add dialog does.</summary>
        private static void AddImage(ClientComService com, string file, string keyword)
        {
            // A LibraryDB for the user's private library; only its upload path is used here.
            LibraryDB lib = new LibraryDB(com, new Database(com, "", ""), LibraryDB.TypeOfLibrary.MY_LIBRARY);
            ImageInfo added = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // The callback stores the returned ImageInfo and signals the event, so the test can
            // block until the upload has finished.
            lib._uploadDone = info => { added = info; done.Set(); };
            // The actual pixel size of the file is sent as Width and Height.
            Size size = Image.FromFile(file).Size;
            Assert.True(lib.AddToDatabase(new ImageInfo { Name = keyword, Filename = file, Path = "", Active = true, Width = size.Width, Height = size.Height,
                DomainID = com.GetUserDomainID(), UserID = com.GetUserId(), ImageType = "image", Contrast = "Natural", Source = "",
                Keywords = new[] { new ImageInfoKeyword { Word = keyword, Weight = 3, Pos = "Noun" } } }));
            // AddToDatabase must return true, and the upload callback must then arrive within 30
            // seconds.
            Assert.True(done.WaitOne(30000));
            Assert.NotNull(added);
        }

        /// <summary>A deck of one empty slide, opened in the Office stand-in.</summary>
        private PowerPoint.Application OneSlideDeck()
        {
            string path = _dir + "deck.pptx";
            // An empty presentation is first saved through the PowerPoint API; the Open XML SDK
            // then adds one slide to that file.
            new PowerPoint.Application().Presentations.Add().SaveAs(path);
            using (PresentationDocument doc = PresentationDocument.Open(path, true))
            {
                PresentationPart pp = doc.PresentationPart;
                SlidePart slide = pp.AddNewPart<SlidePart>();
                // A slide part needs a layout relationship; it takes the first layout of the first
                // master.
                slide.AddPart(pp.SlideMasterParts.First().SlideLayoutParts.First());
                // Minimal slide XML: an empty shape tree holding only the required group-shape
                // properties.
                using (StreamWriter w = new StreamWriter(slide.GetStream(FileMode.Create)))
                    w.Write("<p:sld xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\"><p:cSld><p:spTree>"
                        + "<p:nvGrpSpPr><p:cNvPr id=\"1\" name=\"\"/><p:cNvGrpSpPr/><p:nvPr/></p:nvGrpSpPr><p:grpSpPr/></p:spTree></p:cSld></p:sld>");
                // The slide id list is placed right after the master id list, where PresentationML
                // orders it, and 256 is the lowest id the schema allows for a slide.
                pp.Presentation.InsertAfter(new P.SlideIdList(new P.SlideId { Id = 256, RelationshipId = pp.GetIdOfPart(slide) }), pp.Presentation.SlideMasterIdList);
                pp.Presentation.Save();
            }
            // A fresh Application opens the edited file, so the pane sees a deck with one empty
            // slide.
            PowerPoint.Application app = new PowerPoint.Application();
            app.Presentations.Open(path);
            return app;
        }

        [Fact]
        public void MyImagesListsTheUsersImagesSearchPutsTheMatchFirstAndInsertAddsAPicture()
        {
            bool ok;
            ClientComService com = _server.Login("paid@example.com", "paid", out ok);
            // Opposite aspect ratios give thumbnails of 100x50 and 50x100, so each image is
            // recognised by its size alone.
            AddImage(com, MakePng("harbor.png", 40, 20), "harbor");
            AddImage(com, MakePng("mountain.png", 20, 40), "mountain");
            PowerPoint.Application app = OneSlideDeck();
            VBLibraryGUI gui = OpenPane(com, ProgramSettings(_server, "paid@example.com", "paid"), VBLibrary.LIBRARY_TYPE.MY_LIBRARY, app);

            Pump(() => Thumbs(gui).Contains(new Size(100, 50)) && Thumbs(gui).Contains(new Size(50, 100)));

            // A search with no match must bring up the message panel before the next search is
            // made.
            Search(gui, "zebra");
            Pump(() => Find(gui, "panelMessage").Visible);
            Search(gui, "mountain");
            // The 20x40 mountain image scales to 50x100. It must be the only item listed, and the
            // message panel must be hidden again.
            Pump(() => Thumbs(gui).Length > 0 && Thumbs(gui)[0] == new Size(50, 100));
            Assert.Single(Thumbs(gui));
            Assert.False(Find(gui, "panelMessage").Visible);

            // Insert from the first slot's menu must add exactly one shape, a picture, to slide 1,
            // which started empty.
            Slots(gui)[0].ContextMenuStrip.Items["menuInsert"].PerformClick();
            PowerPoint.Shapes shapes = app.ActivePresentation.Slides[1].Shapes;
            Pump(() => shapes.Count == 1);
            Assert.Equal(Microsoft.Office.Core.MsoShapeType.msoPicture, shapes[1].Type);
        }

        [Fact]
        public void AnImageSavedThroughEditBasicIsListedAfterTheNextRead()
        {
            bool ok;
            ClientComService com = _server.Login("paid@example.com", "paid", out ok);
            // Shown modelessly, so the test can fill the fields and press Save directly.
            EditBasic dlg = new EditBasic(com, new Database(com, "", ""), LibraryDB.TypeOfLibrary.MY_LIBRARY);
            dlg.setAddImage(MakePng("tower.png", 10, 40));
            dlg.Show();
            ((TextBox)Find(dlg, "textBoxKeywords")).Text = "tower, old town";
            ((Button)Find(dlg, "buttonSave")).PerformClick();
            // Pump waits until Save sets DialogResult to OK.
            Pump(() => dlg.DialogResult == DialogResult.OK);
            ImageInfo added = dlg.GetNewImagesInfo().Single();
            // The comma-separated text becomes two keywords, one of them a two-word phrase with
            // its surrounding space removed.
            Assert.Equal(new[] { "tower", "old town" }, added.Keywords.Select(k => k.Word));
            Assert.Equal(com.GetUserId(), added.UserID);

            // A new pane reads the library afresh, so the saved image has to come from the server.
            VBLibraryGUI gui = OpenPane(com, ProgramSettings(_server, "paid@example.com", "paid"), VBLibrary.LIBRARY_TYPE.MY_LIBRARY, OneSlideDeck());
            Search(gui, "tower");
            // 10x40 scales to 25x100, so one 25x100 thumbnail proves the pane listed the tower
            // image.
            Pump(() => Thumbs(gui).Length == 1 && Thumbs(gui)[0] == new Size(25, 100));
        }

        [Fact]
        public void DeletingAnImageRemovesItFromThePaneAndTheLibrary()
        {
            bool ok;
            ClientComService com = _server.Login("paid@example.com", "paid", out ok);
            AddImage(com, MakePng("lighthouse.png", 40, 30), "lighthouse");
            Settings settings = ProgramSettings(_server, "paid@example.com", "paid");
            VBLibraryGUI gui = OpenPane(com, settings, VBLibrary.LIBRARY_TYPE.MY_LIBRARY, OneSlideDeck());
            Search(gui, "lighthouse");
            // 40x30 scales to 100x75.
            Pump(() => Thumbs(gui).Length == 1 && Thumbs(gui)[0] == new Size(100, 75));

            // The delete asks "Delete?" first: a timer answers Yes.
            System.Windows.Forms.Timer yes = new System.Windows.Forms.Timer { Interval = 200 };
            yes.Tick += (s, e) =>
            {
                foreach (Form open in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
                    foreach (Button button in open.Controls.OfType<Button>().Where(b => b.Text.Replace("&", "") == "Yes"))
                        button.PerformClick();
            };
            yes.Start();
            // The click blocks in the modal question until the timer presses Yes, so the timer is
            // started before it and stopped after it returns.
            Slots(gui)[0].ContextMenuStrip.Items["menuDelete"].PerformClick();
            yes.Stop();
            // The slot disappears by the time the click returns, with no waiting.
            Assert.Empty(Thumbs(gui));

            // A separate Database reads the same local folders, to check that the stored library
            // lost the image and not just the pane.
            Database fresh = new Database(com, settings.LocalDBDirectory, settings.TempDirectory);
            ManualResetEvent read = new ManualResetEvent(false);
            fresh._dbDoneReadingEvent += () => read.Set();
            // The done-reading event is awaited only when ReadDatabase returns true; the status
            // check below applies either way.
            if (fresh.ReadDatabase())
                Assert.True(read.WaitOne(30000));
            Assert.Equal(Database.DBStatus.OK, fresh.GetStatus());
            Assert.DoesNotContain(fresh._imagesList, i => i._imageName == "lighthouse");
        }

        [Fact]
        public void APaneClosedAfterAFailedLoginLeavesTheNextSignInToTheNewPane()
        {
            // As the ribbon does: one session; the first pane's login fails, the pane closes, My Account signs in.
            ClientComService com = new ClientComService();
            Settings settings = ProgramSettings(_server, "demo@example.com", "wrong");
            Label closed = (Label)Find(OpenPane(com, settings, VBLibrary.LIBRARY_TYPE.SLIDE_GALLERY, OneSlideDeck()), "labelMessage");
            // Kept so that later the closed pane can be shown never to have updated.
            string failed = closed.Text;
            _panes.Last().closing();
            bool ok;
            // Signs in on the same ClientComService object that the closed pane used.
            _server.Login("demo@example.com", "demo", out ok, com);
            VBLibraryGUI gui = OpenPane(com, settings, VBLibrary.LIBRARY_TYPE.SLIDE_GALLERY, OneSlideDeck());
            // The new pane must show thumbnails after the successful sign-in.
            Assert.Contains(Slots(gui), s => s.Visible);
            // The closed pane read nothing: it still shows its failed login.
            Assert.Equal(failed, closed.Text);
        }

        [Fact]
        public void AGuestWithoutTheGalleryPrivilegeIsAskedToRegisterInsteadOfThumbnails()
        {
            bool ok;
            // The login itself must succeed; the pane should still show the register button and no
            // thumbnails.
            ClientComService com = _server.Login("[track9]", "", out ok);
            Assert.True(ok);
            VBLibraryGUI gui = OpenPane(com, ProgramSettings(_server, "[track9]", ""), VBLibrary.LIBRARY_TYPE.IMAGE_GALLERY, OneSlideDeck());
            Assert.True(Find(gui, "buttonRegister").Visible);
            Assert.DoesNotContain(Slots(gui), s => s.Visible);
        }

        [Fact]
        public void NextReachesThePageWithTheLastItem()
        {
            bool ok;
            ClientComService com = _server.Login("paid@example.com", "paid", out ok);
            // Twenty-one identical 10x10 images, all with the keyword page; each thumbnail becomes
            // 100x100.
            for (int i = 0; i < 21; i++)
                AddImage(com, MakePng("page" + i + ".png", 10, 10), "page");
            VBLibraryGUI gui = OpenPane(com, ProgramSettings(_server, "paid@example.com", "paid"), VBLibrary.LIBRARY_TYPE.MY_LIBRARY, OneSlideDeck());
            Search(gui, "page");
            ((Button)Find(gui, "buttonNext")).PerformClick();
            // Whole rows: the page starts at item 4 and ends with the last, item 20.
            Assert.Equal(Enumerable.Range(4, 17), Slots(gui).Where(s => s.Visible).Select(s => s.GlobalIndex));
            // The thumbnails of the second page load after the page change.
            Pump(() => Thumbs(gui).All(t => t == new Size(100, 100)));
        }

        [Fact]
        public void ASlideGallerySlideIsInsertedAfterTheCurrentSlide()
        {
            bool ok;
            ClientComService com = _server.Login("demo@example.com", "demo", out ok);
            PowerPoint.Application app = OneSlideDeck();
            VBLibraryGUI gui = OpenPane(com, ProgramSettings(_server, "demo@example.com", "demo"), VBLibrary.LIBRARY_TYPE.SLIDE_GALLERY, app);
            // Inserting the first gallery slide must add a second slide whose first shape holds
            // the text Agenda.
            Slots(gui)[0].ContextMenuStrip.Items["menuInsert"].PerformClick();
            PowerPoint.Slides slides = app.ActivePresentation.Slides;
            Pump(() => slides.Count == 2);
            Assert.Equal("Agenda", slides[2].Shapes[1].TextFrame.TextRange.Text);
        }

        [Fact]
        public void AnImageAddedToAPrivateLibraryThatOpenedEmptyIsShown()
        {
            // A server of its own: the paying user's library is empty there.
            using (ServerFixture server = new ServerFixture())
            {
                bool ok;
                ClientComService com = server.Login("paid@example.com", "paid", out ok);
                VBLibraryGUI gui = OpenPane(com, ProgramSettings(server, "paid@example.com", "paid"), VBLibrary.LIBRARY_TYPE.MY_LIBRARY, OneSlideDeck());
                // The pane opens with no thumbnails.
                Assert.Empty(Thumbs(gui));
                // The add dialog is modal: a timer types the keywords and saves once.
                System.Windows.Forms.Timer save = new System.Windows.Forms.Timer { Interval = 200 };
                save.Tick += (s, e) =>
                {
                    foreach (EditBasic dlg in System.Windows.Forms.Application.OpenForms.OfType<EditBasic>().Where(d => d.Visible))
                    {
                        // Stopped before filling in the dialog, so the keywords are typed and Save
                        // pressed only once, even if the dialog stays open for further ticks.
                        save.Stop();
                        ((TextBox)Find(dlg, "textBoxKeywords")).Text = "kite";
                        ((Button)Find(dlg, "buttonSave")).PerformClick();
                    }
                };
                save.Start();
                // Blocks while the add dialog is open; the timer does its work from the message
                // loop the dialog runs.
                _panes.Last().AddImage(MakePng("kite.png", 20, 40));
                // The only thumbnail must be the 20x40 kite, scaled to 50x100.
                Pump(() => Thumbs(gui).SequenceEqual(new[] { new Size(50, 100) }));
            }
        }
    }
}
