/*
 * Fills title, centre-title and subtitle placeholder shapes with text taken from presentation
 * objects, then fits the text to its shape. Each build method checks that the object has the
 * expected type and at least one paragraph. It then writes either the object's plain text line or,
 * when the first paragraph has at least two runs and the text has formatting, copies that
 * paragraph run by run. The run copy first uses the TextFrame2/TextRange2 object model. If that
 * throws, it puts back the shape's original text and repeats the copy through TextFrame/TextRange.
 * TextAutofit_Compatible.fitTextToShape runs last, after the text is in place.
 */
using System;
using N_Design;
using N_Presentation;
using N_EngineGlobals;

using PRES = Microsoft.Office.Interop.PowerPoint;
using OF = Microsoft.Office.Core;

namespace N_Builder
{
    static class BuildTitlesOM
    {
        /// <summary>
        /// prObj must be a Pr_Subtitle. Any other type, or null, is logged with the layout object's
        /// ID and the slide index, and the shape is left untouched.
        /// </summary>
        public static void buildSubtitleOM(Pr_Slide slide, PRES.Shape slideObj,
                                            DeTa_LayoutObject lobj, Pr_SlideObject prObj)
        {
            Pr_Subtitle title = prObj as Pr_Subtitle;

            if (prObj == null || title == null)
            {
                ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.Force, "Presentation Subtitle Object (ID:" + lobj.MatchSlideObjectID + "), type:" + ((De_Object)lobj).Type + ", does not actually exist in slide " + slide._slideIndex);
                return;
            }

            // A missing text body or an empty paragraph list returns before fitting, so the shape
            // keeps its existing text.
            if (title.Text == null || title.Text._pParagraphs == null || title.Text._pParagraphs.Count == 0)
            {
                return;
            }

            Pr_Run formatChanges = title.Text.getFormatChanges();

            // Plain text replaces the whole frame in one assignment. Run-by-run copying is used
            // only when the first paragraph has two or more runs and the text reports formatting,
            // and then only that first paragraph is copied.
            if (title.Text._pParagraphs[0]._pRuns.Count < 2 ||
                title.Text.hasFormat() == false)
            {
                slideObj.TextFrame.TextRange.Text = title.getTextLine();
            }
            else
            {
                copyRunsToParagraph(title.Text._pParagraphs[0], slideObj, formatChanges);
            }

            // Fitting runs after the text is written, so the size is worked out for the final
            // content.
            TextAutofit_Compatible.fitTextToShape(slideObj);
        }

        /// <summary>
        /// Same steps as buildSubtitleOM, but prObj must be a Pr_CenterTitle.
        /// </summary>
        public static void buildCenterTitleOM(Pr_Slide slide, PRES.Shape slideObj,
                                            DeTa_LayoutObject lobj, Pr_SlideObject prObj)
        {
            Pr_CenterTitle title = prObj as Pr_CenterTitle;

            if (prObj == null || title == null)
            {
                ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.Force, "Presentation CenterTitle Object (ID:" +
                    lobj.MatchSlideObjectID + "), type:" + ((De_Object)lobj).Type + ", does not actually exist in slide " + slide._slideIndex);
                return;
            }

            if (title.Text == null || title.Text._pParagraphs == null || title.Text._pParagraphs.Count == 0)
            {
                return;
            }

            Pr_Run formatChanges = title.Text.getFormatChanges();
            if (title.Text._pParagraphs[0]._pRuns.Count < 2 ||
                title.Text.hasFormat() == false)
            {
                slideObj.TextFrame.TextRange.Text = title.getTextLine();
            }
            else
            {
                copyRunsToParagraph(title.Text._pParagraphs[0], slideObj, formatChanges);
            }

            TextAutofit_Compatible.fitTextToShape(slideObj);
        }

        /// <summary>
        /// Remembers the shape's text before copying, because a failure in the TextRange2 copy can
        /// leave runs partly inserted.
        /// </summary>
        private static void copyRunsToParagraph(Pr_Paragraph paragraph, PRES.Shape slideObj, Pr_Run formatChanges)
        {
            string origText = slideObj.TextFrame.TextRange.Text;
            try
            {
                copyRunsToParagraph(paragraph, slideObj.TextFrame2.TextRange, slideObj, formatChanges);
            }
            catch (Exception ex)
            {
               ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.Force, "Had an error in copyRuns using textrange2, Trying TextRange. Error:" + ex);
               // The text saved before the first attempt is written back, so the TextRange retry
               // starts from the same content instead of adding to a partial copy.
               slideObj.TextFrame.TextRange.Text = origText;
               copyRunsToParagraph(paragraph, slideObj.TextFrame.TextRange, slideObj, formatChanges);
            }
        }


        /// <summary>
        /// Same steps as buildSubtitleOM, but prObj must be a Pr_Title.
        /// </summary>
        public static void buildTitleOM(Pr_Slide slide, PRES.Shape slideObj,  DeTa_LayoutObject lobj, Pr_SlideObject prObj)
        {
            Pr_Title title = prObj as Pr_Title;

            if (prObj == null || title == null)
            {
                ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.Force, "Presentation Title Object (ID:" +
                    lobj.MatchSlideObjectID + "), type:" + ((De_Object)lobj).Type + ", does not actually exist in slide " + slide._slideIndex);
                return;
            }

            if (title.Text == null || title.Text._pParagraphs == null || title.Text._pParagraphs.Count == 0)
            {
                return;
            }

            Pr_Run formatChanges = title.Text.getFormatChanges();
            if (title.Text._pParagraphs[0]._pRuns.Count < 2 ||
                title.Text.hasFormat() == false)
            {
                slideObj.TextFrame.TextRange.Text = title.getTextLine();
            }
            else
            {
                copyRunsToParagraph(title.Text._pParagraphs[0], slideObj, formatChanges);
            }

            TextAutofit_Compatible.fitTextToShape(slideObj);
        }


        private static void copyLinks(Pr_Paragraph origParagraph, PRES.Shape shape2003)
        {
            for (int i = 0; i < (origParagraph._pRuns.Count); i++)
            {
                Pr_Run origRun = origParagraph._pRuns[i];

                if (origRun._text == "")
                {
                    continue;
                }

                // The TextRange.Runs has a +1 index...
                shape2003.TextFrame.TextRange.Runs(i + 1, 1);

                if (origRun._mouseClickAction != null && origRun._mouseClickAction._actionType != PRES.PpActionType.ppActionNone)
                {
                    Pr_Action action = origRun._mouseClickAction;
                    if (action._hyperLink != null)
                    {
                        try
                        {
                            shape2003.TextFrame.TextRange.Runs(i + 1, 1).ActionSettings[PRES.PpMouseActivation.ppMouseClick]
                                .Hyperlink.Address = action._hyperLink._address;
                        }
                        catch
                        {
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Appends each run of origParagraph after the text range passed in. InsertAfter returns
        /// the inserted range, so newTextRange moves forward with each run and each later run lands
        /// after the previous one. Each inserted range then gets its language, its formatting and
        /// any hyperlink.
        /// </summary>
        private static void copyRunsToParagraph(Pr_Paragraph origParagraph, OF.TextRange2 paragraph, PRES.Shape shape2003, Pr_Run formatChanges)
        {
            OF.TextRange2 newTextRange = paragraph;

            // A mixed direction leaves the paragraph's current direction unchanged. Any single
            // direction is copied across.
            if (origParagraph._textDirection != OF.MsoTextDirection.msoTextDirectionMixed)
            {
                paragraph.ParagraphFormat.TextDirection = origParagraph._textDirection;
            }


            for (int i = 0; i < (origParagraph._pRuns.Count); i++)
            {
                Pr_Run origRun = origParagraph._pRuns[i];

                // Empty runs are skipped, so no zero-length range is formatted or linked. The run
                // index i still advances.
                if (origRun._text == "")
                {
                    continue;
                }

                if (origRun._symbolFont != null)
                {
                    // Symbol-font runs are inserted one character at a time, and the symbol
                    // typeface is set on the last character of each insertion. symbolStart keeps
                    // the first inserted character so the whole run can be selected again
                    // afterwards.
                    OF.TextRange2 symbolStart = null;
                    foreach (char s in origRun._text)
                    {
                        newTextRange = newTextRange.InsertAfter(s + "");
                        if (symbolStart == null)
                        {
                            symbolStart = newTextRange;
                        }
                        newTextRange.Characters[newTextRange.Characters[-1, -1].Count, 1].Font.NameOther = origRun._symbolFont._typeFace;
                    }
                    // Builds one range over the whole symbol run from the shape's full text. For
                    // example, if the first character starts at 5 and the last starts at 7 with
                    // length 1, this selects Characters[5, 3].
                    newTextRange = shape2003.TextFrame2.TextRange.Characters[symbolStart.Start, newTextRange.Start + newTextRange.Length - symbolStart.Start];
                }
                else
                {
                    newTextRange = newTextRange.InsertAfter(origRun._text);
                }

                try
                {
                    // A language ID that PowerPoint rejects is logged, and the run is still
                    // inserted and formatted.
                    newTextRange.LanguageID = origRun._languageID;
                }
                catch (Exception ex)
                {
                    ClientUtilities.Log.WriteError("Illegal LanguageID, skipping:" + origRun._languageID, ex);
                }

                OF.Font2 font = newTextRange.Font;
                // Underline style and caps are copied directly. Every other style is first
                // cleared, so an attribute ends up on only when both the run and formatChanges
                // have it set.
                font.UnderlineStyle = origRun._underlineStyle;
                font.Caps = origRun._caps;
                font.Bold = OF.MsoTriState.msoFalse;
                font.Italic = OF.MsoTriState.msoFalse;
                font.Shadow.Visible = OF.MsoTriState.msoFalse;
                font.Subscript = OF.MsoTriState.msoFalse;
                font.Superscript = OF.MsoTriState.msoFalse;
                font.StrikeThrough = OF.MsoTriState.msoFalse;
                font.DoubleStrikeThrough = OF.MsoTriState.msoFalse;

                if (formatChanges._bold && origRun._bold)
                {
                    font.Bold = OF.MsoTriState.msoTrue;
                }

                if (formatChanges._italic && origRun._italic)
                {
                    font.Italic = OF.MsoTriState.msoTrue;
                }


                if (formatChanges._shadow && origRun._shadow)
                {
                    font.Shadow.Visible = OF.MsoTriState.msoTrue;
                }

                if (formatChanges._subscript && origRun._subscript)
                {
                    font.Subscript = OF.MsoTriState.msoTrue;
                }

                if (formatChanges._superscript && origRun._superscript)
                {
                    font.Superscript = OF.MsoTriState.msoTrue;
                }

                if (formatChanges._strikeThrough && origRun._strikeThrough)
                {
                    font.StrikeThrough = OF.MsoTriState.msoTrue;
                }

                if (formatChanges._doubleStrikeThrough && origRun._doubleStrikeThrough)
                {
                    font.DoubleStrikeThrough = OF.MsoTriState.msoTrue;
                }

                    //Run size now set elsewhere. 
                // Disable text size as a transform. Now done using TextAutofit_Compatible.fitTextToShape()
                float origSize = font.Size;
                // The font size is set to a fixed value while hyperlinks are attached and is
                // restored from origSize afterwards, so the run's final size is unchanged. Sizing
                // is left to fitTextToShape.
                font.Size = 172.76f;

                // The link is set on the characters of the run just inserted. Address and
                // SubAddress are set in separate try blocks, so one can succeed when the other fails.
                if (origRun._mouseClickAction != null &&  origRun._mouseClickAction._actionType != PRES.PpActionType.ppActionNone)
                {
                    Pr_Action action = origRun._mouseClickAction;
                    if (action._hyperLink != null)
                    {
                        try
                        {
                            shape2003.TextFrame.TextRange.Characters(newTextRange.Start, newTextRange.Length).ActionSettings[PRES.PpMouseActivation.ppMouseClick]
                                .Hyperlink.Address = action._hyperLink._address;
                        }
                        catch
                        {
                        }


                        try
                        {
                            shape2003.TextFrame.TextRange.Characters(newTextRange.Start, newTextRange.Length).ActionSettings[PRES.PpMouseActivation.ppMouseClick]
                                .Hyperlink.SubAddress = action._hyperLink._subAddress;
                        }
                        catch
                        {
                        }
                    }
                }

                // The size read before the hyperlink step is put back.
                font.Size = origSize;
            
            }
        }

        /// <summary>
        /// The fallback copy through the older TextRange object model. It follows the same run loop
        /// as the TextRange2 version, but it can only turn underline on or off, and it does not
        /// touch shadow, strikethrough or double strikethrough.
        /// </summary>
        private static void copyRunsToParagraph(Pr_Paragraph origParagraph, PRES.TextRange paragraph, PRES.Shape shape2003, Pr_Run formatChanges)
        {
            PRES.TextRange newTextRange = paragraph;


            if (origParagraph._textDirection != OF.MsoTextDirection.msoTextDirectionMixed)
            {
                // Right-to-left is mapped to the older right-to-left enum value. Every other
                // direction that is not mixed becomes left-to-right.
                if (origParagraph._textDirection == OF.MsoTextDirection.msoTextDirectionRightToLeft)
                {
                    paragraph.ParagraphFormat.TextDirection = PRES.PpDirection.ppDirectionRightToLeft;
                }
                else
                {
                    paragraph.ParagraphFormat.TextDirection = PRES.PpDirection.ppDirectionLeftToRight;
                }
            }


            for (int i = 0; i < (origParagraph._pRuns.Count); i++)
            {
                Pr_Run origRun = origParagraph._pRuns[i];

                if (origRun._text == "")
                    continue;

                if (origRun._symbolFont != null)
                {
                    PRES.TextRange symbolStart = null;
                    foreach (char s in origRun._text)
                    {
                        newTextRange = newTextRange.InsertAfter(s + "");
                        if (symbolStart == null)
                        {
                            symbolStart = newTextRange;
                        }
                        newTextRange.Characters(newTextRange.Characters().Count, 1).Font.NameOther = origRun._symbolFont._typeFace;
                    }
                    // Selects the whole symbol run again from the shape's text range, the same way
                    // the TextRange2 version does.
                    newTextRange = shape2003.TextFrame.TextRange.Characters(symbolStart.Start, newTextRange.Start + newTextRange.Length - symbolStart.Start);
                }
                else
                 {
                    newTextRange = newTextRange.InsertAfter(origRun._text);
                }

                try
                {
                    newTextRange.LanguageID = origRun._languageID;
                }
                catch (Exception ex)
                {
                    ClientUtilities.Log.WriteError("Illegal LanguageID, skipping:" + origRun._languageID, ex);
                }

                PRES.Font font = newTextRange.Font;
                // Any underline style other than none becomes a plain underline, because this font
                // object has only an on/off underline setting.
                font.Underline = (origRun._underlineStyle == OF.MsoTextUnderlineType.msoNoUnderline ? OF.MsoTriState.msoFalse : OF.MsoTriState.msoTrue);
                font.Bold = OF.MsoTriState.msoFalse;
                font.Italic = OF.MsoTriState.msoFalse;
                font.Subscript = OF.MsoTriState.msoFalse;
                font.Superscript = OF.MsoTriState.msoFalse;

                if (formatChanges._bold && origRun._bold)
                {
                    font.Bold = OF.MsoTriState.msoTrue;
                }

                if (formatChanges._italic && origRun._italic)
                {
                    font.Italic = OF.MsoTriState.msoTrue;
                }

                if (formatChanges._subscript && origRun._subscript)
                {
                    font.Subscript = OF.MsoTriState.msoTrue;
                }

                if (formatChanges._superscript && origRun._superscript)
                {
                    font.Superscript = OF.MsoTriState.msoTrue;
                }

                //Run size now set elsewhere. 
                // Disable text size as a transform. Now done using TextAutofit_Compatible.fitTextToShape()
                float origSize = font.Size;
                // As in the TextRange2 version, the size is fixed while the hyperlink is applied
                // and restored afterwards.
                font.Size = 172.76f;

                if (origRun._mouseClickAction != null &&  origRun._mouseClickAction._actionType != PRES.PpActionType.ppActionNone)
                {
                    Pr_Action action = origRun._mouseClickAction;
                    if (action._hyperLink != null)
                    {
                        try
                        {
                            shape2003.TextFrame.TextRange.Characters(newTextRange.Start, newTextRange.Length).ActionSettings[PRES.PpMouseActivation.ppMouseClick]
                                .Hyperlink.Address = action._hyperLink._address;
                        }
                        catch
                        {
                        }
                        try
                        {
                            shape2003.TextFrame.TextRange.Characters(newTextRange.Start, newTextRange.Length).ActionSettings[PRES.PpMouseActivation.ppMouseClick]
                                .Hyperlink.SubAddress = action._hyperLink._subAddress;
                        }
                        catch
                        {
                        }
                    }

                }

                // The size read before the hyperlink step is put back, so the run keeps the size
                // it had when it was inserted.
                font.Size = origSize;
            }
        }
    }
}
