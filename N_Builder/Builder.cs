/*
 * Builds a new PowerPoint presentation from an analysed Pr_Presentation model through Office
 * interop, either in full or for the single slide named by GUIparams._redesignSlideNum. build()
 * prepares the target presentation and an optional on-screen theme. It then walks the model
 * slides. A slide without a layout is copied from the original. Any other slide has its layout
 * filled as XML into a temp .pptx, is inserted into NewPresentation._newPres, and is finished
 * through the object model. Afterwards it applies transitions, removes animations, writes tags,
 * exports PNG thumbnails, deletes the temp layouts and reports through the done callback. State is
 * shared through the static GUIparams, ExtraGlobals._stopEnhance (checked between steps) and
 * NewPresentation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using ClientUtilities;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using N_Design;
using N_EngineGlobals;
using N_ExtraGlobals;
using N_ImageManipulator;
using N_Presentation;
using N_SmartArtLib;
using Image = System.Drawing.Image;
using Shape = Microsoft.Office.Interop.PowerPoint.Shape;
using Path = System.IO.Path;

namespace N_Builder
{
    /// <summary>
    /// Holds the Office application, the source presentation and the host callbacks. build() stores
    /// its callbacks in fields so that helpers such as abortBuilder can reach them later in the
    /// same run.
    /// </summary>
    public class Builder
    {
        /// <summary>
        /// Text of a slide-master text box, compared after lower-casing, that marks where a logo
        /// goes. removeLogo deletes such boxes, and applyLogo replaces them with a picture.
        /// </summary>
        private const string LOGO_MARKER = "[logo]";
        /// <summary>
        /// Path prefix of the per-slide layout copies: the model slide index and ".pptx" are
        /// appended, so slide index 3 uses TempDirectory + "autoZip3.pptx". buildUsingXML writes
        /// these files, the insert methods read them, and cleanDirectory deletes them by the same
        /// prefix.
        /// </summary>
        private string _pptxFile = EngineSettings.TempDirectory + TEMP_LAYOUT;
        private const string TEMP_LAYOUT = "autoZip";
        /// <summary>
        /// Callbacks from the host, set at the start of every build() call. The add and open
        /// callbacks produce the presentation that later code reaches through
        /// NewPresentation._newPres.
        /// </summary>
        private ProcessingDoneEvent _doneFunc;
        private AddPresentation _addPresFunc;
        private OpenPresentation _openPresFunc;
        private CleanPrevPres _cleanPrevPresFunc;
        /// <summary>
        /// Progress callback given to the constructor. build() calls it with a fixed value of 90
        /// and a per-slide message.
        /// </summary>
        private AnalysisEvent _analysisEventFunc;

        private readonly Application _application;
        private readonly _Presentation _origPres;
        /// <summary>
        /// Holds the most recent failure text, from a theme load or a thumbnail export. It is
        /// handed to the done callback when the build ends unsuccessfully, and each new failure
        /// overwrites it.
        /// </summary>
        private string _errorMsg = "";

        /// <summary>
        /// Used only by addWizkitProperties, which checks its lower-cased prefix.
        /// </summary>
        private string _userName;

        /// <summary>
        /// Only stores its arguments; nothing is opened or built until build() is called.
        /// </summary>
        public Builder(Application application, _Presentation origPresentation, AnalysisEvent analysisEventFunc, string username)
        {
            _application = application;
            _origPres = origPresentation;
            _analysisEventFunc = analysisEventFunc;
            _userName = username;
        }

        /// <summary>
        /// Runs one full build or one single-slide redesign. It calls _doneFunc(false, "") on
        /// success and _doneFunc(true, _errorMsg) when the thumbnails or the theme failed. When the
        /// stop flag is seen, it calls abortBuilder and returns without calling the done callback
        /// at all.
        /// </summary>
        public void build(Pr_Presentation presentation, ProcessingDoneEvent doneFunc, AddPresentation addPresFunc, OpenPresentation openPresFunc, CleanPrevPres cleanPrevPresFunc)
        {
            _doneFunc = doneFunc;
            _addPresFunc = addPresFunc;
            _openPresFunc = openPresFunc;
            _cleanPrevPresFunc = cleanPrevPresFunc;

            //must happen before applyTemplate() call to attach the master to the slides that are merged
            if (GUIparams._redesignSlideNum == -1)
            {
                // Only a full build (redesign number -1) discards the previous result and opens a
                // fresh target presentation. A redesign works on the presentation that already
                // exists.
                _cleanPrevPresFunc();
                openNewPresentationWithTheme(presentation);

                // Adds custom document properties, which happens for some user names only.
                addWizkitProperties();
            }

            //apply OnScreen Theme
            bool themeApplied = true;
            // A theme picked on screen is applied on top of whatever the presentation already has.
            // themeApplied goes false only if that application throws.
            if (GUIparams._newTheme != null)
            {
                if (ExtraGlobals._stopEnhance)
                {
                    abortBuilder();
                    return;
                }
                // On a single-slide redesign one undo entry is dropped from that slide's stack, if
                // any exist. The redesign number is 1-based, hence the - 1 into the 0-based model
                // list.
                if (GUIparams._redesignSlideNum != -1)
                {
                    if (presentation._pSlides[GUIparams._redesignSlideNum - 1]._designInfo._undoDesigns.Count > 0)
                        presentation._pSlides[GUIparams._redesignSlideNum - 1]._designInfo._undoDesigns.Pop();
                }


                try
                {
                    // The theme file is looked up in the temp directory by its file name only,
                    // whatever directory _filename names.
                    NewPresentation._newPres.ApplyTemplate(EngineSettings.TempDirectory + Path.GetFileName(GUIparams._newTheme._filename));

                    try
                    {
                        // ApplyTemplate adds the new design, so deleting Designs[1] removes the
                        // earlier one and leaves the new theme. If only one design exists, the
                        // delete throws and is logged as a warning.
                        NewPresentation._newPres.Designs[1].Delete();
                    }
                    catch (Exception)
                    {
                        Log.WriteLine(Log.MsgType.WARNING, "Changed theme is the only one, where is the original? Changed:" + GUIparams._newTheme._filename);

                    }

                    // After a theme change the logo marker boxes on the master are removed without
                    // inserting a picture, unlike openNewPresentationWithTheme, which calls
                    // applyLogo.
                    removeLogo();


                }
                catch (Exception)
                {
                    // A failed theme is not fatal: the build goes on with the old design. Clearing
                    // _newTheme makes the later thumbnail range and the theme tag behave as if no
                    // new theme had been chosen.
                    _errorMsg = "Cannot load changed theme:" + GUIparams._newTheme._filename;
                    Log.WriteLine(Log.MsgType.ERROR, _errorMsg);
                    themeApplied = false;
                    GUIparams._newTheme = null;

                }
            }

            //if default "normal" layout is RTL, set whole new PPT as RTL. If it is not correct, set is as specified
            NewPresentation._newPres.LayoutDirection = presentation._layoutDirection;
            // Direction and default language come from the model, so a model read as right-to-left
            // makes the whole new presentation right-to-left.
            NewPresentation._newPres.DefaultLanguageID = presentation._languageID;





            // Ratios of new to original slide size, kept in static fields for other code to use.
            // For example, a 720-point-wide new slide over a 960-point original gives a width
            // scale of 0.75.
            NewPresentation._scaleWidth = NewPresentation._newPres.PageSetup.SlideWidth / presentation._pageSetup._width;
            NewPresentation._scaleHeight = NewPresentation._newPres.PageSetup.SlideHeight / presentation._pageSetup._height;

            // Empty when there is no extracted theme or the template is kept. An empty style also
            // decides, in insertCopiedShape, that copied tables get pixel integration.
            string tableStyle = presentation._designInfo._theme == null || presentation._designInfo._theme._isKeepTemplate ? "" : presentation._designInfo._theme._tableStyle;

            // In redesign mode every index except the redesigned one is skipped. In full mode
            // every model slide is built in order.
            for (int slideNum = 0; slideNum < presentation._pSlides.Count; slideNum++)
            {
                if (ExtraGlobals._stopEnhance)
                {
                    abortBuilder();
                    return;
                }
                if (GUIparams._redesignSlideNum != -1)
                {
                    if (slideNum != GUIparams._redesignSlideNum - 1)
                    {
                        continue;
                    }
                }
                MessageFilter.resetTimeout();
                // Progress text is only reported for full builds, for example "(2/10)" for the
                // second of ten slides.
                if (GUIparams._redesignSlideNum == -1)
                    _analysisEventFunc(90, "Building New Presentation...(" + (slideNum + 1) + "/" + presentation._pSlides.Count + ")");


                Log.WriteLine("BUILDING SLIDE " + (slideNum + 1));
                Log.WriteLine("-----------------------------------");

                // Model slides are 0-based, while PowerPoint's Slides collection is 1-based, so
                // this slide maps to Slides[slideNum + 1] below.
                Pr_Slide slide = presentation._pSlides[slideNum];

                // When skipRebuild() is true, nothing is rebuilt. The slide already in the new
                // presentation is only re-tagged and gets its transition below.
                if (!GUIparams.skipRebuild())
                {
                    // A slide without a layout is not built from a layout file. The original slide
                    // is copied instead, and the loop continues with the next slide.
                    if (slide._designInfo == null || slide._designInfo._layout == null) //this did not happen, cannot build without layout
                    {
                        // firstCopy is true for any user-copy mode other than NO and is passed
                        // through to the pixel-match copy.
                        bool firstCopy = false;
                        if (slide._designInfo != null && slide._designInfo._currentDesign != null && slide._designInfo._currentDesign._userCopy != UserCopy.NO)
                        {
                            firstCopy = true;
                        }

                        if (ExtraGlobals._stopEnhance)
                        {
                            abortBuilder();
                            return;
                        }
                        // ORIG_TEMPLATE keeps the source formatting. Every other mode goes through
                        // pixel-match integration.
                        if (slide._designInfo != null && slide._designInfo._currentDesign != null && slide._designInfo._currentDesign._userCopy == UserCopy.ORIG_TEMPLATE)
                        {
                            try
                            {
                                // Each CopySlide call below is retried once through
                                // CopySlide_Compatibility with the same arguments. An exception
                                // from the retry leaves build() uncaught.
                                CopySlide.copyWithSourceFormating(_origPres, NewPresentation._newPres, slideNum);
                            }
                            catch (Exception e)
                            {
                                Log.WriteLine(Log.MsgType.ERROR, "Cannot CopySlide.copyWithSourceFormatting, trying Compatibility mode. Error:" + e);
                                CopySlide_Compatibility.copyWithSourceFormating(_origPres, NewPresentation._newPres, slideNum);
                            }
                        }
                        else
                        {
                            if (ExtraGlobals._stopEnhance)
                            {
                                abortBuilder();
                                return;
                            }
                            // The two pixel-match branches differ only in the retain-colours flag,
                            // which is true here and false below.
                            if (slide._designInfo != null && slide._designInfo._currentDesign != null && slide._designInfo._currentDesign._retainColors)
                            {
                                try
                                {
                                    CopySlide.integrate_pixelMatch(_origPres, NewPresentation._newPres, slideNum, GUIparams._redesignSlideNum, slide, firstCopy, true, tableStyle);
                                }
                                catch (Exception e)
                                {
                                    Log.WriteLine(Log.MsgType.ERROR, "Cannot CopySlide.integrate_pixelMatch, trying Compatibility mode. Error:" + e);
                                    CopySlide_Compatibility.integrate_pixelMatch(_origPres, NewPresentation._newPres, slideNum, GUIparams._redesignSlideNum, slide, firstCopy, true, tableStyle);
                                }
                            }
                            else
                            {
                                try
                                {
                                    CopySlide.integrate_pixelMatch(_origPres, NewPresentation._newPres, slideNum, GUIparams._redesignSlideNum, slide, firstCopy, false, tableStyle);
                                }
                                catch (Exception e)
                                {
                                    Log.WriteLine(Log.MsgType.ERROR, "Cannot CopySlide.integrate_pixelMatch, trying Compatibility mode. Error:" + e);
                                    CopySlide_Compatibility.integrate_pixelMatch(_origPres, NewPresentation._newPres, slideNum, GUIparams._redesignSlideNum, slide, firstCopy, false, tableStyle);
                                }
                            }
                        }

                        // With retained colours, the original slide's theme colours are also
                        // copied after the slide itself.
                        if (slide._designInfo != null && slide._designInfo._currentDesign != null && slide._designInfo._currentDesign._retainColors)
                        {
                            try
                            {
                                CopySlide.copyThemeColors(_origPres, NewPresentation._newPres, slideNum);
                            }
                            catch (Exception e)
                            {
                                Log.WriteLine(Log.MsgType.ERROR, "Cannot CopySlide.copyThemeColors, trying Compatibility mode. Error:" + e);
                                CopySlide_Compatibility.copyThemeColors(_origPres, NewPresentation._newPres, slideNum);
                            }
                        }

                        if (ExtraGlobals._stopEnhance)
                        {
                            abortBuilder();
                            return;
                        }
                        // Both calls use the 1-based index of the slide just produced. The
                        // continue then skips the layout-based path for this slide.
                        maintainSlideTransition(NewPresentation._newPres.Slides[slideNum + 1]);
                        addSlideTags(slide, NewPresentation._newPres.Slides[slideNum + 1]);
                        continue;
                    }
                }

                if (ExtraGlobals._stopEnhance)
                {
                    abortBuilder();
                    return;
                }
                if (!GUIparams.skipRebuild())
                {
                    // Writes the filled layout to _pptxFile + slideNum + ".pptx", which the insert
                    // call right after reads. The Office version flag chooses clipboard paste or
                    // InsertFromFile.
                    buildUsingXML(presentation, slide, slideNum);
                    if (ExtraGlobals._stopEnhance)
                    {
                        abortBuilder();
                        return;
                    }

                    if (EngineSettings._beforeOffice2007SP2)
                        insertLayoutIntoPresentation_beforeOffice2007SP2(slideNum, GUIparams._redesignSlideNum);
                    else
                        insertLayoutIntoPresentation_AfterOffice2007SP2(slideNum, GUIparams._redesignSlideNum);
                }

                // Fetched on every pass, including skipRebuild passes, because tagging and
                // transitions below need it.
                Slide sliderPPT = NewPresentation._newPres.Slides[slideNum + 1];

                if (!GUIparams.skipRebuild())
                {
                    if (ExtraGlobals._stopEnhance)
                    {
                        abortBuilder();
                        return;
                    }
                    // Fills titles, copied shapes, autofit text, pictures and notes on the
                    // inserted layout slide.
                    buildUsingOM(slide, sliderPPT, tableStyle);
                    if (ExtraGlobals._stopEnhance)
                    {
                        abortBuilder();
                        return;
                    }

                    // A layout marked _copySlide also gets the original shapes copied one by one.
                    // The retain flag comes from the current design, or from
                    // GUIparams._copyOriginalSlideTemplate when there is none.
                    if (slide._designInfo != null && slide._designInfo._layout != null && slide._designInfo._layout._copySlide) //hack for Innefficiency blank
                    {
                        try
                        {
                            CopySlide.integrate_pixelMatch_shapeByShape(_origPres, NewPresentation._newPres, slideNum,
                                GUIparams._redesignSlideNum, slide, false, tableStyle,
                                slide._designInfo._currentDesign == null ? GUIparams._copyOriginalSlideTemplate : slide._designInfo._currentDesign._retainColors
                                );
                        }
                        catch (Exception e)
                        {
                            Log.WriteLine(Log.MsgType.ERROR, "Cannot CopySlide.integrate_pixelMatch_shapeByShape, trying Compatibility mode. Error:" + e);
                            CopySlide_Compatibility.integrate_pixelMatch_shapeByShape(_origPres, NewPresentation._newPres, slideNum,
                                          GUIparams._redesignSlideNum, slide, false, tableStyle,
                                          slide._designInfo._currentDesign == null ? GUIparams._copyOriginalSlideTemplate : slide._designInfo._currentDesign._retainColors
                                          );
                        }
                    }

                    // Reaching this point with a rebuild means _designInfo and its layout are
                    // non-null, because the branch above handles and skips slides without them.
                    if (slide._designInfo._currentDesign != null && slide._designInfo._currentDesign._retainColors)
                    {
                        try
                        {
                            CopySlide.copyThemeColors(_origPres, NewPresentation._newPres, slideNum);
                        }
                        catch (Exception e)
                        {
                            Log.WriteLine(Log.MsgType.ERROR, "Cannot CopySlide.copyThemeColors, trying Compatibility mode. Error:" + e);
                            CopySlide_Compatibility.copyThemeColors(_origPres, NewPresentation._newPres, slideNum);
                        }
                    }
                }

                if (ExtraGlobals._stopEnhance)
                {
                    abortBuilder();
                    return;
                }
                // Tags and transition are refreshed for rebuilt and skipped slides alike.
                addSlideTags(slide, sliderPPT);
                maintainSlideTransition(sliderPPT);
            }

            if (ExtraGlobals._stopEnhance)
            {
                abortBuilder();
                return;
            }
            // A newly chosen transition goes to every slide only after all slides exist.
            applyNewTransitions(presentation);




            if (ExtraGlobals._stopEnhance)
            {
                abortBuilder();
                return;
            }

            // Removes animations from the listed slides. In a full build the redesign number is
            // -1, so no slide gets the keep-alive treatment.
            toggleAnimations(GUIparams._redesignSlideNum);

            NewPresentation._newPres.PageSetup.FirstSlideNumber = presentation._firstSlideNumber;

            // A theme chosen on screen wins. Otherwise the extracted theme's id is used, or 0
            // when there is no extracted theme.
            int themeID = GUIparams._newTheme != null ? GUIparams._newTheme._id : (presentation._designInfo._theme != null ? presentation._designInfo._theme._themeID : 0); //set tag last changed theme id  or use extracted theme id
            // Without an extracted theme the style id becomes 0 and keep-template becomes true.
            setPresentationTags(themeID, presentation._designInfo._theme != null ? presentation._designInfo._theme._styleID : 0, presentation._designInfo._theme == null || presentation._designInfo._theme._isKeepTemplate, GUIparams._mood);

            bool success = true;
            // Thumbnails are exported when slides were rebuilt, or when the layouts button asked
            // for a re-arrangement.
            if (!GUIparams.skipRebuild() || (GUIparams._pushedButton == Buttons.LAYOUTS)) //if we are re-arranging the pictures, all the slides need to be rebuilt -> generate slide images
            {
                if (ExtraGlobals._stopEnhance)
                {
                    abortBuilder();
                    return;
                }
                // A fixed two-second pause comes before exporting.
                Thread.Sleep(2000);
                // A full build or a theme change exports every slide, because a theme change
                // affects all of them. A plain redesign exports only its own slide. All thumbnails
                // are 152 by 115 pixels.
                if (GUIparams._redesignSlideNum == -1 || GUIparams._newTheme != null)
                {
                    success = saveThumbnails(1, NewPresentation._newPres.Slides.Count, 152,
                                             115);
                }
                else
                {
                    success = saveThumbnails(GUIparams._redesignSlideNum, 1,
                                             152, 115);
                }
            }
            // Forces a garbage collection and deletes the autoZip layout files of this run.
            cleanDirectory();

            // These one-shot choices are cleared so that the next build() does not apply them
            // again. The previous transition stays in _presentationTransition.
            GUIparams._newTheme = null;
            GUIparams._newTransition = null;
            GUIparams._pushedButton = Buttons.NONE;

            if (ExtraGlobals._stopEnhance)
            {
                abortBuilder();
                return;
            }

            // Both the thumbnails and the theme must have succeeded for a clean report. Otherwise
            // the last stored error text is passed on.
            if (success && themeApplied)
                _doneFunc(false, "");
            else _doneFunc(true, _errorMsg);
        }

        /// <summary>
        /// For each slide number in GUIparams._removeAnimations, used directly as a 1-based Slides
        /// index, this deletes the interactive-sequence effects and then the main-sequence effects.
        /// Deleting runs from the highest index down, so earlier indexes stay valid. On the
        /// redesigned slide, main-sequence effects are not deleted. Each one is moved onto a new
        /// 1x1 text box at (1,1), becomes an Appear effect lasting 0.001 s, and a further text box
        /// is added at (2,2). This follows the inline note about never emptying the sequence.
        /// </summary>
        private void toggleAnimations(int designSlideNum)
        {
            foreach (int slideNum in GUIparams._removeAnimations)
            {
                Slide s = NewPresentation._newPres.Slides[slideNum];
                for (int i = s.TimeLine.InteractiveSequences.Count; i >= 1; i--)
                {
                    Sequence ss = s.TimeLine.InteractiveSequences[i];
                    for (int k = ss.Count; k >= 1; k--)
                    {
                        ss[k].Delete();
                    }
                }
                for (int i = s.TimeLine.MainSequence.Count; i >= 1; i--)
                {
                    if (slideNum == designSlideNum) //never delete all sequences, app crashes, create invisible box and attach to it, so AddAfter does not crash
                    {
                        Shape sh = s.Shapes.AddTextbox(MsoTextOrientation.msoTextOrientationHorizontal, 1, 1, 1, 1);
                        s.TimeLine.MainSequence[i].Shape = sh;
                        s.TimeLine.MainSequence[i].EffectType = MsoAnimEffect.msoAnimEffectAppear;
                        s.TimeLine.MainSequence[i].Timing.Duration = 0.001F;
                        Thread.Sleep(500);
                        s.Shapes.AddTextbox(MsoTextOrientation.msoTextOrientationHorizontal, 2, 2, 1, 1);
                    }

                    else
                        s.TimeLine.MainSequence[i].Delete();
                }
            }
        }

        /// <summary>
        /// Runs only when no new transition was chosen but an earlier one is on record, and
        /// reapplies that earlier one to this slide. When a new transition exists,
        /// applyNewTransitions sets it after the loop. A failure is logged and the slide keeps its
        /// own effect.
        /// </summary>
        private void maintainSlideTransition(Slide sliderPPT)
        {
            if (!GUIparams._newTransition.HasValue && GUIparams._presentationTransition.HasValue)
            {
                //if new trnasition exists, set new; if not, and old exists,set to old; else keep original
                try
                {
                    sliderPPT.SlideShowTransition.EntryEffect = GUIparams._presentationTransition.Value;
                }
                catch (System.Exception e)
                {
                    ClientUtilities.Log.WriteError("Problem setting transition " + GUIparams._presentationTransition, e);
                }
            }
        }

        /// <summary>
        /// Applies the new transition to every slide of the new presentation, including slides a
        /// redesign did not touch. Only after the loop completes is it recorded as the presentation
        /// transition, which maintainSlideTransition uses in later builds. Per-slide failures are
        /// logged and skipped. The stop flag or an outer exception returns before anything is
        /// recorded.
        /// </summary>
        private void applyNewTransitions(Pr_Presentation presentation)
        {
            if (GUIparams._newTransition != null)
            {
                if (GUIparams._redesignSlideNum != -1)
                {
                    // On a single-slide redesign with a new transition, one undo entry is popped
                    // here too, if any exist.
                    if (presentation._pSlides[GUIparams._redesignSlideNum - 1]._designInfo._undoDesigns.Count > 0)
                        presentation._pSlides[GUIparams._redesignSlideNum - 1]._designInfo._undoDesigns.Pop();
                }

                try
                {
                    foreach (Slide s in NewPresentation._newPres.Slides)
                    {
                        if (ExtraGlobals._stopEnhance) return;
                        try
                        {
                            s.SlideShowTransition.EntryEffect = GUIparams._newTransition.Value;

                        }
                        catch (System.Exception e)
                        {
                            ClientUtilities.Log.WriteError("Problem setting transition " + GUIparams._newTransition, e);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    ClientUtilities.Log.WriteError("(should not happen anymore) Probably cancel pushed during transition change", e);
                    return;
                    //happens if user pushes *CANCEL during transition application
                }

                GUIparams._presentationTransition = GUIparams._newTransition;


            }
        }

        /// <summary>
        /// Each tag is deleted before it is added, so repeated builds replace the values rather
        /// than adding to them. Numbers are stored as decimal strings, for example theme 12 becomes
        /// "12".
        /// </summary>
        private void setPresentationTags(int themeID, int styleID, bool isKeepTemplate, int mood)
        {
            NewPresentation._newPres.Tags.Delete("VBSchemeID");
            NewPresentation._newPres.Tags.Add("VBSchemeID", themeID.ToString());

            NewPresentation._newPres.Tags.Delete("VBStyleID");
            NewPresentation._newPres.Tags.Add("VBStyleID", styleID.ToString());

            NewPresentation._newPres.Tags.Delete("VBKeepTemplate");
            NewPresentation._newPres.Tags.Add("VBKeepTemplate", isKeepTemplate ? "1" : "0");

            NewPresentation._newPres.Tags.Delete("VBMood");
            NewPresentation._newPres.Tags.Add("VBMood", mood.ToString());

            // The new transition wins over the stored one. A nullable with no value formats as an
            // empty string, so the tag is then empty.
            PpEntryEffect? eff = GUIparams._newTransition ?? GUIparams._presentationTransition;
            NewPresentation._newPres.Tags.Delete("VBPresentationTransition");
            NewPresentation._newPres.Tags.Add("VBPresentationTransition", eff.ToString());
        }

        /// <summary>
        /// Writes three slide tags. VBPICTUREIDS lists id,width,height for each design image,
        /// comma-separated with the last comma trimmed. Two images, 5 at 400x300 and 7 at 640x480,
        /// give "5,400,300,7,640,480". Sizes are truncated to int. An image whose id matches a
        /// layout picture takes its size from the temp image file instead of the stored size. That
        /// happens only when the design's first image is not marked as coming from disk.
        /// </summary>
        private void addSlideTags(Pr_Slide slide, Slide sliderPPT)
        {
            string prefix = "";

            if (slide._designInfo != null && slide._designInfo._currentDesign != null && slide._designInfo._currentDesign._images != null)
            {
                foreach (DeC_ScoredImage img in slide._designInfo._currentDesign._images)
                {
                    float width = img._imageData._size._width;
                    float height = img._imageData._size._height;

                    if (slide._designInfo._currentDesign._layout != null)
                    {
                        DeC_LayoutData ld = slide._designInfo._currentDesign._layout;
                        foreach (DeTa_LayoutObject dlo in ld.Objects)
                        {
                            if (dlo.Type == ObjectType.LAYOUT_PICTURE && !slide._designInfo._currentDesign._images[0]._imageData._imageFromDisk)
                            {
                                DeTa_Picture dp = dlo as DeTa_Picture;
                                if (dp._picture._id == img._imageData._imageID)
                                {
                                    // The picture is looked for in the temp directory under its
                                    // file name alone.
                                    string temp = EngineSettings.TempDirectory + Path.GetFileName(dp._picture._filename);
                                    Image imA = null;
                                    if (File.Exists(temp))
                                    {
                                        imA = Image.FromFile(temp);
                                    }
                                    else
                                    {
                                        // When the exact temp file is missing, the file name is
                                        // cut at its first underscore, and a file with the base
                                        // name and the same extension is tried in the temp
                                        // directory.
                                        string[] files = Path.GetFileName(temp).Split('_');
                                        files[0] = Path.Combine(Path.GetDirectoryName(temp), files[0]);

                                        // For example, a missing "photo_2.jpg" first falls back to
                                        // "photo.jpg" in the same directory.
                                        if (File.Exists(files[0] + Path.GetExtension(temp)))
                                            imA = Image.FromFile(files[0] + Path.GetExtension(temp));
                                        else
                                        {
                                            // Otherwise every temp file starting with the base
                                            // name is considered. The token after the first '_' or
                                            // '.' is parsed as a number, and the highest one wins.
                                            // Of "photo_3.jpg" and "photo_7.jpg", the second is
                                            // chosen. Files whose token does not parse are logged
                                            // and skipped.
                                            string[] allfiles = Directory.GetFiles(Path.GetDirectoryName(temp),
                                                                                   Path.GetFileNameWithoutExtension(
                                                                                       files[0]) + "*");
                                            string filename = "";
                                            int num = 0;
                                            foreach (string f in allfiles)
                                            {
                                                int n; try
                                                {
                                                    n = Convert.ToInt32((Path.GetFileName(f).Split('_', '.'))[1]);
                                                }
                                                catch (Exception e)
                                                {
                                                    Log.WriteError("Skipping image in tags - cannot convert image number to Tag, Image: " + f, e);
                                                    continue;
                                                }
                                                if (n > num)
                                                {
                                                    num = n;
                                                    filename = f;
                                                }
                                            }
                                            imA = Image.FromFile(EngineSettings.TempDirectory + Path.GetFileName(filename));
                                        }
                                    }

                                    // The loaded pixel size replaces the stored size, so the tag
                                    // records the actual temp file dimensions. The Image object is
                                    // disposed once its size is read.
                                    float w = imA.Width;
                                    float h = imA.Height;
                                    imA.Dispose();
                                    width = w;
                                    height = h;
                                }
                            }
                        }
                    }

                    // The triple is appended whether or not a temp file was measured, so each
                    // image contributes exactly three values.
                    prefix += img._imageData._imageID + "," + (int)width + "," + (int)height + ",";
                }

                // Leaves an empty string when the design has no images.
                if (prefix.Length > 0)
                    prefix = prefix.Substring(0, prefix.Length - 1);
            }

            sliderPPT.Tags.Delete("VBPICTUREIDS");
            sliderPPT.Tags.Add("VBPICTUREIDS", prefix);

            sliderPPT.Tags.Delete("VBLAYOUTID");
            // "0" stands for no layout id: no design, no layout, or a copy-slide layout. Otherwise
            // the layout's id is written.
            string val = slide._designInfo == null || slide._designInfo._currentDesign == null || slide._designInfo._currentDesign._layout == null || slide._designInfo._currentDesign._layout._copySlide ? "0" : slide._designInfo._currentDesign._layout.LayoutID.ToString();

            sliderPPT.Tags.Add("VBLAYOUTID", val);


            sliderPPT.Tags.Delete("VBANIMATE");
            // "0" when the slide's model index is in the animation-removal list, otherwise "1".
            sliderPPT.Tags.Add("VBANIMATE", GUIparams._removeAnimations.Contains(slide._slideIndex) ? "0" : "1");
        }

        /// <summary>
        /// Collects garbage first, then deletes every autoZip*.pptx in the temp directory. A file
        /// that cannot be deleted is silently left in place.
        /// </summary>
        private void cleanDirectory()
        {
            clearMem();
            //delete all autoZip* LAYOUT files
            string[] files = Directory.GetFiles(EngineSettings.TempDirectory,
                                                 TEMP_LAYOUT + "*.pptx");
            foreach (string file in files)
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Fits a copied shape into the placeholder's box. A narrower shape is centred
        /// horizontally, and a shorter one keeps the placeholder's top without vertical centring.
        /// For example, a placeholder at left 100 with width 400 and a shape width of 200 give left
        /// (400-200)/2+100 = 200 and width 200. A larger dimension takes the placeholder's value,
        /// so the shape is squeezed into it.
        /// </summary>
        private void insertCopiedShape(Pr_CopiedShape shape, Shape placeHolder, Slide origSlide, Slide newSlide, string tableStyle)
        {
            float left = placeHolder.Left;
            float top = placeHolder.Top;
            float width = placeHolder.Width;
            float height = placeHolder.Height;

            if (shape.Width <= placeHolder.Width)
            {
                left = (placeHolder.Width - shape.Width) / 2 + placeHolder.Left;
                width = shape.Width;
            }
            if (shape.Height <= placeHolder.Height)
            {
                height = shape.Height;
            }

            insertCopiedShape(shape, placeHolder, origSlide, newSlide, left, top, width, height, tableStyle);
        }

        /// <summary>
        /// Places the copied shape at the given point at its own original size.
        /// </summary>
        private void insertCopiedShape(Pr_CopiedShape shape, Shape placeHolder, Slide origSlide, Slide newSlide, float left, float top, String tableStyle)
        {
            insertCopiedShape(shape, placeHolder, origSlide, newSlide, left, top, shape.Width, shape.Height, tableStyle);
        }

        //caller checks for copyshape==null!
        private void insertCopiedShape(Pr_CopiedShape shape, Shape placeHolder, Slide origSlide, Slide newSlide, float left, float top, float width, float height, String tableStyle)
        {
            // Two similarly named shapes appear here. placeholder (lower-case h) is the original
            // shape found by the model's ID on the source slide, and placeHolder is the layout
            // shape on the new slide. The original goes through the clipboard and the layout shape
            // is deleted before pasting, so the pasted copy takes its place.
            Shape placeholder = getShapeByID(origSlide, shape.ID);
            placeholder.Copy();
            placeHolder.Delete();
            ShapeRange range = newSlide.Shapes.Paste();
            if (placeholder.HasTable == MsoTriState.msoTrue)
            {
                // Tables are resized through BuildTable with the target size and style. Their text
                // orientation is then copied, with the usual compatibility retry.
                BuildTable.setTableParams(range, placeholder, tableStyle, width, height, false);

                //copy text orientation
                try
                {
                    CopySlide.copyTextOrientation(placeholder, range[1]);
                }
                catch (Exception e)
                {
                    Log.WriteLine(Log.MsgType.ERROR, "Cannot CopySlide.copyTextOrientation, trying Compatibility mode. Error:" + e);
                    CopySlide_Compatibility.copyTextOrientation(placeholder, range[1]);
                }

            }
            // The pasted shape is the first item of the pasted range. Position and size are set
            // after any table adjustments.
            range[1].Left = left;
            range[1].Top = top;
            range[1].Width = width;
            range[1].Height = height;

            // Pixel integration is skipped only for tables that receive a table style, because the
            // style is applied to the whole table. The slide is copied and rendered without text,
            // and that bitmap drives integrateShapesPixels. On failure the bitmap is disposed, and
            // the compatibility versions render and integrate again.
            if (placeholder.HasTable != MsoTriState.msoTrue || tableStyle == "") //no logic for showing no borders in part of a table, applay styles for the whole table at once
            {

                newSlide.Copy();
                System.Drawing.Bitmap BMP = null;
                try
                {
                    BMP = CopySlide.getBitmapNoText(newSlide.SlideIndex, NewPresentation._newPres);
                    CopySlide.integrateShapesPixels(range, range, BMP, null, false, tableStyle);
                }
                catch (Exception e)
                {
                    Log.WriteLine(Log.MsgType.ERROR, "Cannot CopySlide GetBitmap/IntegradeShapesPixels, trying compatibility mode. Error:" + e);
                    if (BMP != null) BMP.Dispose();
                    BMP = CopySlide_Compatibility.getBitmapNoText(newSlide.SlideIndex, NewPresentation._newPres);
                    CopySlide_Compatibility.integrateShapesPixels(range, range, BMP, null, false, tableStyle);

                }
                if (BMP != null) BMP.Dispose();
            }
        }

        /// <summary>
        /// Copies only the first stored note string, into the notes page's second shape. Missing or
        /// empty notes leave the page unchanged.
        /// </summary>
        private static void copyNotes(Pr_Slide prSlide, Slide newSlide)
        {
            if (prSlide._slideNotes == null || prSlide._slideNotes._notes == null || prSlide._slideNotes._notes.Count == 0) return;
            newSlide.NotesPage.Shapes[2].TextFrame.TextRange.Text = prSlide._slideNotes._notes[0];
        }

        /// <summary>
        /// Does nothing when no new presentation exists. Otherwise it raises the stop flag and
        /// calls the host's clean-up callback. Any exception is logged and not rethrown, so build()
        /// can return quietly.
        /// </summary>
        private void abortBuilder()
        {

            try
            {
                if (NewPresentation._newPres == null) return;
                ExtraGlobals._stopEnhance = true;
                _cleanPrevPresFunc();
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Exception at Builder stop! Error = " + e.Message);
            }
        }

        /// <summary>
        /// Route taken for the older Office version: the temp layout file is opened with no window,
        /// and its first slide is copied through the clipboard. A full build pastes it after the
        /// last slide. A redesign deletes the old slide and pastes at its index. The temp
        /// presentation is closed afterwards, and the result is always true.
        /// </summary>
        private bool insertLayoutIntoPresentation_beforeOffice2007SP2(int currentSlide, int rebuildSlideNum)
        {
            Presentation p = _application.Presentations.Open(_pptxFile + currentSlide + ".pptx",
                                                              Microsoft.Office.Core.MsoTriState.msoFalse,
                                                  Microsoft.Office.Core.MsoTriState.msoTrue,
                                                  Microsoft.Office.Core.MsoTriState.msoFalse);

            p.Slides[1].Copy();
            if (rebuildSlideNum == -1)
                NewPresentation._newPres.Slides.Paste(NewPresentation._newPres.Slides.Count + 1);
            else
            {
                NewPresentation._newPres.Slides[rebuildSlideNum].Delete();
                NewPresentation._newPres.Slides.Paste(rebuildSlideNum);
            }
            p.Close();
            return true;
        }

        /// <summary>
        /// InsertFromFile inserts after the given index, taking only slide 1 of the file. A full
        /// build inserts after the last slide. A redesign of slide 3 deletes slide 3 and inserts
        /// after slide 2, so the new slide becomes slide 3 again. The result is always true.
        /// </summary>
        private bool insertLayoutIntoPresentation_AfterOffice2007SP2(int currentSlide, int rebuildSlideNum)
        {
            if (rebuildSlideNum == -1)
                NewPresentation._newPres.Slides.InsertFromFile(_pptxFile + currentSlide + ".pptx", NewPresentation._newPres.Slides.Count, 1, 1);
            else
            {
                NewPresentation._newPres.Slides[rebuildSlideNum].Delete();
                NewPresentation._newPres.Slides.InsertFromFile(_pptxFile + currentSlide + ".pptx", rebuildSlideNum - 1, 1, 1);

            }
            return true;
        }



        /// <summary>
        /// Logs every shape id on the slide first, then returns the first shape with a matching id,
        /// or null when none matches.
        /// </summary>
        private static Shape getShapeByID(Slide sliderPPT, int shapeId)
        {
            foreach (Shape s in sliderPPT.Shapes)
            {
                Log.WriteLine("Looking for ID:" + shapeId + " found:" + s.Id);
            }
            foreach (Shape s in sliderPPT.Shapes)
            {
                if (s.Id == shapeId)
                {
                    return s;
                }
            }
            return null;
        }

        /// <summary>
        /// Gives the slide the presentation's first design, then handles each shape by the layout
        /// object whose ID equals the shape id. Shapes are gathered into a dictionary first, so the
        /// deleting and pasting done by insertCopiedShape happens outside the enumeration of the
        /// Shapes collection. Pictures and notes are added after all shapes, and the result is
        /// always true.
        /// </summary>
        private bool buildUsingOM(Pr_Slide slide, Slide sliderPPT, String tableStyle)
        {
            sliderPPT.Design = NewPresentation._newPres.Designs[1];
            Dictionary<int, Shape> pShapes = new Dictionary<int, Shape>();
            foreach (Shape pShape in sliderPPT.Shapes)
            {
                int ID = pShape.Id;
                pShapes.Add(ID, pShape);
            }
            foreach (int ID in pShapes.Keys)
            {
                // Layout object IDs match shape ids in the inserted layout slide.
                // MatchSlideObjectID then leads to the model object.
                DeTa_LayoutObject l = getLayoutObjByID(slide._designInfo._layout.Objects, ID);
                Shape p = pShapes[ID];
                if (l == null)
                {
                    Log.WriteLine(Log.MsgType.ERROR, "Layout Object with ID:" + p.Id + " does not exist in slide._designInfo._layout.Objects, but exists in slide");
                    continue;
                }
                Pr_SlideObject Pr = getPrObjectByID(slide, l.MatchSlideObjectID);
                switch (l.Type)
                {
                    // Picture kinds are not handled in this loop; insertPictures deals with
                    // LAYOUT_PICTURE placeholders afterwards.
                    case ObjectType.LAYOUT_PICTURE:
                        continue;
                    case ObjectType.LAYOUT_PICTURE_FULL_SLIDE:
                        continue;
                    case ObjectType.LAYOUT_GROUPED_PIC_WITH_TEXT:
                        continue;
                    case ObjectType.TITLE:
                        BuildTitlesOM.buildTitleOM(slide, p, l, Pr);
                        break;
                    case ObjectType.CENTERTITLE:
                        BuildTitlesOM.buildCenterTitleOM(slide, p, l, Pr);
                        break;
                    case ObjectType.SUBTITLE:
                        BuildTitlesOM.buildSubtitleOM(slide, p, l, Pr);
                        break;
                    case ObjectType.LAYOUT_SHAPE:
                        insertCopiedShape((Pr_CopiedShape)Pr, p, _origPres.Slides[slide._slideIndex], sliderPPT, tableStyle);
                        break;
                    case ObjectType.LAYOUT_BULLETSTEXT:
                    case ObjectType.LAYOUT_PLAINTEXT:
                    case ObjectType.LAYOUT_SUBTITLETEXT:
                        // Text was already written by buildUsingXML and only needs fitting. A
                        // copied shape matched to a text slot replaces the placeholder instead,
                        // which is why buildUsingXML skips such pairs.
                        if (Pr._type != ObjectType.LAYOUT_SHAPE)
                            TextAutofit_Compatible.fitTextToShape(p);
                        else
                        {
                            insertCopiedShape((Pr_CopiedShape)Pr, p, _origPres.Slides[slide._slideIndex], sliderPPT, tableStyle);
                        }
                        break;
                    default:
                        break;
                }
            }

            insertPictures(slide, sliderPPT);

            copyNotes(slide, sliderPPT);
            return true;
        }

        /// <summary>
        /// Linear search that returns the first layout object with the id, or null.
        /// </summary>
        private DeTa_LayoutObject getLayoutObjByID(List<DeTa_LayoutObject> lobjects, int id)
        {
            foreach (DeTa_LayoutObject l in lobjects)
            {
                if (l.ID == id)
                {
                    return l;
                }
            }
            return null;
        }

        /// <summary>
        /// Only placeholder shapes are examined. The model picture is the first one whose file name
        /// equals the layout picture's. If none matches, null is passed on. The from-disk flag is
        /// always taken from the design's first image.
        /// </summary>
        private void insertPictures(Pr_Slide slide, Slide sliderPPT)
        {
            foreach (Shape pShape in sliderPPT.Shapes.Placeholders)
            {
                DeTa_LayoutObject l = getLayoutObjByID(slide._designInfo._layout.Objects, pShape.Id);
                if (l == null)
                {
                    Log.WriteLine(Log.MsgType.ERROR, "Layout Object with ID:" + pShape.Id + " does not exist in slide._designInfo._layout.Objects, but exists in slide");
                    continue;
                }
                switch (l.Type)
                {
                    case ObjectType.LAYOUT_PICTURE:
                        DeTa_Picture p = l as DeTa_Picture;
                        Pr_Picture Pr = null;
                        foreach (Pr_SlideObject pPr in slide._pObjects)
                        {
                            if (pPr._type == ObjectType.LAYOUT_PICTURE && (p != null && (pPr as Pr_Picture)._filename == p._picture._filename))
                            {
                                Pr = pPr as Pr_Picture;
                                break;
                            }
                        }
                        BuildPictureOM.insertPictureOM(pShape, p, sliderPPT, Pr, slide._designInfo._currentDesign._images[0]._imageData._imageFromDisk);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Copies the layout from the temp directory to this slide's autoZip file and edits its
        /// XML. Model objects that cannot be found are logged, as a warning for a picture slot with
        /// match ID 0 and as an error otherwise, and skipped. Every SmartArt object on the slide
        /// shares one SmartArtLib instance. It is saved only if some SmartArt was built, before the
        /// document is saved and closed. The result is always true.
        /// </summary>
        private bool buildUsingXML(Pr_Presentation presentation, Pr_Slide slide, int slideNum)
        {
            bool hasSmartArt = false;

            ModifyXML modifierXML = new ModifyXML();

            string layoutpath = EngineSettings.TempDirectory + Path.GetFileName(slide._designInfo._layout.Filename);
            string cloneddoc = _pptxFile + slideNum + ".pptx";
            modifierXML.loadDocument(layoutpath, cloneddoc);

            N_SmartArtLib.SmartArtLib lSmartArt = null;
            foreach (DeTa_LayoutObject lObj in slide._designInfo._layout.Objects)
            {
                Pr_SlideObject pObj = getPrObjectByID(slide, lObj.MatchSlideObjectID);
                if (pObj == null)
                {
                    Log.MsgType type = Log.MsgType.ERROR;
                    if (lObj.MatchSlideObjectID == 0 && lObj.Type == ObjectType.LAYOUT_PICTURE)
                        type = Log.MsgType.WARNING;

                    Log.WriteLine(type, "Layout Object, type:" + lObj.Type + ", references non-existing slide object with ID:" + lObj.MatchSlideObjectID + "!!");
                    continue;
                }
                switch (lObj.Type)
                {
                    case ObjectType.LAYOUT_BULLETSTEXT:
                    case ObjectType.LAYOUT_PLAINTEXT:
                    case ObjectType.LAYOUT_SUBTITLETEXT:
                        // Skipped because buildUsingOM replaces this slot with the copied original
                        // shape.
                        if (pObj._type == ObjectType.LAYOUT_SHAPE)
                            continue;
                        buildTextBoxXML(modifierXML, slide, lObj, pObj);
                        break;
                    case ObjectType.SMART_ART:
                        Log.WriteLine("Building SA");
                        // The returned instance is passed back in on the next SmartArt object, so
                        // the SmartArt part is loaded only once.
                        lSmartArt = buildSmartArtXML(modifierXML, slide, lObj, pObj, lSmartArt, out hasSmartArt);
                        break;
                    default:
                        break;
                }
            }

            if (hasSmartArt && lSmartArt != null)
            {
                Log.WriteLine("Saving SA");
                lSmartArt.save();
            }
            else
                Log.WriteLine("Not saving SA");

            modifierXML.saveClose();

            return true;
        }

        /// <summary>
        /// Replaces the paragraphs of the XML element carrying the layout object's ID, together
        /// with the text's format changes. A failed replace is logged, and the slide still gets
        /// built.
        /// </summary>
        private void buildTextBoxXML(ModifyXML modifierXML, Pr_Slide slide, DeTa_LayoutObject lobj, Pr_SlideObject slideObj)
        {
            Pr_TextBox slideTextBox = slideObj as Pr_TextBox;
            if (!modifierXML.replaceText(slideTextBox._text._pParagraphs, lobj.ID, slideTextBox._text.getFormatChanges()))
            { Log.WriteLine(Log.MsgType.ERROR, "ERROR - BULLETS INCORRECTLY TAGGED IN " + slide._designInfo._layout.Filename); }
        }

        /// <summary>
        /// Makes one SmartArt node per caption and removes animations that point at points which
        /// are no longer there. Each caption becomes a sub-bullet at level bulletLevel - 1. A
        /// caption without text gets a single-space, left-to-right, level-1 paragraph, which
        /// becomes level 0. The caption pictures then replace the SmartArt images, sized from the
        /// layout's size entry for that picture count.
        /// </summary>
        private
            N_SmartArtLib.SmartArtLib
            buildSmartArtPictureListXML(ModifyXML modifierXML, Pr_Slide slide, DeTa_LayoutObject lobj, Pr_PictureList pList, N_SmartArtLib.SmartArtLib SA, out bool hasSmartArt)
        {
            DeTa_SmartArt pSmartArt = lobj as DeTa_SmartArt;
            if (SA == null)
            {
                SA = new N_SmartArtLib.SmartArtLib();
                SA.load(modifierXML.getSmartArt());
            }
            hasSmartArt = true;

            int numBullets = pList._pictureList.Count;


            if (!SA.setNumNodes(numBullets))
            {
                Log.WriteLine(Log.MsgType.ERROR, "ERROR: Cannot set number of bullets in SA !!!");
            }
            modifierXML.removeFantomAnimations(SA.getPointIDs());
            // The first run found across all captions becomes the reference. Every later run is
            // compared with it through getFormatChanges, and addChanges is applied with an empty
            // run.
            Pr_Run empty = new Pr_Run();
            Pr_Run firstRun = null;
            if (pList != null && pList._pictureList != null)
            {
                foreach (Pr_PictureList.Caption c in pList._pictureList)
                {
                    if (c != null && c._text != null && c._text._pParagraphs != null)
                    {
                        foreach (Pr_Paragraph par in c._text._pParagraphs)
                        {
                            foreach (Pr_Run r in par._pRuns)
                            {
                                if (firstRun == null)
                                {
                                    firstRun = r;
                                    continue;
                                }
                                Pr_Run diffR = firstRun.getFormatChanges(r);
                                diffR.addChanges(empty);
                            }
                        }
                    }
                }
            }

            int i = 0;
            foreach (Pr_PictureList.Caption c in pList._pictureList)
            {
                Pr_Paragraph curPar = null;
                if (c._text == null)
                {
                    curPar = new Pr_Paragraph();
                    curPar._textDirection = MsoTextDirection.msoTextDirectionLeftToRight;
                    curPar._bulletLevel = 1;
                    curPar._pRuns = new List<Pr_Run>() { new Pr_Run(" ") };
                }
                else
                {
                    curPar = c._text.getJoinedParagraphs();
                }
                int? i1 = SA.addSubBullet(i, curPar._bulletLevel - 1, curPar._bulletType, curPar._bulletNumber, curPar._textDirection, curPar._pRuns, firstRun);
                if (!i1.HasValue)
                {
                    //must always have value!
                    Log.WriteLine(Log.MsgType.ERROR, "ERROR - BULLETS INCORRECTLY TAGGED IN " + slide._designInfo._layout.Filename);
                }
                i++;
            }
            //since we need to word_WRAP the SA, we store the images in SA
            if (pSmartArt != null)
            {
                List<De_Picture> pics = new List<De_Picture>();

                foreach (Pr_PictureList.Caption c in pList._pictureList)
                {
                    pics.Add(new De_Picture() { _filename = c._picture._filename, _width = c._picture.Width, _height = c._picture.Height });
                }

                // Size entries are indexed by count minus one, so three pictures use _sizeInfo[2].
                SA.replaceImages(pics, pSmartArt._sizeInfo[pics.Count - 1]._picWidth, pSmartArt._sizeInfo[pics.Count - 1]._picHeight);
            }

            return SA;

        }

        /// <summary>
        /// Picture lists are handed to the picture-list builder. For text, there is one node per
        /// level-1 paragraph, and every paragraph is added under the most recent level-1 node.
        /// Layout pictures are then moved into the temp directory, swapped into the SmartArt, and
        /// their resulting sizes written back to the design images.
        /// </summary>
        private
            N_SmartArtLib.SmartArtLib
            buildSmartArtXML(ModifyXML modifierXML, Pr_Slide slide, DeTa_LayoutObject lobj, Pr_SlideObject slideObj, N_SmartArtLib.SmartArtLib SA, out bool hasSmartArt)
        {

            if (slideObj._type == ObjectType.PICTURE_LIST)
                return buildSmartArtPictureListXML(modifierXML, slide, lobj, (slideObj as Pr_PictureList), SA, out hasSmartArt);



            Pr_TextBox prTextBox = slideObj as Pr_TextBox;
            DeTa_SmartArt lSmartArt = lobj as DeTa_SmartArt;
            if (SA == null)
            {
                SA = new N_SmartArtLib.SmartArtLib();
                SA.load(modifierXML.getSmartArt());
            }
            hasSmartArt = true;

            // For example, paragraphs at levels 1, 2, 1 give two top-level nodes.
            int numToplevelBullets = prTextBox._text._pParagraphs.Where(p => p._bulletLevel == 1).Count();

     

            if (!SA.setNumNodes(numToplevelBullets))
            {
                Log.WriteLine(Log.MsgType.ERROR, "ERROR: Cannot set number of bullets in SA !!!");
            }
			// Runs after the node count is fixed, so it removes animations only against the
			// remaining point IDs.
			modifierXML.removeFantomAnimations(SA.getPointIDs());
            int topLevelIndex = -1;
            // Per-paragraph offsets subtracted from the bullet level, all starting at zero.
            int[] indentDifference = new int[prTextBox._text._pParagraphs.Count];
            for (int i = 0; i < prTextBox._text._pParagraphs.Count; i++)
                indentDifference[i] = 0;

            Pr_Run firstRun = prTextBox._text.getFormatChanges();//only used for tables, and there is only one paragraf/text
            for (int i = 0; i < prTextBox._text._pParagraphs.Count; i++)
            {
                Pr_Paragraph curPar = prTextBox._text._pParagraphs[i];
                if (curPar._bulletLevel == 1)
                {
                    topLevelIndex++;
                }
                // topLevelIndex starts at -1 and rises at each level-1 paragraph. The first
                // paragraph is expected to be level 1, giving node 0.
                int? i1 = SA.addSubBullet(topLevelIndex, curPar._bulletLevel - 1 - indentDifference[i], curPar._bulletType, curPar._bulletNumber, curPar._textDirection, curPar._pRuns, firstRun);
                if (!i1.HasValue)
                {
                    //must always have value!
                    Log.WriteLine(Log.MsgType.ERROR, "ERROR - BULLETS INCORRECTLY TAGGED IN " + slide._designInfo._layout.Filename);
                    // A failed insert is logged and leaves the offsets of later paragraphs
                    // unchanged.
                    continue;
                }
                // The number addSubBullet returns is added to the offset of every following
                // paragraph at the same or deeper level, until a shallower one appears. With
                // levels 1, 2 and a return of 1, the second paragraph is passed level 2 - 1 - 1 =
                // 0.
                for (int j1 = i + 1; j1 < prTextBox._text._pParagraphs.Count && prTextBox._text._pParagraphs[j1]._bulletLevel >= curPar._bulletLevel; j1++)
                {
                    indentDifference[j1] += i1.Value; //if child of SA top level node, we added several lines to SA, so need to skipp some bullets
                }
            }
            //since we need to word_WRAP the SA, we store the images in SA
            if (lSmartArt != null)
            {
                Log.WriteLine("lSmartArt not NULL");

                // The layout object's own list is changed in place, so its file names stay pointed
                // at the temp directory afterwards.
                List<De_Picture> pics = lSmartArt.PictureList;
                
                if (pics != null)
                {
                    Log.WriteLine("Images are not NULL");
                    string file;
                    foreach (var p in pics)
                    {
                        file = EngineSettings.TempDirectory + Path.GetFileName(p._filename);
                        Log.WriteLine("SA IMAGE file: " + file);
                        p._filename = file;
                    }

                    // As with picture lists, the size entry at index count - 1 decides the image
                    // box.
                    SA.replaceImages(pics, lSmartArt._sizeInfo[pics.Count - 1]._picWidth, lSmartArt._sizeInfo[pics.Count - 1]._picHeight);

                    //they get word wrapped, we have to save them back and make sure the best bullets get that bigger suze in bullet fix code...
                    foreach (var d in pics)
                    {
                        foreach (var sImage in slide._designInfo._currentDesign._images)
                        {
                            if (sImage._imageData._imageID == d._id)
                            {
                                sImage._imageData._size._width = d._width;
                                sImage._imageData._size._height = d._height;
                                // Moving the matched image to the end changes the list being
                                // enumerated. The break right after keeps the foreach from
                                // continuing over the changed list.
                                slide._designInfo._currentDesign._images.Remove(sImage);
                                slide._designInfo._currentDesign._images.Add(sImage); //rearranging to store the largest images last
                                break;
                            } 
                        }

                    }
                }
            }
            return SA;
        }

        /// <summary>
        /// Linear search over the slide's model objects; returns null when the ID is absent.
        /// </summary>
        private Pr_SlideObject getPrObjectByID(Pr_Slide slide, int ID)
        {
            foreach (Pr_SlideObject p in slide._pObjects)
            {
                if (p.ID == ID)
                {
                    return p;
                }
            }
            return null;
        }

        /// <summary>
        /// generates slides corresponding to each slide of presentation, corressponding to _slideThumbnailSuffix
        /// numbering convention
        /// </summary>
        /// <param name="startSlide"></param>
        /// <param name="numSlides"></param>
        /// <param name="sizeX"></param>
        /// <param name="sizeY"></param>
        private bool saveThumbnails(int startSlide, int numSlides, int sizeX, int sizeY)
        {
            // Each pass exports slides startSlide to startSlide + numSlides - 1, so (1, 5) covers
            // slides 1 to 5 and (3, 1) covers slide 3 alone. The first failure ends the pass. The
            // shared thumbnail prefix is then extended with "_", a random number below 10000 and
            // "_", so prefix P becomes something like P_4821_, and all slides of the range are
            // exported again. After ten failed passes the result is false.
            clearMem();
            bool done = false;
            int repeatMax = 10;

            while (!done && repeatMax > 0)
            {
                done = true;
                for (int k = startSlide; k < startSlide + numSlides; k++)
                {
                    try
                    {
                        NewPresentation._newPres.Slides[k].Export(EngineSettings.TempDirectory + EngineSettings._slideThumbnailPrefix + k + ".png", "png", sizeX, sizeY);
                    }
                    catch (Exception e)
                    {
                        clearMem();
                        _errorMsg = "Cannot save Thumbnail: " + EngineSettings.TempDirectory + EngineSettings._slideThumbnailPrefix + k + ".PNG \nError=" + e.Message;
                        Log.WriteLine(Log.MsgType.ERROR, _errorMsg);
                        Random r = new Random();
                        // The prefix lives in static EngineSettings, so later readers of
                        // thumbnails pick up the changed names.
                        EngineSettings._slideThumbnailPrefix = EngineSettings._slideThumbnailPrefix + "_" + r.Next(10000) + "_";
                        Log.WriteLine("Trying different thumbnail filenames, switching to:" + EngineSettings._slideThumbnailPrefix);
                        done = false;
                        repeatMax--;
                        break;
                    }
                }
            }
            clearMem();
            // The result tells whether the export finally succeeded. Failure text is left in
            // _errorMsg.
            return done;
        }



        /// <summary>
        /// Releases this runtime's COM reference to the presentation, then forces a collection.
        /// </summary>
        public static void clearMem(Presentation p)
        {
            Marshal.ReleaseComObject(p);
            clearMem();
        }

        /// <summary>
        /// Blocks until a full collection and all pending finalizers have run.
        /// </summary>
        public static void clearMem()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Without an extracted theme, or with keep-template or no theme file, a copy of the
        /// original is opened and all its slides are deleted. That keeps its masters and design for
        /// the slides that follow. The loop deletes Slides[1] as many times as there were slides at
        /// the start. Otherwise a new presentation gets the theme from the temp directory, followed
        /// by the logo.
        /// </summary>
        private void openNewPresentationWithTheme(Pr_Presentation presentation)
        {
            if (presentation._designInfo._theme == null || presentation._designInfo._theme._isKeepTemplate || presentation._designInfo._theme._themeFilename == null)
            {
                string origPath = OrigPresCopyFilename.get();
                _openPresFunc(origPath);
                for (int i = NewPresentation._newPres.Slides.Count, j = 1; j <= i; j++)
                {
                    NewPresentation._newPres.Slides[1].Delete();
                }
                return;
            }

            _addPresFunc();

            NewPresentation._newPres.ApplyTemplate(EngineSettings.TempDirectory + Path.GetFileName(presentation._designInfo._theme._themeFilename));

            applyLogo(presentation);

        }

        private void addWizkitProperties()
        {
            // Returns at once unless the lower-cased user name starts with the prefix checked
            // here. Otherwise four string properties are added.
            if (!_userName.ToLower().StartsWith("dorbenor"))//we only do this for DorbeNor guys
                return;

            SetDocumentProperty("TB template version", "6");
            SetDocumentProperty("TB template type", "Onscreen");
            SetDocumentProperty("Template created by", "DorbeNor");
            SetDocumentProperty("Template version", "5");

        }

        /// <summary>
        /// CustomDocumentProperties is a late-bound object, so Add is called through reflection.
        /// Its arguments are the name, LinkToContent false, string type, the value, and a missing
        /// LinkSource.
        /// </summary>
        private void SetDocumentProperty(string propertyName, string value)
        {
            object customDocProps = NewPresentation._newPres.CustomDocumentProperties;

            Type type = customDocProps.GetType();

            object[] args = new object[] { propertyName, false, MsoDocProperties.msoPropertyTypeString, value, Type.Missing };

            type.InvokeMember(
                "Add",
                BindingFlags.InvokeMethod,
                null,
                customDocProps,
                args);
        }

        /// <summary>
        /// Deletes every slide-master shape whose text, lower-cased, is exactly the logo marker.
        /// </summary>
        private void removeLogo()
        {
            foreach (Shape s in NewPresentation._newPres.SlideMaster.Shapes)
            {
                if (s.HasTextFrame == MsoTriState.msoTrue && s.TextFrame.HasText == MsoTriState.msoTrue && s.TextFrame.TextRange.Text.ToLower() == LOGO_MARKER)
                {
                    s.Delete();
                }
            }
        }

        /// <summary>
        /// Premium users return at once, so the marker boxes stay on the master. Other non-trial
        /// users get the logo path from the design info, or none, in which case the markers are
        /// simply deleted. Trial users get logo.png from the domain directory, and the picture gets
        /// a click hyperlink. Each marker is replaced by the image, scaled down to fit the marker's
        /// box and positioned within it.
        /// </summary>
        private void applyLogo(Pr_Presentation prPresentation)
        {
            if (EngineSettings._userClass == UserPaymentProfile.PREMIUM)
                return; //no logo

            //by default, we use the vb logo in the domain directory. If we are premium company, and we sepcified our own logo, we can overwrite default:

            string newLogo;

            if (EngineSettings._userClass != UserPaymentProfile.TRIAL) //will overwrite default VB logo
            {
                if (prPresentation._designInfo._logoPath == null || prPresentation._designInfo._logoPath == "")
                {
                    newLogo = null; //no logo
                }
                else
                {
                    newLogo = EngineSettings.TempDirectory + prPresentation._designInfo._logoPath;
                }
            }
            else //by default, logo is the Visualbee logo in the domain directory. Read it everytime, may be changed. It will be customized later, however, this still needs to be rebuilt evantually
            {
                newLogo = EngineSettings.DomainDirectory + "logo.png";
            }


            foreach (Shape s in NewPresentation._newPres.SlideMaster.Shapes)
            {
                if (s.HasTextFrame == MsoTriState.msoTrue && s.TextFrame.HasText == MsoTriState.msoTrue && s.TextFrame.TextRange.Text.ToLower() == LOGO_MARKER)
                {
                    float left = s.Left;
                    float top = s.Top;
                    float width = s.Width;
                    float height = s.Height;

                    // The marker is deleted before the file is read. If reading fails, the method
                    // returns, leaving this marker gone and any later ones in place.
                    s.Delete();

                    if (newLogo != null)
                    {
                        Image image;
                        try
                        {
                            image = Image.FromFile(newLogo);
                        }
                        catch (System.Exception)
                        {
                            Log.WriteLine(Log.MsgType.ERROR, "Cannot Read Logo File!");
                            return;
                        }


                        float new_w;
                        float new_h;

                        // Only the pixel size is needed from the loaded image, so it is disposed
                        // right after the size is computed.
                        ImageManipulator.computeImageSizeReduce(width, height, image.Width, image.Height, out new_w, out new_h);
                        image.Dispose();

                        float new_left;
                        float new_top;

                        ImageManipulator.computeImageLocation(left, top, width, height, new_w, new_h, out new_left, out new_top);

                        // Added as an embedded copy (not linked, saved with the document) at the
                        // computed size and position.
                        Microsoft.Office.Interop.PowerPoint.Shape newShape = NewPresentation._newPres.SlideMaster.Shapes.AddPicture(
                                    newLogo,
                                    Microsoft.Office.Core.MsoTriState.msoFalse,
                                    Microsoft.Office.Core.MsoTriState.msoTrue,
                                    new_left,
                                    new_top,
                                    new_w,
                                    new_h);

                        if (EngineSettings._userClass == UserPaymentProfile.TRIAL) //install HYPERLINKS for TRIAL
                        {
                            newShape.ActionSettings[PpMouseActivation.ppMouseClick].Hyperlink.Address = EngineSettings.LinkToSiteUpgrade;
                            newShape.ActionSettings[PpMouseActivation.ppMouseClick].Hyperlink.ScreenTip = "To remove the VisualBee Logo or replace with your own, please Upgrade VisualBee to PREMIUM service.";
                        }

                    }
                }
            }

        }
    }
}
