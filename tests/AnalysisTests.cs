/*
 * Runs the enhancement pipeline (Extractor, Cleaner, Normalizer, then Analyzer) on a deck built
 * with the OpenXml SDK, and runs single rules on small presentations built in code. The fixture
 * installs the dictionaries into a temporary folder once for the class and points EngineSettings
 * at it. MakeDeck saves a blank presentation through Application, then writes four slides into the
 * package, using Sp and Pic to build shape XML from positions in points. Each test clears
 * ExtraGlobals._stopEnhance before the engine runs.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Interop.PowerPoint;
using N_Cleaner;
using N_EngineGlobals;
using N_Extractor;
using N_HunposHelper;
using N_Normalizer;
using N_Analyzer;
using N_Presentation;
using N_WordNetHelper;
using Xunit;
using P = DocumentFormat.OpenXml.Presentation;

namespace DraviMex.Tests
{
    /// <summary>InstallDir/Dic-Eng filled by the stand-ins' install script; the engine's folders point there.</summary>
    public class DicEngFixture
    {
        /// <summary>
        /// A unique folder per fixture; the dictionaries, the deck and temporary files all go here.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "analysis-" + Guid.NewGuid().ToString("N"));

        public DicEngFixture()
        {
            Directory.CreateDirectory(Dir);
            // Found relative to the build output folder, four levels up, then into stubs.
            string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/install-dic.sh"));
            // Both arguments are quoted so paths with spaces survive; a non-zero exit fails the
            // fixture and so every test of the class.
            var install = Process.Start(new ProcessStartInfo("sh", "\"" + script + "\" \"" + Dir + "\"") { UseShellExecute = false });
            install.WaitForExit();
            Assert.Equal(0, install.ExitCode);
            // As ClientSettingsClass names them from InstallDir.
            EngineSettings.WordNetDirectory = EngineSettings.HunposDirectory = Dir + @"\Dic-Eng\";
            EngineSettings.TempDirectory = Dir + "/";
        }
    }

    public class AnalysisTests : IClassFixture<DicEngFixture>
    {
        readonly DicEngFixture _fx;
        public AnalysisTests(DicEngFixture fx) { _fx = fx; }

        static string Sp(int id, string ph, float x, float y, float w, float h, params string[] paras)
        {
            // 12700 EMU per point, e.g. x = 60 gives 762000. The idx equals the shape id, and each
            // paragraph is one 24 pt run (sz is in hundredths).
            Func<float, long> emu = v => (long)(v * 12700);
            return "<p:sp><p:nvSpPr><p:cNvPr id=\"" + id + "\" name=\"S" + id + "\"/><p:cNvSpPr/><p:nvPr><p:ph type=\"" + ph + "\" idx=\"" + id + "\"/></p:nvPr></p:nvSpPr>"
                + "<p:spPr><a:xfrm><a:off x=\"" + emu(x) + "\" y=\"" + emu(y) + "\"/><a:ext cx=\"" + emu(w) + "\" cy=\"" + emu(h) + "\"/></a:xfrm></p:spPr><p:txBody><a:bodyPr/>"
                + string.Concat(paras.Select(t => "<a:p><a:r><a:rPr lang=\"en-US\" sz=\"2400\"/><a:t>" + t + "</a:t></a:r></a:p>")) + "</p:txBody></p:sp>";
        }

        static string Pic(int id, string rel, float x, float y)
        {
            // A fixed size of 1016000 × 635000 EMU, i.e. 80 × 50 points. The rel id must match an
            // image part added to the same slide.
            return "<p:pic><p:nvPicPr><p:cNvPr id=\"" + id + "\" name=\"P" + id + "\"/><p:cNvPicPr/><p:nvPr/></p:nvPicPr><p:blipFill><a:blip r:embed=\"" + rel + "\"/></p:blipFill>"
                + "<p:spPr><a:xfrm><a:off x=\"" + (long)(x * 12700) + "\" y=\"" + (long)(y * 12700) + "\"/><a:ext cx=\"1016000\" cy=\"635000\"/></a:xfrm></p:spPr></p:pic>";
        }

        /// <summary>
        /// A blank deck saved by the Office stand-in, given four slides: a title slide, a title with
        /// bullets in two boxes one under the other, a picture slide and a closing bullet slide; a
        /// logo sits in the same corner of every slide.
        /// </summary>
        string MakeDeck()
        {
            string path = Path.Combine(_fx.Dir, "deck.pptx");
            // Saving an empty presentation first gives the package the master and layouts the
            // slides below are linked to.
            new Application().Presentations.Add().SaveAs(path);
            string[] trees =
            {
                Sp(2, "ctrTitle", 60, 150, 600, 90, "Cloud Servers") + Sp(3, "subTitle", 60, 260, 600, 60, "Servers and storage for the company"),
                Sp(2, "title", 36, 20, 648, 80, "Server plans") + Sp(3, "body", 36, 120, 500, 120, "Servers run the applications", "Servers keep the data")
                    + Sp(4, "body", 36, 300, 500, 120, "Storage grows with the servers", "Storage costs money"),
                Sp(2, "title", 36, 20, 648, 80, "Our data center") + Pic(3, "rPhoto", 200, 150),
                Sp(2, "title", 36, 20, 648, 80, "Storage plans") + Sp(3, "body", 36, 120, 648, 200, "Storage for the servers", "A backup of the data"),
            };
            using (var doc = PresentationDocument.Open(path, true))
            {
                var pp = doc.PresentationPart;
                // Every slide uses the first layout of the first master.
                var layout = pp.SlideMasterParts.First().SlideLayoutParts.First();
                var ids = new P.SlideIdList();
                for (int i = 0; i < trees.Length; i++)
                {
                    var slide = pp.AddNewPart<SlidePart>();
                    slide.AddPart(layout);
                    // Each slide gets its own logo part with identical red pixels, which lets
                    // extraction share one file and lets the Cleaner count the repeat.
                    Png(slide.AddImagePart(ImagePartType.Png, "rLogo"), Color.Red);
                    // Only the third slide (i == 2) has the photo its tree refers to.
                    if (i == 2) Png(slide.AddImagePart(ImagePartType.Png, "rPhoto"), Color.Blue);
                    // The stream is replaced with raw slide XML; the three namespace prefixes used
                    // by Sp and Pic are declared on the root.
                    using (var w = new StreamWriter(slide.GetStream(FileMode.Create)))
                        w.Write("<p:sld xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\" xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\">"
                            + "<p:cSld><p:spTree><p:nvGrpSpPr><p:cNvPr id=\"1\" name=\"\"/><p:cNvGrpSpPr/><p:nvPr/></p:nvGrpSpPr><p:grpSpPr/>"
                            + trees[i] + Pic(9, "rLogo", 620, 480) + "</p:spTree></p:cSld></p:sld>");
                    // PresentationML slide ids start at 256.
                    ids.Append(new P.SlideId { Id = (uint)(256 + i), RelationshipId = pp.GetIdOfPart(slide) });
                }
                // The schema puts the slide id list right after the master id list.
                pp.Presentation.InsertAfter(ids, pp.Presentation.SlideMasterIdList);
                pp.Presentation.Save();
            }
            return path;
        }

        static void Png(ImagePart part, Color color)
        {
            // 40 × 25 pixels; the extracted picture's _origWidth is checked against 40.
            using (var bmp = new Bitmap(40, 25))
            using (var s = part.GetStream(FileMode.Create))
            {
                using (var g = Graphics.FromImage(bmp)) g.Clear(color);
                bmp.Save(s, ImageFormat.Png);
            }
        }

        [Fact]
        public void EnhanceRunExtractsCleansAndNormalizesADeck()
        {
            string path = MakeDeck();
            var deck = new Application().Presentations.Open(path);
            N_ExtraGlobals.ExtraGlobals._stopEnhance = false; // as the Engine starts a run
            Pr_Presentation pres = new Extractor(deck, false, null, "deck.pptx", _fx.Dir).extract(true, false);

            Assert.Equal(4, pres._pSlides.Count);
            Assert.Equal("Cloud Servers", ((Pr_CenterTitle)pres._pSlides[0]._pObjects.First(o => o is Pr_CenterTitle)).Text.getJoinedParagraphs().getText());
            var bullets = pres._pSlides[1]._pObjects.OfType<Pr_TextBox>().ToList();
            Assert.Equal(2, bullets.Count);
            Assert.True(bullets[0]._text.hasBulletSign());
            // The logo and the photo, each extracted once; the logo on all four slides shares one file.
            var pictures = pres._pSlides.SelectMany(s => s._pObjects.OfType<Pr_Picture>()).ToList();
            // Four logos plus one photo.
            Assert.Equal(5, pictures.Count);
            Assert.Equal(2, pictures.Select(p => p._filename).Distinct().Count());
            Assert.Equal(40, pictures[0]._origWidth);

            new Cleaner().clean(pres);
            // After cleaning, only the photo remains; each slide instead carries a message about
            // the repeated logo.
            Assert.Single(pres._pSlides.SelectMany(s => s._pObjects.OfType<Pr_Picture>()));
            Assert.All(pres._pSlides, s => Assert.Contains(s._slideMessages._messages, m => m._message.Contains("repeats in 4 Slides")));

            new Normalizer(true).Normalize(pres);
            // The two bullet boxes at one X become one vertical list.
            var list = pres._pSlides[1]._pObjects.OfType<Pr_TextBox>().Single();
            Assert.Equal(N_Design.DeTa_SmartArt.SmartArtGroups.VerticalList, list._designInfo.SmartArtGroup);
            // Two paragraphs from each of the two boxes.
            Assert.Equal(4, list._text._pParagraphs.Count);
            // A title with one bullet box stays so: Title_CTitle only gives a centre title its subtitle.
            Assert.Single(pres._pSlides[3]._pObjects.OfType<Pr_TextBox>());

            // The database is given no communication service; its folders are the fixture folder.
            new Analyzer(new N_Database.Database(null, _fx.Dir, _fx.Dir)).analyze(pres);
            var top = pres._analysisInfo._keywordHistogram.sortedHistogram().Take(3).Select(k => k._word).ToList();
            // "server" leads the keyword counts across the slides, and WordNet's hypernym chain
            // for it contains "computer".
            Assert.Equal("server", top[0]);
            Assert.Contains("storage", top);
            Assert.Contains("computer", pres._analysisInfo._dbHypernymMapNouns["server"]);
            Assert.Contains(pres._analysisInfo._hyperHistogram.getKeywords(), k => k._word == "computer");
        }

        [Fact]
        public void AWordFoundTwiceInAParagraphCountsTwo()
        {
            var paragraph = new Pr_Paragraph(1) { _pRuns = { new Pr_Run("A team helps another team") } };
            var box = new Pr_TextBox(5, 30, 36, 648, 60);
            box._text._pParagraphs.Add(paragraph);
            var pres = new Pr_Presentation();
            pres._pSlides.Add(new Pr_Slide { _slideIndex = 1, _pObjects = { box } });
            N_ExtraGlobals.ExtraGlobals._stopEnhance = false;
            new Analyzer(new N_Database.Database(null, _fx.Dir, _fx.Dir)).analyze(pres);
            // Both occurrences of "team" in one paragraph count for the noun.
            Assert.Equal(2, paragraph._analysisInfo._keywords._keywords.getValue("team", POS.NOUN));
        }

        [Fact]
        public void TextboxToTitleLeavesABulletedTopBox()
        {
            var slide = new Pr_Slide { _slideIndex = 2 };
            // Arguments are id, top, left, width, height, as the box helper below shows.
            var box = new Pr_TextBox(5, 30, 36, 648, 60);
            box._text._pParagraphs.Add(new Pr_Paragraph(1) { _bulletType = BulletSignType.UNNUMBERED, _pRuns = { new Pr_Run("Servers") } });
            slide._pObjects.Add(box);

            // A bulleted top box is left as it is and Execute reports false; without the bullet it
            // becomes a Pr_Title.
            Assert.False(new TextboxToTitle().Execute(slide));
            Assert.Same(box, slide._pObjects.Single());

            box._text._pParagraphs[0]._bulletType = BulletSignType.NONE;
            Assert.True(new TextboxToTitle().Execute(slide));
            Assert.IsType<Pr_Title>(slide._pObjects.Single());
        }

        [Fact]
        public void AComparisonIsMadeOnlyWhenEveryColumnHasAHeadingAndABody()
        {
            Func<int, float, float, string, Pr_TextBox> box = (id, top, left, text) =>
            {
                var b = new Pr_TextBox(id, top, left, 250, 80);
                b._text._pParagraphs.Add(new Pr_Paragraph(1) { _pRuns = { new Pr_Run(text) } });
                return b;
            };
            // The second column's two boxes share a Top, so neither is its heading; on the second slide it has one.
            var body = box(6, 200, 60, "Fast servers");
            var matched = box(8, 200, 60, "Fast servers");
            var pres = new Pr_Presentation();
            pres._pSlides.Add(new Pr_Slide { _slideIndex = 1, _pObjects = { box(5, 100, 60, "Cloud"), body, box(7, 100, 400, "Storage"), box(8, 100, 420, "Cheap disks") } });
            pres._pSlides.Add(new Pr_Slide { _slideIndex = 1, _pObjects = { box(5, 100, 60, "Cloud"), matched, box(7, 100, 400, "Storage"), box(6, 200, 420, "Cheap disks") } });
            new Normalizer(true).Normalize(pres);
            // On the first slide no comparison is made, so the body keeps level 1. On the second,
            // the body goes under its heading at level 2 and the boxes become one horizontal list.
            Assert.Equal(1, body._text._pParagraphs.Single()._bulletLevel);
            Assert.Equal(2, matched._text._pParagraphs.Single()._bulletLevel);
            Assert.Equal(N_Design.DeTa_SmartArt.SmartArtGroups.HorizontalList, pres._pSlides[1]._pObjects.OfType<Pr_TextBox>().Single()._designInfo.SmartArtGroup);
        }
    }
}
