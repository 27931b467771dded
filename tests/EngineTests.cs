/*
 * Runs full enhance passes through Engine against Server.exe and its shipped library, with the
 * globals set as MainForm sets them. The constructor logs in, points EngineSettings at temp
 * folders from TempHome and reads the Database. It also resets the static GUIparams and
 * NewPresentation._newPres, which keep their values between tests in the one process. MakeDeck
 * writes a three-slide deck with the Open XML SDK and opens it in PowerPoint. Run starts engineer
 * with callbacks that create, open and close the output presentation, then waits for the
 * completion callback. The tests cover a full build, a stop while building, and a redesign of one
 * slide of an earlier result.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using ClientComServices;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Interop.PowerPoint;
using N_Database;
using N_Engine;
using N_EngineGlobals;
using Xunit;
using P = DocumentFormat.OpenXml.Presentation;

namespace DraviMex.Tests
{
    /// <summary>Enhance runs through the Engine against the server stand-in and its shipped library, set up as MainForm does.</summary>
    public class EngineTests : IClassFixture<ServerFixture>, IClassFixture<DicEngFixture>
    {
        /// <summary>
        /// One PowerPoint Application holds the source deck and every output presentation the
        /// callbacks create for this test instance.
        /// </summary>
        readonly Application _app = new Application();
        /// <summary>
        /// _done is set by the completion callback and reset before each run; _aborted is set by
        /// the abort callback handed to Engine.
        /// </summary>
        readonly ManualResetEvent _done = new ManualResetEvent(false), _aborted = new ManualResetEvent(false);
        /// <summary>
        /// Both are filled by the completion callback: whether the run ended in an exception, and
        /// its message.
        /// </summary>
        bool _isException;
        string _errMessage;
        ClientComService _com;
        Database _db;

        public EngineTests(ServerFixture server, DicEngFixture dic)
        {
            _com = server.Login("demo@example.com", "demo", out _);
            ClientUtilities.Settings home = TempHome.Folders();
            EngineSettings.DomainDirectory = home.DomainDirectory; // as MainForm sets them
            EngineSettings.TempDirectory = home.TempDirectory;
            _db = new Database(_com, home.LocalDBDirectory, home.TempDirectory);
            var read = new ManualResetEvent(false);
            Assert.True(_db.ReadDatabase());
            // The database is fully read before any test runs, so the engine always works from a
            // loaded library.
            _db._dbDoneReadingEvent += () => read.Set();
            Assert.True(read.WaitOne(30000));
            // These statics are reset because an earlier test may have left an output
            // presentation, theme, redesign slide or option values in them.
            NewPresentation._newPres = null;
            GUIparams._newTheme = null;
            GUIparams._redesignSlideNum = -1;
            GUIparams._mood = 1;
            GUIparams._maintainImages = true;
            GUIparams._maintainTheme = false;
        }

        /// <summary>
        /// Each shape is a placeholder of the given type whose idx equals its id, placed id ×
        /// 1270000 EMU from the top, with every string as its own 24-point paragraph; for example
        /// id 3 sits at y 3810000.
        /// </summary>
        static string Sp(int id, string ph, string title, params string[] paras)
        {
            return "<p:sp><p:nvSpPr><p:cNvPr id=\"" + id + "\" name=\"S" + id + "\"/><p:cNvSpPr/><p:nvPr><p:ph type=\"" + ph + "\" idx=\"" + id + "\"/></p:nvPr></p:nvSpPr>"
                + "<p:spPr><a:xfrm><a:off x=\"457200\" y=\"" + id * 1270000 + "\"/><a:ext cx=\"8229600\" cy=\"1143000\"/></a:xfrm></p:spPr><p:txBody><a:bodyPr/>"
                + string.Concat(new[] { title }.Concat(paras).Select(t => "<a:p><a:r><a:rPr lang=\"en-US\" sz=\"2400\"/><a:t>" + t + "</a:t></a:r></a:p>")) + "</p:txBody></p:sp>";
        }

        /// <summary>A deck of a title slide and two title-and-bullets slides.</summary>
        Presentation MakeDeck()
        {
            string path = Path.Combine(EngineSettings.TempDirectory, "deck.pptx");
            _app.Presentations.Add().SaveAs(path);
            string[] trees =
            {
                Sp(2, "ctrTitle", "Cloud Servers") + Sp(3, "subTitle", "Servers for the company"),
                Sp(2, "title", "Server plans") + Sp(3, "body", "Servers run the applications", "Servers keep the data"),
                Sp(2, "title", "Storage plans") + Sp(3, "body", "Storage for the servers", "A backup of the data"),
            };
            using (var doc = PresentationDocument.Open(path, true))
            {
                var pp = doc.PresentationPart;
                var ids = new P.SlideIdList();
                // Slide ids start at 256, the lowest PresentationML allows, and rise by one per
                // slide in the order of trees.
                for (int i = 0; i < trees.Length; i++)
                {
                    var slide = pp.AddNewPart<SlidePart>();
                    slide.AddPart(pp.SlideMasterParts.First().SlideLayoutParts.First());
                    using (var w = new StreamWriter(slide.GetStream(FileMode.Create)))
                        w.Write("<p:sld xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\"><p:cSld><p:spTree>"
                            + "<p:nvGrpSpPr><p:cNvPr id=\"1\" name=\"\"/><p:cNvGrpSpPr/><p:nvPr/></p:nvGrpSpPr><p:grpSpPr/>" + trees[i] + "</p:spTree></p:cSld></p:sld>");
                    ids.Append(new P.SlideId { Id = (uint)(256 + i), RelationshipId = pp.GetIdOfPart(slide) });
                }
                // Inserted after the master id list, this list gives the deck its slide order.
                pp.Presentation.InsertAfter(ids, pp.Presentation.SlideMasterIdList);
                pp.Presentation.Save();
            }
            // The deck is opened through interop only after the SDK has saved and closed the
            // package.
            return _app.Presentations.Open(path);
        }

        Engine Run(Engine engine, Presentation deck, AnalysisEvent progress = null)
        {
            // Reset so a completion left over from an earlier run on the same engine cannot
            // satisfy this wait.
            _done.Reset();
            // The callbacks are progress, completion, create, open-file and close; the close
            // callback also clears _newPres, so a stopped run leaves it null.
            Assert.True(engine.engineer(progress ?? ((p, m) => { }), (ex, msg) => { _isException = ex; _errMessage = msg; _done.Set(); },
                () => NewPresentation._newPres = _app.Presentations.Add(Microsoft.Office.Core.MsoTriState.msoFalse),
                f => NewPresentation._newPres = _app.Presentations.Open(f, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoFalse),
                () => { if (NewPresentation._newPres != null) NewPresentation._newPres.Close(); NewPresentation._newPres = null; },
                _com, _db, deck, "deck.pptx", EngineSettings.TempDirectory));
            // The wait allows two minutes for a whole three-slide build against the server.
            Assert.True(_done.WaitOne(120000));
            return engine;
        }

        static string Text(Slide slide)
        {
            // Joins the text of every text shape on a slide with '|', so a source slide and its
            // rebuilt slide can be compared as one string.
            return string.Join("|", slide.Shapes.Cast<Shape>().Where(s => s.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue).Select(s => s.TextFrame.TextRange.Text));
        }

        [Fact]
        public void EnhanceBuildsOneLibrarySlidePerSlideWithItsTextThemeAndTags()
        {
            Presentation deck = MakeDeck();
            Run(new Engine(_app, () => _aborted.Set()), deck);
            Assert.False(_isException, _errMessage);
            Presentation pres = NewPresentation._newPres;
            // One output slide per deck slide, with the library's "Plain" theme and scheme and
            // style 1 recorded in presentation tags.
            Assert.Equal(3, pres.Slides.Count);
            Assert.Equal("Plain", pres.Designs[1].Name);
            Assert.Equal("1", pres.Tags["VBSchemeID"]);
            Assert.Equal("1", pres.Tags["VBStyleID"]);
            for (int i = 1; i <= 3; i++)
            {
                // The title slide must get layout 1 and the two bullet slides layout 2.
                Assert.Equal(i == 1 ? "1" : "2", pres.Slides[i].Tags["VBLAYOUTID"]);
                // TextRange.Text separates paragraphs with a carriage return; turning it into '|'
                // puts shape and paragraph breaks on the same footing so the texts compare
                // exactly.
                Assert.Equal(Text(deck.Slides[i]).Replace("\r", "|"), Text(pres.Slides[i]).Replace("\r", "|"));
            }
            // A run that completes normally must never call the abort callback.
            Assert.False(_aborted.WaitOne(0));
        }
    
        [Fact]
        public void StopWhileBuildingEndsInUserAbortWithNoNewPresentation()
        {
            Engine engine = new Engine(_app, () => _aborted.Set());
            // engine.stop is called from the progress callback on the first message containing
            // both "Building" and "(2/".
            Run(engine, MakeDeck(), (p, m) => { if (m.Contains("Building") && m.Contains("(2/")) engine.stop(); });
            Assert.True(_aborted.WaitOne(10000));
            Assert.True(_isException);
            // The stopped run leaves no output presentation and no enhance marked as in progress.
            Assert.Null(NewPresentation._newPres);
            Assert.False(engine._isDuringEnhance);
        }

        [Fact]
        public void RedesignOfOneSlideRebuildsOnlyThatSlide()
        {
            Presentation deck = MakeDeck();
            Engine engine = Run(new Engine(_app, () => _aborted.Set()), deck);
            Assert.False(_isException, _errMessage);
            // Slide ids are kept so rebuilt slides can be told from untouched ones, since a newly
            // added slide gets a new SlideID.
            int[] before = NewPresentation._newPres.Slides.Cast<Slide>().Select(s => s.SlideID).ToArray();
            GUIparams._pushedButton = Buttons.REDESIGN_SLIDE;
            GUIparams._redesignSlideNum = 2;
            // The same engine and deck are reused, now with the redesign button and slide 2 set in
            // GUIparams.
            Run(engine, deck);
            Assert.False(_isException, _errMessage);
            int[] after = NewPresentation._newPres.Slides.Cast<Slide>().Select(s => s.SlideID).ToArray();
            Assert.Equal(3, after.Length);
            // Slides 1 and 3 must keep their ids, while slide 2 gets a new id yet the same text as
            // the source slide.
            Assert.Equal(new[] { before[0], before[2] }, new[] { after[0], after[2] });
            Assert.NotEqual(before[1], after[1]);
            Assert.Equal(Text(deck.Slides[2]).Replace("\r", "|"), Text(NewPresentation._newPres.Slides[2]).Replace("\r", "|"));
        }
    }
}
