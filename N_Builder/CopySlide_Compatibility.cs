/*
 * Rebuilds slides of a new PowerPoint presentation from an original one through the clipboard,
 * then adjusts the pasted text so it stays readable and keeps the source look.
 * copyWithSourceFormating pastes a whole slide and reproduces its design, color scheme and
 * background. integrate_pixelMatch pastes a whole slide, and integrate_pixelMatch_shapeByShape
 * pastes a slide's shapes one by one; both then walk source and target shapes in parallel through
 * integrateShapesPixels. That walk copies text direction and alignment. Unless colors are
 * retained, it also samples a text-free rendering of the slide from getBitmapNoText under each run
 * and shifts the run's brightness, saturation or hue away from the background. Clipboard order
 * matters, because getBitmapNoText pastes whatever slide was copied last.
 */
using System;
using System.Drawing;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

using System.Collections.Generic;

using N_ExtraGlobals;
using N_Design;
using N_Presentation;
using N_EngineGlobals;

using ClientUtilities;
using System.Linq;
using System.Windows.Forms;

namespace N_Builder
{
    /// <summary>
    /// Holds no instance state. The only shared state it reads is the scale factors and temp
    /// directory in N_EngineGlobals, plus whatever is on the clipboard between a Copy and the
    /// following Paste.
    /// </summary>
    static class CopySlide_Compatibility
    {
        /// <summary>
        /// DEFAULT_OPERATION decides what adjustRunColorPixels does when no simple brightness rule
        /// applies. Only FULL_COLOR leads to a further call; NONE and OUTLINE end there without
        /// changing the run.
        /// </summary>
        enum DefaultOperations { NONE, OUTLINE, FULL_COLOR };
        private const DefaultOperations DEFAULT_OPERATION = DefaultOperations.FULL_COLOR;

        /// <summary>
        /// Minimum gap on a 0 to 1 scale that text lightness must keep from the background. It is
        /// also the margin used when testing whether text sits between the dark and light groups.
        /// </summary>
        private const double BRIGHTNESSMINDIFF = 0.18;
        /// <summary>
        /// Together with BRIGHTNESSHIGHLML this splits 0..1 into dark, middle and light bands for
        /// luminance and saturation. With values rounded to one decimal, 0.0 to 0.3 is dark, 0.4 to
        /// 0.6 is middle, and 0.7 to 1.0 is light.
        /// </summary>
        private const double BRIGHTNESSLOWLML = 0.34;
        private const double BRIGHTNESSHIGHLML = 0.66;
        /// <summary>
        /// Band limits for the hue histogram, where hue is degrees divided by 360. With whole
        /// degrees, up to 122 degrees is the low band, 123 to 237 the middle band, and 238 and
        /// above the high band.
        /// </summary>
        private const double SATURATIONLOML = 0.34;
        private const double SATURATIONHIGHLML = 0.66;

        /// <summary>
        /// Replaces the target slide at the given position by a clipboard copy of the source slide.
        /// It then reproduces the source design, color scheme and, for slides with their own
        /// background, the background fill. If the source slide cannot be fetched, a message box is
        /// shown and the exception is rethrown.
        /// </summary>
        public static void copyWithSourceFormating(_Presentation origPres, _Presentation newPres, int slideNum)
        {
            // PowerPoint's Slides collection counts from 1, and from here on slideNum is used as
            // that index for both presentations, so a caller's 0 means the first slide.
            slideNum++; //needed to update the slide number (I dont know why)

            Slide origSlide;

            try
            {
                origSlide = origPres.Slides[slideNum];
            }
            catch (Exception e)
            {
                // Any failure to index the source slide shows this message, an out-of-range number
                // included. The rethrow passes the original exception on, so the caller does not
                // continue without a slide.
                MessageBox.Show("Error : Presentation not found! \r\n\r\nHave you closed your original presentation ?", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                throw;
            }
            //we copy the slide from the source

            origSlide.Copy();

            //we delete the old slide
            if (newPres.Slides.Count >= slideNum)
            {
                // Deleting before pasting at the same index makes the pasted slide take the old
                // one's position. When the target has fewer slides than slideNum, nothing is
                // deleted and the paste goes directly to slideNum.
                newPres.Slides[slideNum].Delete();
            }
            //we paste
            SlideRange newSlideObj = newPres.Slides.Paste(slideNum);

            // A design already in the target with exactly the same name is preferred, and the
            // first match wins. Only when no name matches is the source design itself assigned.
            Microsoft.Office.Interop.PowerPoint.Design newSlideObjStdDesign = null;
            string origSlideDesignName = origSlide.Design.Name;
            //Here I dermine if matching theme exists, in this case we can use it
            foreach (Microsoft.Office.Interop.PowerPoint.Design design in newPres.Designs)
            {
                if (design.Name == origSlideDesignName)
                {
                    newSlideObjStdDesign = design;
                    break;
                }
            }
            if (newSlideObjStdDesign != null)
                newSlideObj.Design = newSlideObjStdDesign;
            else
                newSlideObj.Design = origSlide.Design;

            // Assigned after the design, so the source scheme is the last color setting applied to
            // the slide.
            newSlideObj.ColorScheme = origSlide.ColorScheme;
            // Slides that follow the master keep the background of their design. Only a slide with
            // its own background gets its fill rebuilt below.
            if (origSlide.FollowMasterBackground == MsoTriState.msoFalse)
            {
                newSlideObj.FollowMasterBackground = MsoTriState.msoFalse;

                // Visibility and both colors are copied first. The branches of the switch below
                // then apply the fill kind, which draws on these fore and back colors.
                newSlideObj.Background.Fill.Visible = origSlide.Background.Fill.Visible;
                newSlideObj.Background.Fill.ForeColor = origSlide.Background.Fill.ForeColor;
                newSlideObj.Background.Fill.BackColor = origSlide.Background.Fill.BackColor;

                switch (origSlide.Background.Fill.Type)
                {
                    case MsoFillType.msoFillSolid:
                        {
                            // Transparency is reset before Solid() so the rebuilt solid background
                            // is fully opaque, whatever transparency the target fill had before.
                            newSlideObj.Background.Fill.Transparency = 0.0f;
                            newSlideObj.Background.Fill.Solid();

                            break;
                        }
                    case MsoFillType.msoFillPatterned:
                        {
                            newSlideObj.Background.Fill.Patterned(origSlide.Background.Fill.Pattern);
                            break;
                        }
                    case MsoFillType.msoFillTextured:
                        {
                            // Only preset textures can be rebuilt from the enum. Any other texture
                            // leaves the fill with just the copied colors and visibility.
                            if (origSlide.Background.Fill.TextureType == MsoTextureType.msoTexturePreset)
                            {
                                newSlideObj.Background.Fill.PresetTextured(origSlide.Background.Fill.PresetTexture);
                            }
                            break;
                        }
                    case MsoFillType.msoFillGradient:
                        {
                            // Gradients are rebuilt from style, variant, and either degree or
                            // preset type. Any other gradient color type leaves the fill
                            // unchanged.
                            switch (origSlide.Background.Fill.GradientColorType)
                            {
                                case MsoGradientColorType.msoGradientOneColor:
                                    {
                                        newSlideObj.Background.Fill.OneColorGradient(origSlide.Background.Fill.GradientStyle, origSlide.Background.Fill.GradientVariant, origSlide.Background.Fill.GradientDegree);

                                        break;
                                    }
                                case MsoGradientColorType.msoGradientTwoColors:
                                    {
                                        newSlideObj.Background.Fill.TwoColorGradient(origSlide.Background.Fill.GradientStyle, origSlide.Background.Fill.GradientVariant);
                                        break;
                                    }
                                case MsoGradientColorType.msoGradientPreset:
                                    {
                                        newSlideObj.Background.Fill.PresetGradient(origSlide.Background.Fill.GradientStyle, origSlide.Background.Fill.GradientVariant, origSlide.Background.Fill.PresetGradientType);

                                        break;
                                    }
                            }
                            break;
                        }
                    case MsoFillType.msoFillPicture:
                        {
                            // A picture background is not read back as a file here. Instead the
                            // source slide is rendered with every shape and master shape hidden,
                            // that image becomes the new background, and all visibility settings
                            // are then restored.
                            List<MsoTriState> oldVisible = new List<MsoTriState>();
                            int visIndex = 0;
                            if (origSlide.Shapes.Count > 0)
                            {
                                foreach (Microsoft.Office.Interop.PowerPoint.Shape child in origSlide.Shapes)
                                {
                                    // oldVisible records states in enumeration order. The restore
                                    // loop below walks the same collection in the same order and
                                    // reads them back by visIndex, so no shape may be added or
                                    // removed between the two loops.
                                    oldVisible.Add(child.Visible);
                                    child.Visible = MsoTriState.msoFalse;
                                }
                            }
                            MsoTriState dmsOld = origSlide.DisplayMasterShapes;
                            origSlide.DisplayMasterShapes = MsoTriState.msoFalse;

                            // The file name includes SlideID, so different source slides write
                            // different files in the temp directory; copying the same slide again
                            // overwrites its own file.
                            origSlide.Export(N_EngineGlobals.EngineSettings.TempDirectory + "backImage" + origSlide.SlideID + ".png", "PNG", 0, 0);
                            newSlideObj.Background.Fill.UserPicture(N_EngineGlobals.EngineSettings.TempDirectory + "backImage" + origSlide.SlideID + ".png");
                            // Master shapes are shown again before the per-shape states are
                            // restored, so the source slide ends as it started.
                            origSlide.DisplayMasterShapes = dmsOld;
                            if (origSlide.Shapes.Count > 0)
                            {
                                foreach (Microsoft.Office.Interop.PowerPoint.Shape child in origSlide.Shapes)
                                {
                                    child.Visible = oldVisible[visIndex++];
                                }
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Pastes the whole source slide into the target, then recolors its text against a
        /// text-free rendering of the pasted slide. Shapes are paired by position, so the pasted
        /// slide must keep the source shape order. keepColors goes in as retainColors, which skips
        /// recoloring but still copies text direction, alignment and autofit; the bitmap is built
        /// either way.
        /// </summary>
        public static void integrate_pixelMatch(_Presentation origPres, _Presentation newPres, int slideNum, int rebuildSlideNum, Pr_Slide prSlide, bool userCopy, bool keepColors, string tableStyle)
        {
            Slide origSlide;
            try
            {
                // slideNum + 1 is the 1-based PowerPoint index, so 0 is the first slide.
                origSlide = origPres.Slides[slideNum + 1];
            }
            catch (Exception e)
            {
                MessageBox.Show("Error : Presentation not found! \r\n\r\nHave you closed your original presentation ?", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                throw;
            }
            //we copy the slide from the original presentation
            origSlide.Copy();

            // After the paste below, the source slide is still on the clipboard. getBitmapNoText
            // pastes it a second time to render the background, so nothing may be copied in
            // between.
            SlideRange newSlideObj;
            Bitmap bitmap = null;
            //if the original slide and the new slide are the same (this happens if the user choose to have no background picture in the source file)
            if (rebuildSlideNum == -1)
            {
                // -1 means no slide is being rebuilt, so the copy is appended as the last slide.
                newSlideObj = newPres.Slides.Paste(newPres.Slides.Count + 1);
            }
            else
            {
                // Otherwise the slide at rebuildSlideNum first gets the first design of the
                // engine's new presentation. The copy is pasted right after it and the old slide
                // is then deleted, so the copy ends up at index rebuildSlideNum.
                newPres.Slides[rebuildSlideNum].Design = N_EngineGlobals.NewPresentation._newPres.Designs[1];
                newSlideObj = newPres.Slides.Paste(rebuildSlideNum + 1);
                newPres.Slides[rebuildSlideNum].Delete();
            }
            //get the background picture with removed text
            bitmap = CopySlide_Compatibility.getBitmapNoText(slideNum, newPres);

            // Range(Type.Missing) takes every shape of each slide in z-order. With a null index
            // list, integrateShapesPixels pairs the new and source shapes by this position.
            Microsoft.Office.Interop.PowerPoint.Shapes origSlideShapes = origSlide.Shapes;
            Microsoft.Office.Interop.PowerPoint.Shapes newSlideShapes = newSlideObj.Shapes;

            integrateShapesPixels(newSlideShapes.Range(Type.Missing), origSlideShapes.Range(Type.Missing), bitmap, null, keepColors, tableStyle);
            // A Bitmap loaded from a file keeps that file open until disposed, so it is released
            // as soon as the text pass is done.
            bitmap.Dispose();
        }
	/// <summary>
	/// Copies the source slide's shapes one at a time onto the existing target slide at the same
	/// position, skipping shapes the layout or the cleaner handles. Each pasted shape is scaled to
	/// the target size, and then colors, text direction, animation order and group cleanup are
	/// applied. copiedShapes keeps exactly one entry per source shape, in source order, with null
	/// for any shape that was not pasted; later steps look shapes up by that position.
	/// </summary>
	public static void integrate_pixelMatch_shapeByShape(_Presentation origPres, _Presentation newPres, int slideNum, int rebuildSlideNum, Pr_Slide prSlide, bool userCopy, string tableStyle, bool retainColors)
        {
            Slide origSlide;
            try
            {
                // The target slide at slideNum + 1 must already exist, because the shapes are
                // added to it rather than pasting a new slide.
                origSlide = origPres.Slides[slideNum + 1];
            }
            catch (Exception e)
            {
                MessageBox.Show("Error : Presentation not found! \r\n\r\nHave you closed your original presentation ?", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                throw;
            }

            // the pptx slide to which we add the shapes. We already have the shapes, so we could also add them now to the final slide,
            // but it's easier to be able to manipulate slides, so we keep using the standard procedure
            Microsoft.Office.Interop.PowerPoint.Slide newSlideObj = newPres.Slides[slideNum + 1];

            // Pasted groups and their source groups are collected as parallel lists, with the same
            // index for each pair, for cleanGroups at the end.
            List<Microsoft.Office.Interop.PowerPoint.Shape> origGroupShapes = new List<Microsoft.Office.Interop.PowerPoint.Shape>(), destGroupShapes = new List<Microsoft.Office.Interop.PowerPoint.Shape>();

            // IDs of the objects the Pr_Slide model types as GROUP or CHART. Shapes with these IDs
            // are not copied.
            HashSet<int> removeOrigGroupShapes = new System.Collections.Generic.HashSet<int>();
            foreach (Pr_SlideObject o in prSlide._pObjects)
            {
                if (o._type == ObjectType.GROUP || o._type == ObjectType.CHART)
                {
                    removeOrigGroupShapes.Add(o.ID);
                }
            }

            {
                List<ShapeRange> copiedShapes = new List<Microsoft.Office.Interop.PowerPoint.ShapeRange>();
                int shapeCounter = 0;
                foreach (Microsoft.Office.Interop.PowerPoint.Shape origShape in origSlide.Shapes)
                {
                    shapeCounter++;
                    // Slide number, footer, header and date placeholders are skipped. A null is
                    // still added to copiedShapes so later positions stay aligned with the source
                    // shapes.
                    if (origShape.Type == MsoShapeType.msoPlaceholder)
                    {
                        if (origShape.PlaceholderFormat.Type == PpPlaceholderType.ppPlaceholderSlideNumber || origShape.PlaceholderFormat.Type == PpPlaceholderType.ppPlaceholderFooter ||
                        origShape.PlaceholderFormat.Type == PpPlaceholderType.ppPlaceholderHeader || origShape.PlaceholderFormat.Type == PpPlaceholderType.ppPlaceholderDate)
                        {
                            // Those are already added to the slide using the layout
                            copiedShapes.Add(null);
                            continue;
                        }
                    }

                    // Shapes in the group/chart set or in the cleaner's removal set are skipped
                    // with a null entry. Any text they held is logged first, so text that does not
                    // reach the target can be traced.
                    if (removeOrigGroupShapes.Contains(origShape.Id) || prSlide._cleanerRemoveObjIds.Contains(origShape.Id))
                    {
                        // Removed by the cleaner, don't copy
                        if(origShape.HasTextFrame == MsoTriState.msoTrue && origShape.TextFrame.HasText == MsoTriState.msoTrue)
                        {
                            ClientUtilities.Log.WriteLine("Not Copied shape #" + origShape.Id + " with text: " + origShape.TextFrame.TextRange.Text);
                        }
                        copiedShapes.Add(null);
                        continue;
                    }

                    // Each shape goes through the clipboard on its own, and Shapes.Paste on the
                    // target slide adds it to that slide.
                    origShape.Copy();

                    // Paste in the end, takes new slides into account
                    Microsoft.Office.Interop.PowerPoint.ShapeRange destShape = null;

                    bool pasted = false;
                    // The paste is tried up to 10 times with a 100 ms pause after each failure,
                    // about one second in all, so a paste that fails once is retried. After ten
                    // failures the shape is logged and recorded as null.
                    for (int i = 0; i < 10 && !pasted; i++)
                    {
                        try
                        {
                            destShape = newSlideObj.Shapes.Paste();
                            // For a pasted group, item 1 of the range is the group itself. It is
                            // paired with its source group for cleanGroups.
                            if (destShape.Type == MsoShapeType.msoGroup)
                            {
                                destGroupShapes.Add(destShape[1]);
                                origGroupShapes.Add(origShape);
                            }
                            pasted = true;
                        }
                        catch (Exception e)
                        {
                            System.Threading.Thread.Sleep(100);
                        }
                    }

                    if (!pasted)
                    {
                        copiedShapes.Add(null);
                        Log.WriteLine(Log.MsgType.ERROR, "Could not copy shape in Slide #" + slideNum + ": " + origShape.Type);
                        continue;
                    }

                    // With retainColors, text boxes and autoshapes get the source's resolved
                    // scheme colors written as fixed RGB values. Other shape types keep whatever
                    // the paste gave them.
                    if (retainColors)
                    {
                        //01.03.17 New: here we copy the text frame colours to the destShape and WordArt colors
                        if (destShape.Type == MsoShapeType.msoTextBox || destShape.Type == MsoShapeType.msoAutoShape)
                        {
                            copyShapeColors(origShape, destShape[1]);
                        }
                    }

                    //scaling to the size of the new slide
                    if (N_EngineGlobals.NewPresentation._scaleWidth != 1.0f)
                    {
                        //For maintaining width / height ratio
                        destShape.LockAspectRatio = MsoTriState.msoFalse;

                        // Aspect lock was switched off just above so that ScaleWidth leaves the
                        // height alone. Position and width are both multiplied, scaling from the
                        // top-left corner: with _scaleWidth 1.25, Left 80 and Width 200 become
                        // Left 100 and Width 250.
                        destShape.Left *= N_EngineGlobals.NewPresentation._scaleWidth;
                        destShape.ScaleWidth(N_EngineGlobals.NewPresentation._scaleWidth, MsoTriState.msoFalse, Microsoft.Office.Core.MsoScaleFrom.msoScaleFromTopLeft); 
                    }
                    if (N_EngineGlobals.NewPresentation._scaleHeight != 1.0f)
                    {
                        // Vertical position and height are scaled the same way: with _scaleHeight
                        // 0.75, Top 40 and Height 100 become Top 30 and Height 75.
                        destShape.Top *= N_EngineGlobals.NewPresentation._scaleHeight;
                        destShape.ScaleHeight(N_EngineGlobals.NewPresentation._scaleHeight, MsoTriState.msoFalse, Microsoft.Office.Core.MsoScaleFrom.msoScaleFromTopLeft);
                    }

                    //06.10.16: Here we attempt to output Excel Tables as regular Tables
                    if (origShape.HasTable == MsoTriState.msoTrue)
                    {
                        // A source shape holding a table has its table parameters applied to the
                        // pasted copy through BuildTable.setTableParams, using the chosen
                        // tableStyle.
                        BuildTable.setTableParams(destShape, origShape, tableStyle, 0f, 0f, retainColors);
                    }
                    copiedShapes.Add(destShape);
                }

                // Copies the assembled target slide so that getBitmapNoText pastes and renders it,
                // pasted shapes included, with all text removed.
                newSlideObj.Copy();
                Bitmap bitmap = null;
                // With retainColors no bitmap is built. That is consistent downstream, because
                // every path to adjustRunColorPixels in integrateShapesPixels and
                // integrateShapePixels is behind !retainColors.
                if (!retainColors)
                {
                    bitmap = CopySlide_Compatibility.getBitmapNoText(slideNum, newPres);
                }

                Microsoft.Office.Interop.PowerPoint.Shapes origSlideShapes = origSlide.Shapes;
                Microsoft.Office.Interop.PowerPoint.Shapes newSlideShapes = newSlideObj.Shapes;
                // copiedShapes is passed as the index list, so the loop runs over source positions
                // and skips positions holding null.
                integrateShapesPixels(newSlideShapes.Range(Type.Missing), origSlideShapes.Range(Type.Missing), bitmap, copiedShapes, retainColors, tableStyle);
                if (bitmap != null)
                {
                    bitmap.Dispose();
                }

                // Placeholders are read from the target slide after pasting, so layout
                // placeholders are included as well as pasted ones.
                List<Microsoft.Office.Interop.PowerPoint.Shape> textShapes = new List<Microsoft.Office.Interop.PowerPoint.Shape>();
                //collect the title and subtitle placeholders, their text is moved to the front later
                foreach (Microsoft.Office.Interop.PowerPoint.Shape destShape in newSlideObj.Shapes)
                {
                    if (destShape.Type == MsoShapeType.msoPlaceholder)
                    {
                        if (destShape.PlaceholderFormat.Type == Microsoft.Office.Interop.PowerPoint.PpPlaceholderType.ppPlaceholderCenterTitle
                            || destShape.PlaceholderFormat.Type == Microsoft.Office.Interop.PowerPoint.PpPlaceholderType.ppPlaceholderTitle
                            || destShape.PlaceholderFormat.Type == Microsoft.Office.Interop.PowerPoint.PpPlaceholderType.ppPlaceholderSubtitle)
                        {
                            textShapes.Add(destShape);
                        }
                    }
                }

                //06.06.17 copy animation orders for main sequence and all interactive animations
                //use shape list to determine what we have before and after shape indexes
                adjustAnimationOrder(origSlide.TimeLine.MainSequence, origSlideShapes, newSlideObj.TimeLine.MainSequence, copiedShapes);
                // Interactive sequences are paired by their position in the source and target
                // timelines.
                for (int interactiveIndex = 1; interactiveIndex <= origSlide.TimeLine.InteractiveSequences.Count; interactiveIndex++)
                {
                    adjustAnimationOrder(origSlide.TimeLine.InteractiveSequences[interactiveIndex], origSlideShapes, newSlideObj.TimeLine.InteractiveSequences[interactiveIndex], copiedShapes);
                }

                // Goes through every pasted group one nesting level at a time. It copies colors
                // into the members when retainColors is set and deletes members the cleaner
                // marked.
                cleanGroups(origGroupShapes, destGroupShapes, prSlide._cleanerRemoveObjIds, retainColors);

                // Bringing the titles to the front last keeps them above every shape pasted
                // earlier.
                foreach(Microsoft.Office.Interop.PowerPoint.Shape textShape in textShapes)
                {
                    // Move text to front
                    textShape.ZOrder(MsoZOrderCmd.msoBringToFront);
                }
            }
        }

        /// <summary>
        /// Transfers the theme color scheme of the source slide to the target slide at the same
        /// position, both at index slideNum + 1, by way of a file in the temp directory.
        /// </summary>
        public static void copyThemeColors(_Presentation origPres, _Presentation newPres, int slideNum)
        {
            Slide origSlide = origPres.Slides[slideNum + 1];
            // Get the new sample slide
            Slide sampleSlide = newPres.Slides[slideNum + 1];

            //25.08.16: we don't use theme template to not enlarge filesize
            string tmpCmTempletePptx = N_EngineGlobals.EngineSettings.TempDirectory + "origColorTemplate";
            // Save writes to the fixed name origColorTemplate, so each call overwrites the
            // previous file before Load reads it back into the target slide.
            origSlide.ThemeColorScheme.Save(tmpCmTempletePptx);
            sampleSlide.ThemeColorScheme.Load(tmpCmTempletePptx);
        }

        /// <summary>
        /// Walks parallel lists of source and pasted groups one nesting level per call. Members are
        /// paired by GroupItems index, nested groups are queued for the next call, and members
        /// whose source ID the cleaner marked are deleted on the pasted side. The two lists must
        /// have equal length and matching order, and the recursion ends when a level yields no
        /// groups.
        /// </summary>
        static void cleanGroups(List<Microsoft.Office.Interop.PowerPoint.Shape> origGroupShapes, List<Microsoft.Office.Interop.PowerPoint.Shape> destGroupShapes, HashSet<int> cleanerRemoveIds, bool retainColors)
        {
            if (origGroupShapes.Count == 0)
            {
                return;
            }
            List<Microsoft.Office.Interop.PowerPoint.Shape> newOrigGroupShapes = new List<Microsoft.Office.Interop.PowerPoint.Shape>(), newDestGroupShapes = new List<Microsoft.Office.Interop.PowerPoint.Shape>();
            List<Microsoft.Office.Interop.PowerPoint.Shape> removeDestShapes = new List<Microsoft.Office.Interop.PowerPoint.Shape>();

            for (int gI = 0; gI < origGroupShapes.Count; gI++)
            {
                Microsoft.Office.Interop.PowerPoint.Shape origShape = origGroupShapes[gI], destShape = destGroupShapes[gI];
                for (int i = 1; i <= origShape.GroupItems.Count; i++)
                {
                    Microsoft.Office.Interop.PowerPoint.Shape origItem = origShape.GroupItems[i], destItem = destShape.GroupItems[i];
                    bool errorFillColor = false;
                    MsoShapeType currentItemType = MsoShapeType.msoAutoShape;
                    // Reading Type of a pasted member can throw. Such a member gets no color copy
                    // and is not treated as a nested group, but it can still be deleted if marked.
                    try
                    {
                        currentItemType = destItem.Type;
                    }
                    catch(Exception e)
                    {
                        errorFillColor = true;
                    }

                    if (retainColors && !errorFillColor)
                    {
                        //01.03.17 New: here we copy the text frame colours to the destShape and WordArt colors
                        if (currentItemType == MsoShapeType.msoTextBox || currentItemType == MsoShapeType.msoAutoShape)
                        {
                            copyShapeColors(origItem, destItem);
                        }
                    }

                    if (!errorFillColor && origItem.Type == MsoShapeType.msoGroup)
                    {
                        // Another group to check/clean
                        newOrigGroupShapes.Add(origItem);
                        newDestGroupShapes.Add(destItem);
                    }
                    else if (cleanerRemoveIds.Contains(origItem.Id))
                    {
                        // Add to removal list to remove it later
                        removeDestShapes.Add(destItem);
                    }
                }
            }

            // Deletion waits until every pair at this level has been visited. Deleting a member
            // inside the loop would shift GroupItems indexes and pair later source members with
            // the wrong pasted ones.
            foreach (Microsoft.Office.Interop.PowerPoint.Shape removeShape in removeDestShapes)
            {
                removeShape.Delete();
            }
            // The nested groups collected above form the next level; an empty list returns at the
            // first check.
            cleanGroups(newOrigGroupShapes, newDestGroupShapes, cleanerRemoveIds, retainColors);
        }

        /// <summary>
        /// Turns theme-based colors into fixed ones on the pasted shape. Where the source uses a
        /// scheme color, its resolved RGB is written to the target, so the target's own theme no
        /// longer decides it. Only gradient and solid fills are handled; shapes with other fills go
        /// straight to the text colors.
        /// </summary>
        static void copyShapeColors(Microsoft.Office.Interop.PowerPoint.Shape origShape, Microsoft.Office.Interop.PowerPoint.Shape destShape)
        {
            Microsoft.Office.Interop.PowerPoint.FillFormat origFill = origShape.Fill, destFill = destShape.Fill;
            switch(origFill.Type)
            {
                case MsoFillType.msoFillGradient:
                    {
                        if (origFill.GradientStops.Count > 0)
                        {
                            // Gradient stops are matched by index. Only stops whose source color
                            // is a scheme color are changed, together with their transparency.
                            for (int m = 1; m <= origFill.GradientStops.Count; m++)
                            {
                                if (origFill.GradientStops[m].Color.Type == MsoColorType.msoColorTypeScheme)
                                {
                                    destFill.GradientStops[m].Color.RGB = origFill.GradientStops[m].Color.RGB;
                                    destFill.GradientStops[m].Transparency = origFill.GradientStops[m].Transparency;
                                }
                            }
                        }
                        break;
                    }
                case MsoFillType.msoFillSolid:
                    {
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
                        // Transparency read from the source is clamped to 0..1 before it is
                        // assigned, so 1.2 becomes 1.0 and -0.1 becomes 0.
                        Single transparency = origFill.Transparency;
                        if (transparency > 1.0f)
                            transparency = 1.0f;
                        if (transparency < 0.0f)
                            transparency = 0.0f;

                        destFill.Transparency = transparency;
                        break;
                    }
            }
            //Text area is always solid so TextRange of a shape has no Fill but ForeColor
            if (origShape.HasTextFrame == MsoTriState.msoTrue)
            {
                // The loop count comes from the target's runs. Each target run takes the RGB of
                // the source run at the same index, whatever the source color type.
                for (int runI = 1; runI <= destShape.TextFrame.TextRange.Runs(-1, -1).Count; runI++)
                {
                    Microsoft.Office.Interop.PowerPoint.TextRange origRun = origShape.TextFrame.TextRange.Runs(runI, 1);
                    Microsoft.Office.Interop.PowerPoint.TextRange destRun = destShape.TextFrame.TextRange.Runs(runI, 1);
                    destRun.Font.Color.RGB = origRun.Font.Color.RGB;
                }
            }
        }

        /// <summary>
        /// This maps each source effect's shape to its pasted shape through destShapesIndex, which
        /// has the same positions as srcShapes. The matching effects on the target are cloned to
        /// the head of the sequence in source order, and the originals are then deleted.
        /// </summary>
        static void adjustAnimationOrder(Sequence srcTimeLineSeq, Microsoft.Office.Interop.PowerPoint.Shapes srcShapes, Sequence destTimeLineSeq, List<ShapeRange> destShapesIndex)
        {
            List<Microsoft.Office.Interop.PowerPoint.Shape> origAnimationShapes = new List<Microsoft.Office.Interop.PowerPoint.Shape>();
            List<Microsoft.Office.Interop.PowerPoint.Shape> destAnimationShapes = new List<Microsoft.Office.Interop.PowerPoint.Shape>();
            List<int> deleteIndexes = new List<int>();
            // All effect shapes are read up front, one entry per effect in sequence order, so list
            // index i matches effect i + 1 in the sequence.
            foreach (Effect animation in srcTimeLineSeq)
            {
                origAnimationShapes.Add(animation.Shape);
            }
            foreach (Effect animation in destTimeLineSeq)
            {
                destAnimationShapes.Add(animation.Shape);
            }

            foreach (Microsoft.Office.Interop.PowerPoint.Shape origAnimationShape in origAnimationShapes)
            {
                Microsoft.Office.Interop.PowerPoint.Shape destShape = null;
                // The source shape's position in srcShapes picks its entry in destShapesIndex. A
                // null entry means the shape was not pasted, and its effect is ignored.
                for (int shapeIndex = 1; shapeIndex <= srcShapes.Count; shapeIndex++)
                {
                    if (srcShapes[shapeIndex] == origAnimationShape)
                    {
                        ShapeRange destShapeRange = destShapesIndex[shapeIndex - 1];
                        if (destShapeRange == null)
                        {
                            break;
                        }
                        destShape = destShapeRange[1];
                        break;
                    }
                }
                
                if(destShape != null)
                {
                    // Shape found, delete animation (later since it deletes the index from the collection)
                    for (int destI = 0; destI < destAnimationShapes.Count; destI++)
                    {
                        if (destAnimationShapes[destI] == destShape)
                        {
                            deleteIndexes.Add(destI);
                            // Clearing the matched slot means a shape with several effects maps
                            // its first source effect to its first target effect, its second to
                            // its second, and so on.
                            destAnimationShapes[destI] = null;
                            break;
                        }
                    }
                }
                
            }

            int deleteIndexesCount = deleteIndexes.Count;
            // Effects are fetched by their 1-based index before any clone, because Clone inserts
            // into the sequence and would shift these indexes. Example: target order B, A and
            // source order A, B give deleteIndexes 1, 0. Cloning A to 1 and B to 2 gives A, B, B,
            // A, and deleting the originals leaves A, B. Unmatched target effects keep their order
            // after the clones.
            List<Effect> deleteEffects = deleteIndexes.Select(idx => destTimeLineSeq[idx + 1]).ToList();

            // We need to clone ALL animations to other shape
            for (int deleteIndex = 0; deleteIndex < deleteIndexesCount; deleteIndex++)
            {
                // Clone the effect to the next position at the head of the sequence
                destTimeLineSeq.Clone(deleteEffects[deleteIndex], deleteIndex + 1);
            }

            for (int deleteIndex = 0; deleteIndex < deleteIndexesCount; deleteIndex++)
            {
                deleteEffects[deleteIndex].Delete();
            }
        }

        //This method returns the bitmap out of the new slide, pasting the new slide (from the original) to the presentation in order to render into a png file
        public static Bitmap getBitmapNoText(int slideNum, _Presentation newPres)
        {
            // Pastes whatever slide is on the clipboard as a temporary last slide, so the caller
            // must have copied the slide to render just before. slideNum only names the file.
            SlideRange newSlide = newPres.Slides.Paste(newPres.Slides.Count + 1);
            //We suppress all the text in this copy (to get better results)
            foreach (Microsoft.Office.Interop.PowerPoint.Shape shape in newSlide.Shapes)
            {
                cleanText(shape);
            }
            Random rand = new Random();
            // A random suffix from 1 to 4999 keeps the files of repeated calls for the same
            // slideNum apart.
            string tmpImagePath = EngineSettings.TempDirectory + "SlideImage" + slideNum + "_" + rand.Next(1, 5000) + ".PNG";
            // The layout's width and height are in points, so exporting at those pixel sizes gives
            // one pixel per point. Run bounds read in points can then index the bitmap directly.
            newSlide.Export(tmpImagePath, "PNG", (int)newSlide.CustomLayout.Width, (int)newSlide.CustomLayout.Height);
            // The temporary slide is removed before the bitmap is loaded. The returned bitmap
            // keeps the PNG file open, so the caller must dispose it.
            newSlide.Delete();

            Bitmap bitmap = new Bitmap(tmpImagePath);

            return bitmap;
        }

        /// <summary>
        /// Empties text, hides table borders and clears cell text on a shape, and recursively on
        /// its group members, so the rendering shows only what lies behind the text.
        /// </summary>
        private static void cleanText(Microsoft.Office.Interop.PowerPoint.Shape shape)
        {
            if (shape.HasTextFrame == MsoTriState.msoTrue && shape.TextFrame.HasText == MsoTriState.msoTrue)
            {
                // Autosize is switched off first, so emptying the text does not shrink the shape
                // and change the area that gets rendered.
                shape.TextFrame.AutoSize = PpAutoSize.ppAutoSizeNone;
                shape.TextFrame.TextRange.Text = "";
            }
            if (shape.Type == MsoShapeType.msoGroup)
            {
                foreach (Microsoft.Office.Interop.PowerPoint.Shape child in shape.GroupItems.Range(Type.Missing))
                {
                    cleanText(child);
                }
            }
            // Table placeholders are handled like tables. All six borders of every cell are
            // hidden, diagonals included, so table lines do not count as background.
            if (shape.Type == MsoShapeType.msoTable || (shape.Type == MsoShapeType.msoPlaceholder && shape.PlaceholderFormat.ContainedType == MsoShapeType.msoTable))
            {
                for (int column = 1; column <= shape.Table.Columns.Count; column++)
                {
                    for (int row = 1; row <= shape.Table.Rows.Count; row++)
                    {
                        shape.Table.Cell(row, column).Borders[PpBorderType.ppBorderTop].Visible = MsoTriState.msoFalse;
                        shape.Table.Cell(row, column).Borders[PpBorderType.ppBorderBottom].Visible = MsoTriState.msoFalse;
                        shape.Table.Cell(row, column).Borders[PpBorderType.ppBorderLeft].Visible = MsoTriState.msoFalse;
                        shape.Table.Cell(row, column).Borders[PpBorderType.ppBorderRight].Visible = MsoTriState.msoFalse;

                        shape.Table.Cell(row, column).Borders[PpBorderType.ppBorderDiagonalUp].Visible = MsoTriState.msoFalse;
                        shape.Table.Cell(row, column).Borders[PpBorderType.ppBorderDiagonalDown].Visible = MsoTriState.msoFalse;

                        Microsoft.Office.Interop.PowerPoint.Shape cellShape = shape.Table.Cell(row, column).Shape;
                        if (cellShape.HasTextFrame == MsoTriState.msoTrue && cellShape.TextFrame.HasText == MsoTriState.msoTrue)
                        {
                            cellShape.TextFrame.TextRange.Text = "";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies paragraph direction and alignment run by run from a source shape to its pasted
        /// copy. It then recurses into group members by GroupItems index and walks table cells,
        /// paragraph by paragraph. Values reported as mixed are not written.
        /// </summary>
        public static void copyTextOrientation(Microsoft.Office.Interop.PowerPoint.Shape origShape, Microsoft.Office.Interop.PowerPoint.Shape destShape)
        {
            //First, detect if we have text frames in both shapes
            if (origShape.HasTextFrame == MsoTriState.msoTrue)
            {
                // Paragraphs(-1, -1) returns the whole text, so its Count is the number of
                // paragraphs; Runs(-1, -1) below does the same for runs.
                int origParCount = origShape.TextFrame.TextRange.Paragraphs(-1, -1).Count;
                for (int paragraphIndex = 1; paragraphIndex <= origParCount; paragraphIndex++)
                {
                    TextRange origPar = origShape.TextFrame.TextRange.Paragraphs(paragraphIndex, 1);
                    TextRange destPar = destShape.TextFrame.TextRange.Paragraphs(paragraphIndex, 1);

                    int origRunCount = origPar.Runs(-1, -1).Count;
                    for (int runIndex = 1; runIndex <= origRunCount; runIndex++)
                    {
                        TextRange origRun, destRun;
                        try
                        {
                            origRun = origPar.Runs(runIndex, 1);
                            destRun = destPar.Runs(runIndex, 1);
                        }
                        catch (Exception)
                        {
                            // If a run lookup throws, for example when the target has fewer runs,
                            // the whole method returns. Group members and table cells of this
                            // shape are then skipped too.
                            return;
                        }

                        if ((int)origRun.ParagraphFormat.TextDirection != (int)PpDirection.ppDirectionMixed)
                        {
                            // A run's ParagraphFormat belongs to the paragraph holding the run, so
                            // every run of a paragraph writes the same paragraph settings.
                            destRun.ParagraphFormat.TextDirection = origRun.ParagraphFormat.TextDirection;
                        }
                        if ((int)destRun.ParagraphFormat.Alignment != (int)PpParagraphAlignment.ppAlignmentMixed)
                        {
                            destRun.ParagraphFormat.Alignment = origRun.ParagraphFormat.Alignment;
                        }
                    }
                }
            }
            if (origShape.Type == MsoShapeType.msoGroup)
            {
                int childCount = origShape.GroupItems.Range(Type.Missing).Count;
                for (int childIndex = 1; childIndex <= childCount; childIndex++)
                {
                    copyTextOrientation(origShape.GroupItems[childIndex], destShape.GroupItems[childIndex]);
                }
            }

            if (origShape.HasTable == MsoTriState.msoTrue)
            {
                // Cell indexes start at 1 and are given as row, column; the loops go column by
                // column.
                for (int column = 1; column <= origShape.Table.Columns.Count; column++)
                {
                    for (int row = 1; row <= origShape.Table.Rows.Count; row++)
                    {
                        Microsoft.Office.Interop.PowerPoint.Shape origCellShape, destCellShape;
                        //Indexes start at 1 for table cells
                        origCellShape = origShape.Table.Cell(row, column).Shape;
                        destCellShape = destShape.Table.Cell(row, column).Shape;
                        //First, detect if we have text frames in both shapes
                        if (origCellShape.HasTextFrame == MsoTriState.msoTrue)
                        {
                            int origParCount = origCellShape.TextFrame.TextRange.Paragraphs(-1, -1).Count;
                            for (int paragraphIndex = 1; paragraphIndex <= origParCount; paragraphIndex++)
                            {
                                ParagraphFormat origParaFormat = origCellShape.TextFrame.TextRange.Paragraphs(paragraphIndex, 1).ParagraphFormat;
                                ParagraphFormat destParaFormat = destCellShape.TextFrame.TextRange.Paragraphs(paragraphIndex, 1).ParagraphFormat;

                                if ((int)origParaFormat.TextDirection != (int)PpDirection.ppDirectionMixed)
                                {
                                    destParaFormat.TextDirection = origParaFormat.TextDirection;
                                }
                                if ((int)origParaFormat.Alignment != (int)PpParagraphAlignment.ppAlignmentMixed)
                                {
                                    destParaFormat.Alignment = origParaFormat.Alignment;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pairs each target shape with the source shape at the same position and copies text
        /// direction and alignment. Groups are handled recursively; every other shape goes on to
        /// color handling. With destShapesIndex, its length sets the loop and its null entries mark
        /// positions to skip. Without it, every target shape is paired with srcShapes at the same
        /// index.
        /// </summary>
        public static void integrateShapesPixels(Microsoft.Office.Interop.PowerPoint.ShapeRange destShapes, Microsoft.Office.Interop.PowerPoint.ShapeRange srcShapes, Bitmap bitmap, List<ShapeRange> destShapesIndex, bool retainColors, string tableStyle)
        {
            // Example: five source shapes with the second one skipped give an index list of five
            // entries. The loop runs from 1 to 5, and position 2 does nothing.
            int shapesLength = destShapesIndex == null ? destShapes.Count : destShapesIndex.Count;
            for (int shapeIndex = 1; shapeIndex <= shapesLength; shapeIndex++)
            {
                //If we have a shape on destination
                Microsoft.Office.Interop.PowerPoint.Shape destShape;
                // An empty index list gives shapesLength 0, so the else branch runs only when the
                // list is null.
                if (destShapesIndex != null && destShapesIndex.Count > 0)
                {
                    destShape = destShapesIndex[shapeIndex - 1] == null ? null : destShapesIndex[shapeIndex - 1][1];
                }
                else
                {
                    destShape = destShapes[shapeIndex];
                }

                //If we have a shape on destination
                if (destShape != null)
                {
                    Microsoft.Office.Interop.PowerPoint.Shape origShape = srcShapes[shapeIndex];

                    //copy orientation
                    copyTextOrientation(origShape, destShape);

                    //detect if we have a group
                    bool errorFillColor = false;
                    MsoShapeType currentShapeType = MsoShapeType.msoAutoShape;
                    // A type that cannot be read is logged. The shape then gets no group recursion
                    // and no table handling, but integrateShapePixels still runs for it.
                    try
                    {
                        currentShapeType = destShape.Type;
                    }catch(Exception e)
                    {
                        ClientUtilities.Log.WriteError("Cannot get shape type", e);
                        errorFillColor = true;
                    }
                    if (!errorFillColor && currentShapeType == MsoShapeType.msoGroup)
                    {
                        Microsoft.Office.Interop.PowerPoint.GroupShapes child1 = destShape.GroupItems, child2 = origShape.GroupItems;
                        // Group members are paired by position inside the group with no index
                        // list. The same bitmap is used, since its coordinates cover the whole
                        // slide.
                        integrateShapesPixels(child1.Range(Type.Missing), child2.Range(Type.Missing), bitmap, null, retainColors, tableStyle);
                    }
                    else
                    {
                        if (!retainColors 
                            && !errorFillColor)
                        {
                            // Tables and table placeholders are recolored cell by cell only when
                            // colors are not retained. With retainColors they fall through to
                            // integrateShapePixels instead.
                            if (currentShapeType == MsoShapeType.msoTable || (currentShapeType == MsoShapeType.msoPlaceholder && destShape.PlaceholderFormat.ContainedType == Microsoft.Office.Core.MsoShapeType.msoTable))
                            {
                                for (int column = 1; column <= destShape.Table.Columns.Count; column++)
                                {
                                    for (int row = 1; row <= destShape.Table.Rows.Count; row++)
                                    {

                                        Microsoft.Office.Interop.PowerPoint.Shape cellShape = destShape.Table.Cell(row, column).Shape;
                                        float horiBorder = destShape.Table.Cell(row, column).Borders[PpBorderType.ppBorderLeft].Weight;
                                        float vertiBorder = destShape.Table.Cell(row, column).Borders[PpBorderType.ppBorderTop].Weight;
                                        if (cellShape.HasTextFrame == MsoTriState.msoTrue)
                                        {
                                            for (int runIndex = 1; runIndex <= cellShape.TextFrame.TextRange.Runs(-1, -1).Count; runIndex++)
                                            {
                                                Microsoft.Office.Interop.PowerPoint.TextRange run = cellShape.TextFrame.TextRange.Runs(runIndex, 1);
                                                int runLeft, runTop, runWidth, runHeight;
                                                try
                                                {
                                                    // Negative run offsets are raised to 0 before the
                                                    // cell position is added. If run bounds cannot be
                                                    // read, the whole cell rectangle is used instead; if
                                                    // even that fails, the remaining runs of the cell
                                                    // are skipped.
                                                    Single relativeRunLeft = run.BoundLeft < 0f ? 0f : run.BoundLeft;
                                                    Single relativeRunTop = run.BoundTop < 0f ? 0f : run.BoundTop;

                                                    runLeft = (int)(cellShape.Left + relativeRunLeft);
                                                    runTop = (int)(cellShape.Top + relativeRunTop);
                                                    runWidth = (int)run.BoundWidth;
                                                    runHeight = (int)run.BoundHeight;
                                                }
                                                catch (Exception e)
                                                {
                                                    ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.WARNING, "Exception while getting shape bounderies in table (1)! Error= " + e.Message);
                                                    //Redundancy
                                                    try
                                                    {
                                                        runLeft = (int)cellShape.Left;
                                                        runTop = (int)cellShape.Top;
                                                        runWidth = (int)cellShape.Width;
                                                        runHeight = (int)cellShape.Height;
                                                    }
                                                    catch (Exception e2)
                                                    {
                                                        ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.WARNING, "Cannot get destCellShape size! Skipping shape recolouring/rotating. Error= " + e2.Message);
                                                        break;
                                                    }
                                                }

                                                Single x1, y1, x2, y2, x3, y3, x4, y4;
                                                run.RotatedBounds(out x1, out y1, out x2, out y2, out x3, out y3, out x4, out y4);

                                                Microsoft.Office.Interop.PowerPoint.TextRange currentRun = run;

                                                // Table runs are recolored only when no table style
                                                // was given.
                                                if (tableStyle == "")
                                                {
                                                    adjustRunColorPixels(currentRun, bitmap, runLeft, runTop, runWidth, runHeight);
                                                }
                                            }
                                        }
                                    }
                                }
                                // continue skips integrateShapePixels for tables, so their text is
                                // not autofitted here.
                                continue;
                            }
                        }
                        integrateShapePixels(destShape, origShape, bitmap, retainColors);
                    }
                }
            }
        }

        /// <summary>
        /// Fits the pasted text to the source shape's bounds and, unless colors are kept, recolors
        /// each run against the bitmap area under it. Shapes with no text frame, or whose text
        /// frame cannot be checked, are left untouched.
        /// </summary>
        private static void integrateShapePixels(Microsoft.Office.Interop.PowerPoint.Shape destShape, Microsoft.Office.Interop.PowerPoint.Shape srcShape, Bitmap bitmap, bool retainColors)
        {
            try
            {
                if ((int)destShape.HasTextFrame != (int)MsoTriState.msoTrue)
                {
                    return;
                }
            }
            catch(Exception e)
            {
                ClientUtilities.Log.WriteError("Cannot check Shape.HasTextFrame, skipping", e);
                return;
            }
            //25.09.16: copy autofit measure between shapes always (even if the orig font is not available), 
            //because this can make shapes better match aspects of the source shape
            TextAutofit_Compatible.fitTextToBounds(destShape, srcShape);

            // Runs and their bounds are read after fitTextToBounds, so they reflect the fitted
            // text.
            int runsCount = destShape.TextFrame.TextRange.Runs(-1, -1).Count;
            for (int runIndex = 1; runIndex <= runsCount; runIndex++)
            {
                Microsoft.Office.Interop.PowerPoint.TextRange run;
                run = destShape.TextFrame.TextRange.Runs(runIndex, 1);
                int runLeft, runTop, runWidth, runHeight;

                try
                {
                    // Run bounds are slide coordinates in points, which match bitmap pixels. If
                    // reading them throws, the shape's whole rectangle stands in; if that fails
                    // too, the loop ends for this shape.
                    runLeft = (int)run.BoundLeft;
                    runTop = (int)run.BoundTop;
                    runWidth = (int)run.BoundWidth;
                    runHeight = (int)run.BoundHeight;
                }
                catch (Exception e)
                {
                    Log.WriteLine(Log.MsgType.WARNING, "Exception while getting run (ShapeType=" + destShape.Type + ") bounderies (2) in CopySlide! Error= " + e.Message);
                    //Redundancy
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
                        break;
                    }
                }

                Microsoft.Office.Interop.PowerPoint.TextRange currentRun = run;

                if (!retainColors)
                {
                    adjustRunColorPixels(currentRun, bitmap, runLeft, runTop, runWidth, runHeight);
                }
            }
        }

        /// <summary>
        /// Chooses a new text color for one run from the background pixels under its rectangle. It
        /// clamps the rectangle to the bitmap, skips slivers, and builds brightness, saturation and
        /// hue histograms. It then takes the first rule that applies: a single background level,
        /// few light pixels, few dark pixels, a sparse middle band with a wide range, and otherwise
        /// the full color contrast.
        /// </summary>
        private static void adjustRunColorPixels(Microsoft.Office.Interop.PowerPoint.TextRange destRun, Bitmap bitmap, int runLeft, int runTop, int runWidth, int runHeight)
        {
            // Negative positions are raised to 0. Widths and heights are then cut so the rectangle
            // ends before the last column and row of the bitmap.
            if (runLeft < 0)
            {
                runLeft = 0;
            }
            if (runLeft > bitmap.Size.Width)
            {
                runLeft = bitmap.Size.Width - 1;
            }

            if (runTop < 0)
            {
                runTop = 0;
            }
            if (runTop > bitmap.Size.Height)
            {
                runTop = bitmap.Size.Height - 1;
            }

            // Example: for a bitmap 960 pixels wide, runLeft 900 and runWidth 100 give runWidth
            // 960 - 900 - 1 = 59. A run starting past the right edge is moved to column 959, and
            // its width drops to 0.
            if (runLeft + runWidth > bitmap.Size.Width)
            {
                runWidth = bitmap.Size.Width - runLeft - 1;
            }
            if (runWidth < 0)
            {
                runWidth = 0;
            }

            if (runTop + runHeight > bitmap.Size.Height)
            {
                runHeight = bitmap.Size.Height - runTop - 1;
            }
            if (runHeight < 0)
            {
                runHeight = 0;
            }

            //skips shapes that are not visible (either totally covered or really small)
            if (runHeight < 3 || runWidth < 3)
            {
                // A side under 3 pixels ends here. Beyond this point the area has at least 9
                // pixels, so the 15% threshold below is at least 1, and an empty band always
                // counts as sparse.
                return;
            }

            //Get the pixels inside the bitmap, get the total brightness
            List<KeyValuePair<Single, int>> sortedLumHistogram, sortedSatHistohram, sortedHueHistogram;
            int[] lumCounter, hueCounter, satCounter;
            Single[] lumExtreme, satExtreme, hueExtreme;
            // For each channel this returns a histogram of rounded values, pixel counts for the
            // low, middle and high bands, and two extremes: the highest value in the low band and
            // the lowest in the high band.
            areaPixelBrightness(bitmap, runLeft, runTop, runWidth, runHeight, out sortedLumHistogram, out lumCounter, out lumExtreme, out sortedSatHistohram, out satCounter, out satExtreme, out sortedHueHistogram, out hueCounter, out hueExtreme);
            //only one brightness level in the background
            if (sortedLumHistogram.Count == 1)
            {
                System.Drawing.Color textRGB;
                try
                {
                    textRGB = RGB2ARGB(destRun.Font.Color.RGB);
                }
                catch (Exception e)
                {
                    ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.WARNING, "Problem with Font.Color.RGB, Error:" + e);
                    return;
                }

                HSL textHSL = new HSL();
                textHSL.H = textRGB.GetHue() / 360;
                textHSL.S = textRGB.GetSaturation();
                textHSL.L = textRGB.GetBrightness();

                // On a uniform background, text within 0.18 of its brightness is pushed away:
                // lighter on a dark background, darker on a light one. Example: background 0.9 and
                // text 0.8 differ by 0.1, so the text is darkened to 0.9 - 0.5 = 0.4.
                if (Math.Abs(textHSL.L - sortedLumHistogram[0].Key) < BRIGHTNESSMINDIFF)
                {
                    //Here we should really go deeper and measure saturations, but that gets complex so we will just adjust (should work for 90-95% of cases)
                    adjustTextBrightness(destRun, sortedLumHistogram[0].Key, sortedLumHistogram[0].Key < 0.5);
                }
                return;
            }
            else // (sortedLumHistogram.Count > 1)
            {
                //View histogram of all inside color points
                int allPointsThreshold = (int)(lumCounter.Sum() * 0.15);

                // The three band counts cover every pixel, so their sum is the area; with 1000
                // pixels the threshold is 150. Fewer light pixels than that move the text above
                // the lightest level present.
                if (lumCounter[2] < allPointsThreshold)
                {
                    //Lighten up maximum brightness
                    adjustTextBrightness(destRun, sortedLumHistogram.Max(p => p.Key), true);
                    return;
                }

                // Likewise, few dark pixels move the text below the darkest level present. For
                // example, darkest 0.4 and text 0.5 give 0.4 - 0.5, which is clamped to 0.
                if (lumCounter[0] < allPointsThreshold)
                {
                    //Darken text to cut suspected texture background
                    adjustTextBrightness(destRun, sortedLumHistogram.Min(p => p.Key), false);
                    return;
                }

                // This is reached only when both the dark and light bands hold at least the
                // threshold, so lumExtreme[0] and lumExtreme[2] are real pixel values. Example:
                // extremes 0.2 and 0.8 give (0.8 - 0.2) / 2 = 0.3, which is above 0.18.
                if (lumCounter[1] < allPointsThreshold && (lumExtreme[2] - lumExtreme[0]) / 2 > BRIGHTNESSMINDIFF)
                {
                    //this is our second or third grouping, so we better attempt to reflect that
                    //but if this grouping is close to the brightness of the text we leave it as that

                    System.Drawing.Color textRGB;
                    try
                    {
                        textRGB = RGB2ARGB(destRun.Font.Color.RGB);
                    }
                    catch (Exception e)
                    {
                        ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.WARNING, "Problem with Font.Color.RGB, Error:" + e);
                        return;
                    }
                    HSL textHSL = new HSL();
                    textHSL.H = textRGB.GetHue() / 360;
                    textHSL.S = textRGB.GetSaturation();
                    textHSL.L = textRGB.GetBrightness();

                    // With extremes 0.2 and 0.8, text lightness between 0.38 and 0.62 stays as it
                    // is. Any other text is set to their midpoint, 0.5.
                    if (textHSL.L > lumExtreme[0] + BRIGHTNESSMINDIFF && textHSL.L < lumExtreme[2] - BRIGHTNESSMINDIFF)
                    {
                        //Font and background not too similar, don't do anything
                        return;
                    }
                    else
                    {
                        //Make the grouping a little brighter/darker, so the text can be seen
                        textHSL.L = ((float)lumExtreme[2] + (float)lumExtreme[0]) / 2;
                        System.Drawing.Color textARGB = HSL_to_RGB(textHSL);
                        destRun.Font.Color.RGB = ARGB2RGB(textARGB);
                        return;
                    }
                }
                // At this point all three bands are well filled, or the dark and light extremes
                // lie close together.
                ClientUtilities.Log.WriteLine("No Obvious color choice, performing advanced color adjustment:");

                if (DEFAULT_OPERATION == DefaultOperations.FULL_COLOR)
                {
                    ClientUtilities.Log.WriteLine("FULL-COLOR-CONTRAST algorithm");

                    fullColorContrast(destRun,
                        allPointsThreshold,
                        lumExtreme,
                        satCounter, sortedSatHistohram, satExtreme,
                        hueCounter, sortedHueHistogram, hueExtreme);
                }
            }
        }

        /// <summary>
        /// Applies three passes to the run's color, each reading back the color the previous pass
        /// wrote. Lightness goes to the middle of the dark and light groups. Saturation is then
        /// pushed away from a sparse band or set to the middle of the saturation extremes. Finally
        /// hue is turned by half a turn or moved into the widest gap between the background hues.
        /// </summary>
        private static void fullColorContrast(Microsoft.Office.Interop.PowerPoint.TextRange destRun, int allPointsThreshold, Single[] lumExtreme, int[] satCounter, List<KeyValuePair<Single, int>> sortedSatHistogram, Single[] satExtreme, int[] hueCounter, List<KeyValuePair<Single, int>> sortedHueHistogram, Single[] hueExtreme)
        {
            System.Drawing.Color textRGB;
            try
            {
                textRGB = RGB2ARGB(destRun.Font.Color.RGB);
            }
            catch (Exception e)
            {
                ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.WARNING, "Problem with Font.Color.RGB, Error:" + e);
                return;
            }
            HSL textARGB = new HSL();
            textARGB.H = textRGB.GetHue() / 360;
            textARGB.S = textRGB.GetSaturation();
            textARGB.L = textRGB.GetBrightness();

            //Selects the most contrastful (brightness) group, blacks then whites eg.
            {
                // Both luminance extremes are real here, because adjustRunColorPixels returns
                // earlier when either band is sparse. For example, 0.1 and 0.7 give lightness 0.4.
                textARGB.L = ((Single)lumExtreme[2] + lumExtreme[0]) / 2;
                System.Drawing.Color textARGB2 = HSL_to_RGB(textARGB);
                destRun.Font.Color.RGB = ARGB2RGB(textARGB2);

                // Saturation follows the brightness rule with a 0.5 margin. Few strongly saturated
                // pixels lift the text to the most saturated level present plus 0.5; few weakly
                // saturated pixels drop it to the least saturated level minus 0.5.
                if (satCounter[2] < allPointsThreshold)
                {
                    //Lighten up maximum saturation
                    adjustTextSaturation(destRun, sortedSatHistogram.Max(p => p.Key), true);
                }
                //First go with more saturateful and brigher colours (more visible text) then progress to less saturateful, less bright
                else if (satCounter[0] < allPointsThreshold)
                {
                    adjustTextSaturation(destRun, sortedSatHistogram.Min(p => p.Key), false);
                }
                //We don't care about the Hue and Light saturations too much for the shape's background, so make a better choice in general HS-Dimension
                else
                {
                    // Here both saturation bands hold pixels, so both extremes are real, and the
                    // text takes their midpoint; for example, 0.3 and 0.7 give 0.5.
                    System.Drawing.Color textARGB3 = RGB2ARGB(destRun.Font.Color.RGB);
                    HSL textHSL = new HSL();
                    textHSL.H = textARGB3.GetHue() / 360f;
                    textHSL.S = textARGB3.GetSaturation();
                    textHSL.L = textARGB3.GetBrightness();

                    textHSL.S = ((Single)satExtreme[0] + satExtreme[2]) / 2;
                    System.Drawing.Color aRGB = HSL_to_RGB(textHSL);
                    destRun.Font.Color.RGB = ARGB2RGB(aRGB);
                }
            }

            // A sparse hue band at either end turns the text hue by half a turn and ends the
            // method.
            if (hueCounter[2] < allPointsThreshold)
            {
                adjustTextHue(destRun, sortedHueHistogram.Max(p => p.Key), true);
                return;
            }
            if (hueCounter[0] < allPointsThreshold)
            {
                adjustTextHue(destRun, sortedHueHistogram.Min(p => p.Key), false);
                return;
            }

            //  Find biggest difference between hue levels
            {
                System.Drawing.Color textARGB4 = RGB2ARGB(destRun.Font.Color.RGB);
                HSL textHSL = new HSL();
                textHSL.H = textARGB4.GetHue() / 360f;
                textHSL.S = textARGB4.GetSaturation();
                textHSL.L = textARGB4.GetBrightness();

                int biggestDiffIndex = 0;
                {
                    // sortedHueHistogram is ordered by hue, highest first, so each Key difference
                    // is a positive gap between neighbouring hues that are present. The widest gap
                    // wins, and the first one wins on ties. Both hue bands hold pixels here, so
                    // there are at least two distinct hues.
                    for (int i = 0; i < (sortedHueHistogram.Count - 1); i++)
                    {
                        KeyValuePair<Single, int> avgHistorgramValue = sortedHueHistogram[i];
                        if (avgHistorgramValue.Key - sortedHueHistogram[i + 1].Key > sortedHueHistogram[biggestDiffIndex].Key - sortedHueHistogram[biggestDiffIndex + 1].Key)
                        {
                            biggestDiffIndex = i;
                        }
                    }
                }

                // Example: hues 0.9, 0.5 and 0.1 leave gaps of 0.4 and 0.4. The first gap wins,
                // and the text hue becomes (0.9 + 0.5) / 2 = 0.7.
                textHSL.H = (Single)(sortedHueHistogram[biggestDiffIndex].Key + sortedHueHistogram[biggestDiffIndex + 1].Key) / 2;
                {
                    System.Drawing.Color textARGB5 = HSL_to_RGB(textHSL);
                    destRun.Font.Color.RGB = ARGB2RGB(textARGB5);
                }
            }
        }

        /// <summary>
        /// Reads every pixel of the rectangle with GetPixel, whose brightness, saturation and hue
        /// are HSL values, and fills the three histograms and band counters. Results come back only
        /// through the out parameters.
        /// </summary>
        private static void areaPixelBrightness(System.Drawing.Bitmap bitmap, int left, int top, int width, int height, out List<KeyValuePair<Single, int>> sortedLumHistogram, out int[] lumCounter, out Single[] lumExtreme, out List<KeyValuePair<Single, int>> sortedSatHistogram, out int[] satCounter, out Single[] satExtreme, out List<KeyValuePair<Single, int>> sortedHueHistogram, out int[] hueCounter, out Single[] hueExtreme)
        {
            SortedDictionary<Single, int> lumHistogram = new SortedDictionary<Single, int>(),
                satHistogram = new SortedDictionary<Single, int>(),
                hueHistogram = new SortedDictionary<Single, int>();
            lumCounter = new int[3];
            // Extremes start outside 0..1. Index 0 starts at -1 and rises to the highest low-band
            // value, index 2 starts at 2 and falls to the lowest high-band value, and index 1
            // stays 0. A band with no pixels keeps its starting value.
            lumExtreme = new Single[3] { -1, 0, 2 };
            hueCounter = new int[3];
            hueExtreme = new Single[3] { -1, 0, 2 };
            satCounter = new int[3];
            satExtreme = new Single[3] { -1, 0, 2 };

            for (int xi = left; xi < left + width; xi++)
            {
                for (int yi = top; yi < top + height; yi++)
                {
                    //Get grey value of current pixel and discretize it
                    Color pColor = bitmap.GetPixel(xi, yi);

                    // Rounding to one decimal leaves at most 11 luminance levels, 0.0 to 1.0, so
                    // near-equal pixels share a histogram key; for example, 0.46 counts as 0.5.
                    Single brightness = (Single)Math.Round(pColor.GetBrightness(), 1);

                    //Count dark and light colours in the range
                    if (brightness < BRIGHTNESSLOWLML)
                    {
                        lumCounter[0]++;
                        if (brightness > lumExtreme[0])
                        {
                            lumExtreme[0] = brightness;
                        }
                    }

                    if (brightness > BRIGHTNESSHIGHLML)
                    {
                        lumCounter[2]++;
                        if (brightness < lumExtreme[2])
                        {
                            lumExtreme[2] = brightness;
                        }
                    }

                    if (brightness >= BRIGHTNESSLOWLML && brightness <= BRIGHTNESSHIGHLML)
                    {
                        lumCounter[1]++;
                    }

                    //Simple histogram tiny method
                    if (lumHistogram.ContainsKey(brightness))
                    {
                        lumHistogram[brightness]++;
                    }
                    else
                    {
                        lumHistogram.Add(brightness, 1);
                    }

                    //Feed ready pts to hist
                    Single hue = (Single)Math.Round(pColor.GetHue(), 0) / 360;
                    if (hue < SATURATIONLOML)
                    {
                        hueCounter[0]++;
                        if (hue > hueExtreme[0])
                        {
                            hueExtreme[0] = hue;
                        }
                    }
                    if (hue > SATURATIONHIGHLML)
                    {
                        hueCounter[2]++;
                        if (hue < hueExtreme[2])
                        {
                            hueExtreme[2] = hue;
                        }
                    }

                    if (hue >= SATURATIONLOML && hue <= SATURATIONHIGHLML)
                    {
                        hueCounter[1]++;
                    }


                    //Simple histogram tiny method
                    if (hueHistogram.ContainsKey(hue))
                    {
                        hueHistogram[hue]++;
                    }
                    else
                    {
                        hueHistogram.Add(hue, 1);
                    }

                    // Saturation is rounded like brightness and banded with the brightness limits.
                    Single sat = (Single)Math.Round(pColor.GetSaturation(), 1);
                    if (sat < BRIGHTNESSLOWLML)
                    {
                        satCounter[0]++;
                        if (sat > satExtreme[0])
                        {
                            satExtreme[0] = sat;
                        }
                    }
                    if (sat > BRIGHTNESSHIGHLML)
                    {
                        satCounter[2]++;
                        if (sat < satExtreme[2])
                        {
                            satExtreme[2] = sat;
                        }
                    }

                    if (sat >= BRIGHTNESSLOWLML && sat <= BRIGHTNESSHIGHLML)
                    {
                        satCounter[1]++;
                    }

                    //Simple histogram tiny method
                    if (satHistogram.ContainsKey(sat))
                    {
                        satHistogram[sat]++;
                    }
                    else
                    {
                        satHistogram.Add(sat, 1);
                    }
                }
            }

            // The luminance and saturation lists are ordered by pixel count, most common first, so
            // [0] is the dominant level. The hue list is ordered by hue value, highest first,
            // which the gap search in fullColorContrast depends on.
            sortedLumHistogram = lumHistogram.OrderByDescending(pair => pair.Value).ToList();
            sortedSatHistogram = satHistogram.OrderByDescending(pair => pair.Value).ToList();
            sortedHueHistogram = hueHistogram.OrderByDescending(pair => pair.Key).ToList();
        }

        /// <summary>
        /// Moves the run's lightness 0.5 past backBrightness when it lies on the wrong side or
        /// within 0.18; direction true means lighter, false darker. Example: background 0.2 and
        /// text 0.3, going lighter: 0.3 is below 0.38, so lightness becomes 0.7. The result is
        /// clamped to 0..1 and written back with hue and saturation kept.
        /// </summary>
        private static void adjustTextBrightness(Microsoft.Office.Interop.PowerPoint.TextRange run, Single backBrightness, bool direction)
        {
            System.Drawing.Color textARGB;
            try
            {
                textARGB = RGB2ARGB(run.Font.Color.RGB);
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.WARNING, "Problem with Font.Color.RGB, Error:" + e);
                return;
            }
            HSL colorHSL = new HSL();
            // GetHue returns degrees, so dividing by 360 gives the 0..1 hue that HSL_to_RGB
            // expects.
            colorHSL.H = textARGB.GetHue() / 360;
            colorHSL.S = textARGB.GetSaturation();
            colorHSL.L = textARGB.GetBrightness();

            if (direction)
            {
                if (colorHSL.L < backBrightness + BRIGHTNESSMINDIFF)
                    colorHSL.L = backBrightness + 0.5;
            }
            else
            {
                if (colorHSL.L > backBrightness - BRIGHTNESSMINDIFF)
                    colorHSL.L = backBrightness - 0.5;
            }
            if (colorHSL.L > (Double)1)
                colorHSL.L = (Double)1;
            if (colorHSL.L < 0)
                colorHSL.L = 0;

            System.Drawing.Color colorARGB = HSL_to_RGB(colorHSL);
            run.Font.Color.RGB = ARGB2RGB(colorARGB);
        }
        /// <summary>
        /// Applies the adjustTextBrightness rule to saturation, using 0.5 both as the test margin
        /// and as the move. Example: going up with background 0.3 and text 0.6, 0.6 is below 0.8,
        /// so saturation becomes 0.8. The result is clamped to 0..1.
        /// </summary>
        private static void adjustTextSaturation(Microsoft.Office.Interop.PowerPoint.TextRange run, Single backSaturation, bool direction)
        {
            System.Drawing.Color textARGB;
            try
            {
                textARGB = RGB2ARGB(run.Font.Color.RGB);
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.WARNING, "Problem with Font.Color.RGB, Error:" + e);
                return;
            }
            HSL textHSL = new HSL();
            textHSL.H = textARGB.GetHue() / 360;
            textHSL.S = textARGB.GetSaturation();
            textHSL.L = textARGB.GetBrightness();

            if (direction)
            {
                if (textHSL.S < (Double)backSaturation + 0.5)
                    textHSL.S = (Double)backSaturation + 0.5f;
            }
            else
            {
                if (textHSL.S > (Double)backSaturation - 0.5f)
                    textHSL.S = (Double)backSaturation - 0.5f;
            }
            if (textHSL.S > (Double)1)
                textHSL.S = (Double)1;
            if (textHSL.S < 0)
                textHSL.S = 0;

            System.Drawing.Color colorARGB = HSL_to_RGB(textHSL);
            run.Font.Color.RGB = ARGB2RGB(colorARGB);
        }
        /// <summary>
        /// Turns the run's hue by half a turn, to the opposite side of the color wheel, keeping
        /// saturation and lightness. For example, 0.8 becomes 1.3 - 1 = 0.3.
        /// </summary>
        private static void adjustTextHue(Microsoft.Office.Interop.PowerPoint.TextRange run, Single backHue, bool direction)
        {
            System.Drawing.Color textRGB;
            try
            {
                textRGB = RGB2ARGB(run.Font.Color.RGB);
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.WARNING, "Problem with Font.Color.RGB, Error:" + e);
                return;
            }

            HSL textHSL = new HSL();
            textHSL.H = textRGB.GetHue() / 360;
            textHSL.S = textRGB.GetSaturation();
            textHSL.L = textRGB.GetBrightness();

            //switch direction: add 0.5 and check bounds
            textHSL.H += 0.5;
            // Hue starts in 0..1, so after adding 0.5 a single subtraction brings it back into
            // range.
            if (textHSL.H > (Double)1)
                textHSL.H -= (Double)1;

            System.Drawing.Color colorRGB = HSL_to_RGB(textHSL);
            run.Font.Color.RGB = ARGB2RGB(colorRGB);
        }

        /// <summary>
        /// Packs a System.Drawing color into PowerPoint's integer with red in the low byte, R +
        /// G*256 + B*65536, and drops alpha. Example: R 255, G 128, B 0 give 255 + 32768 = 33023.
        /// </summary>
        public static int ARGB2RGB(System.Drawing.Color argb)
        {
            //PowerPoint uses BGR, so let's change R and B channel from the original bitmap data
            int val = (argb.B * 256 + argb.G) * 256 + argb.R;
            return val;
        }
        private static void addContrastOutline(Microsoft.Office.Interop.PowerPoint.TextRange run)
        {
        }

        /// <summary>
        /// Converts H, S and L, each in 0..1, to an opaque color. Lightness 0 gives black, and
        /// saturation 0 gives a grey of that lightness. Otherwise each channel is read from a hue
        /// offset by +1/3, 0 or -1/3, wrapped into 0..1, through a piecewise linear ramp between
        /// temp1 and temp2.
        /// </summary>
        public static System.Drawing.Color HSL_to_RGB(HSL hsl)
        {
            double temp2, temp1;
            double red, green, blue;

            if (hsl.L == 0)
            {
                red = green = blue = 0;
            }
            else if (hsl.S == 0)
            {
                red = green = blue = hsl.L;
            }
            else
            {
                // Example: H 0.25, S 1 and L 0.25 give temp2 0.5 and temp1 0. The offsets 0.583,
                // 0.25 and 0.917 give red 0.5 * (0.667 - 0.583) * 6 = 0.25, green 0.5 and blue 0,
                // so the result is (63, 127, 0).
                temp2 = hsl.L <= 0.5f ? hsl.L * (1 + hsl.S) : hsl.L + hsl.S - (hsl.L * hsl.S);
                temp1 = 2 * hsl.L - temp2;
                double[] temp = new double[3] { hsl.H + 120d / 360d, hsl.H, hsl.H - 120d / 360d };
                double[] color = new double[3];
                for (int i = 0; i < 3; i++)
                {
                    if (temp[i] < 0)
                        temp[i] += 1;
                    if (temp[i] > 1)
                        temp[i] -= 1;

                    // The ramp rises from temp1 to temp2 over the first sixth, stays at temp2 up
                    // to one half, falls back until two thirds, and is temp1 for the rest.
                    if (6 * temp[i] < 1)
                        color[i] = temp1 + (temp2 - temp1) * temp[i] * 6;
                    else if (2 * temp[i] < 1)
                        color[i] = temp2;
                    else if (3 * temp[i] < 2)
                        color[i] = temp1 + (temp2 - temp1) * (2d / 3d /*240/360*/ - temp[i]) * 6f;
                    else
                        color[i] = temp1;
                }
                red = color[0];
                green = color[1];
                blue = color[2];
            }

            // Channels are truncated rather than rounded, so 0.5 becomes 127.
            System.Drawing.Color result = System.Drawing.Color.FromArgb((int)(255 * red), (int)(255 * green), (int)(255 * blue));
            return result;
        }

        /// <summary>
        /// Unpacks PowerPoint's integer into a color, taking r, g and b from the low, middle and
        /// high bytes. For example, 33023 gives R 255, G 128, B 0.
        /// </summary>
        public static System.Drawing.Color RGB2ARGB(int rgb)
        {
            //PowerPoint uses BGR, so let's change R and B channel from the original bitmap data
            int r = rgb % 256;
            int g = ((int)(rgb / 256)) % 256;
            int b = ((int)(((int)(rgb / 256)) / 256) % 256);
            return System.Drawing.Color.FromArgb(r, g, b);
        }
    }
}
