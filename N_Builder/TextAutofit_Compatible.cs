/*
 * Shrinks PowerPoint text until it fits a box by lowering each run's font size by 5% per pass,
 * with three different limits. fitTextToShape lets PowerPoint grow the shape to its text to detect
 * overflow, then shrinks fonts until the shape is back within its own original size.
 * fitTextToBounds shrinks a destination shape's text to the source shape's text bounds, scaled by
 * the NewPresentation factors, and copies the source anchors. fitTableToSize reapplies a target
 * size to a table and shrinks every cell's text until the table fits or stops getting smaller. The
 * methods share no state.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.PowerPoint;

using Microsoft.Office.Core;
using N_EngineGlobals;
using ClientUtilities;

namespace N_Builder
{
    internal static class TextAutofit_Compatible
    {

        /// <summary>
        /// The shape's own size before the call is the limit, and the shape is left with AutoSize
        /// turned off.
        /// </summary>
        public static void fitTextToShape(Shape slideObj)
        {
            // Shapes without a text frame or text are left untouched.
            if (slideObj.HasTextFrame == MsoTriState.msoFalse
                || slideObj.TextFrame.HasText == MsoTriState.msoFalse)
            {
                return;
            }

            float orig_Height;
            float orig_Width;
            float orig_Left;
            float orig_Top;

            //store current size
            try
            {
                // The size and position are captured before AutoSize is switched on, because
                // switching it on resizes the shape at once. If reading or setting fails, the
                // method returns without changing anything.
                orig_Height = slideObj.Height;
                orig_Width = slideObj.Width;
                orig_Left = slideObj.Left;
                orig_Top = slideObj.Top;

                //set autosize to grow automaticaly to size of text
                slideObj.TextFrame.AutoSize = PpAutoSize.ppAutoSizeShapeToFitText;
            }
            catch (Exception)
            {
                return;
            }



            //if text didnt grow over bounderies, dont autofit text
            if (slideObj.Height <= orig_Height && slideObj.Width <= orig_Width)
            {
                slideObj.TextFrame.AutoSize = PpAutoSize.ppAutoSizeNone;
                slideObj.Height = orig_Height;
                slideObj.Top = orig_Top;
                slideObj.Width = orig_Width;
                slideObj.Left = orig_Left;
                return;
            }

            // Counts consecutive passes in which the height did not change. Ten such passes end
            // the loop, so text that cannot shrink any further (for example, fonts already at 1
            // pt) cannot loop forever.
            int flag = 0;

            //text grew over bounderies, lets resize text
            while ((slideObj.Height > orig_Height || slideObj.Width > orig_Width) && flag < 10)
            {
                float _height = slideObj.Height;

                foreach (TextRange pgaraph in slideObj.TextFrame.TextRange.Paragraphs(-1, -1))
                {
                    foreach (TextRange run in pgaraph.Runs(-1, -1))
                    {
                        float _fontSize = run.Font.Size;
                        // Each pass scales every run by 0.95, for example 20 pt, then 19, then
                        // 18.05, so runs keep their relative sizes.
                        _fontSize *= 0.95F; //reduce font size by 5%
                        // Fonts never go below 1 pt.
                        if (_fontSize < 1)
                        {
                            _fontSize = 1;
                        }
                        run.Font.Size = _fontSize;
                    }
                }


                //if there is no change, try to resize again
                if (slideObj.Height == _height)
                {
                    flag = flag + 1;
                }
                else
                {
                    flag = 0;
                }
            }
            //turn off autofit
            slideObj.TextFrame.AutoSize = PpAutoSize.ppAutoSizeNone;

            //set boundries to orig size to prevent other site effects
            if (slideObj.Height < orig_Height)
            {
                slideObj.Height = orig_Height;
                slideObj.Top = orig_Top;
            }

            if (slideObj.Width < orig_Width)
            {
                slideObj.Width = orig_Width;
                slideObj.Left = orig_Left;
            }
        }


        /// <summary>
        /// Fit text in destShape to srcShape bounderies, with text size reduction until fit.
        /// </summary>
        /// <param name="destShape">shape to modify for text fit.</param>
        /// <param name="srcShape">the original shape with the text.</param>
        public static void fitTextToBounds(Shape destShape, Shape srcShape)
        {
            try
            {
                if (destShape.HasTextFrame == MsoTriState.msoFalse
                    || destShape.TextFrame.HasText == MsoTriState.msoFalse)
                {
                    return;
                }

                // All measuring and shrinking below works on this whole text range of destShape.
                TextRange text = destShape.TextFrame.TextRange;

                //remove the \r at the end of shape text.
                TextRange textEnd = text.Runs(text.Runs(-1, -1).Count, 1);
                // Searches the last run for a trailing paragraph mark and deletes it. The check on
                // Text skips an empty match.
                if (textEnd.Text.Length > 0)
                {
                    TextRange uselessR = textEnd.Find("\r", textEnd.Text.Length - 1, MsoTriState.msoFalse, MsoTriState.msoFalse);
                    if (uselessR != null && uselessR.Text != "")
                        uselessR.Delete();
                }

                float orig_Height;
                float orig_Width;
                try
                {
                    // The limits are the source's text bounds multiplied by the scale factors. If
                    // reading them throws, the source shape's own size, scaled the same way, is
                    // used instead.
                    orig_Height = srcShape.TextFrame.TextRange.BoundHeight * NewPresentation._scaleHeight;
                    orig_Width = srcShape.TextFrame.TextRange.BoundWidth * NewPresentation._scaleWidth;
                }
                catch (Exception e)
                {
                    Log.WriteLine(Log.MsgType.Warning, "Exception while getting textbox bounderies, using shape boundaries. Error= " + e.Message);
                    orig_Height = srcShape.Height * NewPresentation._scaleHeight;
                    orig_Width = srcShape.Width * NewPresentation._scaleWidth;
                }

                // If the destination text is wider than the limit, the destination takes the
                // scaled width of the source shape, not of its text.
                if (text.BoundWidth > orig_Width)
                {
                    destShape.Width = srcShape.Width * NewPresentation._scaleWidth;
                }


                //text grew over bounderies, lets resize text
                bool stopAutofit = false;
                // Caps the loop at 50 shrinking passes.
                int maxTry = 50;
                while (text.BoundHeight > orig_Height && stopAutofit == false)
                {
                    maxTry--;
                    if (maxTry < 0 )
                    {
                        break;
                    }

                    //resize text 
                    foreach (TextRange pgaraph in text.Paragraphs(-1, -1))
                    {
                        foreach (TextRange run in pgaraph.Runs(-1, -1))
                        {
                            float _fontSize = run.Font.Size;
                            _fontSize *= 0.95F; //reduce font size by 5%
                            // As soon as any run would drop below 3 pt, all shrinking stops. Runs
                            // already reduced in this pass keep their new size, so the text can
                            // end mixed and still taller than the limit.
                            if (_fontSize < 3)
                            {
                                stopAutofit = true;
                                break;
                            }
                            run.Font.Size = _fontSize;
                        }

                        if (stopAutofit)
                            break;
                    }

                    if (stopAutofit)
                        break;

                } //while(text.BoundHeight > orig_Height && stopAutofit == false)


                //set appropriate anchors for destShape, in case that destShape is bigger then srcShape
                destShape.TextFrame.HorizontalAnchor = srcShape.TextFrame.HorizontalAnchor;
                destShape.TextFrame.VerticalAnchor = srcShape.TextFrame.VerticalAnchor;
            }
            catch (Exception e)
            {
                // Any failure is logged and swallowed, so destShape may be left partly modified.
                Log.WriteLine(Log.MsgType.Error, "Exception in fitTextToBounds! Error= " + e.Message);
            }
        }

        public static void fitTableToSize(ShapeRange tableShape, float width, float height)
        {
            // Starting at 10000 lets the first progress check pass for any table smaller than
            // that.
            float oldWidth = 10000, oldHeight = 10000;
            tableShape.Width = width;
            tableShape.Height = height;
            //if, even after fitting, the text is taller then the shape, start resizing it
            while ((tableShape.Width > width || tableShape.Height > height) && ((oldWidth - tableShape.Width > 0.03) || (oldHeight-tableShape.Height > 0.03)))
            {
                oldWidth = tableShape.Width; oldHeight = tableShape.Height;
                for (int i = 1; i <= tableShape.Table.Columns.Count; i++)
                {
                    for (int j = 1; j <= tableShape.Table.Rows.Count; j++)
                    {
                        // Cell takes row then column, both starting at 1.
                        Shape slideObj = tableShape.Table.Cell(j, i).Shape;
                        foreach (TextRange pgaraph in slideObj.TextFrame.TextRange.Paragraphs(-1, -1))
                        {
                            foreach (TextRange run in pgaraph.Runs(-1, -1))
                            {
                                float _fontSize = run.Font.Size;
                                try
                                {
                                    _fontSize *= 0.95F; //reduce font size by 5%
                                    // A reduced size of 6 or less is not applied, so small runs
                                    // stop shrinking. For example, 6.5 would become 6.175 and
                                    // stays 6.5.
                                    if (_fontSize > 6)
                                    {
                                        run.Font.Size = _fontSize;
                                    }
                                }
                                catch (Exception e)
                                {
                                    Log.WriteLine(Log.MsgType.Error, "Cannot set font size in table, skipping this. Error:" + e);
                                    // On the first failure the method returns, leaving the table
                                    // at its current size and fonts.
                                    return;
                                }
                            }
                        }
                    }
                }
                // Reapplying the target size makes the table recompute its size for the smaller
                // text before the next check.
                tableShape.Width = width; tableShape.Height = height;
            }
        }
    }
}
