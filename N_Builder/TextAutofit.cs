/*
 * Shrinks PowerPoint text by scaling each run's font size down by 5% per pass until the text fits
 * a target box. There are three variants: a shape against its own starting size, a destination
 * shape against a source shape's text bounds scaled by global presentation factors, and a table
 * against a given width and height. Each pass walks paragraphs and their runs, then re-reads the
 * measured size. Loops end on a fit, a stall, a pass cap or a minimum font size.
 */
using Microsoft.Office.Interop.PowerPoint;
using ClientUtilities;

namespace N_Builder
{
    static class TextAutofit
    {
        /// <summary>
        /// Records the starting geometry, then switches on shape-to-fit-text so that Height and
        /// Width report the size the text needs. Growth past the starting size therefore means the
        /// text overflows.
        /// </summary>
        public static void fitTextToShape(Shape slideObj)
        {
            if (slideObj.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoFalse) return;
            if (slideObj.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoFalse) return;
            float startShapeHeight, startShapeWidth, startShapeLeft, startShapeTop;
            try
            {
                startShapeHeight = slideObj.Height;
                startShapeWidth = slideObj.Width;
                startShapeLeft = slideObj.Left;
                startShapeTop = slideObj.Top;
                slideObj.TextFrame2.AutoSize = Microsoft.Office.Core.MsoAutoSize.msoAutoSizeShapeToFitText;
            }
            catch(System.Exception)
            {
                // If reading the geometry or setting AutoSize throws, the method leaves without
                // shrinking anything.
                return;
            }
            // Auto-size did not grow the shape, so the text already fits. Auto-size may still have
            // shrunk or moved the shape, which is why all four original values are written back.
            if (slideObj.Height <= startShapeHeight && slideObj.Width <= startShapeWidth)
            {
                slideObj.TextFrame2.AutoSize = Microsoft.Office.Core.MsoAutoSize.msoAutoSizeNone;
                slideObj.Height = startShapeHeight;
                slideObj.Top = startShapeTop;
                slideObj.Width = startShapeWidth;
                slideObj.Left = startShapeLeft;
                return;
            }
            int failedCount = 0;
            // failedCount counts consecutive passes in which the height did not change. Ten such
            // passes end the loop, so text that can no longer shrink, for example runs already at
            // 1pt, cannot spin forever. Only height is compared, so a pass that changes only the
            // width still counts as a stall.
            while ((slideObj.Height > startShapeHeight || slideObj.Width > startShapeWidth) && failedCount < 10)
            {
                float height = slideObj.Height;
                foreach (Microsoft.Office.Core.TextRange2 oTextPara in slideObj.TextFrame2.TextRange.get_Paragraphs())
                {
                    foreach (Microsoft.Office.Core.TextRange2 oTextRange in oTextPara.get_Runs())
                    {
                        float fontSize = oTextRange.Font.Size;
                        // Each pass compounds the shrink: 20pt becomes 19pt, then 18.05pt, floored
                        // at 1pt.
                        fontSize *= 0.95f;
                        if (fontSize < 1) 
                            fontSize = 1;
                        oTextRange.Font.Size = fontSize;
                    }
                }
                if (slideObj.Height == height)
                    failedCount++;
                else
                    failedCount = 0;
            }
            // Auto-size is turned off so later edits do not resize the box. Any dimension that
            // ended below its starting value is restored together with its position, so the shape
            // never ends smaller than it began.
            slideObj.TextFrame2.AutoSize = Microsoft.Office.Core.MsoAutoSize.msoAutoSizeNone;
            if (slideObj.Height < startShapeHeight)
            {
                slideObj.Height = startShapeHeight;
                slideObj.Top = startShapeTop;
            }
            if (slideObj.Width < startShapeWidth)
            {
                slideObj.Width = startShapeWidth;
                slideObj.Left = startShapeLeft;
            }
            
        }
        /// <summary>
        /// Any exception thrown inside the body is logged, and the changes already made stay in
        /// place.
        /// </summary>
        public static void fitTextToBounds(Shape destShape, Shape srcShape)
        {
            try
            {
                if (destShape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoFalse) return;
                if (destShape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoFalse) return;
                Microsoft.Office.Core.TextRange2 destRange = destShape.TextFrame2.TextRange;
                // A carriage return found from the last run's final character is deleted, so a
                // trailing paragraph break does not add to the measured height.
                Microsoft.Office.Core.TextRange2 lastRun = destRange.get_Runs(destRange.get_Runs().Count);
                if (lastRun.Text.Length > 0)
                {
                    Microsoft.Office.Core.TextRange2 invisibleText = lastRun.Find("\r", lastRun.Text.Length - 1, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse);
                    if (invisibleText.Text != "")
                        invisibleText.Delete();
                }      
                float h,w;
                try
                {
                    // The target is the source text's bounds times the presentation scale factors;
                    // for example, a BoundHeight of 100 with _scaleHeight 0.75 gives h = 75.
                    h = (srcShape.TextFrame2.TextRange.BoundHeight * N_EngineGlobals.NewPresentation._scaleHeight);
                    w = (srcShape.TextFrame2.TextRange.BoundWidth * N_EngineGlobals.NewPresentation._scaleWidth);
                }
                catch(System.Exception e)
                {
                    Log.WriteLine(Log.MsgType.ERROR_LEVEL, "Exception while getting textbox bounderies, using shape boundaries. Error= " + e.Message);
                    // This fallback uses the whole source shape size, scaled the same way, when
                    // its text bounds cannot be read.
                    h = srcShape.Height * N_EngineGlobals.NewPresentation._scaleHeight;
                    w = srcShape.Width * N_EngineGlobals.NewPresentation._scaleWidth;
                }
                // Only the width is set here, to the scaled source shape width. The text then
                // reflows, and the height loop below handles what remains.
                if (destRange.BoundWidth > w)
                    destShape.Width = (srcShape.Width * N_EngineGlobals.NewPresentation._scaleWidth);
                bool abortResize = false;
                // Passes are capped at 50. abortResize stops everything once any run's next size
                // would drop below 3pt; runs earlier in that pass keep their reduced size.
                int runsCount = 50;
                while (destRange.BoundHeight > h && !abortResize)
                {
                    runsCount--;
                    if (runsCount<0) break;
                    foreach (Microsoft.Office.Core.TextRange2 oTextPara in destRange.get_Paragraphs())
                    {
                        foreach (Microsoft.Office.Core.TextRange2 oTextRange in oTextPara.get_Runs())
                        {
                            float fontSize = oTextRange.Font.Size;
                            fontSize *= 0.95f;
                            if (fontSize < 3f) 
                            {
                                abortResize = true;break; 
                            }
                            oTextRange.Font.Size = fontSize;
                        }
                        if (abortResize) break;
                    }
                    if (abortResize) break;
                }
                // The anchors are copied so the text sits in the box the same way it does in the
                // source.
                destShape.TextFrame2.HorizontalAnchor = srcShape.TextFrame2.HorizontalAnchor;
                destShape.TextFrame2.VerticalAnchor = srcShape.TextFrame2.VerticalAnchor;
            }
            catch (System.Exception e) { Log.WriteLine(Log.MsgType.ERROR, "Exception in fitTextToBounds! Error= " + e.Message); }
        }
        /// <summary>
        /// Forces the table to the requested size, which can leave it larger when cell text does
        /// not fit. Each pass shrinks every run in every cell by 5% and re-applies the size, ending
        /// once within bounds or once the size is unchanged between passes.
        /// </summary>
        public static void fitTableToSize(ShapeRange tableShape,float width,float height)
        {
            float lastWidth = 0, lastHeight = 0;
            tableShape.Width = width;
            tableShape.Height = height;
            while ((tableShape.Width>width || tableShape.Height>height)&&(tableShape.Width !=lastWidth || tableShape.Height != lastHeight))
            {
                lastWidth = tableShape.Width;
                lastHeight = tableShape.Height;
                for(int i = 1; i <= tableShape.Table.Columns.Count; i++)
                    for(int j = 1; j <= tableShape.Table.Rows.Count; j++)
                    {
                        // Cell takes row then column, both 1-based, so j is the row and i the
                        // column.
                        Shape fontScaleShape = tableShape.Table.Cell(j, i).Shape;
                        foreach (Microsoft.Office.Core.TextRange2 oTextPara in fontScaleShape.TextFrame2.TextRange.get_Paragraphs())
                        {
                            foreach (Microsoft.Office.Core.TextRange2 oTextRange in oTextPara.get_Runs())
                            {
                                float fontSize = oTextRange.Font.Size;
                                try
                                {
                                    fontSize *= 0.95f;
                                }
                                catch(System.Exception e)
                                {
                                    Log.WriteLine(Log.MsgType.ERROR, "Cannot set font2 size in table, skipping this. Error:" + e);
                                    // After logging, the method returns and leaves the table at
                                    // its current state.
                                    return;
                                }
                                oTextRange.Font.Size = fontSize;
                            }
                        }
                    }
                tableShape.Width = width;
                tableShape.Height = height;
            }
        }
    }
}
