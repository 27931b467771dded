using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Interop.PowerPoint;
using N_EngineGlobals;
using N_Presentation;
using N_SmartArtLib;
using ClientUtilities;
using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace N_Extractor
{
    /// <summary>
    /// Reads from the saved copy of the presentation what the COM walk cannot give: the picture
    /// files, the SmartArt type of each slide and the symbol fonts of the runs. Every list has one
    /// entry per slide, in slide order, so the Extractor can index it by SlideIndex - 1.
    /// </summary>
    public class ExtractByXML
    {
        readonly string _copyPath;
        readonly Action _rewriteCopy;
        readonly Presentation _presentation;
        PresentationDocument _document;
        // One file per distinct image: the same bytes on several slides (a logo) share one file.
        readonly Dictionary<string, Pr_Picture> _savedImages = new Dictionary<string, Pr_Picture>();

        public ExtractByXML(string copyPath, Action rewriteCopy, Presentation presentation)
        {
            _copyPath = copyPath;
            _rewriteCopy = rewriteCopy;
            _presentation = presentation;
        }

        /// <summary>
        /// Opens the copy read-only. A copy that cannot be opened, or that holds another number of
        /// slides than the presentation, is written again once and reopened.
        /// </summary>
        public void open()
        {
            try
            {
                _document = PresentationDocument.Open(_copyPath, false);
                if (slideParts().Count == _presentation.Slides.Count) return;
                Log.WriteLine(Log.MsgType.Warning, "Saved copy does not match the presentation, saving it again");
                close();
            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.Warning, "Cannot open saved copy, saving it again. Error=" + ex.Message);
                close();
            }
            _rewriteCopy();
            _document = PresentationDocument.Open(_copyPath, false);
        }

        public void close()
        {
            if (_document != null) _document.Close();
            _document = null;
        }

        private List<SlidePart> slideParts()
        {
            var presentationPart = _document.PresentationPart;
            return presentationPart.Presentation.SlideIdList.Elements<P.SlideId>()
                .Select(id => (SlidePart)presentationPart.GetPartById(id.RelationshipId)).ToList();
        }

        /// <summary>
        /// Pictures per slide in the order the COM shape walk meets them: shape tree order, groups
        /// flattened, picture placeholders included; media are not pictures. SmartArt pictures are
        /// kept apart, per slide keyed by the SmartArt's shape id.
        /// </summary>
        public void getImageList(out List<List<Pr_Picture>> perSlide, out List<Dictionary<int, List<Pr_Picture>>> smartArtPerSlide)
        {
            perSlide = new List<List<Pr_Picture>>();
            smartArtPerSlide = new List<Dictionary<int, List<Pr_Picture>>>();
            foreach (SlidePart slidePart in slideParts())
            {
                var pictures = new List<Pr_Picture>();
                var smartArtPictures = new Dictionary<int, List<Pr_Picture>>();
                walkShapes(slidePart, slidePart.Slide.CommonSlideData.ShapeTree, pictures, smartArtPictures);
                perSlide.Add(pictures);
                smartArtPerSlide.Add(smartArtPictures);
            }
        }

        private void walkShapes(SlidePart slidePart, OpenXmlElement tree, List<Pr_Picture> pictures, Dictionary<int, List<Pr_Picture>> smartArtPictures)
        {
            foreach (OpenXmlElement element in tree.ChildElements)
            {
                if (element is P.GroupShape)
                    walkShapes(slidePart, element, pictures, smartArtPictures);
                else if (element is P.Picture)
                {
                    var picture = (P.Picture)element;
                    var nvPr = picture.NonVisualPictureProperties.ApplicationNonVisualDrawingProperties;
                    if (nvPr != null && (nvPr.GetFirstChild<A.VideoFromFile>() != null || nvPr.GetFirstChild<A.AudioFromFile>() != null))
                        continue;
                    var blip = picture.BlipFill == null ? null : picture.BlipFill.Blip;
                    if (blip == null || blip.Embed == null) continue;
                    pictures.Add(savePicture((ImagePart)slidePart.GetPartById(blip.Embed.Value)));
                }
                else if (element is P.GraphicFrame)
                {
                    DiagramDataPart diagram = diagramOf(slidePart, (P.GraphicFrame)element);
                    if (diagram == null) continue;
                    var list = new List<Pr_Picture>();
                    foreach (A.Blip blip in diagram.DataModelRoot.Descendants<A.Blip>())
                        if (blip.Embed != null)
                            list.Add(savePicture((ImagePart)diagram.GetPartById(blip.Embed.Value)));
                    if (list.Count > 0)
                        smartArtPictures[(int)((P.GraphicFrame)element).NonVisualGraphicFrameProperties.NonVisualDrawingProperties.Id.Value] = list;
                }
            }
        }

        /// <summary>
        /// The data part of a SmartArt frame, or null when the frame holds something else.
        /// </summary>
        private static DiagramDataPart diagramOf(SlidePart slidePart, P.GraphicFrame frame)
        {
            var relIds = frame.Descendants<DocumentFormat.OpenXml.Drawing.Diagrams.RelationshipIds>().FirstOrDefault();
            if (relIds == null || relIds.DataPart == null) return null;
            return slidePart.GetPartById(relIds.DataPart.Value) as DiagramDataPart;
        }

        /// <summary>
        /// Writes the image to the temp folder under the original-image prefix, once per distinct
        /// content, and returns a new picture naming that file with its size in pixels.
        /// </summary>
        private Pr_Picture savePicture(ImagePart imagePart)
        {
            byte[] bytes;
            using (Stream stream = imagePart.GetStream(FileMode.Open, FileAccess.Read))
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                bytes = memory.ToArray();
            }
            string hash;
            using (var md5 = MD5.Create())
                hash = BitConverter.ToString(md5.ComputeHash(bytes)).Replace("-", "");
            Pr_Picture saved;
            if (!_savedImages.TryGetValue(hash, out saved))
            {
                string ext = Path.GetExtension(imagePart.Uri.OriginalString);
                saved = new Pr_Picture(EngineSettings.TempDirectory + EngineSettings._originalImageFilePrefix + "orig" + (_savedImages.Count + 1) + ext, 0, 0);
                File.WriteAllBytes(saved._filename, bytes);
                try
                {
                    using (var image = System.Drawing.Image.FromStream(new MemoryStream(bytes)))
                        saved.setOrigSize(image.Width, image.Height);
                }
                catch (Exception ex)
                {
                    Log.WriteLine(Log.MsgType.Warning, "Cannot read size of picture " + saved._filename + ": " + ex.Message);
                }
                _savedImages.Add(hash, saved);
            }
            var picture = new Pr_Picture(saved._filename, 0, 0);
            picture.setOrigSize(saved._origWidth, saved._origHeight);
            return picture;
        }

        /// <summary>
        /// One type per slide: that of the slide's first SmartArt, UNKNOWN when it has none.
        /// </summary>
        public List<SmartArtTypes> getSAtypes()
        {
            var types = new List<SmartArtTypes>();
            foreach (SlidePart slidePart in slideParts())
            {
                SmartArtTypes type = SmartArtTypes.UNKNOWN;
                foreach (P.GraphicFrame frame in slidePart.Slide.CommonSlideData.ShapeTree.Descendants<P.GraphicFrame>())
                {
                    DiagramDataPart diagram = diagramOf(slidePart, frame);
                    var smartArt = new SmartArtLib();
                    if (diagram != null && smartArt.load(diagram))
                    {
                        type = smartArt.getSAtype();
                        break;
                    }
                }
                types.Add(type);
            }
            return types;
        }

        /// <summary>
        /// Per slide, keyed by shape id, the symbol fonts of the runs of every text shape, one
        /// entry per run that has one; every text shape has an entry, even an empty one.
        /// </summary>
        public List<Dictionary<int, List<Pr_SymbolFont>>> getSymbolFonts()
        {
            var fonts = new List<Dictionary<int, List<Pr_SymbolFont>>>();
            foreach (SlidePart slidePart in slideParts())
            {
                var slideFonts = new Dictionary<int, List<Pr_SymbolFont>>();
                foreach (P.Shape shape in slidePart.Slide.CommonSlideData.ShapeTree.Descendants<P.Shape>())
                {
                    if (shape.TextBody == null) continue;
                    var list = new List<Pr_SymbolFont>();
                    foreach (A.Run run in shape.TextBody.Descendants<A.Run>())
                    {
                        A.SymbolFont sym = run.RunProperties == null ? null : run.RunProperties.GetFirstChild<A.SymbolFont>();
                        if (sym == null) continue;
                        list.Add(new Pr_SymbolFont
                        {
                            _typeFace = sym.Typeface == null ? null : sym.Typeface.Value,
                            _pitchFamily = sym.PitchFamily == null ? (int?)null : sym.PitchFamily.Value,
                            _charset = sym.CharacterSet == null ? (int?)null : sym.CharacterSet.Value,
                            _runText = run.Text == null ? "" : run.Text.Text
                        });
                    }
                    slideFonts[(int)shape.NonVisualShapeProperties.NonVisualDrawingProperties.Id.Value] = list;
                }
                fonts.Add(slideFonts);
            }
            return fonts;
        }
    }
}
