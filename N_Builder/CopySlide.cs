/*
 * Copies slides between two PowerPoint presentations through the system clipboard and then
 * recolors the pasted text so that it stands out against the background it now sits on.
 * copyWithSourceFormating pastes a whole slide and reapplies its design, color scheme and any
 * background that does not follow the master. The two integrate_pixelMatch methods paste content
 * and render a text-free PNG of it with getBitmapNoText. They pass that image to
 * integrateShapesPixels, which walks destination and source shapes in parallel by position and
 * copies text direction and alignment. For each text run it samples the pixels under the run,
 * builds brightness, saturation and hue histograms, and shifts the run's font color in HSL space.
 * The clipboard is shared state: every Paste here reads whatever the most recent Copy left there,
 * so calls must keep their copy-then-paste order. Colors move between PowerPoint's packed integers
 * and System.Drawing.Color through ARGB2RGB and RGB2ARGB.
 */
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;
using ClientUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using N_Design;
using N_Presentation;
using N_EngineGlobals;
using N_ExtraGlobals;
using N_SmartArtLib;
using N_ImageManipulator;
using System.Windows.Forms;
using System.Threading;

using Shape = Microsoft.Office.Interop.PowerPoint.Shape;
using Shapes = Microsoft.Office.Interop.PowerPoint.Shapes;
using ShapeRange = Microsoft.Office.Interop.PowerPoint.ShapeRange;
using FillFormat = Microsoft.Office.Interop.PowerPoint.FillFormat;

namespace N_Builder
{
    /// <summary>
    /// Holds no instance state; apart from the constants below, everything it works on arrives as
    /// COM objects from the caller or as PNG and color-scheme files written to the engine temp
    /// directory.
    /// </summary>
    static class CopySlide
    {

        /// <summary>
        /// Names the text-adjustment strategies; the constant below selects FULL_COLOR, which
        /// matches the fullColorContrast path that adjustRunColorPixels falls back to.
        /// </summary>
        private enum DefaultOperations
        {
            NONE,
            OUTLINE,
            FULL_COLOR
        };

        //operations default
        private const DefaultOperations DEFAULT_OPERATION = DefaultOperations.FULL_COLOR;

        //color thresholds
        private const double COLOR_THRESHOLD = 0.18;
        /// <summary>
        /// Used both as a shift and in contour coloring: text pushed away from a background
        /// brightness moves by this amount, e.g. background 0.3 with the darker direction gives 0.3
        /// - 0.5 = -0.2, which adjustTextBrightness then clamps to 0.
        /// </summary>
        private const double BRIGHTNESS_CLEAR_THRESHOLD = 0.5;
        /// <summary>
        /// In adjustTextSaturation this serves as both the trigger margin and the shift, e.g.
        /// background saturation 0.2, more-saturated direction: text at 0.6 is below 0.7, so it
        /// becomes 0.7.
        /// </summary>
        private const double SAT_CLEAR_THRESHOLD = 0.5;
        /// <summary>
        /// Fraction of sampled pixels under which a histogram band counts as practically empty; a
        /// 20 x 50 run area gives 1000 pixels and a threshold of (int)150.
        /// </summary>
        private const double TOLERATED_PIXELS_RATE = 0.15;

        //histogram ranges (low / high)
        private const double LUMm = 0.34;
        /// <summary>
        /// Together with LUMm this splits brightness into low (&lt; 0.34), middle (0.34 to 0.66
        /// inclusive) and high (&gt; 0.66) bands. Because brightness is rounded to one decimal
        /// before banding, 0.3 is low, 0.7 is high and only 0.4, 0.5 and 0.6 land in the middle.
        /// </summary>
        private const double LUMM = 0.66;
        /// <summary>
        /// Hue is rounded to whole degrees and divided by 360 before these bounds are applied, so
        /// degrees 0 to 122 fall in the low band, 123 to 237 in the middle band and 238 and above
        /// in the high band (122/360 = 0.3389, 238/360 = 0.6611).
        /// </summary>
        private const double HUEm = 0.34;
        private const double HUEM = 0.66;
        /// <summary>
        /// Saturation bands use the same bounds and the same one-decimal rounding as brightness, so
        /// the middle band again holds only 0.4, 0.5 and 0.6.
        /// </summary>
        private const double SATm = 0.34;
        private const double SATM = 0.66;
      
        //copy slide and delete
        public static void copyWithSourceFormating(_Presentation origPres, _Presentation newPres, int slideNum)
        {
            // Callers pass a zero-based slide position, and the same incremented value is used for
            // both presentations, e.g. slideNum 0 reads and replaces slide 1 in each.
            slideNum += 1; //seems to be 1 based index in slide range
            Slide origSlide = origPres.Slides[slideNum];

            // The slide goes onto the system clipboard; the Paste below reads it back, so nothing
            // may touch the clipboard between these two calls.
            origSlide.Copy();

            // delete
            if (newPres.Slides.Count >= slideNum)
                newPres.Slides[slideNum].Delete();

            // Because any slide already at this position was deleted just above, pasting at the
            // same index puts the copy in its place, e.g. slideNum 3 (after the increment)
            // replaces slide 3 and leaves the other slides where they were.
            SlideRange SldRg = newPres.Slides.Paste(slideNum);

            //get designs by name
            Design newDesign = null;
            // Looks for a design in the target presentation whose name equals the source slide's
            // design; the first match wins, and when none matches the source presentation's own
            // Design object is assigned to the pasted slide.
            string origDesignName = origSlide.Design.Name;
            foreach (Design sDesign in newPres.Designs)
            {
                if (sDesign.Name == origDesignName)
                {
                    newDesign = sDesign;
                    break;
                }

            }

            //apply design
            if (newDesign != null)
                SldRg.Design = newDesign;
            else
                SldRg.Design = origSlide.Design;


            // The legacy color scheme is taken from the source slide whichever design was chosen
            // above, so the pasted slide keeps the source slide's scheme colors.
            SldRg.ColorScheme = origSlide.ColorScheme;
           
            #region copy background content

            // not follow master and not visible not needed
            
            if (origSlide.FollowMasterBackground == MsoTriState.msoFalse)
            {
                // Backgrounds are copied only when the source slide overrides its master; the
                // pasted range is first detached from its master background so that its own fill
                // can be edited.
                SldRg.FollowMasterBackground = MsoTriState.msoFalse;

                // Visibility and both colors are set before the type-specific calls below, because
                // the pattern and two-color gradient calls build on the fill's current ForeColor
                // and BackColor.
                SldRg.Background.Fill.Visible = origSlide.Background.Fill.Visible;
                SldRg.Background.Fill.ForeColor = origSlide.Background.Fill.ForeColor;
                SldRg.Background.Fill.BackColor = origSlide.Background.Fill.BackColor;

                // Fill types without a case here keep only the visibility and colors copied above.
                switch (origSlide.Background.Fill.Type)
                { 
                 
                    case MsoFillType.msoFillTextured:
                        //pre-defined textures
                        MsoTextureType TextureType = origSlide.Background.Fill.TextureType;
                        // Only preset textures can be reproduced by enum value; other texture
                        // types leave the pasted background with just the copied colors.
                        if (TextureType == MsoTextureType.msoTexturePreset)
                            SldRg.Background.Fill.PresetTextured(origSlide.Background.Fill.PresetTexture);
                       
                        break;
                    case MsoFillType.msoFillSolid:
                        // A solid background is forced to full opacity, so any transparency on the
                        // source background is not carried over.
                        SldRg.Background.Fill.Transparency = 0;
                        SldRg.Background.Fill.Solid();
                        break;
                    case MsoFillType.msoFillPicture:

                        //hide all shapes
                        List<Shape> shownShapes = new List<Shape>();
                        // For a picture fill, the source slide is rendered with all its own shapes
                        // and master shapes hidden, and the resulting PNG becomes the pasted
                        // slide's user picture, so the new background looks like the rendered
                        // original background.
                        if (origSlide.Shapes.Count > 0)
                        { 
                            foreach (Shape sShape in origSlide.Shapes)
                            {
                                if (sShape.Visible == MsoTriState.msoTrue)
                                {
                                    shownShapes.Add(sShape);
                                    sShape.Visible = MsoTriState.msoFalse;
                                }
                            }
                        }
                        // Keeps the source slide's master-shape setting so it can be restored once
                        // the export is done, leaving the source slide as it was.
                        MsoTriState msoAJvalue = origSlide.DisplayMasterShapes;
                        origSlide.DisplayMasterShapes = MsoTriState.msoFalse;
                        // The file name is built from the slide's SlideID, so exporting the same
                        // slide again overwrites the same file before UserPicture loads it on the
                        // next line.
                        origSlide.Export(N_EngineGlobals.EngineSettings.TempDirectory + "backImage" + origSlide.SlideID + ".png", "PNG", 0, 0);
                        SldRg.Background.Fill.UserPicture(N_EngineGlobals.EngineSettings.TempDirectory + "backImage" + origSlide.SlideID + ".png");
                        // Restoring master shapes and visibility happens only after UserPicture
                        // has read the file, so the exported image holds just the background.
                        origSlide.DisplayMasterShapes = msoAJvalue;
                        //un-hide all shapes
                        if (origSlide.Shapes.Count > 0)
                        {
                            // Only shapes that were visible before this method ran are made
                            // visible again.
                            foreach (Shape sShape in shownShapes)
                                sShape.Visible = MsoTriState.msoTrue;
                        }
                        break;
                    case MsoFillType.msoFillPatterned:
                        // The pattern is drawn with the ForeColor and BackColor already copied
                        // above.
                        SldRg.Background.Fill.Patterned(origSlide.Background.Fill.Pattern);
                            break;
                    case MsoFillType.msoFillGradient:
                        // Gradients are rebuilt from style and variant according to their color
                        // type; the two-color case relies on the colors copied above, and color
                        // types without a case keep only those colors.
                        switch (origSlide.Background.Fill.GradientColorType)
                        { 
                            case MsoGradientColorType.msoGradientOneColor:
                                SldRg.Background.Fill.OneColorGradient(origSlide.Background.Fill.GradientStyle,
                                    origSlide.Background.Fill.GradientVariant, origSlide.Background.Fill.GradientDegree);
                                break;
                            case MsoGradientColorType.msoGradientTwoColors:
                                SldRg.Background.Fill.TwoColorGradient(origSlide.Background.Fill.GradientStyle,
                                    origSlide.Background.Fill.GradientVariant);
                                break;
                            case MsoGradientColorType.msoGradientPresetColors:
                                SldRg.Background.Fill.PresetGradient(origSlide.Background.Fill.GradientStyle,
                                    origSlide.Background.Fill.GradientVariant, origSlide.Background.Fill.PresetGradientType);
                                break;
                        }
                        break;
                }
            }

            #endregion
            
        }





        
        /// <summary>
        /// Pastes the whole source slide either as the new last slide (rebuildSlideNum == -1) or in
        /// place of slide rebuildSlideNum, then recolors its text against a text-free rendering of
        /// the same slide, matching shapes by position.
        /// </summary>
        public static void integrate_pixelMatch(_Presentation origPres, _Presentation newPres, int slideNum,int rebuildSlideNum,
            Pr_Slide prSlide, bool userCopy, bool keepColors, string tableStyle)
        {
            // slideNum is zero-based here too: slideNum 0 reads slide 1 of the source
            // presentation.
            Slide origSlide = origPres.Slides[slideNum + 1];
            // The clipboard keeps this slide after the paste below, which lets getBitmapNoText
            // paste it a second time to build the text-free image.
            origSlide.Copy();

            SlideRange SldRg;
            Bitmap bitmapNoText = null;

            // paste in last index of new presentation
            if (rebuildSlideNum == -1)
                SldRg = newPres.Slides.Paste(newPres.Slides.Count + 1);
            else
            {
                // change to default design and mute it
                newPres.Slides[rebuildSlideNum].Design = N_EngineGlobals.NewPresentation._newPres.Designs[1];
                // Pasting just after the slide being rebuilt and then deleting that slide moves
                // the copy into its place, e.g. rebuildSlideNum 4: paste at 5, delete 4, and the
                // new slide becomes slide 4.
                SldRg = newPres.Slides.Paste(rebuildSlideNum + 1);
                newPres.Slides[rebuildSlideNum].Delete();
            }
                
            // Pastes another temporary copy of the clipboard slide at the end of newPres, strips
            // its text, exports it to a PNG and deletes it, so the bitmap shows only what lies
            // behind the text.
            bitmapNoText = getBitmapNoText(slideNum,newPres);
            
            Shapes srcShapes = origSlide.Shapes;
            Shapes destShapes = SldRg.Shapes;

            // Type.Missing selects every shape on each slide, and the null index list makes
            // integrateShapesPixels pair destination shape i with source shape i by position.
            integrateShapesPixels(destShapes.Range(Type.Missing), srcShapes.Range(Type.Missing), bitmapNoText,null, keepColors, tableStyle);
            // A Bitmap loaded from a file keeps that file open until it is disposed, so the
            // temporary PNG stays locked until this call.
            bitmapNoText.Dispose();
        }






        /// <summary>
        /// Copies the source slide's shapes one at a time onto the slide at the same position in
        /// newPres. It builds origCopiedIndex with one entry per source shape, null where a shape
        /// was skipped or failed, then recolors text against a render of the finished slide,
        /// reorders animations, removes cleaned items inside groups and brings title placeholders
        /// to the front.
        /// </summary>
        public static void integrate_pixelMatch_shapeByShape(_Presentation origPres, _Presentation newPres, int slideNum, int rebuildSlideNum, 
            Pr_Slide prSlide, bool userCopy,string tableStyle, bool retainColors)
        {

            Slide origSlide = origPres.Slides[slideNum + 1];
            // The destination slide must already exist at the same position; it receives the
            // pasted shapes next to whatever it already holds.
            Slide destSlide = newPres.Slides[slideNum + 1];

            List<Shape> srcGroupList = new List<Shape>(), destGroupList = new List<Shape>();

            // IDs of objects that prSlide classifies as tables or pictures; these are skipped
            // below together with the IDs the cleaner removes.
            HashSet<int> protectedShapesByCleaner = new HashSet<int>();
            foreach(var sObj in prSlide._pObjects)
            {
                if (sObj._type == ObjectType.TABLE || sObj._type == ObjectType.PICTURE)
                    protectedShapesByCleaner.Add(sObj.ID);
            }

            //copy slide object by object & store indexing for fixing animations
            List<ShapeRange> origCopiedIndex = new List<ShapeRange>();
            int shapeNum = 0;

            //copy all designed added shapes
            foreach (Microsoft.Office.Interop.PowerPoint.Shape sShape in origSlide.Shapes)
            {
                shapeNum++;

                // Slide number, date, footer and header placeholders are not copied, so the
                // destination slide keeps its own.
                if (sShape.Type == MsoShapeType.msoPlaceholder)
                {
                    if (sShape.PlaceholderFormat.Type == PpPlaceholderType.ppPlaceholderSlideNumber ||
                        sShape.PlaceholderFormat.Type == PpPlaceholderType.ppPlaceholderDate ||
                        sShape.PlaceholderFormat.Type == PpPlaceholderType.ppPlaceholderFooter ||
                        sShape.PlaceholderFormat.Type == PpPlaceholderType.ppPlaceholderHeader)
                    {
                        // A null entry keeps origCopiedIndex[i] aligned with source shape i + 1,
                        // which integrateShapesPixels and adjustAnimationOrder both rely on when
                        // they index the list.
                        origCopiedIndex.Add(null);
                        continue;
                    }
                }

                //skip smart shapes and shapes removed by the cleaner
                if(protectedShapesByCleaner.Contains(sShape.Id) || prSlide._cleanerRemoveObjIds.Contains(sShape.Id))
                {
                    // Skipped shapes that carry text are logged with that text so the loss can be
                    // traced.
                    if (sShape.HasTextFrame == MsoTriState.msoTrue && sShape.TextFrame.HasText == MsoTriState.msoTrue)
                        Log.WriteLine("Not Copied shape #" + sShape.Id + " with text: " + sShape.TextFrame.TextRange.Text);
                    origCopiedIndex.Add(null);
                    continue;
                }


                // Each shape goes through the clipboard on its own, so the paste below returns a
                // range holding just this shape.
                sShape.Copy();

                //sometimes paste fails because of clipboard is busy, we'll try again
                ShapeRange destCopiedShapes = null;
                bool success = false;
                // Up to ten paste attempts, 100 ms apart, so a busy clipboard costs at most about
                // one second of waiting per shape before the shape is given up.
                for (int attempt = 0; attempt < 10 && ! success; attempt++)
                {
                    try
                    {
                            destCopiedShapes = destSlide.Shapes.Paste();
                            // Pasted groups and their source groups go into two parallel lists in
                            // the same order; cleanGroups later pairs their items by position.
                            if (destCopiedShapes.Type == MsoShapeType.msoGroup)
                            {
                                // store shape
                                destGroupList.Add(destCopiedShapes[1]);
                                srcGroupList.Add(sShape);
                            }
                            success = true;
                    }
                    catch (Exception)
                    {
                        Thread.Sleep(100);
                    }
                }
                

                // A shape that could not be pasted after all attempts gets a null slot, keeping
                // the index list aligned, and is logged as an error.
                if(! success)
                {
                    origCopiedIndex.Add(null);
                    Log.WriteLine(Log.MsgType.ERROR, 
                        "Could not copy shape in Slide #"+slideNum+": "+sShape.Type); 
                    continue;
                }

                
                if (retainColors)
                {
                    // With retainColors, scheme-based fill and text colors of autoshapes and text
                    // boxes are fixed to the source's RGB values.
                    if (destCopiedShapes.Type == MsoShapeType.msoAutoShape || destCopiedShapes.Type == MsoShapeType.msoTextBox)
                        copyShapeColors(sShape, destCopiedShapes[1]);
                }

                // Position and size are multiplied by the presentation-wide factor, e.g. factor
                // 1.25: Left 80 becomes 100 and a 200-point width becomes 250; the aspect lock is
                // released first so the width can change without the height.
                if (N_EngineGlobals.NewPresentation._scaleWidth != 1)
                {
                    destCopiedShapes.LockAspectRatio = MsoTriState.msoFalse;
                    destCopiedShapes.Left = destCopiedShapes.Left * N_EngineGlobals.NewPresentation._scaleWidth;
                    destCopiedShapes.ScaleWidth(N_EngineGlobals.NewPresentation._scaleWidth, MsoTriState.msoFalse);
                }
                // The same scaling for the vertical axis, e.g. factor 0.75: Top 100 becomes 75.
                if (N_EngineGlobals.NewPresentation._scaleHeight != 1)
                {
                    destCopiedShapes.Top = destCopiedShapes.Top * N_EngineGlobals.NewPresentation._scaleHeight;
                    destCopiedShapes.ScaleHeight(N_EngineGlobals.NewPresentation._scaleHeight, MsoTriState.msoFalse);
                }


                // Tables are given the requested style parameters after scaling so that they apply
                // to the resized table.
                if (sShape.HasTable == MsoTriState.msoTrue)
                    BuildTable.setTableParams(destCopiedShapes, sShape, tableStyle, 0f, 0f, retainColors);

                
                origCopiedIndex.Add(destCopiedShapes);
            }

            // Places the finished destination slide on the clipboard, so getBitmapNoText renders
            // the slide as built here rather than the source slide.
            destSlide.Copy();


            //get pixel bitmap
            Bitmap bitmap = null;
            // With retainColors no image is made; the later recoloring steps do not read the
            // bitmap in that mode, so null is passed through.
            if (!retainColors)
                bitmap = getBitmapNoText(slideNum, newPres); //without text

            //fix pixels by bitmap
            Shapes srcShapes = origSlide.Shapes;
            Shapes destShapes = destSlide.Shapes;
            // Passing origCopiedIndex pairs source shape i with the range pasted for it, even
            // though the destination slide can also contain shapes of its own.
            integrateShapesPixels(destShapes.Range(Type.Missing), srcShapes.Range(Type.Missing), bitmap, origCopiedIndex, retainColors, tableStyle);
            if (bitmap != null)
                bitmap.Dispose();


            //fix animations

            List<Shape> origGroupShapes = new List<Shape>();

            // Title, center title and subtitle placeholders on the destination slide are collected
            // now and raised to the top of the z-order once every other step is done.
            foreach (Shape sShape in destSlide.Shapes)
            {
                if (sShape.Type == MsoShapeType.msoPlaceholder &&
                    (sShape.PlaceholderFormat.Type == PpPlaceholderType.ppPlaceholderCenterTitle ||
                    sShape.PlaceholderFormat.Type == PpPlaceholderType.ppPlaceholderTitle ||
                    sShape.PlaceholderFormat.Type == PpPlaceholderType.ppPlaceholderSubtitle))
                {
                    origGroupShapes.Add(sShape);
                }
            }
            
            // The main sequence and then each interactive sequence are reordered to follow the
            // source order; interactive sequences are paired by index, so the destination needs at
            // least as many as the source.
            adjustAnimationOrder(origSlide.TimeLine.MainSequence, srcShapes, destSlide.TimeLine.MainSequence, origCopiedIndex);

            // Interactive sequences are 1-based in PowerPoint, hence the loop running from 1 to
            // Count inclusive.
            for(int seqNum = 1; seqNum <= origSlide.TimeLine.InteractiveSequences.Count; seqNum++)
                adjustAnimationOrder(origSlide.TimeLine.InteractiveSequences[seqNum], srcShapes, destSlide.TimeLine.InteractiveSequences[seqNum], origCopiedIndex);

            //clean missing shape groups
            cleanGroups(srcGroupList, destGroupList, prSlide._cleanerRemoveObjIds, retainColors);

            //bring title placeholders to front
            foreach (Shape dShape in origGroupShapes)
                    dShape.ZOrder(MsoZOrderCmd.msoBringToFront);


        }



        /// <summary>
        /// Saves the source slide's theme color scheme to a temp file and loads it into the slide
        /// at the same zero-based position in the target presentation, so both slides resolve theme
        /// colors the same way.
        /// </summary>
        public static void copyThemeColors(_Presentation origPres, _Presentation newPres,int slideNum)
        {
            Slide origSlide = origPres.Slides[slideNum + 1];
            Slide modSlide = newPres.Slides[slideNum+1];

            // The file name is fixed, so every call overwrites the same file before loading it.
            string sTempColorTemplateFile = N_EngineGlobals.EngineSettings.TempDirectory +"origColorTemplate";
            origSlide.ThemeColorScheme.Save(sTempColorTemplateFile);

            modSlide.ThemeColorScheme.Load(sTempColorTemplateFile);


        }

       

        /// <summary>
        /// Walks the paired group lists one nesting level at a time: items are matched by index
        /// inside each group pair, nested groups are passed on to the next level, and items whose
        /// source Id the cleaner removed are deleted from the destination. The recursion stops when
        /// a level produces no nested groups.
        /// </summary>
        private static void cleanGroups(List<Shape> origGroupShapes, List<Shape> destGroupShapes, HashSet<int> cleanerRemoveObjIds, bool retainColors)
        {
            if (origGroupShapes.Count == 0)
                return;

            List<Shape> newSrc = new List<Shape>(), newDest = new List<Shape>();
            List<Shape> delList = new List<Shape>();


            
            for(int groupNum = 0; groupNum < origGroupShapes.Count; groupNum++)
            {
                var origGroup = origGroupShapes[groupNum];
                // destGroupShapes must be in the same order as origGroupShapes and at least as
                // long, and each pair must hold items in matching order.
                var destGroup = destGroupShapes[groupNum];

                for(int shapeNum = 1; shapeNum <= origGroup.GroupItems.Count; shapeNum++)
                {
                    var origShape = origGroup.GroupItems[shapeNum];
                    var destShape = destGroup.GroupItems[shapeNum];

                    // check color retain
                    bool error = false;
                    var shapeType = MsoShapeType.msoAutoShape;
                    // Reading the destination item's type can throw; such an item gets no color
                    // copy and is not treated as a group, but it can still be deleted when the
                    // cleaner listed its source.
                    try
                    {
                        shapeType = destShape.Type; 
                    }
                    catch (Exception )
                    {
                        error = true;
                    }
                
                    if (retainColors && ! error)
                    {
                        if (shapeType == MsoShapeType.msoAutoShape || shapeType == MsoShapeType.msoTextBox)
                            copyShapeColors(origShape, destShape);
                    }


                    // A nested group is not checked against the cleaner IDs itself; its children
                    // are checked at the next level.
                    if ((!error) && origShape.Type == MsoShapeType.msoGroup)
                    {
                        // push to next layer
                        newSrc.Add(origShape);
                        newDest.Add(destShape);
                    }
                    else
                    {
                        //clean smart shapes
                        if (cleanerRemoveObjIds.Contains(origShape.Id))
                            delList.Add(destShape);
                    }
                }

            }






            // Deletions wait until the whole level has been read, because deleting inside the loop
            // would shift the GroupItems indices used to pair source and destination items.
            foreach (Shape delShape in delList)
                delShape.Delete();

            cleanGroups(newSrc, newDest, cleanerRemoveObjIds, retainColors);
            

            
        }




        // copy color from origShape to destShape
        private static void copyShapeColors(Shape origShape, Shape destShape)
        {
            // Only colors that come from the theme scheme are copied, as fixed RGB values, so the
            // destination shows the source's rendered color; colors given as explicit RGB are left
            // as pasted.
            FillFormat origFill = origShape.Fill;
            FillFormat destFill = destShape.Fill;

            switch(origFill.Type)
            {
                case MsoFillType.msoFillGradient:
                    //change colors
                    if(origFill.GradientStops.Count > 0)
                    {
                        // Gradient stops are matched by index, so the destination fill needs at
                        // least as many stops as the source.
                        for(int gradNum = 1; gradNum <= origFill.GradientStops.Count; gradNum++)
                        {
                            if(origFill.GradientStops[gradNum].Color.Type == MsoColorType.msoColorTypeScheme)
                            {
                                destFill.GradientStops[gradNum].Color.RGB = origFill.GradientStops[gradNum].Color.RGB;
                                destFill.GradientStops[gradNum].Transparency = origFill.GradientStops[gradNum].Transparency;
                            }
                        }
                    }
                    break;
                case MsoFillType.msoFillSolid:
                    //change colors
                    if (origFill.ForeColor.Type == MsoColorType.msoColorTypeScheme)
                    {
                        destFill.ForeColor.RGB = origFill.ForeColor.RGB;
                        destFill.ForeColor.TintAndShade = origFill.ForeColor.TintAndShade;
                    }
                    if (origFill.BackColor.Type == MsoColorType.msoColorTypeScheme)
                    {
                        destFill.BackColor.RGB = origFill.BackColor.RGB;
                        destFill.BackColor.TintAndShade = origFill.BackColor.TintAndShade;
                    }
                    // The source transparency is clamped to 0..1 before it is written, e.g. 1.2
                    // becomes 1 and -0.1 becomes 0.
                    float origTrans = origFill.Transparency;
                    if (origTrans > 1.0f)
                        origTrans = 1.0f;
                    if (origTrans < 0.0f)
                        origTrans = 0.0f;
                    destFill.Transparency = origTrans;

                    break;



            }


            if (origShape.HasTextFrame == MsoTriState.msoTrue)
            {

                // Every run of the destination is recolored, including the last. Runs are matched
                // by index, so both shapes must split their text into runs the same way.
                for (int runNum = 1; runNum <= destShape.TextFrame.TextRange.Runs().Count; runNum++)
                {
                    var origRun = origShape.TextFrame.TextRange.Runs(runNum, 1);
                    var destRun = destShape.TextFrame.TextRange.Runs(runNum, 1);
                    //copy colors of separated runs
                    destRun.Font.Color.RGB = origRun.Font.Color.RGB;
                }

            }

        }

        /// <summary>
        /// Makes the destination sequence follow the source effect order. For each source effect it
        /// finds the shape's position in srcShapes, maps that position through destShapesIndex to
        /// the pasted shape and takes the first destination effect on that shape that is not yet
        /// matched. The matched effects are then cloned to the front in source order and the
        /// originals deleted; unmatched destination effects follow in their earlier relative order.
        /// </summary>
        private static void adjustAnimationOrder(Sequence srcTimeLineSeq,  Shapes srcShapes, Sequence destTimeLineSeq, List<ShapeRange> destShapesIndex)
        {
            List<Shape> movedShapes = new List<Shape>();
            List<Shape> destMovedShapes = new List<Shape>();
            List<int> moveUp = new List<int>();

            foreach(Effect item in srcTimeLineSeq)
            {
                // A shape with several effects appears once per effect, and each appearance is
                // matched to a separate destination effect because matched slots are set to null
                // below.
                movedShapes.Add(item.Shape);
            }
            foreach (Effect item in destTimeLineSeq)
            {
                destMovedShapes.Add(item.Shape);
            }



            //match shapes in src with destShapes
            foreach(Shape sShape in movedShapes)
            {
                // get the relative shape from copied list
                Shape destShape = null;
                for(int destShapeNum = 1; destShapeNum <= srcShapes.Count; destShapeNum++)
                {
                    if (srcShapes[destShapeNum] == sShape)
                    {
                        // destShapesIndex is zero-based while Shapes is 1-based, so source shape 3
                        // reads list entry 2; a null entry means that shape was not copied and its
                        // effects are left out.
                        ShapeRange destIndexRange = destShapesIndex[destShapeNum - 1];
                        if (destIndexRange == null)
                            break;
                      destShape = destIndexRange[1];
                        break;
                    }

                }

                // The first free destination effect on the same shape is taken, so three effects
                // on one source shape claim the first three matching destination effects in turn.
                if (destShape != null)
                {
                    for (int el = 0; el < destMovedShapes.Count; el++)
                    {
                        if (destMovedShapes[el] == destShape)
                        {
                            moveUp.Add(el);
                            destMovedShapes[el] = null; //for not accepting duplicate shapes
                            break;
                        }
                    }
                }
            }




            //push up all elements
            int moveUpCount = moveUp.Count;
            // Effects are captured before any cloning because each clone inserted at the front
            // shifts the indices, e.g. moveUp [3, 1] captures effects 4 and 2, inserts their
            // clones at 1 and 2, and then deletes the originals through these references.
            List<Effect> movedEffects = moveUp.Select(idx => destTimeLineSeq[idx + 1]).ToList();
            // Each matched effect is cloned to position n + 1, so the clones lead the sequence in
            // source order; the originals are then deleted through references taken beforehand.
            for (int moveUpNum = 0; moveUpNum < moveUpCount; moveUpNum++)
                destTimeLineSeq.Clone(movedEffects[moveUpNum], moveUpNum + 1);

            //clean the pushed element
            for (int moveUpNum = 0; moveUpNum < moveUpCount; moveUpNum++)
                movedEffects[moveUpNum].Delete();

        }


        //gets bitmap without text
        public static Bitmap getBitmapNoText(int slideNum, _Presentation newPres)
        {
            // Pastes whatever the clipboard holds as a new last slide, so the caller must have
            // copied a slide just before; slideNum is used only to name the image file.
            var slideRange = newPres.Slides.Paste(newPres.Slides.Count + 1);

            //delete all texts
            foreach (Shape sShape in slideRange.Shapes)
            {
                cleanText(sShape);
            }

            // A random suffix from 1 to 4999 keeps repeated renders of the same slide number from
            // reusing one file name in most calls.
            Random rand = new Random();
            string tempPath = N_EngineGlobals.EngineSettings.TempDirectory + "SlideImage" + slideNum + "_" + rand.Next(1, 5000) + ".PNG";


            // Exporting at the layout's width and height in pixels gives one pixel per point, so
            // run and cell bounds measured in slide points can index the bitmap directly.
            slideRange.Export(tempPath, "PNG",
                    (int)slideRange.CustomLayout.Width, (int)slideRange.CustomLayout.Height);

            // The temporary slide is removed before the image is loaded, leaving the
            // presentation's slide count as it was on entry.
            slideRange.Delete();

            // The returned Bitmap holds the PNG file open; callers dispose it when the recoloring
            // is finished.
            var bitmap = new Bitmap(tempPath);

            return bitmap;

        }


        // clean all texts from shape
        private static void cleanText(Shape shape)
        {
            // Autosize is turned off before the text is emptied, so the shape keeps its size and
            // its fill covers the same area in the render as on the real slide.
            if (shape.HasTextFrame == MsoTriState.msoTrue && shape.TextFrame.HasText == MsoTriState.msoTrue)
            {
                shape.TextFrame.AutoSize = PpAutoSize.ppAutoSizeNone;
                shape.TextFrame.TextRange.Text = "";
            }

            // Groups are cleaned recursively, so text inside nested groups is removed as well.
            if (shape.Type == MsoShapeType.msoGroup)
            {
                foreach (Shape subShape in shape.GroupItems.Range())
                {
                    cleanText(subShape);
                }
            }

            // Table borders are hidden and cell text emptied on the temporary copy, so the render
            // shows only cell fills and whatever lies behind the table.
            if (shape.Type == MsoShapeType.msoTable || (shape.Type == MsoShapeType.msoPlaceholder
                && shape.PlaceholderFormat.ContainedType == MsoShapeType.msoTable))
            {
                for(int colNum = 1; colNum <= shape.Table.Columns.Count; colNum++)
                {
                    for (int rowNum = 1; rowNum <= shape.Table.Rows.Count; rowNum++)
                    {
                        shape.Table.Cell(rowNum, colNum).Borders[PpBorderType.ppBorderTop].Visible = MsoTriState.msoFalse;
                        shape.Table.Cell(rowNum, colNum).Borders[PpBorderType.ppBorderLeft].Visible = MsoTriState.msoFalse;
                        shape.Table.Cell(rowNum, colNum).Borders[PpBorderType.ppBorderBottom].Visible = MsoTriState.msoFalse;
                        shape.Table.Cell(rowNum, colNum).Borders[PpBorderType.ppBorderRight].Visible = MsoTriState.msoFalse;
                        shape.Table.Cell(rowNum, colNum).Borders[PpBorderType.ppBorderDiagonalDown].Visible = MsoTriState.msoFalse;
                        shape.Table.Cell(rowNum, colNum).Borders[PpBorderType.ppBorderDiagonalUp].Visible = MsoTriState.msoFalse;


                        Shape cellShape = shape.Table.Cell(rowNum, colNum).Shape;
                        if (cellShape.HasTextFrame == MsoTriState.msoTrue && cellShape.TextFrame.HasText == MsoTriState.msoTrue)
                        {
                            cellShape.TextFrame.TextRange.Text = "";

                        }
                    }
                }
            }

        }


        /// <summary>
        /// Copies paragraph text direction and alignment from origShape to destShape run by run,
        /// recursing into group items and table cells matched by index; the two shapes must
        /// therefore have the same structure.
        /// </summary>
        public static void copyTextOrientation(Shape origShape,Shape destShape)
        {

            if (origShape.HasTextFrame == MsoTriState.msoTrue)
            {

                int paraNum, paraCount;
                // Passing -1, -1 returns every paragraph, so Count is the number of paragraphs in
                // the shape.
                paraCount = origShape.TextFrame2.TextRange.get_Paragraphs(-1, -1).Count;
                for (paraNum = 1; paraNum <= paraCount; paraNum++)
                {
                    var origPara = origShape.TextFrame2.TextRange.get_Paragraphs(paraNum, 1);
                    var destPara = destShape.TextFrame2.TextRange.get_Paragraphs(paraNum, 1);

                    int runCount = origPara.get_Runs(-1, -1).Count;
                    for (int runNum = 1; runNum <= runCount; runNum++)
                    {
                        TextRange2 origRun;
                        TextRange2 destRun;

                        try
                        {
                            origRun = origPara.get_Runs(runNum, 1);
                            destRun = destPara.get_Runs(runNum, 1);
                        }
                        catch (Exception )
                        {
                            // A failure to read a run ends the whole call for this shape, so its
                            // group items and table cells below are not processed either.
                            return;
                        }

                        if (origRun.ParagraphFormat.TextDirection != MsoTextDirection.msoTextDirectionMixed)
                            destRun.ParagraphFormat.TextDirection = origRun.ParagraphFormat.TextDirection;

                        if (destRun.ParagraphFormat.Alignment != MsoParagraphAlignment.msoAlignMixed)
                            destRun.ParagraphFormat.Alignment = origRun.ParagraphFormat.Alignment;
                    }
                }
            }

            
            if (origShape.Type == MsoShapeType.msoGroup)
            {

               // Group items are paired by index, so destShape must hold at least as many items in
               // the same order.
               var groupShapesCount = origShape.GroupItems.Range().Count;

                for (int subShapeNum = 1; subShapeNum <= groupShapesCount; subShapeNum++)
                {
                    copyTextOrientation(origShape.GroupItems[subShapeNum], destShape.GroupItems[subShapeNum]);

                }


            }
            
            
            // Cells are paired by row and column and paragraphs by index; direction and alignment
            // are written per paragraph here, not per run.
            if (origShape.HasTable == MsoTriState.msoTrue)
            {

                for (int colNum = 1; colNum <= origShape.Table.Columns.Count; colNum++)
                {
                    for (int rowNum = 1; rowNum <= origShape.Table.Rows.Count; rowNum++)
                    {
                        Shape origCell = origShape.Table.Cell(rowNum, colNum).Shape;
                        Shape destCell = destShape.Table.Cell(rowNum,colNum).Shape;
                        if (origCell.HasTextFrame == MsoTriState.msoTrue)
                        {
                            var paraCount = origCell.TextFrame2.TextRange.get_Paragraphs(-1, -1).Count;

                            for (int paraNum = 1; paraNum <= paraCount; paraNum++)
                            {
                                ParagraphFormat2 origParaFormat = origCell.TextFrame2.TextRange.get_Paragraphs(paraNum, 1).ParagraphFormat;
                                ParagraphFormat2 destParaFormat = destCell.TextFrame2.TextRange.get_Paragraphs(paraNum, 1).ParagraphFormat;
                                if (origParaFormat.TextDirection != MsoTextDirection.msoTextDirectionMixed)
                                    destParaFormat.TextDirection = origParaFormat.TextDirection;
                                if (origParaFormat.Alignment != MsoParagraphAlignment.msoAlignMixed)
                                    destParaFormat.Alignment = origParaFormat.Alignment;
                            }
                        }

                    }
                }
            }

           
        }



        // integrate RangeShapes with pixel matching in ScaleSpace ColorSpace
        // doing this using inputed bitmap
        /*
         * for each shape = 
         *      get bitmap and locate the shape in the new bitmap
         *      get histogram of pixels from that area in that bitmap
         *      decided based on histogram + thresholds what to do:
         *      1. make sure each text has min/max color, remove outlier
         * */
        public static void integrateShapesPixels(ShapeRange destShapes, ShapeRange srcShapes, Bitmap bitmap, List<ShapeRange> destShapesIndex, bool retainColors, string tableStyle)
        {

            // When an index list is given, its length sets the count and entry i corresponds to
            // source shape i + 1, e.g. [null, r] skips source shape 1 and pairs source shape 2
            // with r[1]. Without a list, destination and source shapes are paired by position.
            int shapeCount = (destShapesIndex == null ? destShapes.Count : destShapesIndex.Count);

            for (int shapeNum = 1; shapeNum <= shapeCount; shapeNum++)
            {

                Shape destShape;
                // An empty list gives a count of 0, so this branch is reached only with a
                // non-empty list.
                if (destShapesIndex != null && destShapesIndex.Count > 0)
                    destShape = (destShapesIndex[shapeNum - 1] == null ? null : destShapesIndex[shapeNum - 1][1]);
                else
                    destShape = destShapes[shapeNum];

                if (destShape != null)
                {

                    // The source shape is taken at the same position as the destination entry,
                    // which is what keeps the index list and srcShapes aligned.
                    Shape origShape = srcShapes[shapeNum];

                    // synchronize alignment
                    copyTextOrientation(origShape,destShape);

                    // If the destination type cannot be read, the shape is not treated as a group
                    // or table and is not recolored here, but integrateShapePixels still runs for
                    // it.
                    bool error = false;
                    var shapeType = MsoShapeType.msoAutoShape;
                    try
                    {
                        shapeType = destShape.Type;
                    }
                    catch (Exception e)
                    {
                        Log.WriteError("Cannot get shape type", e);
                        error = true;
                    }


                    // Group items are matched by position without an index list, and the same
                    // bitmap, retainColors and tableStyle are passed down.
                    if ( ! error && shapeType == MsoShapeType.msoGroup)
                       integrateShapesPixels(destShape.GroupItems.Range(), origShape.GroupItems.Range(), bitmap, null, retainColors, tableStyle);
                    else
                    {

                        if (!retainColors && !error)
                        {

                            // When recoloring, tables are handled cell by cell: each run is placed
                            // in the bitmap at the cell position plus the run's bounds, and the
                            // table then skips integrateShapePixels.
                            if (shapeType == MsoShapeType.msoTable
                           || (shapeType == MsoShapeType.msoPlaceholder
                           && destShape.PlaceholderFormat.ContainedType == MsoShapeType.msoTable))
                            {

                                Shape cell;
                                for (int colNum = 1; colNum <= destShape.Table.Columns.Count; colNum++)
                                {
                                    for (int rowNum = 1; rowNum <= destShape.Table.Rows.Count; rowNum++)
                                    {
                                        cell = destShape.Table.Cell(rowNum, colNum).Shape;
                                        var vertBorderWidth = destShape.Table.Cell(rowNum, colNum).Borders[PpBorderType.ppBorderTop].Weight;
                                        var horBorderWidth = destShape.Table.Cell(rowNum, colNum).Borders[PpBorderType.ppBorderLeft].Weight;

                                        if (cell.HasTextFrame == MsoTriState.msoTrue)
                                        {
                                            for (int runNum = 1; runNum <= cell.TextFrame2.TextRange.get_Runs(-1, -1).Count; runNum++)
                                            {
                                                var destRun = cell.TextFrame2.TextRange.get_Runs(runNum, 1);
                                                int runLeft;
                                                int runTop;
                                                float tempLeft;
                                                float tempTop;
                                                int runWidth;
                                                int runHeight;

                                                try
                                                {
                                                    // Negative run offsets are raised to 0 so the
                                                    // sampled area starts no further left or up than the
                                                    // cell itself.
                                                    tempLeft = destRun.BoundLeft;
                                                    if (tempLeft < 0)
                                                        tempLeft = 0;
                                                    tempTop = destRun.BoundTop;
                                                    if (tempTop < 0)
                                                        tempTop = 0;
                                                    runLeft = (int)(cell.Left + tempLeft);
                                                    runTop = (int)(cell.Top + tempTop);
                                                    runWidth = (int)destRun.BoundWidth;
                                                    runHeight = (int)destRun.BoundHeight;
                                                }
                                                catch (Exception e)
                                                {
                                                    Log.WriteLine(Log.MsgType.WARNING, "Exception while getting shape bounderies in table (1)! Error= " + e.Message);
                                                    //handle the runLeft, runTop, runWidth, runHeight;
                                                    try
                                                    {
                                                        runLeft = (int)cell.Left;
                                                        runTop = (int)cell.Top;
                                                        runWidth = (int)cell.Width;
                                                        runHeight = (int)cell.Height;
                                                    }
                                                    catch (Exception e2)
                                                    {
                                                        Log.WriteLine(Log.MsgType.WARNING, "Cannot get destCellShape size! Skipping shape recolouring/rotating. Error= " + e2.Message);
                                                        // The break ends the runs of this cell only; the
                                                        // remaining cells are still processed.
                                                        break;
                                                    }
                                                }

                                                float x1, y1, x2, y2, x3, y3, x4, y4;
                                                destRun.RotatedBounds(out x1, out y1, out x2, out y2, out x3, out y3, out x4, out y4);

                                                // Cell text is recolored only when no table style
                                                // name was supplied.
                                                if (tableStyle == "")
                                                    adjustRunColorPixels(destRun, bitmap, runLeft, runTop, runWidth, runHeight);
                                            }
                                        }

                                    }

                                }

                                // Tables end here, so they skip the text fitting done in
                                // integrateShapePixels.
                                continue;
                            }
                        }

                        

                            // Also reached with retainColors, in which case only text fitting
                            // happens and no color changes.
                            integrateShapePixels(destShape, origShape, bitmap, retainColors);
                        
                    }
                }
                

                

            }

            
            


        }

        /// <summary>
        /// Fits the destination text to its bounds using the source shape, then recolors each run
        /// against the bitmap area under it unless retainColors is set.
        /// </summary>
        private static void integrateShapePixels(Shape destShape, Shape srcShape, Bitmap bitmap, bool retainColors)
        {
            //integrate text pixels from the bitmap in matching matrix
            try
            {
                // Shapes without a text frame, or whose text frame flag cannot be read, are left
                // unchanged.
                if (destShape.HasTextFrame != MsoTriState.msoTrue)
                    return;
            }
            catch (Exception e)
            {
                Log.WriteError("Cannot check Shape.HasTextFrame, skipping",e);
                return;
            }

            // PREPARE textauto if needed and re-bound sizes

            TextAutofit_Compatible.fitTextToBounds(destShape, srcShape);

            //modify or align text color or gradient according to background brightness & size of run
            for (int runNum = 1; runNum <= destShape.TextFrame2.TextRange.get_Runs(-1, -1).Count; runNum++)
            {
                // The run count is read again on every pass, after fitTextToBounds has already
                // changed the layout.
                var destRun = destShape.TextFrame2.TextRange.get_Runs(runNum, 1);

                int runLeft;
                int runTop;
                int runWidth;
                int runHeight;
                try
                {
                    // Run bounds are in slide points, which match bitmap pixels because
                    // getBitmapNoText exports at the layout size in points.
                    runLeft = (int)destRun.BoundLeft;
                    runTop = (int)destRun.BoundTop;
                    runWidth = (int)destRun.BoundWidth;
                    runHeight = (int)destRun.BoundHeight;
                    
                }
                catch (Exception e)
                {
                    Log.WriteLine(Log.MsgType.WARNING, "Exception while getting run (ShapeType=" + destShape.Type + ") bounderies (2) in CopySlide! Error= " + e.Message);
                    //handle the runLeft, runTop, runWidth, runHeight;
                    try
                    {
                        runLeft = (int)destShape.Left;
                        runTop = (int)destShape.Top;
                        runWidth = (int)destShape.Width;
                        runHeight = (int)destShape.Height;
                    }
                    catch (Exception e2)
                    {
                        Log.WriteLine(Log.MsgType.WARNING, "Cannot get destShape (cell) size! Skipping shape recolouring. Error= " + e2.Message);
                        // If neither the run nor the shape bounds can be read, the remaining runs
                        // of this shape keep their colors.
                        break;
                    }
                }

                // With retainColors the loop still reads bounds but no color is changed.
                if (!retainColors)
                    adjustRunColorPixels(destRun, bitmap, runLeft, runTop, runWidth, runHeight);

            }//run loop
        }


        private static void adjustRunColorPixels(TextRange2 destRun, Bitmap bitmap, int runLeft, int runTop, int runWidth, int runHeight)
        {
            // The rectangle is pulled into the bitmap, e.g. bitmap width 960, runLeft 900 and
            // runWidth 100 give width 960 - 900 - 1 = 59; a negative width or height becomes 0.
            if (runLeft < 0)
                runLeft = 0;
            if (runLeft > bitmap.Size.Width)
                runLeft = bitmap.Size.Width - 1;
            if (runTop < 0)
                runTop = 0;
            if (runTop > bitmap.Size.Height)
                runTop = bitmap.Size.Height - 1;
            if (runLeft + runWidth > bitmap.Size.Width)
                runWidth = bitmap.Size.Width - runLeft - 1;
            if (runWidth < 0)
                runWidth = 0;
            if (runTop + runHeight > bitmap.Size.Height)
                runHeight = bitmap.Size.Height - runTop - 1;
            if (runHeight < 0)
                runHeight = 0;

            // Areas narrower or lower than 3 pixels are skipped, so a zero-size area is never
            // sampled and the band threshold below is at least 1.
            if (runHeight < 3 || runWidth < 3) //glitch
                return;

            List<KeyValuePair<float, int>> sortedLumHistogram;
            int[] lumCounter;
            float[] lumExtreme;
            List<KeyValuePair<float, int>> sortedSatHistogram;
            int[] satCounter;
            float[] satExtreme;
            List<KeyValuePair<float, int>> sortedHueHistogram;
            int[] hueCounter;
            float[] hueExtreme;

            //get histogram according to colorspace = 360 colors
            areaPixelBrightness(bitmap, runLeft, runTop, runWidth, runHeight,
                out sortedLumHistogram, out lumCounter, out lumExtreme, out sortedSatHistogram, out satCounter, out satExtreme, out sortedHueHistogram, out hueCounter, out hueExtreme);

            // if match only 1 color, choose less or more bright
            if (sortedLumHistogram.Count == 1)
            {
                // A single brightness value means a uniform background: the text moves only when
                // its brightness is within 0.18 of it, lighter on a dark background (below 0.5)
                // and darker otherwise.
                System.Drawing.Color tempColor;
                try
                {
                    tempColor = RGB2ARGB(destRun.Font.Fill.ForeColor.RGB);
                }
                catch (Exception e)
                {
                    Log.WriteLine(Log.MsgType.WARNING, "Problem with Font2.Fill.ForeColor.RGB, Error:" + e);
                    return;
                }
                    
                HSL textHSL = new HSL { H = tempColor.GetHue() / 360, S = tempColor.GetSaturation(), L = tempColor.GetBrightness() };

                // Example: background 0.2, text 0.3: 0.1 < 0.18, so the lighter path runs and,
                // since 0.3 < 0.38, the text becomes 0.2 + 0.5 = 0.7.
                if (Math.Abs(textHSL.L - sortedLumHistogram[0].Key) < COLOR_THRESHOLD)
                    adjustTextBrightness(destRun, sortedLumHistogram[0].Key, sortedLumHistogram[0].Key < 0.5);
                
                return;
            }
            //if a range holds less than the tolerated share of pixels, the choice is OBVIOUS
            int pixelsThreshold = (int)((lumCounter.Sum()) * TOLERATED_PIXELS_RATE);
            
            // OBVIOUS 3
            if (lumCounter[2] < pixelsThreshold)
            {
                // Few bright pixels mean the background is mainly dark, so the text is pushed
                // lighter than the brightest level present, e.g. 1000 pixels in bands [700, 250,
                // 50]: 50 < 150 takes this path.
                adjustTextBrightness(destRun, sortedLumHistogram.Max(p => p.Key), true);
                return;
            }

            // OBVIOUS 1
            if (lumCounter[0] < pixelsThreshold)
            {
                // Few dark pixels mean the background is mainly light, so the text is pushed
                // darker than the darkest level present.
                adjustTextBrightness(destRun, sortedLumHistogram.Min(p => p.Key), false);
                return;
            }

            // OBVIOUS 2
            if (lumCounter[1] < pixelsThreshold)
            {
                //no middle, check extremes
                if ((lumExtreme[2] - lumExtreme[0]) / 2 > COLOR_THRESHOLD)
                {
                    //set brightenss of text to middle
                    System.Drawing.Color tempColor;
                    // With a sparse middle band, lumExtreme[0] is the brightest dark pixel and
                    // lumExtreme[2] the darkest bright one; for extremes 0.3 and 0.7, (0.7 - 0.3)
                    // / 2 = 0.2 > 0.18, so text outside 0.48 to 0.52 is set to 0.5.
                    try
                    {
                        tempColor = RGB2ARGB(destRun.Font.Fill.ForeColor.RGB);
                    }
                    catch (Exception e)
                    {
                        Log.WriteLine(Log.MsgType.WARNING, "Problem with Font2.Fill.ForeColor.RGB, Error:" + e);
                        return;
                    }
                    HSL textHSL = new HSL { H = tempColor.GetHue() / 360, S = tempColor.GetSaturation(), L = tempColor.GetBrightness() };

                    //if threshold is lower then do not change
                    if (textHSL.L > lumExtreme[0] + COLOR_THRESHOLD && textHSL.L < lumExtreme[2] - COLOR_THRESHOLD)
                        return;

                    //middle
                    textHSL.L = (lumExtreme[0] + lumExtreme[2]) / 2;
                    // Only brightness changes here; the hue and saturation of the run's color are
                    // kept.
                    System.Drawing.Color rgb = HSL_to_RGB(textHSL);

                    destRun.Font.Fill.ForeColor.RGB = ARGB2RGB(rgb);
                    return;
                }
            }

            //NO OBVIOTS CHOICE (USE FULL COLOR CONTRAST FOR GRAPHS)
            Log.WriteLine( "No Obvious color choice, performing advanced color adjustment:");

            Log.WriteLine("FULL-COLOR-CONTRAST algorithm");
            // Reached when every brightness band holds at least the threshold, or when the middle
            // band is sparse but the gap between the extremes is too narrow for the
            // middle-brightness rule.
            fullColorContrast(destRun, pixelsThreshold, lumExtreme, satCounter, sortedSatHistogram, satExtreme, hueCounter, sortedHueHistogram, hueExtreme);

        }

        /// <summary>
        /// Adjusts the run's color in three passes, each reading back the color the previous pass
        /// wrote: brightness goes to the middle of the inner brightness extremes, then saturation
        /// and hue are moved away from the sampled values.
        /// </summary>
        private static void fullColorContrast(TextRange2 destRun, int allPointsThreshold, float[] lumExtreme, int[] satCounter, List<KeyValuePair<float, int>> sortedSatHistogram,
            float[] satExtreme, int[] hueCounter, List<KeyValuePair<float, int>> sortedHueHistogram, float[] hueExtreme)
        {
            //luminescence always!, get middle contrast
            System.Drawing.Color tempColor;
            try
            {
                tempColor = RGB2ARGB(destRun.Font.Fill.ForeColor.RGB);
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.WARNING, "Problem with Font2.Fill.ForeColor.RGB, Error:" + e);
                return;
            }
            HSL textHSL = new HSL { H = tempColor.GetHue() / 360, S = tempColor.GetSaturation(), L = tempColor.GetBrightness() };

            // With extremes 0.3 and 0.7 the text brightness becomes 0.5; hue and saturation are
            // carried over from the current color.
            textHSL.L = (lumExtreme[2] + lumExtreme[0]) / 2;

            System.Drawing.Color rgb = HSL_to_RGB(textHSL);

            destRun.Font.Fill.ForeColor.RGB = ARGB2RGB(rgb);

            //try to adjust saturation bvy extremes

           
            if (satCounter[2] < allPointsThreshold)
            {
                // A sparse high-saturation band pushes the text above the highest saturation
                // present, and a sparse low band pushes it below the lowest.
                adjustTextSaturation(destRun, sortedSatHistogram.Max(p => p.Key), true);
            }
            else if (satCounter[0] < allPointsThreshold)
            {
                //push saturation
                adjustTextSaturation(destRun, sortedSatHistogram.Min(p => p.Key), false);
                
            }
            else
            {
                //try with extremes
                System.Drawing.Color tempRGB = RGB2ARGB(destRun.Font.Fill.ForeColor.RGB);
                HSL tempHSL = new HSL { H = tempRGB.GetHue() / 360, S = tempRGB.GetSaturation(), L = tempRGB.GetBrightness() };
                 

                // With all saturation bands populated, the text takes the midpoint between the
                // most saturated low-band pixel and the least saturated high-band pixel.
                tempHSL.S = (satExtreme[0] + satExtreme[2]) / 2;
                System.Drawing.Color tempColor2 = HSL_to_RGB(tempHSL);

                destRun.Font.Fill.ForeColor.RGB = ARGB2RGB(tempColor2);
            }

            //try to adjust hue by extremes
            if (hueCounter[2] < allPointsThreshold)
            {
                //push hue in extreme
               
                adjustTextHue(destRun, sortedHueHistogram.Max(p => p.Key),true);
            }
            else if (hueCounter[0] < allPointsThreshold)
            {
                adjustTextHue(destRun, sortedHueHistogram.Min(p => p.Key), false);
            }
            else
            {
                //try with extremes
                System.Drawing.Color tempRGB = RGB2ARGB(destRun.Font.Fill.ForeColor.RGB);
                HSL tempHSL = new HSL { H = tempRGB.GetHue() / 360, S = tempRGB.GetSaturation(), L = tempRGB.GetBrightness() };

                //take largest distance between hue bordesr
                int maxIndex = 0 ;
                // The hue histogram is sorted by key in descending order, so each difference is a
                // gap between neighbouring hues present; ties keep the earlier gap because the
                // comparison is strict. Reaching this branch means both outer hue bands hold
                // pixels, so at least two keys exist.
                for(int i=0; i<sortedHueHistogram.Count-1; i++)
                {
                    if(sortedHueHistogram[i].Key - sortedHueHistogram[i+1].Key > sortedHueHistogram[maxIndex].Key - sortedHueHistogram[maxIndex+1].Key)
                        maxIndex = i;

                }
                // The text hue goes to the middle of the widest gap, e.g. keys [0.9, 0.5, 0.1]:
                // both gaps are 0.4, index 0 is kept, and the hue becomes 0.7.
                tempHSL.H = (sortedHueHistogram[maxIndex].Key + sortedHueHistogram[maxIndex + 1].Key) / 2;
                System.Drawing.Color tempColor2 = HSL_to_RGB(tempHSL);

                destRun.Font.Fill.ForeColor.RGB = ARGB2RGB(tempColor2);
                

            }

        }
        
        //returns sorted histogram colors and brightn of area
        private static void areaPixelBrightness(Bitmap bitmap, int left, int top, int width, int height,
            out List<KeyValuePair<float, int>> sortedLumHistogram, out int[] lumCounter, out float[] lumExtreme, 
            out List<KeyValuePair<float, int>> sortedSatHistogram, out int[] satCounter, out float[] satExtreme, 
            out List<KeyValuePair<float, int>> sortedHueHistogram, out int[] hueCounter, out float[] hueExtreme)
        {
            // Per channel, counter holds pixels per band and extreme[0] tracks the highest value
            // in the low band (starting at -1) while extreme[2] tracks the lowest in the high band
            // (starting at 2); extreme[1] stays 0, and an empty band keeps its starting value.
            lumCounter = new int[] { 0, 0, 0 }; //(0,33),(33-66),(66-100)
            lumExtreme = new float[] { -1.0f, 0, 2.0f }; // (>0), (<100)

            hueCounter = new int[] { 0, 0, 0 }; //(0,33),(33-66),(66-100)
            hueExtreme = new float[] { -1.0f, 0, 2.0f }; // (>0), (<100)

            satCounter = new int[] { 0, 0, 0 }; //(0,33),(33-66),(66-100)
            satExtreme = new float[] { -1.0f, 0, 2.0f }; // (>0), (<100)

            SortedDictionary<float, int> tempLumDictionary = new SortedDictionary<float, int>();
            SortedDictionary<float, int> tempHueDictionary = new SortedDictionary<float, int>();
            SortedDictionary<float, int> tempSatDictionary = new SortedDictionary<float, int>();

            // Columns run over x and rows over y; the caller has already clamped the rectangle
            // into the bitmap, and every pixel is read with GetPixel.
            for (int colNum = left; colNum < left + width; colNum++)
            {
                for (int rowNum = top; rowNum < top + height; rowNum++)
                {
                    // lumm part
                    System.Drawing.Color pixel=bitmap.GetPixel(colNum,rowNum);
                     // Rounding to one decimal caps the brightness histogram at 11 keys (0.0 to
                     // 1.0), and saturation is rounded the same way below.
                     float tempLum = (float)Math.Round(pixel.GetBrightness(), 1);
                     if (tempLum < LUMm)
                     {
                         lumCounter[0]++;
                         if (tempLum > lumExtreme[0])
                             lumExtreme[0] = tempLum;
                     }
                     if (tempLum > LUMM)
                     {
                         lumCounter[2]++;
                         if (tempLum < lumExtreme[2])
                             lumExtreme[2] = tempLum;
                     }
                     if (tempLum >= LUMm && tempLum <= LUMM)
                         lumCounter[1]++;

                    //dictionaries part
                     if (tempLumDictionary.ContainsKey(tempLum))
                         tempLumDictionary[tempLum]++;
                     else
                         tempLumDictionary.Add(tempLum, 1);


                     //hue part
                     float tempHueDegree = (float)Math.Round(pixel.GetHue(), 0);
                     // Whole-degree hues divided by 360 give up to 361 keys; gray pixels report
                     // hue 0 and so count in the low hue band.
                     float tempHue = tempHueDegree / 360;
                     if (tempHue < HUEm)
                     {
                         hueCounter[0]++;
                         if (tempHue > hueExtreme[0])
                             hueExtreme[0] = tempHue;
                     }
                     if (tempHue > HUEM)
                     {
                         hueCounter[2]++;
                         if (tempHue < hueExtreme[2])
                             hueExtreme[2] = tempHue;
                     }
                     if (tempHue >= HUEm && tempHue <= HUEM)
                         hueCounter[1]++;

                    //dictionaries part
                     if (tempHueDictionary.ContainsKey(tempHue))
                         tempHueDictionary[tempHue]++;
                     else
                         tempHueDictionary.Add(tempHue, 1);

                     // sat part
                     float tempSat = (float)Math.Round(pixel.GetSaturation(), 1);
                     if (tempSat < SATm)
                     {
                         satCounter[0]++;
                         if (tempSat > satExtreme[0])
                             satExtreme[0] = tempSat;
                     }
                     if (tempSat > SATM)
                     {
                         satCounter[2]++;
                         if (tempSat < satExtreme[2])
                             satExtreme[2] = tempSat;
                     }
                     if (tempSat >= SATm && tempSat <= SATM)
                         satCounter[1]++;

                     // dictionaries part
                     if (tempSatDictionary.ContainsKey(tempSat))
                         tempSatDictionary[tempSat]++;
                     else
                         tempSatDictionary.Add(tempSat, 1);
                }
            }

           // Brightness and saturation histograms are ordered by pixel count, most frequent first,
           // with ties kept in ascending key order from the SortedDictionary.
           sortedLumHistogram = tempLumDictionary.OrderByDescending(pair => pair.Value).ToList();
           sortedSatHistogram = tempSatDictionary.OrderByDescending(pair => pair.Value).ToList();
           // Hue is ordered by key instead, highest first, which the gap search in
           // fullColorContrast relies on.
           sortedHueHistogram = tempHueDictionary.OrderByDescending(pair => pair.Key).ToList();


        }

        //adjust brightness according to back. brightness
        private static void adjustTextBrightness(TextRange2 run, float backBrightness, bool direction)
        {
            // Moves the run's brightness to a fixed 0.5 away from the background when it is within
            // 0.18 of it in the wrong direction, then clamps to 0..1; hue and saturation are kept.
            System.Drawing.Color tempColor;
            try
            {
                tempColor = RGB2ARGB(run.Font.Fill.ForeColor.RGB);
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.WARNING, "Problem with Font2.Fill.ForeColor.RGB, Error:" + e);
                return;
            }

            HSL textHSL = new HSL { H = tempColor.GetHue() / 360, S = tempColor.GetSaturation(), L = tempColor.GetBrightness() };
            
            //true for lighter, false for darker
            if (direction)
            {
                // Example lighter: background 0.7, text 0.8 < 0.88, so 0.7 + 0.5 = 1.2, clamped to
                // 1.
                if (textHSL.L < backBrightness + COLOR_THRESHOLD)
                    textHSL.L = backBrightness + BRIGHTNESS_CLEAR_THRESHOLD;
            }
            else
            {
                // Example darker: background 0.6, text 0.5 > 0.42, so 0.6 - 0.5 = 0.1.
                if (textHSL.L > backBrightness - COLOR_THRESHOLD)
                    textHSL.L = backBrightness - BRIGHTNESS_CLEAR_THRESHOLD;
            }

            // brightness sanity
            if (textHSL.L > 1)
                textHSL.L = 1;
            if (textHSL.L < 0)
                textHSL.L = 0;

            System.Drawing.Color rgb = HSL_to_RGB(textHSL);

            run.Font.Fill.ForeColor.RGB = ARGB2RGB(rgb);

        }

        //adjust saturation according to back. saturation
        private static void adjustTextSaturation(TextRange2 run, float backSaturation, bool direction)
        {
            // Same pattern as adjustTextBrightness but on saturation, using SAT_CLEAR_THRESHOLD
            // both as trigger margin and as shift, then clamping to 0..1.
            System.Drawing.Color tempColor;
            try
            {
                tempColor = RGB2ARGB(run.Font.Fill.ForeColor.RGB);
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.WARNING, "Problem with Font2.Fill.ForeColor.RGB, Error:" + e);
                return;
            }

            HSL textHSL = new HSL { H = tempColor.GetHue() / 360, S = tempColor.GetSaturation(), L = tempColor.GetBrightness() };

            //true for more saturated, false for less saturated
            if (direction)
            {
                // Example more saturated: background 0.3, text 0.6 < 0.8, so saturation becomes
                // 0.8; background 0.7 gives 1.2, clamped to 1.
                if (textHSL.S < backSaturation + SAT_CLEAR_THRESHOLD)
                    textHSL.S = backSaturation + SAT_CLEAR_THRESHOLD;
            }
            else
            {
                if (textHSL.S > backSaturation - SAT_CLEAR_THRESHOLD)
                    textHSL.S = backSaturation - SAT_CLEAR_THRESHOLD;
            }

            // saturation sanity
            if (textHSL.S > 1)
                textHSL.S = 1;
            if (textHSL.S < 0)
                textHSL.S = 0;

            System.Drawing.Color rgb = HSL_to_RGB(textHSL);

            run.Font.Fill.ForeColor.RGB = ARGB2RGB(rgb);

        }

        //adjust hue according to back. hue
        private static void adjustTextHue(TextRange2 run, float backHue, bool direction)
        {
            // Rotates the run's hue by half a turn, keeping saturation and brightness.
            System.Drawing.Color tempColor;
            try
            {
                tempColor = RGB2ARGB(run.Font.Fill.ForeColor.RGB);
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.WARNING, "Problem with Font2.Fill.ForeColor.RGB, Error:" + e);
                return;
            }

            HSL textHSL = new HSL { H = tempColor.GetHue() / 360, S = tempColor.GetSaturation(), L = tempColor.GetBrightness() };
            
            
            //for now just push hue to opposite side
            textHSL.H += 0.5;
            // Wraps the hue back into 0..1, e.g. 0.8 + 0.5 = 1.3 becomes 0.3; a gray color keeps
            // looking gray because its saturation stays 0.
            if (textHSL.H > 1)
                textHSL.H -= 1;


            System.Drawing.Color rgb = HSL_to_RGB(textHSL);

            run.Font.Fill.ForeColor.RGB = ARGB2RGB(rgb);


        }

        // convert system.drawing.color RGB (BGR in optimized term) to PPT RRGGBB (<--BGR)
        // just reverse order to system.drawing.color(ARGB)
        public static int ARGB2RGB(System.Drawing.Color argb)
        {
            // PowerPoint packs colors with red in the lowest byte: R + G * 256 + B * 65536, e.g.
            // pure red gives 255 and pure blue gives 16711680.
            int tempInt = ((argb.B * 256 + argb.G) * 256 + argb.R);
            return tempInt;
        }
        

        //add outline in certain conditions
        private static void addContrastOutline(TextRange2 run)
        {
            //outline
            run.Font.Line.Visible = MsoTriState.msoTrue;
            // Gives the run a 0.25-point outline whose brightness is 0.5 away from the text color,
            // e.g. text brightness 0.2 gets an outline at 0.7 and 0.8 gets one at 0.3.
            run.Font.Line.Weight = 0.25f;

            //outline color
            System.Drawing.Color tempColor;
            try
            {
                tempColor = RGB2ARGB(run.Font.Fill.ForeColor.RGB);
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.WARNING, "Problem with Font2.Fill.ForeColor.RGB, Error:" + e);
                return;
            }
            HSL textHSL = new HSL { H = tempColor.GetHue() / 360, S = tempColor.GetSaturation() };

            // Brightness below 0.5 moves the outline lighter and anything else moves it darker, so
            // the result stays within 0..1.
            if (tempColor.GetBrightness() < 0.5)
                textHSL.L = tempColor.GetBrightness() + BRIGHTNESS_CLEAR_THRESHOLD;
            else 
                textHSL.L = tempColor.GetBrightness() - BRIGHTNESS_CLEAR_THRESHOLD;

            run.Font.Line.ForeColor.RGB = ARGB2RGB(HSL_to_RGB(textHSL));


        }




        #region HSL2RGB functions

        /// <summary>
        /// Converts H, S and L, each on a 0..1 scale (hue already divided by 360), into an opaque
        /// System.Drawing.Color.
        /// </summary>
        public static System.Drawing.Color HSL_to_RGB(HSL hsl)
        {

            double r = 0;
            double g = 0;
            double b = 0;

            // Brightness 0 is black whatever the hue and saturation, and saturation 0 gives a gray
            // whose channels all equal the brightness.
            if (hsl.L == 0) // 0 means black always!
            { r = g = b = 0; }
            else
            {
                if (hsl.S == 0)
                {
                    // saturation 0 means middle color = grayscale
                    r = g = b = hsl.L;
                }
                else // saturation - means 2 step convert
                {
                    // Example L 0.5, S 1: temp2 = 0.5 * 2 = 1 and temp1 = 2 * 0.5 - 1 = 0, the
                    // outer and inner bounds each channel is interpolated between.
                    double temp2 = hsl.L <= 0.5 ? hsl.L * (1.0 + hsl.S) : hsl.L + hsl.S - (hsl.L * hsl.S);
                    double temp1 = 2.0 * hsl.L - temp2;

                    // Red, green and blue sample the hue a third of a turn apart; for H 0 they
                    // start at 1/3, 0 and -1/3, and the loop wraps -1/3 to 2/3.
                    double[] t3 = new double[] { hsl.H + 1.0 / 3.0, hsl.H, hsl.H - 1.0 / 3.0 };
                    double[] clr = new double[] { 0, 0, 0 };


                    for (int i = 0; i < 3; i++)
                    {
                        if (t3[i] < 0)
                            t3[i] += 1.0;
                        if (t3[i] > 1)
                            t3[i] -= 1.0;

                        // The four ranges rise, hold, fall and rest: for H 0 red (1/3) gets temp2
                        // = 1, green (0) gets temp1 = 0 and blue (2/3) gets temp1 = 0, i.e. pure
                        // red.
                        if (6.0 * t3[i] < 1.0)
                            clr[i] = temp1 + (temp2 - temp1) * t3[i] * 6.0;
                        else if (2.0 * t3[i] < 1.0)
                            clr[i] = temp2;
                        else if (3.0 * t3[i] < 2.0)
                            clr[i] = (temp1 + (temp2 - temp1) * ((2.0 / 3.0) - t3[i]) * 6.0);
                        else
                            clr[i] = temp1;
                    }

                    r = clr[0];
                    g = clr[1];
                    b = clr[2];
                }
            }



            // The cast truncates, so a channel of 0.999 becomes 254 rather than 255; alpha is 255.
            return System.Drawing.Color.FromArgb((int)(255 * r), (int)(255 * g), (int)(255 * b));

        }

        #endregion


        #region RGB2HSL functions

        /// <summary>
        /// Unpacks PowerPoint's red-lowest packing, the inverse of ARGB2RGB, e.g. 255 gives red 255
        /// and 65280 gives green 255; the result is opaque.
        /// </summary>
        public static System.Drawing.Color RGB2ARGB(int rgb)
        {
 
            /*
             *  F  F  O  O      00  00  FF  FF
             *  R  G  B  G      00  FF  00  FF
            */
            int red = rgb % 256;
            // Dividing by 256 shifts the next byte down, and % 256 keeps only that byte.
            int green = ((rgb / 256) % 256);
            int blue = ((rgb / 256 / 256) % 256);

            return System.Drawing.Color.FromArgb(red, green, blue);
        }

        #endregion






    }
}
