/*
 * Tests how SmartArtLib loads a diagram data part, counts and removes its top-level nodes and
 * writes the result back. Both tests build a package holding the XML in Data; the first saves to
 * disk and reloads, while the second edits a variant in memory in which node 3 has a child point.
 * Node removal is checked through getPointIDs, which lists the point ids that remain.
 */
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using N_EngineGlobals;
using N_SmartArtLib;
using Xunit;
using P = DocumentFormat.OpenXml.Presentation;

namespace DraviMex.Tests
{
    public class SmartArtLibTests
    {
        // A diagram with a doc point and three top-level nodes, each with its presentation link.
        const string Data = "<dgm:dataModel xmlns:dgm=\"http://schemas.openxmlformats.org/drawingml/2006/diagram\" xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\"><dgm:ptLst>"
            + "<dgm:pt modelId=\"0\" type=\"doc\"><dgm:prSet loTypeId=\"urn:microsoft.com/office/officeart/2005/8/layout/hList1\"/><dgm:spPr/><dgm:t><a:bodyPr/><a:p/></dgm:t></dgm:pt>"
            + "<dgm:pt modelId=\"1\"><dgm:prSet/><dgm:spPr/><dgm:t><a:bodyPr/><a:p><a:r><a:t>One</a:t></a:r></a:p></dgm:t></dgm:pt>"
            + "<dgm:pt modelId=\"2\"><dgm:prSet/><dgm:spPr/><dgm:t><a:bodyPr/><a:p><a:r><a:t>Two</a:t></a:r></a:p></dgm:t></dgm:pt>"
            + "<dgm:pt modelId=\"3\"><dgm:prSet/><dgm:spPr/><dgm:t><a:bodyPr/><a:p><a:r><a:t>Three</a:t></a:r></a:p></dgm:t></dgm:pt>"
            + "<dgm:pt modelId=\"13\" type=\"pres\"><dgm:prSet presAssocID=\"3\"/><dgm:spPr/></dgm:pt>"
            + "</dgm:ptLst><dgm:cxnLst>"
            + "<dgm:cxn modelId=\"4\" srcId=\"0\" destId=\"1\" srcOrd=\"0\" destOrd=\"0\"/>"
            + "<dgm:cxn modelId=\"5\" srcId=\"0\" destId=\"2\" srcOrd=\"1\" destOrd=\"0\"/>"
            + "<dgm:cxn modelId=\"6\" srcId=\"0\" destId=\"3\" srcOrd=\"2\" destOrd=\"0\"/>"
            + "<dgm:cxn modelId=\"7\" type=\"presOf\" srcId=\"3\" destId=\"13\" srcOrd=\"0\" destOrd=\"0\"/>"
            + "</dgm:cxnLst><dgm:bg/><dgm:whole/></dgm:dataModel>";

        [Fact]
        public void LoadChangeNodeCountSaveRoundTrip()
        {
            // A unique file name keeps parallel or repeated runs apart.
            string file = Path.Combine(Path.GetTempPath(), "smartart_" + Guid.NewGuid().ToString("N") + ".pptx");
            using (var doc = PresentationDocument.Create(file, DocumentFormat.OpenXml.PresentationDocumentType.Presentation))
            {
                var slide = doc.AddPresentationPart().AddNewPart<SlidePart>();
                // The diagram data part is added under a slide part, so the reload below finds it
                // through SlideParts.
                new P.Slide(new P.CommonSlideData(new P.ShapeTree())).Save(slide);
                using (var w = new StreamWriter(slide.AddNewPart<DiagramDataPart>().GetStream(FileMode.Create)))
                    w.Write(Data);
            }

            using (var doc = PresentationDocument.Open(file, true))
            {
                var lib = new SmartArtLib();
                Assert.True(lib.load(doc.PresentationPart.SlideParts.Single().DiagramDataParts.Single()));
                // Only points 1 to 3 hang from doc point 0; point 13 is of type pres and is not
                // counted as a node.
                Assert.Equal(3, lib.getNumNodes());
                // The layout is taken from the loTypeId on the prSet of the doc point, here
                // hList1.
                Assert.Equal(SmartArtTypes.HORIZONTAL_BULLET_LIST, lib.getSAtype());
                // Raising the count above the current three is refused; lowering it to 2 is
                // accepted.
                Assert.False(lib.setNumNodes(4));
                Assert.True(lib.setNumNodes(2));
                // Writes the edited model back into the part; disposing the document then flushes
                // the package to the file.
                lib.save();
            }

            using (var doc = PresentationDocument.Open(file, false))
            {
                var lib = new SmartArtLib();
                // Reopened read-only so the count comes from what was saved, not from the earlier
                // object.
                lib.load(doc.PresentationPart.SlideParts.Single().DiagramDataParts.Single());
                Assert.Equal(2, lib.getNumNodes());
                // The third node went with its presentation point and links.
                Assert.Equal(new[] { "0", "1", "2" }, lib.getPointIDs().ToArray());
            }
        }

        [Fact]
        public void LoweringTheNodeCountRemovesTheChildrenOfARemovedNode()
        {
            // Node 3 gets a child point 31.
            string data = Data.Replace("</dgm:ptLst>", "<dgm:pt modelId=\"31\"><dgm:prSet/><dgm:spPr/><dgm:t><a:bodyPr/><a:p><a:r><a:t>Sub</a:t></a:r></a:p></dgm:t></dgm:pt></dgm:ptLst>")
                .Replace("</dgm:cxnLst>", "<dgm:cxn modelId=\"8\" srcId=\"3\" destId=\"31\" srcOrd=\"0\" destOrd=\"0\"/></dgm:cxnLst>");
            // Stays in memory because nothing is saved; the slide part needs no content here.
            using (var doc = PresentationDocument.Create(new MemoryStream(), DocumentFormat.OpenXml.PresentationDocumentType.Presentation))
            {
                var part = doc.AddPresentationPart().AddNewPart<SlidePart>().AddNewPart<DiagramDataPart>();
                using (var w = new StreamWriter(part.GetStream(FileMode.Create)))
                    w.Write(data);
                var lib = new SmartArtLib();
                Assert.True(lib.load(part));
                Assert.True(lib.setNumNodes(2));
                // Removing node 3 takes its child 31 and its presentation point 13 with it,
                // leaving only 0, 1 and 2.
                Assert.Equal(new[] { "0", "1", "2" }, lib.getPointIDs().ToArray());
            }
        }
    }
}
