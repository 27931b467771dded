/*
 * Edits PowerPoint packages through the Open XML SDK, mapping paragraph and run models onto
 * DrawingML markup. After loadDocument opens a copy of a presentation and caches its first slide,
 * replaceText rebuilds one shape's text from Pr_Paragraph and Pr_Run objects: it sets bullets,
 * level, direction, alignment, run formatting and click actions, and it adds hyperlink
 * relationships to that slide. removeFantomAnimations prunes the same slide's timing tree, and
 * saveClose saves the slide and closes the package. The static helpers open their own documents:
 * one sets right-to-left defaults, and another swaps in the slide master and theme of a second
 * presentation and relinks each slide's layout by name.
 */
using System;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Presentation;
using System.IO;
using System.Collections.Generic;
using drawingAlias = DocumentFormat.OpenXml.Drawing;
using System.Threading;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using System.Windows.Forms;
using N_EngineGlobals;
using N_Presentation;
using ClientUtilities;
using Fonts=DocumentFormat.OpenXml.Drawing.Fonts;
using A = DocumentFormat.OpenXml.Drawing;
using X = DocumentFormat.OpenXml;
using D = DocumentFormat.OpenXml.Drawing;


namespace N_Builder
{
    /// <summary>
    /// Holds one open presentation and its first slide between loadDocument and saveClose. The
    /// instance methods other than loadDocument read these two fields, so they must run only after
    /// a successful load.
    /// </summary>
    public class ModifyXML
    {

        /// <summary>
        /// Opened for editing by loadDocument and closed by saveClose; after that it still refers
        /// to the closed package.
        /// </summary>
        public PresentationDocument _presentationDocument;
        /// <summary>
        /// First slide in SlideIdList order. replaceText, the hyperlink relationships and the
        /// animation pruning all act on this part.
        /// </summary>
        public SlidePart _slidePart;

        /// <summary>
        /// Works on a copy, so the input file is not modified; an existing outFilename is
        /// overwritten. A failure to open the copy is turned into an IOException, while errors in
        /// locating the first slide propagate from the overload below.
        /// </summary>
        public void loadDocument(string inFilename, string outFilename)
        {
            File.Copy(inFilename, outFilename, true);
            if (!loadDocument(outFilename))
            {
                throw new IOException("Cannot open presentation: " + outFilename);
            }

        }

        /// <summary>
        /// Returns false only when the package itself cannot be opened. Once it is open, any
        /// failure to reach the first slide closes the document and rethrows, so the file is not
        /// left open.
        /// </summary>
        public bool loadDocument( string filename)
        {
            try
            {
                _presentationDocument = PresentationDocument.Open(filename, true);
            }
            catch (Exception e)
            {
	            // The exception detail is dropped here; the caller only learns that opening
	            // failed.
	            return false;
            }
            try
            {
                //GetSlideIdAndRelationshipId 
                IEnumerable<DocumentFormat.OpenXml.Presentation.SlideId> slideIds = _presentationDocument.PresentationPart.Presentation.SlideIdList.Elements<SlideId>();

                // Get the relationship id of 
                // the first slide.
                _slidePart = _presentationDocument.
                    PresentationPart.GetPartById(slideIds.ElementAt(0).RelationshipId) as 
                    SlidePart;
            }
            catch (Exception)
            {
                // The package is closed before rethrowing so the file handle is released even
                // though loading failed.
                _presentationDocument.Close();
                throw;
            }
            return true;

        }

        /// <summary>
        /// Returns the first diagram data part related to the cached slide, or null when the slide
        /// has none.
        /// </summary>
        public DiagramDataPart getSmartArt()
        {
            return _slidePart.DiagramDataParts.FirstOrDefault();
        }

        /// <summary>
        /// Sets the right-to-left property (Drawing:bodyPr:Alignment and Presentation: rtl) 
        /// of a <strong>PresentationDocument</strong>
        /// </summary>
        /// <param name="presentationDocument">the PresentationDocument</param>
        /// <param name="alignment">LEFT/CENTER/RIGHT</param>
        public static void setRightToLeft(PresentationDocument presentationDocument, Boolean rtl, drawingAlias.TextAlignmentTypeValues alignment)
        {
            presentationDocument.PresentationPart.Presentation.RightToLeft = rtl;
            DefaultTextStyle textStyle = presentationDocument.PresentationPart.Presentation.DefaultTextStyle;
            textStyle.Level1ParagraphProperties.RightToLeft = rtl;
            textStyle.Level2ParagraphProperties.RightToLeft = rtl;
            textStyle.Level3ParagraphProperties.RightToLeft = rtl;
            textStyle.Level4ParagraphProperties.RightToLeft = rtl;
            textStyle.Level5ParagraphProperties.RightToLeft = rtl;
            textStyle.Level6ParagraphProperties.RightToLeft = rtl;
            textStyle.Level7ParagraphProperties.RightToLeft = rtl;
            textStyle.Level8ParagraphProperties.RightToLeft = rtl;
            textStyle.Level9ParagraphProperties.RightToLeft = rtl;

            textStyle.Level1ParagraphProperties.Alignment = alignment;
            textStyle.Level2ParagraphProperties.Alignment = alignment;
            textStyle.Level3ParagraphProperties.Alignment = alignment;
            textStyle.Level4ParagraphProperties.Alignment = alignment;
            textStyle.Level5ParagraphProperties.Alignment = alignment;
            textStyle.Level6ParagraphProperties.Alignment = alignment;
            textStyle.Level7ParagraphProperties.Alignment = alignment;
            textStyle.Level8ParagraphProperties.Alignment = alignment;
            textStyle.Level9ParagraphProperties.Alignment = alignment;

            // This saves the presentation part only; closing the document remains the caller's
            // job.
            presentationDocument.PresentationPart.Presentation.Save();
        }

        /// <summary>
        /// Sets rtl properties (Drawing:bodyPr:Alignment and Presentation: rtl) 
        /// of a specific filename
        /// </summary>
        public static bool setRightToLeftAutonomic(string filename, Boolean rtl, drawingAlias.TextAlignmentTypeValues alignment)
        {
            PresentationDocument presentationDocument = null;
            try
            {
                presentationDocument = PresentationDocument.Open(filename, true);
            }
            catch (Exception e)
            {
                return false;
            }
            try
            {
                setRightToLeft(presentationDocument, rtl, alignment);
            }
            finally
            {
                presentationDocument.Close();
            }
            return true;
            
        }

        /// <summary>
        /// True when the first a:t of the shape's first paragraph, lower-cased, equals s. s is
        /// compared as given, so it must already be lower case: with text "Title", s "title"
        /// matches and "Title" does not. A shape without a text body, paragraphs or text gives
        /// false.
        /// </summary>
        private static Boolean compareFirstSentence(DocumentFormat.OpenXml.Presentation.Shape shape,string s)
        {
            if (shape.TextBody == null)
            {
                return false;
            }
            var texts = shape.TextBody.Descendants<A.Paragraph>();
            if (texts.Count() > 0)
            {
                var bodyText = texts.ElementAt(0).Descendants<A.Text>();
                if (bodyText.Count() > 0 && bodyText.ElementAt(0).Text.ToLower().Equals(s))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Saves the cached slide's XML, then closes the package; both fields keep pointing at the
        /// closed objects afterwards.
        /// </summary>
        public void saveClose()
        {
            _slidePart.Slide.Save();
            _presentationDocument.Close();
        }

        /// <summary>
        /// Returns true at the first paragraph marked XMS_BULLET_WITHOUT_SIGN; an empty list gives
        /// false.
        /// </summary>
        private static bool hasBulletsWithoutSign(List<Pr_Paragraph> paragraphs)
        {
            foreach (Pr_Paragraph paragraph in paragraphs)
            {
                if (paragraph._bulletType == BulletSignType.XMS_BULLET_WITHOUT_SIGN)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the text of the shape whose non-visual drawing Id equals destObjectID. Returns
        /// true without touching the slide when paragraphs is null or holds no non-empty text, and
        /// false when no such shape or text body exists. formatChanges acts as a mask that picks
        /// which run attributes are copied from each Pr_Run.
        /// </summary>
        internal bool replaceText(List<Pr_Paragraph> paragraphs, int destObjectID, Pr_Run formatChanges)
        {
            // Starts true, so an empty list or a list of only null entries counts as empty; the
            // scan below stops at the first paragraph with any non-empty line.
            bool allNullOrEmpty = true;
            if (paragraphs == null)
            {
                return true;
            }
            DocumentFormat.OpenXml.Presentation.Shape shape = null;
            foreach (Pr_Paragraph paragraph in paragraphs)
            {
                if (paragraph != null)
                {
                    // Character 11 (vertical tab) separates lines inside one paragraph; "ab" +
                    // (char)11 + "" splits into "ab" and "", and the non-empty piece is enough.
                    String[] texts = paragraph.getText().Split((char)11);
                    allNullOrEmpty = texts.All(texter => String.IsNullOrEmpty(texter));
                    if (!allNullOrEmpty)
                        break;
                }
            }

            if (allNullOrEmpty)
            {
                return true;
            }
            // Descendants searches the whole slide tree, including shapes nested in groups, and
            // the first shape whose Id matches is used.
            var shapes = _slidePart.Slide.Descendants<DocumentFormat.OpenXml.Presentation.Shape>();
            foreach (DocumentFormat.OpenXml.Presentation.Shape shp in shapes)
            {
                UInt32Value id = shp.NonVisualShapeProperties.NonVisualDrawingProperties.Id;
                if (id == destObjectID)
                {
                    shape = shp;
                    break;
                }
            }

            if (shape == null)
                return false;

            var textBody = shape.TextBody;
            
            if (textBody == null)
                return false;

            // Only the first existing a:p is removed; the new paragraphs are appended at the end
            // of the text body after any children that remain.
            var para = textBody.GetFirstChild<DocumentFormat.OpenXml.Drawing.Paragraph>();
            textBody.RemoveChild<DocumentFormat.OpenXml.Drawing.Paragraph>(para);

            // Snapshot of the caller's levels. The next loop lowers levels in place on the shared
            // Pr_Paragraph objects, and the end of the method restores them from this list.
            var lineList = paragraphs.Select(paragraph => paragraph._bulletLevel).ToList();

            // A paragraph without a bullet sign acts as a heading. Each following paragraph at a
            // deeper level moves up one level, until a paragraph at the same or a shallower level
            // appears. Example: levels 1 (without sign), 2, 3, 1 become 1, 1, 2, 1. Later
            // paragraphs without a sign use the already lowered levels.
            for (int i = 0; i < paragraphs.Count; i++)
            {
                var oldParagraph = paragraphs[i];
                if (oldParagraph._bulletType == BulletSignType.XMS_BULLET_WITHOUT_SIGN)
                {
                    for (int j = i + 1; j < paragraphs.Count; j++)
                    {
                        if (paragraphs[j]._bulletLevel <= oldParagraph._bulletLevel)
                            break;

                        paragraphs[j]._bulletLevel--;
                    }
                }
            }
            foreach (Pr_Paragraph paragraph in paragraphs)
            {
                // Model levels start at 1 and a:pPr lvl starts at 0, so level 1 is written as lvl
                // 0.
                DocumentFormat.OpenXml.Drawing.Paragraph newParagraph = createParagraph(paragraph._bulletLevel - 1, paragraph);
                foreach (Pr_Run pRun in paragraph._pRuns)
                {
                    // Each vertical-tab piece becomes its own run with identical properties, and
                    // an a:br goes between pieces. "a" + (char)11 + "b" therefore yields run a,
                    // break, run b. Carriage returns at either end of a piece are trimmed.
                    String[] texts = pRun._text.Split((char)11);
                    int i = 0;
                    foreach (String text in texts)
                    {
                        // A fresh RunProperties is built for every run because an Open XML element
                        // can have only one parent.
                        DocumentFormat.OpenXml.Drawing.RunProperties runProperties = new RunProperties();
                        setRunProperties(pRun, runProperties, formatChanges);
                        
                        newParagraph.Append(
                          new DocumentFormat.OpenXml.Drawing.Run(
                          runProperties,
                          new DocumentFormat.OpenXml.Drawing.Text(
                          text.Trim(new char[] { (char)13 })
                          )));
                        // No break follows the last piece, so n pieces give n runs and n - 1
                        // breaks.
                        if (i < texts.Count() - 1)
                        {
                            newParagraph.Append(
                                new DocumentFormat.OpenXml.Drawing.Break()
                                );
                        }
                        i++;
                    }

                }
                // The end-paragraph properties come after the runs and breaks, matching the child
                // order DrawingML requires inside a:p.
                DocumentFormat.OpenXml.Drawing.EndParagraphRunProperties endParProp = new DocumentFormat.OpenXml.Drawing.EndParagraphRunProperties();
                endParProp.Language = "en-US";
                newParagraph.
                          Append(endParProp);
                textBody.Append(newParagraph.CloneNode(true));

            }

            // Puts back the levels saved in lineList so the caller's models leave with the values
            // they came in with.
            for (int i = 0; i < lineList.Count(); i++)
            {
                paragraphs[i]._bulletLevel = lineList[i];
            }
            return true;
            
        }

        /// <summary>
        /// Builds an a:p holding only its a:pPr (level, bullet, direction, alignment); replaceText
        /// appends the runs.
        /// </summary>
        private DocumentFormat.OpenXml.Drawing.Paragraph createParagraph(int level, Pr_Paragraph paragraph)
        {
            DocumentFormat.OpenXml.Drawing.ParagraphProperties pProp;
            // An explicit a:buNone stops a bullet inherited from the layout or master from showing
            // on these paragraphs.
            if (paragraph._bulletType == BulletSignType.XMS_BULLET_WITHOUT_SIGN)
            {
                pProp = new DocumentFormat.OpenXml.Drawing.ParagraphProperties(new NoBullet());
            }
            else
            {
                pProp = new DocumentFormat.OpenXml.Drawing.ParagraphProperties();

            }
            pProp.Level = level;
            // An arabic-period automatic number starting at _bulletNumber.Value; a value of 3
            // shows "3." before the text.
            if (paragraph._bulletType == BulletSignType.NUMBERED)
            {
                var magBullet = new AutoNumberedBullet()
                {
                    Type = TextAutoNumberSchemeValues.ArabicPeriod,
                    StartAt = paragraph._bulletNumber.Value
                };
                pProp.Append(magBullet);
            }
            // rtl is written as false for any direction other than right-to-left, which overrides
            // a true value inherited from the shape or master.
            pProp.RightToLeft = paragraph._textDirection == Microsoft.Office.Core.MsoTextDirection.msoTextDirectionRightToLeft;
         
            // Alignments outside these cases leave algn unset, so the value is inherited.
            switch (paragraph._alignment)
            {
                case Pr_Paragraph.TextAlignment.Center:
                    pProp.Alignment = TextAlignmentTypeValues.Center;
                    break;
                case Pr_Paragraph.TextAlignment.Distribute:
                    pProp.Alignment = TextAlignmentTypeValues.Distributed;
                    break;
                case Pr_Paragraph.TextAlignment.Justify:
                    pProp.Alignment = TextAlignmentTypeValues.Justified;
                    break;
                case Pr_Paragraph.TextAlignment.JustifyLow:
                    pProp.Alignment = TextAlignmentTypeValues.JustifiedLow;
                    break;
                case Pr_Paragraph.TextAlignment.Left:
                    pProp.Alignment = TextAlignmentTypeValues.Left;
                    break;
                case Pr_Paragraph.TextAlignment.Right:
                    pProp.Alignment = TextAlignmentTypeValues.Right;
                    break;
                case Pr_Paragraph.TextAlignment.ThaiDistribute:
                    pProp.Alignment = TextAlignmentTypeValues.ThaiDistributed;
                    break;
                default:
                    break;
            }
      
            DocumentFormat.OpenXml.Drawing.Paragraph newParagraph = new DocumentFormat.OpenXml.Drawing.Paragraph(
                  pProp);

            return newParagraph;
        }

        /// <summary>
        /// Language is en-US unless the run is Hebrew. Each formatting attribute is copied only
        /// when its flag is set in formatchanges. Bold and italic then copy the run's value either
        /// way, while strike, baseline and shadow are only ever switched on. When both strike flags
        /// hold, double strike wins because it is assigned second, and subscript likewise overrides
        /// superscript. The symbol font and hyperlink are applied regardless of the mask.
        /// </summary>
        private void setRunProperties(Pr_Run pRun, RunProperties runProperties, Pr_Run formatchanges)
        {
            runProperties.Language = "en-US";
            if ((int)pRun._languageID == (int)MsoLanguageID.msoLanguageIDHebrew)
            {
                runProperties.Language = "he-IL";
            }
            runProperties.SmartTagClean = false;
            if (formatchanges._bold)
            {
                runProperties.Bold = pRun._bold;
            }
            if (formatchanges._italic)
            {
                runProperties.Italic = pRun._italic;
            }
            if (formatchanges._strikeThrough)
            {
                if (pRun._strikeThrough == true)
                    runProperties.Strike = TextStrikeValues.SingleStrike;
            }
            if (formatchanges._doubleStrikeThrough)
            {
                if (pRun._doubleStrikeThrough == true)
                    runProperties.Strike = TextStrikeValues.DoubleStrike;
            }
            if (formatchanges._superscript)
            {
                // Baseline is measured in thousandths of a percent of the font size: 30000 raises
                // the text by 30% and -25000 lowers it by 25%.
                if (pRun._superscript == true)
                    runProperties.Baseline = 30000;
            }
            if (formatchanges._subscript)
            {
                if (pRun._subscript == true)
                    runProperties.Baseline = -25000;
            }
            if (formatchanges._shadow)
            {
                if (pRun._shadow == true)
                {
                    setRunShadow(pRun, runProperties);
                }
            }
            // For caps and underline, "no caps" and "no underline" mean the attribute is not
            // masked in.
            if (formatchanges._caps != MsoTextCaps.msoNoCaps)
            {
                setRunCaps(pRun, runProperties);
            }
            if (formatchanges._underlineStyle != MsoTextUnderlineType.msoNoUnderline)
            {
                setRunUnderline(pRun, runProperties);
            }
            // The calls below append effectLst, then sym, then hlinkClick, which is the order the
            // DrawingML schema requires for these children of a:rPr.
            if (pRun._symbolFont != null)
            {
                setRunSymbolFont(pRun, runProperties);
            }
            setRunHyperlink(runProperties, pRun);
        }

        /// <summary>
        /// Appends an a:sym element that carries only the typeface, pitch family and charset values
        /// that are set.
        /// </summary>
        private void setRunSymbolFont(Pr_Run pRun, RunProperties runProperties)
        {
            if (pRun._symbolFont == null)
            {
                return;
            }
            SymbolFont symbolFont = new SymbolFont();
            if (pRun._symbolFont._typeFace != null)
            {
                symbolFont.Typeface = pRun._symbolFont._typeFace;
            }
            if (pRun._symbolFont._pitchFamily != null)
            {
                symbolFont.PitchFamily =
                    (sbyte)pRun._symbolFont._pitchFamily.Value;
            }
            if (pRun._symbolFont._charset != null)
            {
                symbolFont.CharacterSet =
                    (sbyte)pRun._symbolFont._charset.Value;
            }
            runProperties.Append(symbolFont);
        }

        private void setRunHyperlink(RunProperties runProperties, Pr_Run pRun)
        {
            if (pRun._mouseClickAction != null &&
                pRun._mouseClickAction._actionType == PpActionType.ppActionFirstSlide)
            {
                HyperlinkOnClick hpClick = new HyperlinkOnClick()
                {
                    Id = "",
                    Action = "ppaction://hlinkshowjump?jump=firstslide"
                };
                runProperties.Append(hpClick);
            }
            if (pRun._mouseClickAction != null &&
            pRun._mouseClickAction._actionType == PpActionType.ppActionLastSlide)
            {
                HyperlinkOnClick hpClick = new HyperlinkOnClick()
                {
                    Id = "",
                    Action = "ppaction://hlinkshowjump?jump=lastslide"
                };
                runProperties.Append(hpClick);
            }
            if (pRun._mouseClickAction != null &&
            pRun._mouseClickAction._actionType == PpActionType.ppActionNextSlide)
            {
                HyperlinkOnClick hpClick = new HyperlinkOnClick()
                {
                    Id = "",
                    Action = "ppaction://hlinkshowjump?jump=nextslide"
                };
                runProperties.Append(hpClick);
            }
            if (pRun._mouseClickAction != null &&
                pRun._mouseClickAction._actionType == PpActionType.ppActionPreviousSlide)
            {
                HyperlinkOnClick hpClick = new HyperlinkOnClick()
                {
                    Id = "",
                    Action = "ppaction://hlinkshowjump?jump=previousslide"
                };
                runProperties.Append(hpClick);
            }
            if (pRun._mouseClickAction != null &&
                pRun._mouseClickAction._actionType == PpActionType.ppActionHyperlink)
            {
                // A hyperlink action without an address produces no link.
                if (pRun._mouseClickAction._hyperLink._address == null)
                    return;

                // Spaces are percent-encoded before the Uri is built, so "my file.pptx" becomes
                // "my%20file.pptx".
                string address = pRun._mouseClickAction._hyperLink._address.Replace(" ", "%20");

                if ((address.Length > 1 && address[1] == ':') || (address.StartsWith("\\")))
                {
                    address = "file:///" + address;
                }

                Boolean exists;
                // At most ten attempts. Each attempt builds a new relationship id from the current
                // tick count followed by a random number below 10000. Any exception while adding
                // the relationship is logged and another id is tried.
                int counter = 10;
                Random random = new Random();
                do
                {
                    string relID = "";
                    try
                    {
                        exists = false;
                        // Pausing before reading DateTime.Now lets the tick part of the id move on
                        // between attempts.
                        Thread.Sleep(2);
                        relID = "rId" + DateTime.Now.Ticks + random.Next(10000);
                        HyperlinkOnClick hpClick = new HyperlinkOnClick()
                        {
                            Id = relID
                        };
                        string linkAddress = address;
                        // A sub-address with three or more comma-separated fields is read as slide
                        // fields: the second is the slide index and the third the title. They go
                        // into an hlinkpres action and after '#' in the address, so "x,3,Intro"
                        // gives slideindex=3&slidetitle=Intro and "#3. Intro". A shorter
                        // sub-address is appended after '#' as is.
                        if (!string.IsNullOrEmpty(pRun._mouseClickAction._hyperLink._subAddress))
                        {
                            var splitted = pRun._mouseClickAction._hyperLink._subAddress.Split(new[] { ',' });
                            if (splitted.Length > 2)
                            {
                                hpClick.Action = "ppaction://hlinkpres?slideindex=" + splitted[1]+
                                    "&slidetitle=" + splitted[2];
                                linkAddress += "#" + splitted[1] + ". " + splitted[2];  
                            }
                            else
                            {
                                linkAddress += "#" + pRun._mouseClickAction._hyperLink._subAddress;
                            }
                        }
                        // An address containing ':' anywhere is treated as absolute, otherwise as
                        // relative. The relationship is marked external and uses relID, the same
                        // id written to hpClick.
                        _slidePart.AddHyperlinkRelationship(new Uri(linkAddress, ((linkAddress.Contains(":")) ? UriKind.Absolute : UriKind.Relative)), true, relID);

                        runProperties.Append(hpClick);
                    }
                    catch (Exception e)
                    {
                        Log.WriteLine(Log.MsgType.XMS_LOG_ERROR, relID + " Exists!");
                        exists = true;
                        counter--;
                    }

                } while (exists && counter > 0);
            }
        }

        /// <summary>
        /// Appends a fixed black outer shadow; pRun is not read. In DrawingML units, the blur and
        /// distance of 38100 EMU are 3 pt, a direction of 2700000 sixty-thousandths of a degree is
        /// 45 degrees, and an alpha of 43137 thousandths of a percent is about 43% opacity.
        /// </summary>
        private void setRunShadow(Pr_Run pRun, RunProperties runProperties)
        {
            /*
                <a:effectLst>
            <a:outerShdw blurRad="38100" dist="38100" dir="2700000" algn="tl">
                <a:srgbClr val="000000">
                    <a:alpha val="43137"/>
                </a:srgbClr>
                </a:outerShdw>
            </a:effectLst>
            */
            EffectList effectList = new EffectList();
            OuterShadow outerShadow = new OuterShadow()
            {
                BlurRadius = 38100L,
                Distance = 38100L,
                Direction = 2700000,
                Alignment = RectangleAlignmentValues.TopLeft
            };
            RgbColorModelHex rgbColorModelHex = new RgbColorModelHex()
            {
                Val = "000000"
            };
            Alpha alpha = new Alpha()
            {
                Val = 43137
            };
            rgbColorModelHex.Append(alpha);
            outerShadow.Append(rgbColorModelHex);

            effectList.Append(outerShadow);
            runProperties.Append(effectList);
        }

        /// <summary>
        /// Only all caps and small caps are written; any other value leaves cap unset, so it is
        /// inherited.
        /// </summary>
        private void setRunCaps(Pr_Run pRun, RunProperties runProperties)
        {
            switch (pRun._caps)
            {
                case MsoTextCaps.msoAllCaps:
                    runProperties.Capital = TextCapsValues.All;
                    break;
                case MsoTextCaps.msoSmallCaps:
                    runProperties.Capital = TextCapsValues.Small;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Maps each Office underline type to its DrawingML value, with mixed written as single;
        /// unlisted values leave u unset.
        /// </summary>
        private void setRunUnderline(Pr_Run pRun, RunProperties runProperties)
        {
            switch (pRun._underlineStyle)
            {
                case MsoTextUnderlineType.msoUnderlineDashHeavyLine:
                    runProperties.Underline = TextUnderlineValues.DashHeavy;
                    break;
                case MsoTextUnderlineType.msoUnderlineDashLine:
                    runProperties.Underline = TextUnderlineValues.Dash;
                    break;
                case MsoTextUnderlineType.msoUnderlineDashLongHeavyLine:
                    runProperties.Underline = TextUnderlineValues.DashLongHeavy;
                    break;
                case MsoTextUnderlineType.msoUnderlineDashLongLine:
                    runProperties.Underline = TextUnderlineValues.DashLong;
                    break;
                case MsoTextUnderlineType.msoUnderlineDotDashHeavyLine:
                    runProperties.Underline = TextUnderlineValues.DotDashHeavy;
                    break;
                case MsoTextUnderlineType.msoUnderlineDotDashLine:
                    runProperties.Underline = TextUnderlineValues.DotDash;
                    break;
                case MsoTextUnderlineType.msoUnderlineDotDotDashHeavyLine:
                    runProperties.Underline = TextUnderlineValues.DotDotDashHeavy;
                    break;
                case MsoTextUnderlineType.msoUnderlineDotDotDashLine:
                    runProperties.Underline = TextUnderlineValues.DotDotDash;
                    break;
                case MsoTextUnderlineType.msoUnderlineDottedHeavyLine:
                    runProperties.Underline = TextUnderlineValues.HeavyDotted;
                    break;
                case MsoTextUnderlineType.msoUnderlineDottedLine:
                    runProperties.Underline = TextUnderlineValues.Dotted;
                    break;
                case MsoTextUnderlineType.msoUnderlineDoubleLine:
                    runProperties.Underline = TextUnderlineValues.Double;
                    break;
                case MsoTextUnderlineType.msoUnderlineHeavyLine:
                    runProperties.Underline = TextUnderlineValues.Heavy;
                    break;
                case MsoTextUnderlineType.msoUnderlineMixed:
                    runProperties.Underline = TextUnderlineValues.Single;
                    break;
                case MsoTextUnderlineType.msoUnderlineSingleLine:
                    runProperties.Underline = TextUnderlineValues.Single;
                    break;
                case MsoTextUnderlineType.msoUnderlineWavyDoubleLine:
                    runProperties.Underline = TextUnderlineValues.WavyDouble;
                    break;
                case MsoTextUnderlineType.msoUnderlineWavyHeavyLine:
                    runProperties.Underline = TextUnderlineValues.WavyHeavy;
                    break;
                case MsoTextUnderlineType.msoUnderlineWavyLine:
                    runProperties.Underline = TextUnderlineValues.Wavy;
                    break;
                case MsoTextUnderlineType.msoUnderlineWords:
                    runProperties.Underline = TextUnderlineValues.Words;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Opens the theme source read-only and the target for editing; disposing the target at the
        /// end of the using block writes the changes back.
        /// </summary>
        public static void applyThemeToPresentation(String presentationFile,String themePresentation)
        {
            using (PresentationDocument themeDocument = PresentationDocument.Open(themePresentation, false))
            {
                using (PresentationDocument presentationDocument = PresentationDocument.Open(presentationFile, true))
                {
                    applyThemeToPresentation(presentationDocument, themeDocument);
                }
            }
        }
        // assumes there is only one slideMaster and one theme.  It also assumes that the theme is only related to the slideMaster
        public static void applyThemeToPresentation(PresentationDocument presentationDocument, PresentationDocument themeDocument)
        {
            // Replaces the target's first slide master and its theme with copies from
            // themeDocument's first master. Each slide is then relinked to the new layout whose
            // name matches its old layout's name, or to the layout named "Title and Content" when
            // no name matches.
            if (presentationDocument == null)
            {
                throw new ArgumentNullException("presentationDocument");
            }
            if (themeDocument == null)
            {
                throw new ArgumentNullException("themeDocument");
            }

            // Get the presentation part of the presentation document.
            PresentationPart presentationPart = presentationDocument.PresentationPart;
            // Get the first slide master part.
            SlideMasterPart slideMasterPart = presentationPart.SlideMasterParts.ElementAt(0);
            // Get the id of the slide master part.  This should always be rId1
            string slideMasterId = presentationPart.GetIdOfPart(slideMasterPart);

            // get the presentation part from the theme document
            SlideMasterPart newSlideMasterPart = themeDocument.PresentationPart.SlideMasterParts.ElementAt(0);

            // Delete the existing SlideMasterPart and its child parts.  This should delete the theme part too
            //      but delete it anyway right after to make sure
            presentationPart.DeletePart(presentationPart.ThemePart);
            // The old theme and master go first. The new master is then added under the same
            // relationship id, so the sldMasterId entry in presentation.xml, which refers to the
            // master by r:id, still points at a master without being edited.
            presentationPart.DeletePart(slideMasterPart);

            // Add the new slideMaster part with the same relationship ID (should be rId1)
            newSlideMasterPart = presentationPart.AddPart<SlideMasterPart>(newSlideMasterPart, slideMasterId);

            // copy the theme part over and make sure the slidemaster points to it
            presentationPart.AddPart(newSlideMasterPart.ThemePart);

            // get a dictionary of all of the available slide layouts for the new slidemaster
            Dictionary<String, SlideLayoutPart> availSlideLayouts = new Dictionary<string, SlideLayoutPart>();
            // Layouts are keyed by their cSld name; two layouts with the same name make Add throw.
            foreach (SlideLayoutPart slideLayoutPart in newSlideMasterPart.SlideLayoutParts)
            {
                availSlideLayouts.Add(getSlideLayoutType(slideLayoutPart), slideLayoutPart);
            }

            string layoutType;

            // for each slide that is pointing to the old slideMasterPart, update its slideLayoutPart to point at a good
            //      one in the new theme
            String defaultLayout="Title and Content";
            SlideLayoutPart newPart;

            // Every slide loses its old layout link and gets the same-named new layout, or else
            // the fallback; when the new master has no layout named "Title and Content", the
            // indexer throws KeyNotFoundException.
            foreach (SlidePart slidePart in presentationPart.SlideParts)
            {
                layoutType = null;
                if (slidePart.SlideLayoutPart != null)
                {
                    layoutType = getSlideLayoutType(slidePart.SlideLayoutPart);
                    slidePart.DeletePart(slidePart.SlideLayoutPart);
                }

                // look for a replacement slideLayoutPart
                if (layoutType != null && availSlideLayouts.TryGetValue(layoutType, out newPart))
                {
                    slidePart.AddPart(newPart);
                }
                else
                {
                    newPart = availSlideLayouts[defaultLayout];
                    slidePart.AddPart(newPart);
                }
            }
        }

        /// <summary>
        /// Returns the cSld name of the layout, such as "Title and Content";
        /// applyThemeToPresentation matches layouts by this value.
        /// </summary>
        public static string getSlideLayoutType(SlideLayoutPart slideLayoutPart)
        {
            DocumentFormat.OpenXml.Presentation.CommonSlideData slide =
                slideLayoutPart.SlideLayout.CommonSlideData;
            return slide.Name;
        }

        /// <summary>
        /// Runs two passes over the slide's timing tree. The first removes each p:par that refers,
        /// outside nested pars, to a diagram point (a:dgm) whose id is not in pointIDs. The second
        /// removes each p:par whose cTn has an empty childTnLst, which the first pass can leave
        /// behind. A slide without timing is left unchanged.
        /// </summary>
        public void removeFantomAnimations(IEnumerable<string> pointIDs)
        {
            var timing = _slidePart.Slide.Timing;
            if (timing == null)
            {
                return;
            }
            var timeNodeList = timing.TimeNodeList;
            // Children are copied into a list first, because removing elements while enumerating
            // the live child collection would disturb the enumeration.
            List<OpenXmlElement> elems = new List<OpenXmlElement>();
            foreach (OpenXmlElement item in timeNodeList)
            {
                elems.Add(item);
            }
            int count = elems.Count;
            for (int i = 0; i < count; i++)
            {
                removeFantomPars(elems[i], pointIDs);
            }
            // The list is rebuilt after the first pass so it holds only nodes that survived it.
            elems = new List<OpenXmlElement>();
            foreach (OpenXmlElement item in timeNodeList)
            {
                elems.Add(item);
            }
            count = elems.Count;
            for (int i = 0; i < count; i++)
            {
                removeEmptyPars(elems[i]);
            }
        }

        /// <summary>
        /// Depth-first walk: a matching par is removed whole and its subtree is not visited;
        /// otherwise each child is checked in turn.
        /// </summary>
        private void removeFantomPars(OpenXmlElement element, IEnumerable<string> pointIDs)
        {
            if (parHasFantomPars(element, pointIDs))
            {
                element.Remove();
                return;
            }
            List<OpenXmlElement> elems = new List<OpenXmlElement>();
            foreach(OpenXmlElement item in element)
            {
                elems.Add(item);
            }
            int count = elems.Count;
            for (int i = 0; i < count; i++)
            {
                OpenXmlElement curElem = elems[i];
                removeFantomPars(curElem, pointIDs);
            }
        }

        /// <summary>
        /// Only a par can qualify. It is judged by its direct children and their descendants,
        /// stopping at nested pars.
        /// </summary>
        private bool parHasFantomPars(OpenXmlElement element, IEnumerable<string> pointIDs)
        {
            if (element.LocalName != "par")
            {
                return false;
            }
            foreach (OpenXmlElement item in element)
            {
                if (parWithFantomPoint(item, pointIDs))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The search stops at nested par elements, which removeFantomPars tests on their own. An
        /// a:dgm counts when its id is not in pointIDs, so with an empty pointIDs every diagram
        /// reference counts. With ids {"1","2"}, a dgm with id "3" makes the enclosing par
        /// removable.
        /// </summary>
        private bool parWithFantomPoint(OpenXmlElement element, IEnumerable<string> pointIDs)
        {
            if (element.LocalName == "par")
            {
                return false;
            }
            if (element.LocalName == "dgm")
            {
                A.Diagram dgm = (A.Diagram)element;
                bool expPoint = false;
                foreach (string pID in pointIDs)
                {
                    if (dgm.Id == pID)
                    {
                        expPoint = true;
                    }
                }
                if (expPoint)
                {
                    return false;
                }
                return true;
            }
            foreach (OpenXmlElement item in element)
            {
                if (parWithFantomPoint(item, pointIDs))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Post-order: children are cleaned before their parent is tested. A par whose childTnLst
        /// held only empty pars therefore becomes empty and is removed in the same pass. Only
        /// descendants of the node passed in are tested, not that node itself.
        /// </summary>
        private void removeEmptyPars(OpenXmlElement element)
        {
            List<OpenXmlElement> elems = new List<OpenXmlElement>();
            foreach (OpenXmlElement item in element)
            {
                elems.Add(item);
            }
            int count = elems.Count;
            for (int i = 0; i < count; i++)
            {
                OpenXmlElement curElem = elems[i];
                removeEmptyPars(curElem);
                // A par is removable when any of its direct cTn children holds a childTnLst with
                // no child elements.
                if (curElem.LocalName == "par")
                {
                    bool removable = false;
                    IEnumerable<OpenXmlElement> children = curElem.Elements();
                    foreach (OpenXmlElement el in children)
                    {
                        if (el.LocalName == "cTn")
                        {
                            foreach (OpenXmlElement el2 in el.Elements())
                            {
                                if (el2.LocalName == "childTnLst" && el2.Elements().Count() == 0)
                                {
                                    removable = true;
                                    break;
                                }
                            }
                            if (removable)
                            {
                                break;
                            }
                        }
                    }
                    if (removable)
                    {
                        curElem.Remove();
                    }
                }
            }
        }
    }
}
