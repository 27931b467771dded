/*
 * Reads an open PowerPoint deck through COM into the engine's own model: a Pr_Presentation that
 * holds one Pr_Slide per slide, each with a list of Pr_* objects. extract drives the work. Outside
 * layout mode it first saves a copy of the deck and opens an XML reader on that copy, which fills
 * per-slide picture lists, SmartArt types and symbol-font tables. It then walks every slide's
 * shapes and sends each one by shape type to a handler that appends objects to the current slide.
 * The handlers share _slide, _pictureCounter and the XML-derived lists, so shapes must be read in
 * slide order and in shape-collection order. Text is read through TextRange2 where it can be, with
 * the legacy TextRange as the fallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using N_Presentation;
using System.Diagnostics;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using N_ImageManipulator;
using N_EngineGlobals;
using N_ExtraGlobals;
using ClientUtilities;
using Microsoft.Win32;
using System.Threading;
using System.IO;

namespace N_Extractor
{
    /// <summary>
    /// Holds one extraction run. The XML-derived fields are filled by extract before any slide is
    /// walked, and the per-slide fields (_slide, _pictureCounter) are overwritten for each slide,
    /// so an instance handles one extract call at a time.
    /// </summary>
    public class Extractor
    {
        /// <summary>
        /// The live deck that every COM read and every save in this class goes through, including
        /// the SaveAs fallback that renames the open document.
        /// </summary>
        readonly Presentation _origPresentation;
        /// <summary>
        /// Pictures found by the XML reader. The outer index is the slide number minus one, and the
        /// inner order is the order in which Shape_Picture consumes them. It stays null when images
        /// are not kept, and then no picture objects are recorded outside layout mode.
        /// </summary>
        List<List<Pr_Picture>> _pictureList;
        /// <summary>
        /// Pictures nested in SmartArt. The outer index is the slide number minus one, and the key
        /// is the SmartArt shape id. Shape_SmartArt attaches a list only when both the slide entry
        /// and the key exist.
        /// </summary>
        List<Dictionary<int, List<Pr_Picture>>> _SApictureList;
        /// <summary>
        /// Progress callback. It may be null; when set, it is called once per slide with a fixed
        /// stage value and a "(current/total)" message.
        /// </summary>
        readonly AnalysisEvent _analysisEventFunc;
        /// <summary>
        /// Position in the current slide's picture list. It counts how many picture shapes on this
        /// slide have already taken an XML picture.
        /// </summary>
        int _pictureCounter;
        bool _isMaintainImages;
        /// <summary>
        /// Layout-utility mode. Here the XML pass is skipped, shapes are classified by the layout
        /// placeholder at the same position, and text is reduced to a single empty formatting run.
        /// </summary>
        readonly bool _isLayoutUtility;
        /// <summary>
        /// One SmartArt type per slide, read from the XML copy. Shape_SmartArt indexes it by slide
        /// number minus one.
        /// </summary>
        List<SmartArtTypes> _saTypes;
        /// <summary>
        /// The slide being walked. getTextboxType and getSpecialType read its custom layout, and
        /// mergeLongBullets reads its SlideIndex, so it has to be set before any shape on the slide
        /// is handled.
        /// </summary>
        Slide _slide;
        /// <summary>
        /// Symbol-font entries from the XML copy. The outer index is the slide number minus one,
        /// the key is the shape id, and each list is matched against run text in getRuns.
        /// </summary>
        List<Dictionary<int, List<Pr_SymbolFont>>> _symbolFonts;
        string _origPresentationName;
        string _origPresentationPath;
        /// <summary>
        /// Only stores its arguments and does no COM work. _pictureList starts null and is filled
        /// by getImageList during extract.
        /// </summary>
        public Extractor(Presentation origPresentation, bool isLayoutUtility,AnalysisEvent analysisEventFunc,string origPresentationName,string origPresentationPath)
        {
            _origPresentation = origPresentation;
            _isLayoutUtility = isLayoutUtility;
            _analysisEventFunc = analysisEventFunc;
            _origPresentationName = origPresentationName;
            _origPresentationPath = origPresentationPath;
            _pictureList = null;
        }
        /// <summary>
        /// The name comes from OrigPresCopyFilename, which saveOriginalPresentationCopy
        /// re-randomizes between failed attempts. Called after a successful save, it returns the
        /// path that was actually written.
        /// </summary>
        public static string copiedPresentationFilename()
        {
            return OrigPresCopyFilename.get();
        }
        /// <summary>
        /// Fills both picture lists from the XML reader through out parameters, makes a thumbnail
        /// for every picture, and logs the count per slide. It always returns true, so callers
        /// learn nothing about thumbnail failures from the result.
        /// </summary>
        public bool getImageList(ExtractByXML xmlExtractor)
        {
            xmlExtractor.getImageList(out _pictureList, out _SApictureList);
            // create thumbnails
            foreach (List<Pr_Picture> pictureListSlide in _pictureList)
            {
                foreach (Pr_Picture picture in pictureListSlide)
                {
                    // Thumbnails sit beside the source as name_100.ext, bounded at 100×100.
                    ImageManipulator.createThumbnail(picture._filename, Path.GetDirectoryName(picture._filename)+ "\\"+Path.GetFileNameWithoutExtension(picture._filename)+"_"+100.ToString() + Path.GetExtension(picture._filename), 100, 100, false, EngineSettings.TempDirectory);
                }
            }

            // Builds one log entry per slide, numbered from 1 in list order. For two slides
            // holding 3 and 0 pictures, the text is "Slide-1 No. of Pictures=3, Slide-2 No. of
            // Pictures=0, ".
            string sPictures ="";
                int slideNum=0;
            if (_pictureList!=null)
            foreach (List<Pr_Picture> pictureListSlide in _pictureList)
                {
                    slideNum++;
                    sPictures = sPictures + "Slide-" + slideNum.ToString() + " No. of Pictures=" + pictureListSlide.Count.ToString()+", ";
                }
            Log.WriteLine(Log.MsgType.Process, "Extracted pictures from original presentation: " + sPictures);
            return true;
        }
        /// <summary>
        /// Runs the XML pass first, which needs the saved copy for pictures, SmartArt types and
        /// symbol fonts. It then walks slides through COM. It returns null when the copy fails, the
        /// deck is empty, or the user stops. Type-load and missing-member errors stop the
        /// enhancement and are rethrown as a restart request.
        /// </summary>
        public Pr_Presentation extract(bool isMaintainImages, bool isMaintainTheme)
        {
            // One try covers both the XML pass and the COM walk, so a type-load or missing-member
            // error from either one reaches the restart handling below.
            try
            {
                _isMaintainImages = isMaintainImages;
                ExtractByXML xmlExtractor = null;
                // In layout mode no copy is saved and no XML is read, so _pictureList, _saTypes
                // and _symbolFonts stay null. The layout-mode branches of the handlers do not read
                // them.
                if (!_isLayoutUtility)
                {
                    // The XML reader works on the saved copy, so the copy must exist before
                    // ExtractByXML is opened.
                    if (!saveOriginalPresentationCopy()) return null;
                    // rewriteOrigPresXML is handed to the reader as a callback. The reader can
                    // then ask for the deck to be saved again to the same copy path.
                    xmlExtractor = new ExtractByXML(copiedPresentationFilename(),new Action(rewriteOrigPresXML),_origPresentation);
                    xmlExtractor.open();
                    try
                    {
                    
                    // Pictures are listed only when images are kept. Without this step
                    // _pictureList stays null and Shape_Picture skips its XML branch.
                    if (_isMaintainImages)
                    {
                        getImageList(xmlExtractor);
                    }
                    // SmartArt types and symbol fonts are always read in normal mode, because
                    // Shape_SmartArt and getRuns index these lists by slide number.
                    _saTypes = xmlExtractor.getSAtypes();
                    _symbolFonts = xmlExtractor.getSymbolFonts();
                    }
                    finally
                    {
                        // The reader is closed even when one of the reads throws. That exception
                        // then travels on to the outer catch.
                        xmlExtractor.close();
                    }
                }
                // Created before the empty-deck check. When that check fails, the object is
                // discarded and the call returns null.
                var presentInfo = new Pr_Presentation(_origPresentationPath, _origPresentationName);
                // This test runs after the XML pass, so a null deck in normal mode has already
                // failed inside saveOriginalPresentationCopy.
                if (_origPresentation == null || _origPresentation.Slides == null)
                {
                    Log.WriteLine(Log.MsgType.Error, "Empty Presentation");
                    return null;
                }
                // Presentation-level data (direction, page size, master styles, tags, first slide
                // number) is set before any slide is read.
                getPresentationDirection(presentInfo);
                getPageSetup(presentInfo);
                getSlideMasterInfo(presentInfo);
                extractTags(presentInfo);
                presentInfo._firstSlideNumber = _origPresentation.PageSetup.FirstSlideNumber;
                // Called on the master built by getSlideMasterInfo. Its return value is not used
                // here.
                presentInfo._slideMaster.isBackgroundLight();
                Slides slides = _origPresentation.Slides;
                // Slides are read in collection order, and slide i fills entry i-1 of each XML
                // list through its SlideIndex.
                foreach (Slide oldSlide in slides)
                {
                    // The stop flag is checked at the start of each slide. Setting it drops every
                    // slide read so far, because the method returns null.
                    if (N_ExtraGlobals.ExtraGlobals._stopEnhance) return null;
                    // Reset per slide so that a long extraction of many slides does not hit the
                    // COM message filter timeout.
                    MessageFilter.resetTimeout();
                    _slide = oldSlide;
                    var slider = new Pr_Slide();
                    // Pictures are matched to shapes by their order within the slide, so the
                    // counter restarts on every slide.
                    _pictureCounter = 0;
                    slider._slideIndex = oldSlide.SlideIndex;
                    // For slide 3 of 10 the message ends in "(3/10)". The total is read from the
                    // live Slides collection each time.
                    if (_analysisEventFunc != null) _analysisEventFunc(15, "Extracting Presentation Information...(" + slider._slideIndex + "/" + _origPresentation.Slides.Count + ")");
                    Shapes pShapes = oldSlide.Shapes;
                    // Shapes are handled in the order of the Shapes collection. The picture
                    // counter depends on this order matching the XML picture order.
                    foreach (Microsoft.Office.Interop.PowerPoint.Shape pShape in pShapes)
                        extractShape(pShape, slider);
                    // Notes and slide tags are read after the shapes, and the finished slide is
                    // then appended in slide order.
                    extractNotes(oldSlide, slider);
                    extractTags(oldSlide, slider);
                    presentInfo._pSlides.Add(slider);

                    // Logs the slide index, the object count and each object's type, for example
                    // "Extracted slide Num=2 NumObjects=2  TEXT_BOX,PICTURE,".
                    string extractLog= "Extracted slide Num=" + slider._slideIndex.ToString() + " NumObjects=" + slider._pObjects.Count.ToString() + "  ";
                    foreach (var item in slider._pObjects)
                        extractLog += item._type.ToString() + ",";
                            
                    Log.WriteLine(Log.MsgType.Process, extractLog);
                    

                }
                return presentInfo;
            }
            catch (Exception ex)
            {
                // These types mean the loaded assemblies do not match. The stop flag is set so
                // later runs also stop, and the user is told to restart before a new exception
                // replaces the original.
                if (ex is System.TypeLoadException || ex is System.MissingFieldException || ex is System.MissingMethodException || ex is System.MissingMemberException)
                {
                    N_ExtraGlobals.ExtraGlobals._stopEnhance = true;
                    MessageBox.Show(
                        "A new version of VelleTec was installed.\nYou must restart PowerPoint before using VelleTec.", "Restart is required", MessageBoxButtons.OK);
                    Log.WriteError("User was adviced to restart.", ex);
                    throw new Exception("Please RESTART POWERPOINT to use the new version of VelleTec.");
                }

                else throw;
            }
        }

        /// <summary>
        /// Writes the deck again to the current copy name as OpenXML, with the fonts not embedded.
        /// The XML reader triggers it through the callback passed in extract.
        /// </summary>
        private void rewriteOrigPresXML()
        {
            string path = copiedPresentationFilename();
             _origPresentation.SaveCopyAs(path, PpSaveAsFileType.ppSaveAsOpenXMLPresentation, MsoTriState.msoFalse);
        }

        /// <summary>
        /// Stores the slide width and height in points, as the PageSetup interface reports them.
        /// </summary>
        private void getPageSetup(Pr_Presentation presentInfo)
        {
            Pr_PageSetup tempPageSetup = new Pr_PageSetup();
            tempPageSetup._width = _origPresentation.PageSetup.SlideWidth;
            tempPageSetup._height = _origPresentation.PageSetup.SlideHeight;
            presentInfo._pageSetup = tempPageSetup;
        }
        /// <summary>
        /// Copies each slide tag as a name/value pair into the slide model. A slide with no tags
        /// leaves the collection empty.
        /// </summary>
        private void extractTags(Slide slide, Pr_Slide pSlide)
        {
            // COM tag collections are indexed from 1.
            for (int i = 1; i <= slide.Tags.Count; i++)
                pSlide._slideTags.add(slide.Tags.Name(i), slide.Tags.Value(i));
        }
        /// <summary>
        /// Copies the presentation-level tags in the same 1-based way as the slide tags.
        /// </summary>
        private void extractTags(Pr_Presentation pPres)
        {
            for (int i = 1; i <= _origPresentation.Tags.Count; i++)
                pPres._presentationTags.add(_origPresentation.Tags.Name(i), _origPresentation.Tags.Value(i));
        }
        /// <summary>
        /// Stores the deck's layout direction and default language. Both are kept as raw COM
        /// values.
        /// </summary>
        private void getPresentationDirection(Pr_Presentation presentInfo)
        {
            var layoutDirection = _origPresentation.LayoutDirection;
            var defaultLanguageID = _origPresentation.DefaultLanguageID;
            presentInfo._layoutDirection = layoutDirection;
            presentInfo._languageID = defaultLanguageID;
        }
        /// <summary>
        /// Replaces any earlier notes object. Placeholders with no text frame or no text add
        /// nothing, so a slide without notes ends up with an empty list.
        /// </summary>
        private void extractNotes(Slide oldSlide, Pr_Slide prSlide)
        {
            prSlide._slideNotes = new Pr_Notes();
            foreach (Microsoft.Office.Interop.PowerPoint.Shape shape in oldSlide.NotesPage.Shapes.Placeholders)
            {
                // -1 is msoTrue. Only note placeholders that contain text are collected, and each
                // one's text is one entry.
                if ((int)shape.HasTextFrame == -1 && (int)shape.TextFrame.HasText == -1)
                {
                    prSlide._slideNotes._notes.Add(shape.TextFrame.TextRange.Text);
                }
            }
        }
        /// <summary>
        /// Reads the font name and size of the master's body, title and default text styles from
        /// each style's whole text range, then reads the master background colour.
        /// </summary>
        private void getSlideMasterInfo(Pr_Presentation presentInfo)
        {
            presentInfo._slideMaster = new Pr_SlideMaster();
            var textStyles = _origPresentation.SlideMaster.TextStyles;
            var bodyTextStyle = textStyles[PpTextStyleType.ppBodyStyle];
            var titleTextStyle = textStyles[PpTextStyleType.ppTitleStyle];
            var defaultTextStyle = textStyles[PpTextStyleType.ppDefaultStyle];
            presentInfo._slideMaster._bodyTextStyle = new Pr_TextStyle
                           {
                               _fontName = bodyTextStyle.TextFrame.TextRange.Font.Name,
                               _fontSize = bodyTextStyle.TextFrame.TextRange.Font.Size
                           };
            presentInfo._slideMaster._titleTextStyle = new Pr_TextStyle
            {
                _fontName = titleTextStyle.TextFrame.TextRange.Font.Name,
                _fontSize = titleTextStyle.TextFrame.TextRange.Font.Size
            };
            presentInfo._slideMaster._defaultTextStyle = new Pr_TextStyle
            {
                _fontName = defaultTextStyle.TextFrame.TextRange.Font.Name,
                _fontSize = defaultTextStyle.TextFrame.TextRange.Font.Size
            };
            // RGB from COM is stored BGR with zero alpha; RGB2ARGB splits it into an opaque colour.
            int ocolor = _origPresentation.SlideMaster.Background.Fill.ForeColor.RGB;
            presentInfo._slideMaster._backgroundForeColor = N_Builder.CopySlide_Compatibility.RGB2ARGB(ocolor);
        }

        

        /// <summary>
        /// Saves a copy to the temp path in up to 3 attempts, 2 seconds apart, with a fresh random
        /// name each time. If all attempts fail, it falls back to SaveAs under the temp name and
        /// then SaveAs back to the original name. This returns true on success, and also when the
        /// retries run out without the fallback failing.
        /// </summary>
        public bool saveOriginalPresentationCopy()
        {
            // The first attempt uses the current copy name. Later attempts use a fresh name from
            // randomize.
            string path = OrigPresCopyFilename.get();

            // Three attempts are allowed. After a failure the counter is decremented and checked,
            // so the fallback runs once the third failure brings it to zero.
            int tryCounter = 3;
            while (tryCounter > 0)
            {
                try
                {
                    // A failed cast here counts as a failed attempt, in the same way as a failed
                    // save.
                    PresentationClass origPresClass = (PresentationClass)_origPresentation;
                    Log.WriteLine("Saving original presentation to:" + path);
                    origPresClass.SaveCopyAs(path, PpSaveAsFileType.ppSaveAsOpenXMLPresentation, MsoTriState.msoFalse);
                    // Setting the counter to zero ends the loop after success, and the method then
                    // returns true.
                    tryCounter = 0;
                    Log.WriteLine("Saved original presentation successfully");

                }
                catch (Exception ex)
                {
                    Log.WriteLine(Log.MsgType.Error, "Failed to save original presentation through PresentationClass. AttemptCounter:" + tryCounter + ", Error=" + ex.Message);

                    // The two-second wait also runs after the last attempt, so a full failure
                    // waits about six seconds before the SaveAs fallback starts.
                    tryCounter--;
                    Thread.Sleep(2000);

                    if (tryCounter == 0)
                    {
                        Log.WriteLine(Log.MsgType.Error, "COMPLETELY Failed to save original presentation.");
                        Log.WriteLine("Trying to use SaveAs instead of SaveCopyAs");

                        try
                        {
                            string oldFilename="";
                            // An unsaved deck's FullName has no folder, so GetDirectoryName gives
                            // an empty string and the save-back step is skipped.
                            var path2 = Path.GetDirectoryName(_origPresentation.FullName);
                            if (path2!="")
                            {
                                // Only a document that has a folder is saved back under its old
                                // name after the fallback. An unsaved new deck keeps the temp
                                // name.
                                _origPresentation.Save();
                                oldFilename = _origPresentation.FullName;
                            }
                            // SaveAs renames the open document to the temp path. The second SaveAs
                            // is what points it back at the original file, so the copy stays at
                            // path afterwards.
                            _origPresentation.SaveAs(path, PpSaveAsFileType.ppSaveAsOpenXMLPresentation, MsoTriState.msoFalse);
                            Log.WriteLine("Succeeded to save in temp name");

                            if (oldFilename != "")
                            {
                                _origPresentation.SaveAs(oldFilename, PpSaveAsFileType.ppSaveAsOpenXMLPresentation, MsoTriState.msoFalse);
                            }
                            Log.WriteLine("SUCCEED!");
                            return true;
                        }
                        catch (Exception ex2)
                        {
                            Log.WriteError("Cannot use the SaveAs either", ex2);

                            // This tests the message of the last SaveCopyAs error, not of the
                            // SaveAs error.
                            if (ex.Message.ToLower().Contains("object does not exist"))
                            {

                                // Shown only when the last SaveCopyAs message says the object does
                                // not exist, which the text suggests is a closed deck.
                                MessageBox.Show("Error : Presentation not found! \r\n\r\nHave you closed your original presentation ?", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                               
                            }

                        }
                        // Reached only when all three SaveCopyAs attempts and the SaveAs fallback
                        // have failed.
                        return false;
                    }
                    else
                    {

                        // Each retry uses a new file name, so a locked or half-written file from
                        // the failed attempt is not reused.
                        N_EngineGlobals.OrigPresCopyFilename.randomize();
                        // Path is refreshed so the next SaveCopyAs and the probes below use the
                        // new name.
                        path = OrigPresCopyFilename.get();

                        // Debug check:
                        Log.WriteLine("Trying to access _presentation.slides.count:");
                        // These probes only write diagnostics to the log. Their outcome never
                        // changes the retry flow.
                        try
                        {
                            int numOfSlides = _origPresentation.Slides.Count;
                            Log.WriteLine("Success, returned: " + numOfSlides);
                        }
                        catch (Exception exx)
                        {
                            Log.WriteLine("FAILED to access. Error:" + exx);
                        }

                        // The probes check whether the copy's folder exists and can be written,
                        // first with a side file and then at the copy path itself.
                        string dir = Path.GetDirectoryName(path);
                        if (Directory.Exists(dir))
                        {
                            Log.WriteLine("DIRECTORY EXISTS: " + dir);
                            Log.WriteLine("TRYING TO WRITE FILE 'a.txt' in that directory");
                            try
                            {
                                using (StreamWriter sw = File.CreateText(dir + "\\a.txt"))
                                {
                                    sw.WriteLine("test");
                                    sw.Close();
                                    Log.WriteLine("Succeed.");
                                    Log.WriteLine("TRYING TO WRITE TO THE POWERPOINT FILE:" + path);
                                    try
                                    {
                                        using (StreamWriter sw2 = File.CreateText(path))
                                        {
                                            sw2.WriteLine("test");
                                            sw2.Close();
                                            Log.WriteLine("Succeed.");
                                            // The test file at the copy path is deleted so that
                                            // the next SaveCopyAs finds the path free.
                                            File.Delete(path);
                                        }


                                    }
                                    catch (Exception exx3)
                                    {

                                        Log.WriteLine("FAILED! Error:" + exx3);
                                    }
                                }
                            }
                            catch (Exception exx2)
                            {
                                Log.WriteLine("FAILED! Error:" + exx2);
                            }

                        }
                        else
                        {
                            Log.WriteLine("DIRECTORY DOES NOT EXIST!! :" + dir);
                        }
                    }
                }
            }
            // Reached after a successful SaveCopyAs, which ended the loop by setting the counter
            // to zero.
            return true;
        }

        /// <summary>
        /// Sends each shape to a handler by its type. An exception thrown anywhere in a handler,
        /// not only while reading Type, also ends up here and adds a Pr_Unknown, even if the
        /// handler had already added an object.
        /// </summary>
        private void extractShape(Microsoft.Office.Interop.PowerPoint.Shape shape, Pr_Slide slider)
        {
            try
            {

                switch (shape.Type)
                {
                    case MsoShapeType.msoPlaceholder:
                        Shape_Placeholder(shape, slider);
                        break;
                    case MsoShapeType.msoPicture:
                        Shape_Picture(shape, slider);
                        break;
                    case MsoShapeType.msoTextBox:
                        Shape_TextBox(shape, slider);
                        break;
                    case MsoShapeType.msoAutoShape:
                        Shape_AutoShape(shape, slider);
                        break;
                    case MsoShapeType.msoLine:
                        Shape_Line(shape, slider);
                        break;
                    case MsoShapeType.msoGroup:
                        Shape_Group(shape, slider);
                        break;
                    case MsoShapeType.msoMedia:
                        Shape_Media(shape, slider);
                        break;
                    case MsoShapeType.msoSmartArt:
                        Shape_SmartArt(shape, slider);
                        break;
                    // Tables, charts, OLE controls and embedded OLE objects are not parsed. Each
                    // one is recorded as a copied shape with its type and position.
                    case MsoShapeType.msoTable:
                    case MsoShapeType.msoChart:
                    case MsoShapeType.msoOLEControlObject:
                    case MsoShapeType.msoEmbeddedOLEObject:
                        Shape_Copied(shape, slider);
                        break;
                    
                    default:
                        // Any other shape type becomes a Pr_Unknown and its type name is logged.
                        Shape_UnKnown(shape, slider, shape.Type.ToString());
                        break;
                }
            }
            catch (Exception ex)
            {
                // Shape.Type is not read here, because reading it may be what failed.
                Log.WriteError("Cannot get Shape.Type, assumung 'unknown' shape", ex);
                Shape_UnKnown(shape, slider, "unknown");
            }
        }

        /// <summary>
        /// Sends a placeholder on by its role. Title-like roles go to the text handlers, and body
        /// or object placeholders go by what they contain.
        /// </summary>
        private void Shape_Placeholder(Microsoft.Office.Interop.PowerPoint.Shape shape, Pr_Slide slider)
        {
            PpPlaceholderType placeholderType = shape.PlaceholderFormat.Type;
            switch (placeholderType)
            {
                case
                PpPlaceholderType.ppPlaceholderCenterTitle:
                    Shape_CenterTitle(shape, slider);
                    break;
                case PpPlaceholderType.ppPlaceholderSubtitle:
                    Shape_SubTitle(shape, slider);
                    break;

                case PpPlaceholderType.ppPlaceholderTitle:
                    Shape_Title(shape, slider);
                    break;

                case PpPlaceholderType.ppPlaceholderPicture:
                    Shape_Picture(shape, slider);
                    break;
                case
                PpPlaceholderType.ppPlaceholderBody:

                case PpPlaceholderType.ppPlaceholderObject:

                    // A body or object placeholder holding an autoshape is treated as a text box.
                    // Its chart, table, picture or SmartArt content goes to the matching handler.
                    MsoShapeType containedType = shape.PlaceholderFormat.ContainedType;
                    switch (containedType)
                    {
                        case MsoShapeType.msoAutoShape:
                            Shape_TextBox(shape, slider);
                            break;
                        case MsoShapeType.msoChart:
                        case MsoShapeType.msoEmbeddedOLEObject:
                        case MsoShapeType.msoTable:
                            Shape_Copied(shape, slider);
                            break;
                        case MsoShapeType.msoPicture:
                            Shape_Picture(shape, slider);
                            break;
                        case MsoShapeType.msoSmartArt:
                            Shape_SmartArt(shape, slider);
                            break;
                        default:
                            Shape_UnKnown(shape, slider, shape.PlaceholderFormat.ContainedType.ToString());
                            break;

                    }
                	
            	    break;
                // Chart and table placeholders are copied the same way as free-standing charts and
                // tables.
                case
                PpPlaceholderType.ppPlaceholderChart:
                case PpPlaceholderType.ppPlaceholderTable:
                             Shape_Copied(shape, slider);
                   break;
                // Slide-number, header, footer and date placeholders produce no object, so they do
                // not appear in the slide model.
                case PpPlaceholderType.ppPlaceholderSlideNumber:
                    break;
                case PpPlaceholderType.ppPlaceholderHeader:

                    break;
                case PpPlaceholderType.ppPlaceholderFooter:

                    break;
                case PpPlaceholderType.ppPlaceholderDate:

                    break;
                default:
                    Shape_UnKnown(shape, slider, shape.PlaceholderFormat.ToString());
                    break;

            }
        }

        /// <summary>
        /// Only the three rectangle kinds are recorded, as text boxes or plain shapes. Action
        /// buttons are dropped without a trace, and every other autoshape becomes a Pr_Unknown.
        /// </summary>
        private void Shape_AutoShape(Microsoft.Office.Interop.PowerPoint.Shape shape, Pr_Slide slider)
        {
            switch (shape.AutoShapeType)
            {
                case MsoAutoShapeType.msoShapeRectangle:
                case MsoAutoShapeType.msoShapeRoundedRectangle:
                case MsoAutoShapeType.msoShapeRound1Rectangle:
                    Shape_Rectangle(shape, slider);
                    break;
                case MsoAutoShapeType.msoShapeActionButtonCustom:
                case MsoAutoShapeType.msoShapeActionButtonHome:
                case MsoAutoShapeType.msoShapeActionButtonHelp:
                case MsoAutoShapeType.msoShapeActionButtonInformation:
                case MsoAutoShapeType.msoShapeActionButtonBackorPrevious:
                case MsoAutoShapeType.msoShapeActionButtonForwardorNext:
                case MsoAutoShapeType.msoShapeActionButtonBeginning:
                case MsoAutoShapeType.msoShapeActionButtonEnd:
                case MsoAutoShapeType.msoShapeActionButtonReturn:
                case MsoAutoShapeType.msoShapeActionButtonDocument:
                case MsoAutoShapeType.msoShapeActionButtonSound:
                case MsoAutoShapeType.msoShapeActionButtonMovie:
                    break;

                default:
                    Shape_UnKnown(shape, slider, shape.AutoShapeType.ToString());
                    break;
            }
        }

        /// <summary>
        /// Movies are kept as copied shapes and sounds are dropped.
        /// </summary>
        private void Shape_Media(Microsoft.Office.Interop.PowerPoint.Shape shape, Pr_Slide slider)
        {
            switch (shape.MediaType)
            {
                case PpMediaType.ppMediaTypeMovie:
                    Shape_Copied(shape, slider);
                    break;
                case PpMediaType.ppMediaTypeSound:
                    break;
                default:
                    // An unknown media type is logged using its AutoShapeType name.
                    Shape_UnKnown(shape, slider, shape.AutoShapeType.ToString());
                    break;
            }
        }

        /// <summary>
        /// The whole centre title becomes one Pr_Paragraph made of all runs of the title's range.
        /// Its direction comes from TextFrame2 when the probe succeeds and from the legacy
        /// TextFrame otherwise.
        /// </summary>
        private void Shape_CenterTitle(Microsoft.Office.Interop.PowerPoint.Shape shape, Pr_Slide slider)
        {
            if (!ShapeHasText(shape)) return;
            float top, left, width, height;
            GetShapeSize(shape, out top, out left,
                             out width, out height);
            // The title's geometry comes from GetShapeSize, which gives the text bounds outside
            // layout mode.
            Pr_CenterTitle textTitle = new Pr_CenterTitle(shape.Id, top, left, width, height);

            Microsoft.Office.Core.TextRange2 textRange2=null;

            try
            {
                textRange2 = shape.TextFrame2.TextRange;
            }
            catch (Exception e)
            {
                Log.WriteError("Cannot get TextRange2, using textRange instead",e);
            }

            if (textRange2 != null)
                textTitle.Text._pParagraphs = new List<Pr_Paragraph>
                                 {
                                     new Pr_Paragraph(
                                         getRuns(shape.TextFrame2.TextRange, shape.TextFrame.TextRange,slider._slideIndex,shape.Id),
                                         shape.TextFrame2.TextRange.ParagraphFormat.TextDirection)
                                 };
            else
                textTitle.Text._pParagraphs = new List<Pr_Paragraph>
                                 {
                                     new Pr_Paragraph(
                                         getRuns(null, shape.TextFrame.TextRange,slider._slideIndex,shape.Id),
                                         shape.TextFrame.TextRange.ParagraphFormat.TextDirection)
                                 };

            slider._pObjects.Add(textTitle);
        }

        /// <summary>
        /// Same steps as Shape_CenterTitle, but the result is a Pr_Title. A title with only
        /// whitespace adds nothing.
        /// </summary>
        private void Shape_Title(Microsoft.Office.Interop.PowerPoint.Shape shape, Pr_Slide slider)
        {
            if (!ShapeHasText(shape)) return;
            float top, left, width, height;
            GetShapeSize(shape, out top, out left,
                             out width, out height);
            Pr_Title textTitle = new Pr_Title(shape.Id, top, left, width, height);

            Microsoft.Office.Core.TextRange2 textRange2 = null;

            try
            {
                textRange2 = shape.TextFrame2.TextRange;
            }
            catch (Exception e)
            {
                Log.WriteError("Cannot get TextRange2, using textRange instead", e);
            }

            if (textRange2 != null)
                textTitle.Text._pParagraphs = new List<Pr_Paragraph>
                                 {
                                     new Pr_Paragraph(
                                         getRuns(shape.TextFrame2.TextRange, shape.TextFrame.TextRange,slider._slideIndex,shape.Id),
                                         shape.TextFrame2.TextRange.ParagraphFormat.TextDirection)
                                 };
            else
                textTitle.Text._pParagraphs = new List<Pr_Paragraph>
                                 {
                                     new Pr_Paragraph(
                                         getRuns(null, shape.TextFrame.TextRange,slider._slideIndex,shape.Id),
                                         shape.TextFrame.TextRange.ParagraphFormat.TextDirection)
                                 };

            slider._pObjects.Add(textTitle);
        }

        /// <summary>
        /// Same steps as Shape_CenterTitle, but the result is a Pr_Subtitle.
        /// </summary>
        private void Shape_SubTitle(Microsoft.Office.Interop.PowerPoint.Shape shape, Pr_Slide slider)
        {

            if (!ShapeHasText(shape)) return;
            float top, left, width, height;
            GetShapeSize(shape, out top, out left,
                            out width, out height);
            Pr_Subtitle textTitle = new Pr_Subtitle(shape.Id, top, left, width, height);
            Microsoft.Office.Core.TextRange2 textRange2 = null;

            try
            {
                textRange2 = shape.TextFrame2.TextRange;
            }
            catch (Exception e)
            {
                Log.WriteError("Cannot get TextRange2, using textRange instead", e);
            }

            if (textRange2 != null)
                textTitle.Text._pParagraphs = new List<Pr_Paragraph>
                                 {
                                     new Pr_Paragraph(
                                         getRuns(shape.TextFrame2.TextRange, shape.TextFrame.TextRange,slider._slideIndex,shape.Id),
                                         shape.TextFrame2.TextRange.ParagraphFormat.TextDirection)
                                 };
            else
                textTitle.Text._pParagraphs = new List<Pr_Paragraph>
                                 {
                                     new Pr_Paragraph(
                                         getRuns(null, shape.TextFrame.TextRange,slider._slideIndex,shape.Id),
                                         shape.TextFrame.TextRange.ParagraphFormat.TextDirection)
                                 };
            slider._pObjects.Add(textTitle);

        }

        private void Shape_Picture(Microsoft.Office.Interop.PowerPoint.Shape shape, Pr_Slide slider)
        {
            /* To fix a bug: Text within picture was exploded to separate textboxes. (in case of Layout maintenance) */
            if (_isLayoutUtility)
            {
                // In layout mode a plain picture shape adds nothing. Only picture placeholders,
                // which arrive through Shape_Placeholder, are recorded with the special type of
                // the layout placeholder at their position.
                if (shape.Type == MsoShapeType.msoPicture) return;


                SpecialType specialType = getSpecialType(shape.Top, shape.Left);
                var picture = new Pr_Picture(shape.Id, shape.Top, shape.Left, shape.Width, shape.Height, specialType);
                slider._pObjects.Add(picture);
                return;
            }

            // The next picture from the XML list for this slide is taken in shape order. This
            // relies on the XML order matching the COM shape order. Extra shapes beyond the list
            // are skipped.
            if (_pictureList != null && _isMaintainImages)
            {

                // Once a slide has more picture shapes than XML pictures, the extra shapes add
                // nothing.
                if (_pictureList[slider._slideIndex - 1].Count > _pictureCounter)
                {

                    // The Pr_Picture from the XML pass is reused. Its id is replaced by the COM
                    // shape id and its box by the shape's live position and size, and the counter
                    // then moves on.
                    Pr_Picture picture = _pictureList[slider._slideIndex - 1][_pictureCounter++];
                    picture.SetID(shape.Id);
                    picture.setSize(shape.Left, shape.Top, shape.Width, shape.Height);
                    try
                    {
                        // Crop properties throw for shapes without a crop. In that case the
                        // picture keeps its defaults.
                        picture.setCrop(shape.PictureFormat.CropLeft, shape.PictureFormat.CropTop,
                                      shape.PictureFormat.CropRight,
                                      shape.PictureFormat.CropBottom);
                    }
                    catch (Exception)
                    {
                        // for picture with no crop!
                    }
                    slider._pObjects.Add(picture);
                }
            }
        }

        private void Shape_SmartArt(Microsoft.Office.Interop.PowerPoint.Shape shape, Pr_Slide slider)
        {
            if (_isLayoutUtility)
            {
                // In layout mode only the SmartArt's id and box are recorded. Inner text and
                // pictures are not read.
                Pr_SmartArt saShape = new Pr_SmartArt(shape.Id, shape.Top, shape.Left, shape.Width, shape.Height);
                slider._pObjects.Add(saShape);
                return;
            }
            // A SmartArt with no inner items is kept as an opaque copied shape.
            if (shape.GroupItems.Count == 0)
            {
                Shape_Copied(shape, slider);
                return;
            }
            // The SmartArt keeps its outer box. Paragraphs from all its inner text shapes are
            // added to one text, in GroupItems order.
            Pr_SmartArt saTextBox = new Pr_SmartArt(shape.Id, shape.Top, shape.Left, shape.Width, shape.Height);
            saTextBox._text = new Pr_Text {_pParagraphs = new List<Pr_Paragraph>()};
            foreach (Microsoft.Office.Interop.PowerPoint.Shape innerShape in shape.GroupItems)
            {
                // Each inner item is read into a throwaway slide, and only a leading textbox
                // result is merged into the SmartArt text. SmartArt ids are -1, so symbol-font
                // lookup is skipped.
                if (innerShape.HasTextFrame != MsoTriState.msoFalse && innerShape.TextFrame.HasText != MsoTriState.msoFalse)
                {
                    // The throwaway slide carries the real slide index so that getRuns indexes the
                    // symbol-font table for the right slide.
                    var slide = new Pr_Slide {_slideIndex = slider._slideIndex};
                    bool rangeExtractable = true;
                    try
                    {
                        // GetHashCode only forces the TextRange2 property to be read. An exception
                        // here sends the inner shape to the legacy TextRange reader.
                        innerShape.TextFrame2.TextRange.GetHashCode();
                    }
                    catch(Exception ex)
                    {
                        Log.WriteLine("Does not support TextRange2");
                        rangeExtractable = false;
                    }
                    if (rangeExtractable)
                    {
                        Shape_TextBox(innerShape, slide,true);
                    }
                    else
                    {
                        Shape_TextBox_textRange1(innerShape, slide, true);
                    }
                    
                    // Only the first object of the throwaway slide is used, and only when it is a
                    // text box. An inner shape with empty text adds no paragraphs.
                    if(slide._pObjects!=null && slide._pObjects.Count>0 && slide._pObjects[0]._type== ObjectType.TEXT_BOX)
                        saTextBox._text._pParagraphs.AddRange(
                            ((Pr_TextBox)slide._pObjects[0])._text._pParagraphs);
                    
                }
            }
            // One SmartArt type per slide, indexed by the slide number from 1. A slide with
            // several SmartArts gives them all the same type.
            saTextBox._smartArtType = _saTypes[slider._slideIndex - 1];
            // Pictures are attached only when the slide has an entry in the SmartArt picture table
            // and that entry has this shape's id.
            if (_SApictureList != null && _SApictureList.Count > slider._slideIndex - 1 && _SApictureList[slider._slideIndex - 1].ContainsKey(shape.Id))
                saTextBox._pictures = _SApictureList[slider._slideIndex - 1][shape.Id];

            slider._pObjects.Add(saTextBox);
        }

        /// <summary>
        /// Probes TextFrame2 first. When it throws, the TextRange-only path is used instead.
        /// </summary>
        private void Shape_TextBox(Microsoft.Office.Interop.PowerPoint.Shape shape, Pr_Slide slider)
{
            bool rangeExtractable = true;
            try
            {
                shape.TextFrame2.TextRange.GetHashCode();
            }
            catch(Exception ex)
            {
                Log.WriteLine("Does not support TextRange2");
                rangeExtractable = false;
            }
            // Both readers are called with isSmartArt false, so the box keeps the shape id and its
            // fill colours.
            if (rangeExtractable)
            {
                Shape_TextBox(shape,slider,false);
            }
            else
            {
                Shape_TextBox_textRange1(shape, slider, false);
            }
        }

        /// <summary>
        /// Legacy-only twin of the TextRange2 reader below. Indent levels, bullets, alignment,
        /// direction and runs all come from TextRange, and getRuns gets null for TextRange2.
        /// </summary>
        private void Shape_TextBox_textRange1(Microsoft.Office.Interop.PowerPoint.Shape shape, Pr_Slide slider, bool isSmartArt)
        {
            if (_isLayoutUtility)
            {
                Shape_TextBoxForLayoutUtility(shape, slider);
                return;
            }

            float top, left, width, height;
            GetShapeSize(shape, out top, out left,
                             out width, out height);

            Pr_TextBox textBox;
            if (!isSmartArt)
            {
                textBox = new Pr_TextBox(shape.Id, top, left, width, height)
                          {
                              _foreColor = shape.Fill.ForeColor.RGB,
                              _backColor = shape.Fill.BackColor.RGB
                          };
            }
            else
            {
                // An inner SmartArt text box gets id -1 and no fill colours.
                textBox = new Pr_TextBox(-1, top, left, width, height);
            }
            // _shapeSize keeps the shape's own box, while the constructor got the text bounds from
            // GetShapeSize.
            textBox._shapeSize._top = shape.Top;
            textBox._shapeSize._left = shape.Left;
            textBox._shapeSize._width = shape.Width;
            textBox._shapeSize._height = shape.Height;
            // A shape without text returns before the box is added, so nothing is recorded for it.
            if (shape.HasTextFrame == MsoTriState.msoFalse || shape.TextFrame.HasText == MsoTriState.msoFalse)
                return;

            // Each sub-range of the text frame is read in turn, and all of them add paragraphs to
            // the same text box.
            int cntRanges = shape.TextFrame.TextRange.Count;

            for (int j = 1; j <= cntRanges; j++)
            {
                var textRange = (TextRange)shape.TextFrame.TextRange._Index(j);
                bool isSingleRun = false;

                // SmartArt must read everything in a single run!

                isSingleRun = isSmartArt;

                int cnt;
                try
                {
                    // When the paragraph count cannot be read, the whole range is treated as one
                    // paragraph in single-run mode.
                    cnt = textRange.Paragraphs().Count;
                }
                catch (Exception ex)
                {
                    
                    cnt = 1;
                    isSingleRun = true;
                }
                if (cnt <= 0) return;
                var indentLevelMapping = new Dictionary<int, int>();
                bool prevToFirstHasToBeIgnored = false;
                // Starts high so that the first kept paragraph always lowers it to its own indent
                // level.
                int prevSpaceIndentLevel = 1000;
                for (int i = 1; i <= cnt; i++)
                {
                    TextRange paragraphTextRange;
                    if (!isSingleRun)
                    {
                        paragraphTextRange = textRange.Paragraphs(i);
                    }
                    else
                    {
                        paragraphTextRange = textRange;
                    }
                    // Same block rules as the TextRange2 variant. A block opens at the first
                    // paragraph, at a level-1 paragraph, or after an empty paragraph once the
                    // level returns to the shallowest kept level.
                    if (i == 1 || paragraphTextRange.IndentLevel == 1 ||((prevToFirstHasToBeIgnored) && paragraphTextRange.IndentLevel<=prevSpaceIndentLevel)) //special situation
                    {
                        // 'reset indentLevelMapping' if we go to IndentLevel=1 or first IndentLevel is not recognized...
                            prevToFirstHasToBeIgnored = false;
                        indentLevelMapping.Clear();
                        int startAt = 0;
                        int counter = 0;
                        // Gives dense numbers to the levels used up to the next level-1 paragraph.
                        // Levels 2,4 map to {2:1, 4:2}.
                        for (int t = i; t <= cnt; t++)
                        {
                            TextRange tParagraphTextRange;
                            if (!isSingleRun)
                            {
                                tParagraphTextRange = textRange.Paragraphs(t);
                            }
                            else
                            {
                                tParagraphTextRange = textRange;
                            }
                            if (t > i && tParagraphTextRange.IndentLevel == 1) break;
                            // Each deeper level gets the next dense number. A level that was
                            // skipped and is not deeper than the deepest so far takes the number
                            // of its nearest mapped lower key, or 1 if none is mapped.
                            if (tParagraphTextRange.IndentLevel > startAt)
                            {
                                startAt = tParagraphTextRange.IndentLevel;
                                counter++;
                                indentLevelMapping.Add(tParagraphTextRange.IndentLevel, counter);
                            }
                            else
                                if (!indentLevelMapping.ContainsKey(tParagraphTextRange.IndentLevel))
                                {
                                    int t2 = tParagraphTextRange.IndentLevel;
                                    while (!indentLevelMapping.ContainsKey(t2) && t2 > 1) t2--; // if the bullet of 2's and 4's is missing, we must find the nearest upper one...
                                    if (t2 == 1) // if not found...
                                        indentLevelMapping.Add(tParagraphTextRange.IndentLevel, 1);
                                    else indentLevelMapping.Add(tParagraphTextRange.IndentLevel, indentLevelMapping[t2]);
                                }
                        }
                    }
                    // The legacy PpBulletType goes through the second BulletType overload and
                    // becomes the engine's bullet kind.
                    N_EngineGlobals.BulletSignType bulletType1 = BulletType(paragraphTextRange.ParagraphFormat.Bullet.Type);
                    if (!isSingleRun)
                    {
                        // A continuation line is merged into the previous bulleted paragraph and
                        // then skipped, so it never becomes a paragraph of its own.
                        if (mergeLongBullets(textRange.Paragraphs(i), textBox, bulletType1))
                            continue;
                    }
                    else
                    {
                        if (mergeLongBullets(textRange, textBox, bulletType1,isSingleRun))
                            continue;
                    }

                    {
                        // A paragraph whose text trims to nothing gives l = 0. It is skipped only
                        // when it is the range's last paragraph.
                        string tText = paragraphTextRange.Text.Trim();
                        var lines = tText.Split(new char[] { '\r' });
                        int l = lines.Length;
                        for (; l > 0; l--) // Remove the lines at the end which are empty
                            if (!lines[l- 1].Equals("")) break;
                            
                        if (l > 0 || i != cnt) //If one line, we don't care if it's empty - because we want at list one paragraph.
                        {
                            N_Presentation.Pr_Paragraph para;
                            if (!isSingleRun)
                            {
                                if (!isSmartArt)
                                {
                                    // Uses the dense level from the map. The TextRange direction
                                    // only distinguishes left-to-right from everything else, which
                                    // it maps to right-to-left.
                                    para = new N_Presentation.Pr_Paragraph(indentLevelMapping[paragraphTextRange.IndentLevel])
                                               {
                                                   _bulletType = bulletType1,
                                                   _textDirection =
                                                       paragraphTextRange.ParagraphFormat.TextDirection ==
                                                       PpDirection.ppDirectionLeftToRight
                                                           ? MsoTextDirection.msoTextDirectionLeftToRight : MsoTextDirection.msoTextDirectionRightToLeft,
                                                   _alignment =
                                                       GetAlignment(
                                                           (MsoParagraphAlignment)paragraphTextRange.ParagraphFormat.Alignment),
                                                   _pRuns = getRuns(null, textRange.Paragraphs(i), slider._slideIndex, shape.Id)
                                               };
                                    // with no _lastLineInParagraph.
                                }
                                else
                                {
                                    para = new N_Presentation.Pr_Paragraph(paragraphTextRange.IndentLevel)
                                               {
                                                   _bulletType = bulletType1,
                                                   _textDirection =
                                                       (MsoTextDirection)paragraphTextRange.ParagraphFormat.TextDirection,
                                                   _alignment =
                                                       GetAlignment(
                                                           (MsoParagraphAlignment)paragraphTextRange.ParagraphFormat.Alignment),
                                                   _pRuns = getRuns(null, textRange.Paragraphs(i), slider._slideIndex, shape.Id)
                                               };
                                    // with no _lastLineInParagraph.
                                }
                            }
                            else
                            {
                                // In single-run mode the whole range becomes one paragraph at its
                                // raw indent level. SmartArt runs pass -1 so that the symbol-font
                                // lookup is skipped.
                                para = new N_Presentation.Pr_Paragraph(paragraphTextRange.IndentLevel)
                                           {
                                               _bulletType = bulletType1, 
                                               _textDirection =
                                                   (MsoTextDirection)paragraphTextRange.ParagraphFormat.TextDirection,
                                               _alignment =
                                                   GetAlignment(
                                                       (MsoParagraphAlignment)paragraphTextRange.ParagraphFormat.Alignment),
                                               _pRuns = getRuns(null, textRange, slider._slideIndex, isSmartArt ? -1 : shape.Id, isSingleRun) 
                                           };
                                // with no _lastLineInParagraph.
                            }

                        
                            // Numbered bullets also record the paragraph's bullet number.
                            if (bulletType1 == N_EngineGlobals.BulletSignType.NUMBERED)
                            {
                                para._bulletNumber = paragraphTextRange.ParagraphFormat.Bullet.Number;
                            }

                            // Paragraphs whose run text is empty are dropped. The drop still sets
                            // the flag, so the next paragraph at or above the shallowest kept
                            // level starts a new level map.
                            if (para.getText() != "")
                            {
                                textBox._text._pParagraphs.Add(para);

                                if(paragraphTextRange.IndentLevel<prevSpaceIndentLevel)
                                    prevSpaceIndentLevel=paragraphTextRange.IndentLevel;
                            }
                            else
                            {
                                prevToFirstHasToBeIgnored = true;
                            }
                        }
                    }
                    }
                }

            // A shape whose paragraphs were all dropped or merged adds no text box.
            if (textBox._text._pParagraphs.Count > 0)
            {
                slider._pObjects.Add(textBox);
            }
        }

        /// <summary>
        /// Main text reader. Outside layout mode it builds one Pr_TextBox whose paragraphs carry
        /// dense indent levels, bullet kind, direction, alignment and runs, and it merges
        /// continuation lines into the bullet above.
        /// </summary>
        private void Shape_TextBox(Microsoft.Office.Interop.PowerPoint.Shape shape, Pr_Slide slider, bool isSmartArt)
        {
            if (_isLayoutUtility)
            {
                Shape_TextBoxForLayoutUtility(shape, slider);
                return;
            }

            float top, left, width, height;
            GetShapeSize(shape, out top, out left,
                             out width, out height);

            Pr_TextBox textBox;
            if (!isSmartArt)
            {
                textBox = new Pr_TextBox(shape.Id, top, left, width, height)
                {
                    _foreColor = shape.Fill.ForeColor.RGB,
                    _backColor = shape.Fill.BackColor.RGB
                };
            }
            else
            {
                textBox = new Pr_TextBox(-1, top, left, width, height);
            }
            textBox._shapeSize._top = shape.Top;
            textBox._shapeSize._left = shape.Left;
            textBox._shapeSize._width = shape.Width;
            textBox._shapeSize._height = shape.Height;
            if (shape.HasTextFrame == MsoTriState.msoFalse || shape.TextFrame.HasText == MsoTriState.msoFalse)
                return;

            int cntRanges = shape.TextFrame.TextRange.Count;
            
            for (int j = 1; j <= cntRanges; j++)
            {
                var textRange = (TextRange)shape.TextFrame.TextRange._Index(j);
                // The j-th TextRange2 item is paired with the j-th legacy range. Paragraph text,
                // level and format come from the first, and run actions come from the second.
                Microsoft.Office.Core.TextRange2 textRange2 = shape.TextFrame2.TextRange.Item(j); 
                bool isSingleRun = false;

                // SmartArt must read everything in a single run!
                
                isSingleRun = isSmartArt;
                
                int cnt;
                try
                {
                    cnt = textRange.Paragraphs().Count;
                }
                catch (Exception ex)
                {
                    
                    cnt = 1;
                    isSingleRun = true;
                }
                // A zero paragraph count leaves the method at once, so no text box is added for
                // this shape.
                if (cnt <= 0) return;
                var indentLevelMapping = new Dictionary<int, int>(); 
                bool prevToFirstHasToBeIgnored = false;
                // Starts high so that the first kept paragraph always lowers it to its own indent
                // level.
                int prevSpaceIndentLevel = 1000;
                for (int i = 1; i <= cnt; i++)
                {
                    Microsoft.Office.Core.TextRange2 paragraphTextRange2;
                    if (!isSingleRun)
                    {
                        // Picks paragraph i on its own, with length 1 meaning a single paragraph.
                        paragraphTextRange2 = textRange2.get_Paragraphs(i, 1);
                    }
                    else
                    {
                        paragraphTextRange2 = textRange2;
                    }
                    // Rebuilds the level map at the first paragraph, whenever a level-1 paragraph
                    // starts a new bullet block, and after an empty paragraph once the level comes
                    // back to or above the shallowest level seen. Each block gets its own map, so
                    // deep levels in one block do not shift the numbering of the next.
                    if (i == 1 || paragraphTextRange2.ParagraphFormat.IndentLevel == 1||((prevToFirstHasToBeIgnored) && paragraphTextRange2.ParagraphFormat.IndentLevel<=prevSpaceIndentLevel)) //special situation
                    {
                        // 'reset indentLevelMapping' if we go to IndentLevel=1 or first IndentLevel is not recognized...
                        prevToFirstHasToBeIgnored = false;
                        indentLevelMapping.Clear();
                        int startAt=0;
                        int counter = 0;
                        // Scans forward to the next level-1 paragraph and gives each new deeper
                        // level the next dense number. For levels 1,3,5 the map is {1:1, 3:2,
                        // 5:3}. A level that is not deeper than the deepest seen so far and is not
                        // yet mapped gets the value of its nearest mapped lower level key, or 1 if
                        // none is mapped.
                        for (int t = i; t <= cnt; t++)
                        {
                            TextRange tParagraphTextRange;
                            if (!isSingleRun)
                            {
                                // The level map is keyed by the legacy TextRange levels, while
                                // each paragraph's lookup uses its TextRange2 level, so the two
                                // interfaces have to report the same levels.
                                tParagraphTextRange = textRange.Paragraphs(t, 1);
                            }
                            else
                            {
                                tParagraphTextRange = textRange;
                            }
                            // Stops at the next level-1 paragraph after the start, because that
                            // paragraph opens a new block and triggers a fresh map.
                            if (t > i && tParagraphTextRange.IndentLevel == 1) break;
                            if (tParagraphTextRange.IndentLevel > startAt)
                            {
                                startAt = tParagraphTextRange.IndentLevel;
                                counter++;
                                indentLevelMapping.Add(tParagraphTextRange.IndentLevel, counter);
                            }
                            else
                                if (!indentLevelMapping.ContainsKey(tParagraphTextRange.IndentLevel))
                                {
                                    int t2 = tParagraphTextRange.IndentLevel;
                                    while (!indentLevelMapping.ContainsKey(t2)&& t2>1) t2--; // if the bullet of 2's and 4's is missing, we must find the nearest upper one...
                                    if(t2==1) // if not found...
                                        indentLevelMapping.Add(tParagraphTextRange.IndentLevel, 1);
                                    else indentLevelMapping.Add(tParagraphTextRange.IndentLevel, indentLevelMapping[t2]);
                                }
                        }
                    }
                    // The TextRange2 bullet type goes through the MsoBulletType overload of
                    // BulletType.
                    N_EngineGlobals.BulletSignType bulletType2 = BulletType(paragraphTextRange2.ParagraphFormat.Bullet.Type);
                    if (!isSingleRun)
                    {
                        // A merged continuation line is added to the previous paragraph's runs and
                        // is not handled further here.
                        if (mergeLongBullets(paragraphTextRange2, textRange.Paragraphs(i, 1), textBox, bulletType2))
                            continue;
                    }
                    else
                    {
                        if (mergeLongBullets(paragraphTextRange2, textRange, textBox, bulletType2, isSingleRun))
                            continue;
                    }

                    {
                        // For paragraph text "  \r", trimming gives "", the split gives a single
                        // empty line, and l drops to 0. The paragraph is therefore skipped when it
                        // is the last one in the range.
                        string tText = paragraphTextRange2.Text.Trim();
                        var lines = tText.Split(new char[] {'\r'});
                        int l = lines.Length;
                        for (; l > 0; l--) // Remove the lines at the end which are empty
                            if (!lines[l - 1].Equals("")) break;
            
                        // If the last paragraph of the range trims to nothing, it is skipped.
                        // Empty paragraphs in the middle are kept here and filtered by the getText
                        // check below.
                        if (l > 0 || i != cnt) //If one line, we don't care if it's empty - because we want at list one paragraph.
                        {
                            N_Presentation.Pr_Paragraph para;
                            if (!isSingleRun)
                            {
                                if (!isSmartArt)
                                {
                                    // Indexing the map cannot miss here, because the forward scan
                                    // always maps every level from the block start up to the next
                                    // level-1 paragraph, and the current paragraph lies inside
                                    // that range.
                                    para = new N_Presentation.Pr_Paragraph(indentLevelMapping[paragraphTextRange2.ParagraphFormat.IndentLevel])
                                    {
                                        _bulletType = bulletType2,
                                        _textDirection = paragraphTextRange2.ParagraphFormat.TextDirection,
                                        _alignment = GetAlignment(paragraphTextRange2.ParagraphFormat.Alignment),
                                        _pRuns = getRuns(paragraphTextRange2, textRange.Paragraphs(i, 1), slider._slideIndex, shape.Id)
                                    };
                                    // with no _lastLineInParagraph.
                                }
                                else
                                {
                                    // SmartArt paragraphs keep the raw indent level, not the dense
                                    // level from the map.
                                    para = new Pr_Paragraph(paragraphTextRange2.ParagraphFormat.IndentLevel)
                                    {
                                        _bulletType = bulletType2,
                                        _textDirection = paragraphTextRange2.ParagraphFormat.TextDirection,
                                        _alignment = GetAlignment(paragraphTextRange2.ParagraphFormat.Alignment),
                                        _pRuns = getRuns(paragraphTextRange2, textRange.Paragraphs(i, 1), slider._slideIndex, shape.Id)
                                    };
                                    // with no _lastLineInParagraph.
                                }
                            }
                            else
                            {
                                para = new Pr_Paragraph(paragraphTextRange2.ParagraphFormat.IndentLevel)
                                {
                                    _bulletType = bulletType2, 
                                    _textDirection = paragraphTextRange2.ParagraphFormat.TextDirection,
                                    _alignment = GetAlignment(paragraphTextRange2.ParagraphFormat.Alignment),
                                    _pRuns = getRuns(paragraphTextRange2, textRange, slider._slideIndex, isSmartArt ? -1 : shape.Id, isSingleRun) 
                                };
                                // with no _lastLineInParagraph.
                            }

                        
                            // Only numbered bullets carry a number. The other kinds leave the
                            // paragraph's default.
                            if (bulletType2 == N_EngineGlobals.BulletSignType.NUMBERED)
                            {
                                para._bulletNumber = paragraphTextRange2.ParagraphFormat.Bullet.Number;
                            }

                            if (para.getText() != "")
                            {
                                textBox._text._pParagraphs.Add(para);

                                if(paragraphTextRange2.ParagraphFormat.IndentLevel<prevSpaceIndentLevel)
                                    prevSpaceIndentLevel=paragraphTextRange2.ParagraphFormat.IndentLevel;
                            }
                            else
                            {
                                // An empty paragraph marks the next paragraph at or above the
                                // shallowest kept level as the start of a new block, so the level
                                // map gets rebuilt there.
                                prevToFirstHasToBeIgnored = true;
                            }
                        }
                    }
                }
            }
            
            // Nothing is added when every paragraph was empty or merged away.
            if (textBox._text._pParagraphs.Count > 0)
            {
                slider._pObjects.Add(textBox);
            }
        }
        /// <summary>
        /// In layout mode the kind of text box comes from the layout placeholder at the same
        /// position. getTextboxType returns only normal, punchline, noteline or none, so each shape
        /// adds exactly one object.
        /// </summary>
        private void Shape_TextBoxForLayoutUtility(Microsoft.Office.Interop.PowerPoint.Shape shape, Pr_Slide slider)
        {
           
                TextBoxType type = getTextboxType(shape.Top, shape.Left);
                if (type == TextBoxType.normal || type == TextBoxType.punchline || type == TextBoxType.noteline)
                
                {
                    Pr_TextBox textBox = null;
                    if (type == TextBoxType.normal)
                        textBox = new Pr_TextBox(shape.Id,
                                                 shape.Top, shape.Left, shape.Width, shape.Height)
                        {
                            _foreColor = shape.Fill.ForeColor.RGB,
                            _backColor = shape.Fill.BackColor.RGB
                        };
                    if (type == TextBoxType.punchline)
                        textBox = new Pr_PunchTextBox(shape.Id, shape.Top, shape.Left, shape.Width, shape.Height)
                        {
                            _foreColor = shape.Fill.ForeColor.RGB,
                            _backColor = shape.Fill.BackColor.RGB
                        };
                    if (type == TextBoxType.noteline)
                        textBox = new Pr_NoteTextBox(shape.Id,
                                                   shape.Top, shape.Left, shape.Width, shape.Height)
                        {
                            _foreColor = shape.Fill.ForeColor.RGB,
                            _backColor = shape.Fill.BackColor.RGB
                        };
                    // Text is not kept in layout mode. The single paragraph holds one empty run
                    // that carries only the language, direction and font of the whole range.
                    var para = new Pr_Paragraph();
                    var textRun = new Pr_Run("",
                                                  shape.TextFrame2.TextRange.LanguageID,
                                                  shape.TextFrame2.TextRange.ParagraphFormat.TextDirection,
                                                  shape.TextFrame2.TextRange.Font, null);
                    para._pRuns.Add(textRun);
                    para._bulletType = BulletType(shape.TextFrame2.TextRange.ParagraphFormat.Bullet.Type);
                    textBox._text._pParagraphs.Add(para);
                    slider._pObjects.Add(textBox);
                }
                if (type == TextBoxType.none)
                {
                    // A shape on an "any object" placeholder is recorded as a copied shape with
                    // its box.
                    var shapeTemp = new Pr_CopiedShape(shape.Id, shape.Top, shape.Left, shape.Width, shape.Height);
                    slider._pObjects.Add(shapeTemp);
                }
        }

        /// <summary>
        /// A placeholder is recorded with the type of its content, so a chart placeholder is stored
        /// as a chart.
        /// </summary>
        private void Shape_Copied(Microsoft.Office.Interop.PowerPoint.Shape shape, Pr_Slide slider)
        {
            MsoShapeType st;
            if (shape.Type == MsoShapeType.msoPlaceholder)
                st = shape.PlaceholderFormat.ContainedType;
            else st = shape.Type;
                
            
            var copiedShape = new Pr_CopiedShape(shape.Id, st, shape.Left, shape.Top,
                                                 shape.Width, shape.Height);
            slider._pObjects.Add(copiedShape);
        }

        /// <summary>
        /// Legacy-only overload that treats the range as a series of runs, not a single run.
        /// </summary>
        private bool mergeLongBullets(TextRange paragraphTextRange, Pr_TextBox textBox, BulletSignType bulletType)
        {
            return mergeLongBullets(paragraphTextRange, textBox, bulletType, false);
        }

        /// <summary>
        /// Appends a non-bulleted paragraph that begins with a tab or three spaces to the preceding
        /// bulleted paragraph, as a soft line break ("\v"). It returns true when it has consumed
        /// the paragraph, so the caller skips it.
        /// </summary>
        private bool mergeLongBullets(Microsoft.Office.Core.TextRange2 paragraphTextRange2, TextRange paragraphTextRange, Pr_TextBox textBox, BulletSignType bulletType, bool rangeIsParagraph)
        {
            // A continuation is possible only after at least one kept paragraph, and only when
            // this one has no bullet while the previous one has.
            if (textBox._text._pParagraphs.Count > 0)
            {
                Pr_Paragraph previousPar = textBox._text._pParagraphs[textBox._text._pParagraphs.Count - 1];
                if (bulletType == N_EngineGlobals.BulletSignType.NONE &&
                    previousPar._bulletType != N_EngineGlobals.BulletSignType.NONE)
                {
                    if (paragraphTextRange2.Text.StartsWith("\t") || paragraphTextRange2.Text.StartsWith("   "))
                    {
                        // Passes -1 as the shape id, so these runs skip the symbol-font lookup.
                        // The slide index comes from _slide.
                        var runs = getRuns(paragraphTextRange2,paragraphTextRange, _slide.SlideIndex, -1, rangeIsParagraph);
                        if (runs.Count > 0)
                        {
                            // With four or more leading spaces, all of them are dropped. A single
                            // leading tab is replaced by the break. In other cases the break is
                            // simply prefixed. Note that getRuns has already turned tabs into
                            // spaces, so that branch only sees text that still starts with a tab.
                            if (paragraphTextRange2.Text.StartsWith("    "))
                                runs[0]._text = "\v" + runs[0]._text.TrimStart(new char[] { ' ' });
                            else
                                if (runs[0]._text.StartsWith("\t"))
                                    runs[0]._text = "\v" + runs[0]._text.Substring(1);
                                else
                                    runs[0]._text = "\v" + runs[0]._text;

                            // Removes the paragraph mark from the end. A run left empty becomes a
                            // single space, so the merged text does not vanish.
                            runs[runs.Count - 1]._text = runs[runs.Count - 1]._text.TrimEnd(new char[] {'\r'});
                            if (runs[runs.Count - 1]._text == "")
                                runs[runs.Count - 1]._text = " ";
                        }
                        // For "\tcontinued\r" after the bullet "Point one", getRuns gives
                        // "continued", the break is then prefixed, and "\vcontinued" is added to
                        // the runs of "Point one". The paragraph counts as consumed even when no
                        // run is left.
                        previousPar._pRuns.AddRange(runs);

                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// TextRange2 overload that treats the range as a series of runs.
        /// </summary>
        private bool mergeLongBullets(Microsoft.Office.Core.TextRange2 paragraphTextRange2, TextRange paragraphTextRange, Pr_TextBox textBox, BulletSignType bulletType)
        {
            return mergeLongBullets(paragraphTextRange2, paragraphTextRange, textBox, bulletType, false);
        }

        /// <summary>
        /// This is the TextRange-only twin of the merge above, used when TextFrame2 cannot be read.
        /// </summary>
        private bool mergeLongBullets(TextRange paragraphTextRange, Pr_TextBox textBox, BulletSignType bulletType, bool rangeIsParagraph)
        {
            if (textBox._text._pParagraphs.Count > 0)
            {
                Pr_Paragraph previousPar = textBox._text._pParagraphs[textBox._text._pParagraphs.Count - 1];
                if (bulletType == N_EngineGlobals.BulletSignType.NONE &&
                    previousPar._bulletType != N_EngineGlobals.BulletSignType.NONE)
                {
                    if (paragraphTextRange.Text.StartsWith("\t") || paragraphTextRange.Text.StartsWith("   "))
                    {
                        // The merged runs are read from the legacy range only.
                        var runs = getRuns(null, paragraphTextRange, _slide.SlideIndex, -1, rangeIsParagraph);
                        if (runs.Count > 0)
                        {
                            if (paragraphTextRange.Text.StartsWith("    "))
                                runs[0]._text = "\v" + runs[0]._text.TrimStart(new char[] { ' ' });
                            else
                            if (runs[0]._text.StartsWith("\t"))
                                runs[0]._text = "\v" + runs[0]._text.Substring(1);
                            else
                                runs[0]._text = "\v" + runs[0]._text;
                        
                            runs[runs.Count - 1]._text = runs[runs.Count - 1]._text.TrimEnd(new char[] {'\r'});
                            if (runs[runs.Count - 1]._text == "")
                                runs[runs.Count - 1]._text = " ";
                        }
                        previousPar._pRuns.AddRange(runs);

                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The shape is kept in the slide as a Pr_Unknown that holds only its id, and the name the
        /// caller gives is logged.
        /// </summary>
        private void Shape_UnKnown(Microsoft.Office.Interop.PowerPoint.Shape shape, Pr_Slide slider, string name)
        {
            var unknown = new Pr_Unknown(shape.Id);
            slider._pObjects.Add(unknown);
            Log.WriteLine(Log.MsgType.Warning, "UnKnown object: " + name);
        }

        private void Shape_Rectangle(Microsoft.Office.Interop.PowerPoint.Shape shape, Pr_Slide slider)
        {
            // This is the COM tri-state msoTrue (-1). A rectangle with any paragraph is treated as
            // a textbox, and otherwise as a plain shape.
            if ((int) shape.HasTextFrame == -1)
            {
                // Any paragraph, even an empty one, sends the rectangle to the text-box path.
                int cnt = shape.TextFrame.TextRange.Paragraphs().Count;
                if (cnt > 0)
                {
                    Shape_TextBox(shape, slider);
                    return;
                }
            }
            Shape_Shape(shape, slider);
        }

        private void Shape_Shape(Microsoft.Office.Interop.PowerPoint.Shape shape, Pr_Slide slider)
        {
            // Shapes with neither fill nor outline are invisible and are not recorded.
            bool fillVisible = shape.Fill.Visible != MsoTriState.msoFalse;
            bool lineVisible = shape.Line.Visible != MsoTriState.msoFalse;
            if (fillVisible || lineVisible)
            {
                var shape2 = new Pr_Shape(shape.Id, shape.Top, shape.Left, shape.Width, shape.Height, shape.AutoShapeType);
                slider._pObjects.Add(shape2);
            }
        }

        private void Shape_Line(Microsoft.Office.Interop.PowerPoint.Shape shape, Pr_Slide slider)
        {
            // Same visibility rule as Shape_Shape: a line is recorded when its fill or its outline
            // is not off.
            bool fillVisible = shape.Fill.Visible != MsoTriState.msoFalse;
            bool lineVisible = shape.Line.Visible != MsoTriState.msoFalse;
            if (fillVisible || lineVisible)
            {
                var shape2 = new Pr_Line(shape.Id, shape.Top, shape.Left, shape.Width, shape.Height);
                slider._pObjects.Add(shape2);
            }
        }


        /// <summary>
        /// Group members are flattened into the slide, recursing through nested groups.
        /// </summary>
        private void Shape_Group(Microsoft.Office.Interop.PowerPoint.Shape shape, Pr_Slide slider)
        {
            // Each member goes back through extractShape, so members are dispatched by type, and
            // picture members advance the same per-slide picture counter.
            foreach (Microsoft.Office.Interop.PowerPoint.Shape groupShape in shape.GroupItems)
                extractShape(groupShape, slider);
        }

        #region Getting Runs

        /// <summary>
        /// Overload for reading runs one at a time.
        /// </summary>
        private List<Pr_Run> getRuns(Microsoft.Office.Core.TextRange2 textRange2, TextRange textRange, int slideNum, int shapeId)
        {
            return getRuns(textRange2, textRange, slideNum, shapeId, false);
        }

        /// <summary>
        /// Builds one Pr_Run per run, taking text and font from TextRange2 when it is available and
        /// falling back to TextRange. In single-run mode the whole range becomes one run. Leading
        /// and trailing whitespace-only runs are then dropped.
        /// </summary>
        private List<Pr_Run> getRuns(Microsoft.Office.Core.TextRange2 textRange2, TextRange textRange, int slideNum, int shapeId,bool singleRun)
        {
            var runs = new List<Pr_Run>();

            if (!_isLayoutUtility)
            {
                TextRange textRanges;
                Microsoft.Office.Core.TextRange2 textRanges2 = null;
                // In single-run mode both ranges are used whole. The loop below still counts the
                // legacy range's runs and builds one run per count from the whole range.
                if (singleRun)
                {
                    textRanges2 = textRange2;
                    textRanges = textRange;
                }
                else
                {
                    if (textRange2 != null)
                    {
                        try
                        {
                            // If TextRange2 cannot give its runs, textRanges2 stays null and every
                            // run of the range falls back to TextRange.
                            textRanges2 = textRange2.get_Runs();
                        }
                        catch (Exception ex)
                        {
                            Log.WriteLine(Log.MsgType.Error, "Cannot Get runs from textRange2. Error:" + ex);
                            Log.WriteLine("Will try textRange instead");
                        }
                    }
                    textRanges = textRange.Runs();
                }
                // A count mismatch is only logged. The loop follows the TextRange count, so
                // TextRange2 indexing beyond its own count may throw and then fall back.
                if (textRanges2 != null && textRanges2.Count != textRanges.Count)
                {
                    Log.WriteLine(Log.MsgType.Error, "Number of RUNS differ in TextRange and TextRange2!");
                }

                for (int i = 1; i <= textRanges.Count; i++)
                {
                    Microsoft.Office.Core.TextRange2 tRange2 = null;
                    TextRange tRange;
                    if (singleRun)
                    {
                        tRange2 = textRange2;
                        tRange = textRange;
                    }
                    else
                    {

                        if (textRange2 != null)
                        {
                            try
                            {
                                // A failure for one TextRange2 run affects only that run, which
                                // then takes its text and font from TextRange.
                                tRange2 = textRange2.get_Runs(i, 1);
                            }
                            catch (Exception ex)
                            {
                                Log.WriteLine(Log.MsgType.Error, "Cannot Get runs from textRange2. Error:" + ex);
                                Log.WriteLine("Will try textrange instead");
                            }
                        }
                        tRange = textRange.Runs(i);
                    }
                    string text;
                    // Tabs become spaces in every run, so later comparisons, including the
                    // symbol-font match, use the spaced text.
                    if (tRange2 == null)
                        text = tRange.Text.Replace('\t', ' ');
                    else
                        text = tRange2.Text.Replace('\t', ' ');
                    // The click action is always read from TextRange, because only the legacy
                    // interface exposes ActionSettings.
                    Pr_Action action = getActionSettings(tRange.ActionSettings[PpMouseActivation.ppMouseClick]);
                    Pr_Run run;
                    if (tRange2 == null)
                        run = new Pr_Run(text, tRange.LanguageID, tRange.ParagraphFormat.TextDirection, tRange.Font,action);
                    else
                    {
                        try
                        {
                            // Font and language are read from TextRange2 when possible, and a
                            // failure for this run falls back to the legacy run.
                            run = new Pr_Run(text, tRange2.LanguageID, tRange2.ParagraphFormat.TextDirection, tRange2.Font,action);
                        }
                        catch (Exception ex)
                        {
                            Log.WriteLine(Log.MsgType.Error, "Cannot use textRange2, trying TextRange instead. Error:" + ex);
                            run = new Pr_Run(text, tRange.LanguageID, tRange.ParagraphFormat.TextDirection, tRange.Font, action);
                        }
                    }

                    Dictionary<int, List<Pr_SymbolFont>> tDictionary = null;
                    try
                    {
                        // The outer index is the slide number from 1, and the inner key is the
                        // shape id. This throws when a slide has no entry.
                        tDictionary = _symbolFonts[slideNum - 1];//first shapeId, then inside runs
                    }
                    catch (Exception q)
                    {
                    	throw;
                    }
                    // SmartArt inner text and merged bullet text pass -1 as the shape id and skip
                    // the symbol-font lookup. Here the indexer throws if the shape id has no
                    // entry.
                    if (tDictionary != null && tDictionary.Count > 0&& shapeId!=-1)
                    {
                        // The first symbol-font entry whose tab-replaced text equals the run text
                        // is attached. A run with no match keeps no symbol font.
                        var list = tDictionary[shapeId];
                        foreach (var symbolFont in list)                        
                        {
                            if (symbolFont._runText.Replace('\t', ' ') == text)
                            {
                                run._symbolFont = symbolFont;
                                break;
                            }
                        }

                    }

                    runs.Add(run);

                }
                bool hasChanged;
                // Trims repeatedly, because removing a blank edge run can expose another blank
                // run. For example, "\r", "\r", "A" becomes just "A".
                do //in case of two '\r' 's
                {
                    hasChanged = false;
                    if (runs.Count > 0)
                    {
                        // Only the first and last runs are trimmed. Inner runs keep their breaks
                        // and spaces.
                        string temp = runs[0]._text.TrimStart('\r', ' ', '\v', '\t');
                        if (temp != "")
                            runs[0]._text = temp;
                        else
                        {
                            runs.RemoveAt(0);
                            hasChanged = true;
                        }
                    }

                    if (runs.Count > 0)
                    {
                        string temp = runs[runs.Count - 1]._text.TrimEnd('\r', ' ', '\v', '\t');
                        if (temp != "")
                            runs[runs.Count - 1]._text = temp;
                        else
                        {
                            runs.RemoveAt(runs.Count - 1);
                            hasChanged = true;
                        }
                    }
                }
                while (hasChanged);
            }
            else
            {
                
                // In layout mode only formatting is kept: one empty run that carries the language,
                // direction and font.
                runs.Add(new Pr_Run("",
                                                      textRange2.LanguageID,
                                                      textRange2.ParagraphFormat.TextDirection,
                                                      textRange2.Font, null));
            }
            return runs;
        }

        /// <summary>
        /// Copies the run's mouse-click action and hyperlink fields into a Pr_Action.
        /// </summary>
        private Pr_Action getActionSettings(Microsoft.Office.Interop.PowerPoint.ActionSetting actionSetting)
        {
            var action = new Pr_Action
                         {
                             _actionType = actionSetting.Action,
                             _namedSlideShow = actionSetting.SlideShowName,
                             _runProgram = actionSetting.Run,
                             _hyperLink = new Pr_HyperLink()
                                          {
                                              _emailSubject = actionSetting.Hyperlink.EmailSubject,
                                              _screenTip = actionSetting.Hyperlink.ScreenTip,
                                              _subAddress = actionSetting.Hyperlink.SubAddress,
                                              _textToDisplay = actionSetting.Hyperlink.TextToDisplay,
                                              _type = actionSetting.Hyperlink.Type,
                                          }
                         };
            action._hyperLink._address = actionSetting.Hyperlink.Address;
            try
            {
                // -1 is msoTrue. When the property cannot be read, the flag stays false.
                action._hyperLink._showAndReturn = (int)actionSetting.Hyperlink.ShowAndReturn == -1;
            }
            catch(Exception ex)
            {
                action._hyperLink._showAndReturn = false;
            }
            try
            {
                // The OLE verb is read only for OLE-verb actions, and a failed read leaves it
                // null.
                if (action._actionType == PpActionType.ppActionOLEVerb)
                    action._oleActionVerb = actionSetting.ActionVerb;
            }
            catch(Exception ex)
            {
                action._oleActionVerb = null;
            }
            
            return action;
        }

        #endregion

        #region Utils
        /// <summary>
        /// Maps TextRange2 bullet kinds. Any value not listed counts as no bullet.
        /// </summary>
        private N_EngineGlobals.BulletSignType BulletType(MsoBulletType PpbulletType)
        {
            switch (PpbulletType)
            {
                case MsoBulletType.msoBulletMixed:
                    return N_EngineGlobals.BulletSignType.MIX;
                case MsoBulletType.msoBulletNone:
                    return N_EngineGlobals.BulletSignType.NONE;
                case MsoBulletType.msoBulletUnnumbered:
                    return N_EngineGlobals.BulletSignType.UNNUMBERED;
                case MsoBulletType.msoBulletNumbered:
                    return N_EngineGlobals.BulletSignType.NUMBERED;
                case MsoBulletType.msoBulletPicture:
                    return N_EngineGlobals.BulletSignType.PICTURE;
                default:
                    return N_EngineGlobals.BulletSignType.NONE;
            }
        }
        /// <summary>
        /// Same mapping for legacy PpBulletType values, with the same NONE default.
        /// </summary>
        private N_EngineGlobals.BulletSignType BulletType(PpBulletType ppbulletType)
        {
            switch (ppbulletType)
            {
                case PpBulletType.ppBulletMixed:
                    return N_EngineGlobals.BulletSignType.MIX;
                case PpBulletType.ppBulletNone:
                    return N_EngineGlobals.BulletSignType.NONE;
                case PpBulletType.ppBulletUnnumbered:
                    return N_EngineGlobals.BulletSignType.UNNUMBERED;
                case PpBulletType.ppBulletNumbered:
                    return N_EngineGlobals.BulletSignType.NUMBERED;
                case PpBulletType.ppBulletPicture:
                    return N_EngineGlobals.BulletSignType.PICTURE;
                default:
                    return N_EngineGlobals.BulletSignType.NONE;
            }
        }

        /// <summary>
        /// In layout mode every shape counts as having text. Otherwise, whitespace-only text counts
        /// as empty.
        /// </summary>
        private bool ShapeHasText(Microsoft.Office.Interop.PowerPoint.Shape shape)
        {
            if (_isLayoutUtility)
                return true;
            if ((int)shape.HasTextFrame == -1 && (int)shape.TextFrame.HasText == -1 && shape.TextFrame.TextRange.Text.Trim() != "")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Layout placeholders are matched by exact position and by their lowercase prompt text.
        /// The first match wins, and "normal" is returned when nothing matches.
        /// </summary>
        private TextBoxType getTextboxType(float shapeTop, float shapeLeft)
        {
            // Position is compared by exact float equality, so a shape moved even slightly off its
            // placeholder falls through to normal. The prompt is lowercased but not trimmed.
            foreach (Microsoft.Office.Interop.PowerPoint.Shape tShape in _slide.CustomLayout.Shapes.Placeholders)
            {
                if (tShape.TextFrame.TextRange.Text.ToLower() == "punch line" &&
                    tShape.Top == shapeTop && tShape.Left == shapeLeft)
                    return TextBoxType.punchline;
                if (tShape.TextFrame.TextRange.Text.ToLower() == "note line" &&
                    tShape.Top == shapeTop && tShape.Left == shapeLeft)
                    return TextBoxType.noteline;
                if (tShape.TextFrame.TextRange.Text.ToLower() == "any object" &&
                    tShape.Top == shapeTop && tShape.Left == shapeLeft)
                    return TextBoxType.none;
            }
            return TextBoxType.normal;
        }

        private N_EngineGlobals.SpecialType getSpecialType(float shapeTop, float shapeLeft)
        {
            // The first layout placeholder at exactly the same position decides, through its
            // trimmed, lowercased prompt text. A picture with no placeholder at its position gets
            // NONE.
            foreach (Microsoft.Office.Interop.PowerPoint.Shape tShape in _slide.CustomLayout.Shapes.Placeholders)
            {
                if (tShape.Top == shapeTop && tShape.Left == shapeLeft)
                {
                    var s = tShape.TextFrame.TextRange.Text.Trim().ToLower();
                    N_EngineGlobals.SpecialType st = N_EngineGlobals.SpecialTypes.convert(s);
                    // A prompt SpecialTypes does not know (ERROR) that is a punch-line, note-line
                    // or any-object prompt marks no special picture.
                    if (st == N_EngineGlobals.SpecialType.ERROR && getTextboxType(shapeTop, shapeLeft) != N_EngineGlobals.TextBoxType.normal)
                        return N_EngineGlobals.SpecialType.NONE;
                    return st;
                }
            }
            return N_EngineGlobals.SpecialType.NONE;
        }

        /// <summary>
        /// Outside layout mode, text bounds are used so that the geometry hugs the text. If they
        /// cannot be read, the shape box is used.
        /// </summary>
        private void GetShapeSize(Microsoft.Office.Interop.PowerPoint.Shape shape, out float top, out float left, out float width, out float height)
        {
            // Outside layout mode, a shape whose text bounds cannot be read falls back to its own
            // box, and the error is logged.
            if (!_isLayoutUtility)
            {
                try
                {
                    top = shape.TextFrame.TextRange.BoundTop;
                    left = shape.TextFrame.TextRange.BoundLeft;
                    width = shape.TextFrame.TextRange.BoundWidth;
                    height = shape.TextFrame.TextRange.BoundHeight;
                }

                catch (Exception exx)
                {
                    Log.WriteLine(Log.MsgType.Error,"Exception while getting textbox bounderies! Error= " + exx.Message);
                    top = shape.Top;
                    left = shape.Left;
                    width = shape.Width;
                    height = shape.Height;
                }
            }
            else
            {
                top = shape.Top;
                left = shape.Left;
                width = shape.Width;
                height = shape.Height;
            }
        }

        /// <summary>
        /// Converts the Office paragraph alignment to the engine's enum. A value not listed, such
        /// as a mixed alignment, becomes Mix.
        /// </summary>
        private Pr_Paragraph.TextAlignment GetAlignment(MsoParagraphAlignment alignment)
        {
            switch (alignment)
            {
                case MsoParagraphAlignment.msoAlignLeft:
                    return Pr_Paragraph.TextAlignment.Left;
                case MsoParagraphAlignment.msoAlignDistribute:
                    return Pr_Paragraph.TextAlignment.Distribute;
                case MsoParagraphAlignment.msoAlignJustify:
                    return Pr_Paragraph.TextAlignment.Justify;
                case MsoParagraphAlignment.msoAlignJustifyLow:
                    return Pr_Paragraph.TextAlignment.JustifyLow;
                case MsoParagraphAlignment.msoAlignCenter:
                    return Pr_Paragraph.TextAlignment.Center;
                case MsoParagraphAlignment.msoAlignRight:
                    return Pr_Paragraph.TextAlignment.Right;
                case MsoParagraphAlignment.msoAlignThaiDistribute:
                    return Pr_Paragraph.TextAlignment.ThaiDistribute;
                default:
                    return Pr_Paragraph.TextAlignment.Mix;
            }
        }
        #endregion
    }
}
