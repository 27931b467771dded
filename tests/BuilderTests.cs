/*
 * Exercises the builder's text writing in two ways. The first goes through the Open XML package:
 * the non-public replaceText is called by reflection on a slide made by LayoutCopy. The second
 * goes through the PowerPoint object model: buildTitleOM is called on a text box. LayoutCopy saves
 * a new presentation to a temp file, then uses the Open XML SDK to add exactly one slide whose
 * only text shape has id 3, the id the Open XML tests target. Para and Link build the model
 * paragraphs and click actions the builder consumes. Each Open XML test loads the copy with
 * loadDocument, captures the written slide and only then calls saveClose.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Interop.PowerPoint;
using N_Builder;
using N_EngineGlobals;
using N_Presentation;
using Xunit;
using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace DraviMex.Tests
{
    public class BuilderTests
    {
        /// <summary>A layout copy: one slide whose text box (id 3) holds a placeholder paragraph.</summary>
        static string LayoutCopy()
        {
            // A GUID in the name gives each call its own file, so no test reopens or overwrites
            // another test's copy.
            string path = Path.Combine(Path.GetTempPath(), "layout-" + System.Guid.NewGuid().ToString("N") + ".pptx");
            // The interop save yields a package with a master and layouts but no slides; the one
            // slide is then added by hand below.
            new Application().Presentations.Add().SaveAs(path);
            using (var doc = PresentationDocument.Open(path, true))
            {
                var pp = doc.PresentationPart;
                var slide = pp.AddNewPart<SlidePart>();
                // Linking the new slide part to the first layout of the first master gives it the
                // layout relationship a slide part requires.
                slide.AddPart(pp.SlideMasterParts.First().SlideLayoutParts.First());
                using (var w = new StreamWriter(slide.GetStream(FileMode.Create)))
                    w.Write("<p:sld xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\"><p:cSld><p:spTree>"
                        + "<p:nvGrpSpPr><p:cNvPr id=\"1\" name=\"\"/><p:cNvGrpSpPr/><p:nvPr/></p:nvGrpSpPr><p:grpSpPr/>"
                        + "<p:sp><p:nvSpPr><p:cNvPr id=\"3\" name=\"Body\"/><p:cNvSpPr/><p:nvPr/></p:nvSpPr><p:spPr/><p:txBody><a:bodyPr/><a:p><a:r><a:t>Text</a:t></a:r></a:p></p:txBody></p:sp>"
                        + "</p:spTree></p:cSld></p:sld>");
                // The slide only joins the deck once it is listed in a SlideIdList placed after
                // the master list; 256 is the lowest slide id PresentationML allows.
                pp.Presentation.InsertAfter(new P.SlideIdList(new P.SlideId { Id = 256, RelationshipId = pp.GetIdOfPart(slide) }), pp.Presentation.SlideMasterIdList);
                pp.Presentation.Save();
            }
            return path;
        }

        /// <summary>
        /// Builds a paragraph at the given level with one run of text, the two inputs whose written
        /// form the tests check.
        /// </summary>
        static Pr_Paragraph Para(int level, BulletSignType sign, string text)
        {
            var p = new Pr_Paragraph(level) { _bulletType = sign };
            p._pRuns.Add(new Pr_Run(text));
            return p;
        }

        [Fact]
        public void ReplaceTextWritesBulletsAndLevelsPullingUpUnderAnUnsignedParagraph()
        {
            // Trace of the expected output: "Plans" (level 1, no sign) is written at 0 with a
            // NoBullet; "Servers" (level 2) sits under an unsigned paragraph and is pulled up to 0
            // but keeps its bullet; "Storage" (1) becomes 0 and "Disks" (2) becomes 1.
            var paragraphs = new List<Pr_Paragraph> { Para(1, BulletSignType.NONE, "Plans"), Para(2, BulletSignType.UNNUMBERED, "Servers"),
                Para(1, BulletSignType.UNNUMBERED, "Storage"), Para(2, BulletSignType.UNNUMBERED, "Disks") };
            var xml = new ModifyXML();
            Assert.True(xml.loadDocument(LayoutCopy()));
            // replaceText is internal to the builder.
            var replaceText = typeof(ModifyXML).GetMethod("replaceText", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.True((bool)replaceText.Invoke(xml, new object[] { paragraphs, 3, new Pr_Run() }));
            // Id 7 matches no shape, so the same call must return false instead of throwing.
            Assert.False((bool)replaceText.Invoke(xml, new object[] { paragraphs, 7, new Pr_Run() }));
            // The paragraphs are captured before saveClose, so the assertions work on exactly what
            // replaceText wrote.
            var written = xml._slidePart.Slide.Descendants<A.Paragraph>().ToList();
            xml.saveClose();

            Assert.Equal(new[] { "Plans", "Servers", "Storage", "Disks" }, written.Select(p => p.InnerText).ToArray());
            // The cast reads each a:pPr lvl value; it throws if replaceText left Level unset on
            // any paragraph.
            Assert.Equal(new int[] { 0, 0, 0, 1 }, written.Select(p => (int)p.ParagraphProperties.Level.Value).ToArray());
            Assert.NotNull(written[0].ParagraphProperties.GetFirstChild<A.NoBullet>());
            Assert.Null(written[1].ParagraphProperties.GetFirstChild<A.NoBullet>());
            // The input paragraph must still read level 2, so pulling "Servers" up changes only
            // the written XML, not the model.
            Assert.Equal(2, paragraphs[1]._bulletLevel);
        }

        /// <summary>
        /// Builds a hyperlink-type click action from an address and sub-address pair, the form the
        /// run model stores links in.
        /// </summary>
        static Pr_Action Link(string address, string subAddress)
        {
            return new Pr_Action { _actionType = PpActionType.ppActionHyperlink, _hyperLink = new Pr_HyperLink { _address = address, _subAddress = subAddress } };
        }

        [Fact]
        public void ReplaceTextWritesALinkToAnotherDecksSlideWithAPlainAmpersand()
        {
            var paragraph = Para(1, BulletSignType.NONE, "Intro");
            // The sub-address "256,3,Intro" is expected to turn into slideindex=3 and
            // slidetitle=Intro, with its first field dropped.
            paragraph._pRuns[0]._mouseClickAction = Link("http://example.com/deck.pptx", "256,3,Intro");
            var xml = new ModifyXML();
            Assert.True(xml.loadDocument(LayoutCopy()));
            var replaceText = typeof(ModifyXML).GetMethod("replaceText", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.True((bool)replaceText.Invoke(xml, new object[] { new List<Pr_Paragraph> { paragraph }, 3, new Pr_Run() }));
            string action = xml._slidePart.Slide.Descendants<A.HyperlinkOnClick>().Single().Action.Value;
            xml.saveClose();

            // Read back through the SDK, the value must hold one plain '&' between the two query
            // fields, not an escaped form.
            Assert.Equal("ppaction://hlinkpres?slideindex=3&slidetitle=Intro", action);
        }

        [Fact]
        public void TitleRunsKeepSymbolCharactersInOrderAndTheLinkOnItsRun()
        {
            // The empty first run adds no characters, so the bold linked "Home" must occupy
            // characters 1 to 4 and the symbol-font "ab" characters 5 and 6.
            var paragraph = new Pr_Paragraph(1);
            paragraph._pRuns.Add(new Pr_Run(""));
            paragraph._pRuns.Add(new Pr_Run("Home") { _bold = true, _mouseClickAction = Link("http://example.com/", "") });
            paragraph._pRuns.Add(new Pr_Run("ab") { _symbolFont = new Pr_SymbolFont { _typeFace = "Symbol" } });
            var title = new Pr_Title();
            title.Text._pParagraphs.Add(paragraph);
            // A new Application opens a layout copy, and a 400 by 50 text box on its one slide is
            // the shape the title is built into.
            Shape box = new Application().Presentations.Open(LayoutCopy()).Slides[1].Shapes.AddTextbox(
                Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontal, 0, 0, 400, 50);
            // BuildTitlesOM is internal to the builder.
            typeof(Builder).Assembly.GetType("N_Builder.BuildTitlesOM").GetMethod("buildTitleOM").Invoke(null, new object[] { new Pr_Slide(), box, null, title });

            TextRange text = box.TextFrame.TextRange;
            Assert.Equal("Homeab", text.Text);
            // TextRange.Characters is 1-based, so (1, 4) is exactly "Home", and its link must stay
            // on those characters.
            Assert.Equal("http://example.com/", text.Characters(1, 4).ActionSettings[PpMouseActivation.ppMouseClick].Hyperlink.Address);
            // The symbol typeface is expected on Font.NameOther for the two characters of "ab".
            Assert.Equal("Symbol", text.Characters(5, 2).Font.NameOther);
        }
    }
}
