/*
 * Picks a colour scheme for a presentation, then builds each slide's candidate designs and chooses
 * one. A design is a layout paired with the images placed in it. `designSlide` is the entry point
 * per slide. On a slide's first visit it qualifies layouts, searches side images and bullet
 * images, and merges the design kinds into one candidate list. On later visits it hands the choice
 * to `GUICommand`. Results are written both onto the slide's `_designInfo` and into the static
 * `GUIparams` arrays, which are indexed by `_slideIndex - 1`. Every theme, layout and image file a
 * chosen design needs is queued in `_filesToDownload`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using N_Design;
using N_Presentation;
using N_EngineGlobals;
using N_Database;
using N_Analysis;
using N_HunposHelper;
using ClientUtilities;
using N_ImageManipulator;
using System.IO;
using N_ExtraGlobals;

namespace N_Designer
{
    /// <summary>
    /// Holds one set of helper objects built over a single database. All per-slide state is kept on
    /// the slide's `De_Slide` design info and in the `GUIparams` arrays, not on this instance.
    /// `pickScheme` must run before any slide is designed, because layout qualification, side-image
    /// search and the alternative-theme list all read `_scheme`'s picked data.
    /// </summary>
    class DesignPresentation
    {


        enum GetImagesLevel
        {
            KEYWORDS,
            HYPERS,
            HYPERS_AND_PRESENTATIONKEYWORDS,
            KEYWORDS_INFLATE,
            HYPERS_INFLATE,
            ALL_HYPERS_NORMAL,
            ALL_HYPERS_INFLATE
        };

        const GetImagesLevel GET_IMAGES_LEVEL = GetImagesLevel.HYPERS_AND_PRESENTATIONKEYWORDS;


        readonly PickScheme _scheme;
        readonly GetImages _images;
        readonly GetLayouts _layouts;
        readonly Match _match;
        readonly ImageGroups _imGroups;
        readonly N_Database.Database _database;

        /// <summary>
        /// Collects the paths of theme, layout and image files referenced by chosen designs; the
        /// set drops repeated paths, so a file used on several slides is listed once.
        /// </summary>
        public HashSet<string> _filesToDownload;

        readonly GUICommand _guiCommand;

        /// <summary>
        /// Every helper is built from the same database instance. `GUICommand` also gets it, so
        /// redesign requests see the same scheme and image data as the initial design.
        /// </summary>
        public DesignPresentation(N_Database.Database database)
        {
            _scheme = new PickScheme(database);
            _images = new GetImages(database);
            _layouts = new GetLayouts(database);
            _imGroups = new ImageGroups(database);
            _match = new Match();
            _filesToDownload = new HashSet<string>();
            _database = database;
            _guiCommand = new GUICommand(database);
        }

        /// <summary>
        /// Delegates the choice to `PickScheme.Pick`. On success it queues the theme file for
        /// download and copies the picked scheme's values into the out parameters. On failure it
        /// logs a warning and returns empty strings and zero ids, so callers must test the return
        /// value before using `filename`.
        /// </summary>
        public bool pickScheme(int mood, int debugChoosenSchemeID, out string filename, out int id, out string tableStyle, out int styleID)
        {
            if (_scheme.Pick(mood, debugChoosenSchemeID))
            {
                Log.WriteLine(Log.MsgType.INFORMATION, " Choosen Scheme ID=" + _scheme._pickedSchemeData._schemeID
                    + " Filename=" + _scheme._pickedSchemeData._themeFilename
                    + " TableStyle=" + _scheme._pickedSchemeData._tableStyle);
                styleID = _scheme._pickedLayoutStyleID;
                // The download entry and the returned `filename` are both built as theme path plus
                // theme filename, so they name the same file.
                _filesToDownload.Add(_scheme._pickedSchemeData._themePath + _scheme._pickedSchemeData._themeFilename);
                filename = _scheme._pickedSchemeData._themePath + _scheme._pickedSchemeData._themeFilename;
                id = _scheme._pickedSchemeData._schemeID;
                tableStyle = _scheme._pickedSchemeData._tableStyle;
                return true;
            }
            else
            {
                Log.WriteLine(Log.MsgType.WARNING, "No Scheme Found !");
                filename = "";
                styleID = 0;
                id = 0;
                tableStyle = "";
                return false;
            }
        }

        /// <summary>
        /// Thin wrapper that returns the theme object built by `PickScheme.SetSchemeInfo` from the
        /// fonts, background lightness and mood.
        /// </summary>
        public DeC_theme setSchemeInfo(string bodyFontName, string headerFontName, bool isBackgroundLight, int mood)
        {
            DeC_theme theme = _scheme.SetSchemeInfo(bodyFontName, headerFontName, isBackgroundLight, mood);
            return theme;
        }

        public int getChoosenLayoutStyleID()
        {
            return _scheme._pickedLayoutStyleID;
        }

        /// <summary>
        /// Designs one slide and refreshes its GUI state. A slide with no `_designInfo` has never
        /// been designed, so `initSlideDesign` builds its candidates and the result is marked as
        /// new. Otherwise `GUICommand.perform` applies whatever command the GUI issued. The chosen
        /// design is pushed on the undo stack, the GUI buttons and image lists are refreshed, and
        /// `updateDesignInfo` writes the layout and pictures into the slide.
        /// </summary>
        public bool designSlide(Pr_Slide slide, Pr_Presentation presentation)
        {
            bool shouldStoreNewDesign;
            DeC_SlideDesignMatch winResult = null;

            Log.WriteLine();
            Log.WriteLine(Log.MsgType.INFORMATION, "*** DESIGNING SLIDE NUMBER " + slide._slideIndex + " ***");
            Log.WriteLine("---------------------------------------------");
            // Cleared on every call so a skip requested for an earlier slide does not carry over
            // to this one.
            GUIparams._skipSlide = false;
            // When re-enhancing an existing presentation, slides whose tags show no animation are
            // queued so their animations get removed.
            if (CustomTags.reenhancePresentation)
            {
                if (!slide._slideTags.isAnimated())
                {
                    GUIparams._removeAnimations.Add(slide._slideIndex);
                }
            }
            if (slide._designInfo == null)
            {
                winResult = initSlideDesign(slide, presentation);
                // `_designInfo` exists at this point because `initSlideDesign` creates it first
                // thing.
                slide._designInfo._currentDesign = winResult;
                shouldStoreNewDesign = true;
            }
            else
            {
                winResult = _guiCommand.perform(slide, presentation);
                slide._designInfo._currentDesign = winResult;
                shouldStoreNewDesign = false;
            }
            if (winResult == null)
                winResult = new DeC_SlideDesignMatch();// copy slide, maybe this can be done more elegantly...
            if (winResult != null)
            {
                // Rebuilds this slide's list of current image paths from scratch, so images from a
                // previous design do not linger.
                GUIparams._currentImages[slide._slideIndex - 1] = new List<string>();

                if (winResult._images != null)
                {
                    foreach (DeC_ScoredImage im in winResult._images)
                    {
                        GUIparams._currentImages[slide._slideIndex - 1].Add(im._imageData._path + im._imageData._filename);
                    }
                }
                // Every design reached here is pushed, including the first one. That is why
                // `setUndoRedoButtons` needs more than one entry before undo makes sense.
                slide._designInfo._undoDesigns.Push(winResult);
                setGUIbuttons(slide, winResult);
                updateDesignInfo(slide, winResult);
                // A design without a layout is logged as a copied slide.
                string layoutString = (winResult._layout != null ? winResult._layout.Filename : "NULL (copy slide)");
                string imageString = "";
                if (winResult._images != null)
                {
                    foreach (DeC_ScoredImage im in winResult._images)
                    {
                        imageString += im._imageData._filename + ",";
                    }
                }
                Log.WriteLine(Log.MsgType.INFORMATION, "Final win Layout= " + layoutString + "  Images=" + imageString);

                return true;
            }
            else
            {
                Log.WriteLine(Log.MsgType.ERROR, "No design combination found!!");
            }
            if (!shouldStoreNewDesign)
            {
                GUIparams._skipSlide = true;
            }

            return false;
        }

        /// <summary>
        /// The order matters only in that every setter reads `slide._designInfo`, which
        /// `designSlide` has already filled; the picture state is then recorded for the slide.
        /// </summary>
        private void setGUIbuttons(Pr_Slide slide, DeC_SlideDesignMatch winResult)
        {
            setUndoRedoButtons(slide);
            setRedesignSlideButtons(slide);
            setRedesignPicturesButton(slide, winResult);
            setRedesignLayoutButton(slide);
            setAlternativeThemes();
            GUIparams._pictureState[slide._slideIndex - 1] = winResult._pictureState;
        }

        /// <summary>
        /// Lists themes the user could switch to: every scheme that shares at least one layout
        /// style with the picked scheme, including the picked scheme itself. The list is rebuilt
        /// only when the cached dictionary does not contain the current scheme id, so repeated
        /// slide designs with the same scheme reuse it.
        /// </summary>
        private void setAlternativeThemes()
        {
            int schemeID = _scheme._pickedSchemeData._schemeID;

            if (GUIparams._alretnativeThemes != null && GUIparams._alretnativeThemes.ContainsKey(schemeID))
            {
                return;
            }
            GUIparams._alretnativeThemes = new Dictionary<int, ReplacementTheme>();
            HashSet<int> styles = _database._schemesLayoutStyle[schemeID];
            // For each scheme, the inner `break` after the first shared style ensures the scheme
            // is added at most once. Example: picked styles {2,5}; a scheme with styles {5,7}
            // matches on 5 and is added once.
            foreach (KeyValuePair<int, HashSet<int>> item in _database._schemesLayoutStyle)
            {
                foreach (int style in styles)
                {
                    if (item.Value.Contains(style))
                    {
                        foreach (DeC_SchemeData scheme in _database._schemesList)
                        {
                            if (scheme._schemeID == item.Key)
                            {
                                // Marks the theme premium when the scheme's price type is
                                // `PREMIUM`, so the GUI can flag it.
                                GUIparams._alretnativeThemes.Add(item.Key, new ReplacementTheme() { _filename = scheme._themeFilename, _path = scheme._themePath, _id = scheme._schemeID, _premium = scheme._priceType == PriceTypeEnum.PREMIUM });
                                break;
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Enables redesign buttons from counts in `_newDesignsCopy`. Since `&amp;&amp;` binds
        /// tighter than `||`, each image-kind button is on when there are two or more designs of
        /// that kind, or exactly one that differs in kind from the current design. Example: one
        /// `SIDE` design while the current design is `SIDE` gives `1 &gt; 1` false and a false
        /// second clause, so the button stays off.
        /// </summary>
        private void setRedesignSlideButtons(Pr_Slide slide)
        {
            GUIparams._enableRedesignSlide[slide._slideIndex - 1] = numDesigns(slide, PictureState.DONTCARE) > 1;
            GUIparams._enableSingleImages[slide._slideIndex - 1] = numDesigns(slide, PictureState.SIDE) > 1 || numDesigns(slide, PictureState.SIDE) > 0 && (slide._designInfo._currentDesign == null || slide._designInfo._currentDesign._pictureState != PictureState.SIDE);
            GUIparams._enableMultipleImages[slide._slideIndex - 1] = numDesigns(slide, PictureState.MANY) > 1 || numDesigns(slide, PictureState.MANY) > 0 && (slide._designInfo._currentDesign == null || slide._designInfo._currentDesign._pictureState != PictureState.MANY);
            GUIparams._enableNoImages[slide._slideIndex - 1] = numDesigns(slide, PictureState.NONE) > 1 || numDesigns(slide, PictureState.NONE) > 0 && (slide._designInfo._currentDesign == null || slide._designInfo._currentDesign._pictureState != PictureState.NONE);
        }

        /// <summary>
        /// The layout button is turned off step by step. It goes off with no alternative-layout
        /// list for this slide, no current design, an unselected slide, an empty alternative list,
        /// or a single alternative equal to the current design. Each later check runs only while
        /// the flag is still true, which keeps the indexing and the `_currentDesign` reads from
        /// running on values already ruled out.
        /// </summary>
        private void setRedesignLayoutButton(Pr_Slide slide)
        {
            bool enableReDesignLayout = true;
            if (_guiCommand._alternativeLayoutsCopy == null || _guiCommand._alternativeLayoutsCopy[slide._slideIndex - 1] == null || slide._designInfo._currentDesign == null)
            {
                enableReDesignLayout = false;
            }

            if (enableReDesignLayout && slide._designInfo._currentDesign._pictureState == PictureState.UNSELECTED)
                enableReDesignLayout = false;

            if (enableReDesignLayout && _guiCommand._alternativeLayoutsCopy[slide._slideIndex - 1].Count == 0)
                enableReDesignLayout = false;

            if (enableReDesignLayout && _guiCommand._alternativeLayoutsCopy[slide._slideIndex - 1].Count == 1)
            {
                DeC_SlideDesignMatch alternativeDesign = _guiCommand._alternativeLayoutsCopy[slide._slideIndex - 1][0];
                DeC_SlideDesignMatch currentDesign = slide._designInfo._currentDesign;

                if (alternativeDesign.equals(currentDesign))
                    enableReDesignLayout = false;
            }

            GUIparams._enableRedesignLayout[slide._slideIndex - 1] = enableReDesignLayout;
        }

        private void setUndoRedoButtons(Pr_Slide slide)
        {
            // Undo is enabled with more than one stored design, or more than two while a new theme
            // or transition is pending. Example: two stacked designs with no theme change enable
            // undo; the same two with `_newTheme` set do not.
            if ((slide._designInfo._undoDesigns.Count > 1 && GUIparams._newTheme == null && GUIparams._newTransition == null) || (slide._designInfo._undoDesigns.Count > 2 && (GUIparams._newTheme != null || GUIparams._newTransition != null)))
            {
                GUIparams._enableUndo[slide._slideIndex - 1] = true;
            }
            else
            {
                GUIparams._enableUndo[slide._slideIndex - 1] = false;
            }
            if (slide._designInfo._redoDesigns.Count > 0)
            {
                GUIparams._enableRedo[slide._slideIndex - 1] = true;
            }
            else
            {
                GUIparams._enableRedo[slide._slideIndex - 1] = false;
            }
        }

        /// <summary>
        /// Decides whether the user may swap pictures for another layout. `SIDE` designs qualify
        /// when other side images exist and some side design has a real layout. `MANY` designs
        /// qualify when some bullet list holds more than one image and some bullet design has a
        /// real layout. Any qualified layout with a `SIDE` image type also enables it. A `SIDE`
        /// result already showing more than two images turns it back off, and that check is applied
        /// last.
        /// </summary>
        private void setRedesignPicturesButton(Pr_Slide slide, DeC_SlideDesignMatch winResult)
        {
            bool enableRedesignPictures = false;

            bool singleImageLayoutsInSlide = false;

            // A design with no layout, or one flagged `_copySlide`, does not count as a real
            // layout that could hold a different image list.
            foreach (DeC_SlideDesignMatch smartArtDesign in slide._designInfo._bulletImageDesigns)
            {
                if (smartArtDesign._layout != null && !smartArtDesign._layout._copySlide)
                {
                    singleImageLayoutsInSlide = true;
                    break;
                }
            }

            bool PictureListInAnotherLayout = false;

            foreach (List<ReplacementImage> images in GUIparams._bulletImages[slide._slideIndex - 1])
            {
                if (images.Count > 1){

                    if (singleImageLayoutsInSlide){

                        PictureListInAnotherLayout = true;
                    }
                }
            }

            bool slideHasPictures = false;

            foreach (Pr_SlideObject sObj in slide._pObjects)
	        {
		        if (sObj._type == ObjectType.PICTURE)
                    slideHasPictures = true;
	        }

            // Other side images exist if there is at least one and the slide has no pictures of
            // its own, or if there are two or more in any case.
            bool PicturesInAnotherLayout = (GUIparams._sideImages[slide._slideIndex - 1].Count > 0 && !slideHasPictures) || GUIparams._sideImages[slide._slideIndex - 1].Count > 1;

            bool hasOneImageLayout = false;
            foreach (DeC_SlideDesignMatch sideImageDesign in slide._designInfo._sideImageDesigns)
            {
                if (sideImageDesign._layout != null && !sideImageDesign._layout._copySlide)
                {
                    hasOneImageLayout = true;
                    break;
                }
            }
            if (winResult._pictureState == PictureState.SIDE)
            {
                if (PicturesInAnotherLayout && hasOneImageLayout)
                {
                    enableRedesignPictures = true;
                }
            }
            if (winResult._pictureState == PictureState.MANY)
            {
                if (PictureListInAnotherLayout)
                {
                    enableRedesignPictures = true;
                }
            }

            bool sideTitlepictureExists = false;
            
            foreach (DeC_LayoutData layout in slide._designInfo._qualifiedLayouts)
            {
                if (layout.ImageType == PictureState.SIDE)
                {
                    sideTitlepictureExists = true;
                    break;
                }
            }


            if (sideTitlepictureExists)
            {
                enableRedesignPictures = true;
            }

            // `_images` is dereferenced here only for `SIDE` results, so those results are
            // expected to carry a non-null image list.
            if (winResult._pictureState == PictureState.SIDE && winResult._images.Count > 2)
            {
                enableRedesignPictures = false;
            }
            
            GUIparams._enableRedesignPictures[slide._slideIndex - 1] = enableRedesignPictures;
        }

        /// <summary>
        /// Builds all candidate designs for a slide on its first visit and returns the one
        /// `GUICommand.redesignSlide` picks. Steps: qualify layouts, inject special keywords, build
        /// designs from the slide's own pictures, search new side and bullet images, merge
        /// everything into the redesign list, and fill the GUI replacement-image lists.
        /// `createOriginalDesignLists` must run before `createDesignLists`, because the merged list
        /// starts with the original-image designs.
        /// </summary>
        private DeC_SlideDesignMatch initSlideDesign(Pr_Slide slide, Pr_Presentation presentation)
        {
            slide._designInfo = new De_Slide();

            // The per-slide GUI image lists are reset here, and are filled further down from the
            // original and newly found images.
            GUIparams._sideImages[slide._slideIndex - 1] = new List<ReplacementImage>();
            GUIparams._bulletImages[slide._slideIndex - 1] = new List<List<ReplacementImage>>();

            getQualifiedLayouts(slide);
            // When special-purpose picture layouts qualified, a marker keyword for that slide kind
            // is added with count and grade 100, so image searches on this slide's histogram can
            // match it. Each marker is added only if absent, so repeated calls do not stack it.
            if (slide._designInfo._titlePictureLayouts.Count > 0 && !slide._analysisInfo._keywordHistogram.hasKeyword(SpecialTypes.convert(SpecialType.SLIDE_TITLE), POS.SLIDE_TITLE_POS))
            {
                slide._analysisInfo._keywordHistogram.addKeyword(SpecialTypes.convert(SpecialType.SLIDE_TITLE), POS.SLIDE_TITLE_POS, new WordStat() { count = 100, grade = 100, origins = new HashSet<string>() });
            }
            if (slide._designInfo._dividerPictureLayouts.Count > 0 && !slide._analysisInfo._keywordHistogram.hasKeyword(SpecialTypes.convert(SpecialType.SLIDE_DIVIDER), POS.SLIDE_TITLE_POS))
            {
                slide._analysisInfo._keywordHistogram.addKeyword(SpecialTypes.convert(SpecialType.SLIDE_DIVIDER), POS.SLIDE_TITLE_POS, new WordStat() { count = 100, grade = 100, origins = new HashSet<string>() });
            }

            if (slide._designInfo._thankyouPictureLayouts.Count > 0 && !slide._analysisInfo._keywordHistogram.hasKeyword(SpecialTypes.convert(SpecialType.SLIDE_THANKYOU), POS.SLIDE_TITLE_POS))
            {
                slide._analysisInfo._keywordHistogram.addKeyword(SpecialTypes.convert(SpecialType.SLIDE_THANKYOU), POS.SLIDE_TITLE_POS, new WordStat() { count = 100, grade = 100, origins = new HashSet<string>() });
            }
            if (slide._designInfo._agendaPictureLayouts.Count > 0 && !slide._analysisInfo._keywordHistogram.hasKeyword(SpecialTypes.convert(SpecialType.SLIDE_AGENDA), POS.SLIDE_TITLE_POS))
            {
                slide._analysisInfo._keywordHistogram.addKeyword(SpecialTypes.convert(SpecialType.SLIDE_AGENDA), POS.SLIDE_TITLE_POS, new WordStat() { count = 100, grade = 100, origins = new HashSet<string>() });
            }

            List<Pr_SlideObject> smartArts = slide.getObjects(ObjectType.PICTURE);
            List<Pr_SlideObject> pictureLists = slide.getObjects(ObjectType.PICTURE_LIST);

            // Both warnings only log; processing continues.
            if (smartArts != null && pictureLists != null)
            {
                Log.WriteLine(Log.MsgType.WARNING, "Both Separate-Pictures and Picture-List exist in same slide!!");
            }
            
            if (pictureLists != null && pictureLists.Count > 1)
            {
                Log.WriteLine(Log.MsgType.WARNING, "More than one picture-list in slide!!");
            }
            
            // Only the first picture list is used. Each caption's picture becomes its own
            // one-image list, and these are matched against bullet-image layouts to form the
            // original designs.
            if (pictureLists != null)
            {
                List<List<DeC_ScoredImage>> origImages = new List<List<DeC_ScoredImage>>();
                foreach (Pr_PictureList.Caption item in ((Pr_PictureList)pictureLists[0])._pictureList)
                {
                    List<Pr_SlideObject> imageList = new List<Pr_SlideObject>();
                    imageList.Add((Pr_SlideObject)item._picture);
                    List<DeC_ScoredImage> imagesConvert = GetImages.getOriginalSideImages(imageList);
                    origImages.Add(imagesConvert);
                }
                List<DeC_SlideDesignMatch> imagesFound = _match.matchBulletImages(origImages, _layouts._qualifiedLayouts, slide._slideIndex, _imGroups);
                slide._designInfo._originalImageDesigns = imagesFound;
            }

            // The slide's own separate pictures are turned into original designs, and are also
            // offered in the GUI as side-image choices ahead of any newly found images.
            if (smartArts != null)
            {
                List<DeC_ScoredImage> images = GetImages.getOriginalSideImages(smartArts);
                createOriginalDesignLists(slide, images);

                foreach (DeC_ScoredImage item in images)
                {
                    GUIparams._sideImages[slide._slideIndex - 1].Add(new ReplacementImage(){_filename = item._imageData._path + item._imageData._filename,
                        _imageProvider = item._imageData._source,_premium=item._imageData._priceType == PriceTypeEnum.PREMIUM});
                }
            }
            List<List<DeC_ScoredImage>> bulletsImages = new List<List<DeC_ScoredImage>>();
            
            List<DeC_ScoredImage> sideImages = new List<DeC_ScoredImage>();
            List<DeC_ScoredImage> allSideImages = new List<DeC_ScoredImage>();
            // Image searches run only when at least one layout qualified. Otherwise the empty
            // lists above are passed on, so only no-image and original designs can result.
            if (_layouts._qualifiedLayouts != null && _layouts._qualifiedLayouts.Count > 0)
            {
                bulletsImages = getBulletsImages(GUIparams._mood, slide);
                sideImages = getSideImages(slide._analysisInfo._keywordHistogram, slide._analysisInfo._hyperHistogram, presentation, GUIparams._mood, out allSideImages);
            }
            // The `1` asks the side-image matcher for designs that place one side image.
            createDesignLists(slide, 1, sideImages, bulletsImages, allSideImages);
            if (allSideImages != null)
            {
                foreach (DeC_ScoredImage item in allSideImages)
                {
                    GUIparams._sideImages[slide._slideIndex - 1].Add(new ReplacementImage()
                    {
                        _filename = item._imageData._path + item._imageData._filename,
                        _imageProvider = item._imageData._source,
                        _premium = item._imageData._priceType == PriceTypeEnum.PREMIUM
                    });
                }
            }
            if (bulletsImages != null)
            {
                // `_bulletImages[slide]` gets one inner list per bullet group, in the same order
                // as `bulletsImages`, so index `i` lines up in both.
                for (int i = 0; i < bulletsImages.Count; i++)
                {
                    List<DeC_ScoredImage> bulletList = bulletsImages[i];
                    GUIparams._bulletImages[slide._slideIndex - 1].Add(new List<ReplacementImage>());
                    foreach (DeC_ScoredImage item in bulletList)
                    {
                        GUIparams._bulletImages[slide._slideIndex - 1][i].Add(new ReplacementImage()
                        {
                            _filename = item._imageData._path + item._imageData._filename,
                            _premium = item._imageData._priceType == PriceTypeEnum.PREMIUM,
                            _imageProvider = item._imageData._source
                        });
                    }
                }
            }
            DeC_SlideDesignMatch winResult = _guiCommand.redesignSlide(slide, presentation);
            return winResult;
        }

        /// <summary>
        /// Qualifies layouts against the slide's objects other than `PICTURE` objects. If none
        /// qualify, it falls back to text-only copy layouts. The results, including the special
        /// title, divider, thank-you and agenda picture layouts, are copied into the slide's design
        /// info. `_layouts._qualifiedLayouts` is also left set for later callers in this class.
        /// </summary>
        private void getQualifiedLayouts(Pr_Slide slide)
        {
            List<Pr_SlideObject> slideObjects = new List<Pr_SlideObject>();
            foreach (Pr_SlideObject sObj in slide._pObjects)
            {
                if (sObj._type != ObjectType.PICTURE)
                    slideObjects.Add(sObj);
            }
            _layouts.computeQualifiedLayouts(slideObjects, _scheme._pickedLayoutStyleID, _scheme._layoutStyles, _scheme._pickedSchemeData._headerFontName, _scheme._pickedSchemeData._bodyFontName, false);
            if (_layouts._qualifiedLayouts == null || _layouts._qualifiedLayouts.Count == 0)
            {
                getQualifiedCopyLayouts(slide); 
            }
            slide._designInfo._qualifiedLayouts = _layouts._qualifiedLayouts;
            slide._designInfo._titlePictureLayouts = _layouts._titlePictureLayouts;
            slide._designInfo._dividerPictureLayouts = _layouts._dividerPictureLayouts;
            slide._designInfo._thankyouPictureLayouts = _layouts._thankyouPictureLayouts;
            slide._designInfo._agendaPictureLayouts = _layouts._agendaPictureLayouts;
        }

        /// <summary>
        /// Fallback qualification using only headings and text boxes, with the final flag set to
        /// true. Any returned layout containing another object type is dropped. The filtered list
        /// replaces `_layouts._qualifiedLayouts`, which `getQualifiedLayouts` then copies to the
        /// slide.
        /// </summary>
        private void getQualifiedCopyLayouts(Pr_Slide slide)
        {
            List<Pr_SlideObject> slideObjects = new List<Pr_SlideObject>();
            foreach (Pr_SlideObject sObj in slide._pObjects)
            {
                if (sObj._type == ObjectType.HEADING || sObj._type == ObjectType.TEXTBOX)
                    slideObjects.Add(sObj);
            }
            _layouts.computeQualifiedLayouts(slideObjects, _scheme._pickedLayoutStyleID, _scheme._layoutStyles, _scheme._pickedSchemeData._headerFontName, _scheme._pickedSchemeData._bodyFontName, true);
            List<DeC_LayoutData> newList = new List<DeC_LayoutData>();
            foreach (DeC_LayoutData item in _layouts._qualifiedLayouts)
            {
                bool hasOtherObjects = false;
                foreach (DeTa_LayoutObject layoutObj in item.Objects)
			    {
			        if (layoutObj.Type != ObjectType.HEADING && layoutObj.Type != ObjectType.TEXTBOX)
                    {
                        hasOtherObjects = true;
                        break;
                    }
			    }
                if (!hasOtherObjects)
                {
                    newList.Add(item);
                }
            }
            _layouts._qualifiedLayouts = newList;
        }
        
        /// <summary>
        /// Matches the slide's own images against the qualified layouts, asking for all of them in
        /// one design. When nothing matches, it adds a placeholder `PICTURE` object and
        /// requalifies. If layouts then qualify, it builds one `SIDE` design with all original
        /// images in the first such layout. As a last resort it builds a layout-less `SIDE` design
        /// holding them.
        /// </summary>
        private void createOriginalDesignLists(Pr_Slide slide, List<DeC_ScoredImage> origImages)
        {
            List<DeC_SlideDesignMatch> imagesFound = _match.matchSideImages(origImages, slide._designInfo._qualifiedLayouts, origImages.Count, slide._slideIndex, true);

            // Stored before the fallback branch, because the fallback designs copy their image
            // lists from it.
            slide._designInfo._allOriginalImages = origImages;

            if (imagesFound == null || imagesFound.Count == 0)
            {
                // no qualified layouts meaning most images are pics
                slide._pObjects.Add(new Pr_SlideObject(ObjectType.PICTURE));
                // Recomputes qualification with the placeholder present; this also overwrites the
                // slide's qualified-layout lists.
                getQualifiedLayouts(slide);
                if (slide._designInfo._qualifiedLayouts.Count > 0)
                {
                    slide._designInfo._originalImageDesigns = new List<DeC_SlideDesignMatch>();
                    DeC_SlideDesignMatch slideDesignMatch = new DeC_SlideDesignMatch()
                    {
                        _images = new List<DeC_ScoredImage>(slide._designInfo._allOriginalImages),
                        _pictureState = PictureState.SIDE,
                        _layout = slide._designInfo._qualifiedLayouts[0]// "qualified" = same number of source images && target images.
                    };
                    slide._designInfo._originalImageDesigns.Add(slideDesignMatch);
                }

                //Do the same without SIDE to see if layouts can contain all images
                slide._pObjects.RemoveAt(slide._pObjects.Count - 1);
                // The placeholder was appended last, so removing the final element takes it back
                // out. Requalifying restores the layout lists that later steps read for the
                // slide's real objects.
                getQualifiedLayouts(slide);

                // Also true when the placeholder pass found no layout, so the slide always leaves
                // this branch with at least one original design.
                if (slide._designInfo._originalImageDesigns == null || slide._designInfo._originalImageDesigns.Count == 0)
                {
                    // Layout could not work so display images as bullets instead.
                    slide._designInfo._originalImageDesigns = new List<DeC_SlideDesignMatch>();
                    DeC_SlideDesignMatch slideDesignMatch = new DeC_SlideDesignMatch()
                    {
                        _images = new List<DeC_ScoredImage>(slide._designInfo._allOriginalImages),
                        _pictureState = PictureState.SIDE
                    };
                    slide._designInfo._originalImageDesigns.Add(slideDesignMatch);
                }
            }
            else
            {
                slide._designInfo._originalImageDesigns = imagesFound;
            }
        }

        /// <summary>
        /// Builds the bullet-image, side-image and no-image design lists from the current qualified
        /// layouts, stores them with the image pools on the slide, and merges them with
        /// `createRedesignSlideList`. The images of the first bullet design become the slide's
        /// default bullet images in the GUI.
        /// </summary>
        private void createDesignLists(Pr_Slide slide, int numOfSideImagesInSlide, List<DeC_ScoredImage> sideImages, List<List<DeC_ScoredImage>> bulletImages, List<DeC_ScoredImage> imagesForUserSelection)
        {
            List<DeC_SlideDesignMatch> bulletImagesFound = _match.matchBulletImages(bulletImages, _layouts._qualifiedLayouts,                   slide._slideIndex,    _imGroups);
            List<DeC_SlideDesignMatch> sideImagesFound   = _match.matchSideImages(sideImages, _layouts._qualifiedLayouts,  numOfSideImagesInSlide,     slide._slideIndex, false);
            List<DeC_SlideDesignMatch> noImagesFound     = _match.matchNoImages(_layouts._qualifiedLayouts, slide._slideIndex);

            slide._designInfo._allBulletImages = bulletImages;
            slide._designInfo._allSideImages = imagesForUserSelection;
            slide._designInfo._bulletImageDesigns = bulletImagesFound;
            slide._designInfo._sideImageDesigns = sideImagesFound;
            slide._designInfo._noImageDesigns = noImagesFound;

            createRedesignSlideList(slide);
            if (slide._designInfo._bulletImageDesigns != null && slide._designInfo._bulletImageDesigns.Count > 0)
            {
                foreach (DeC_ScoredImage image in slide._designInfo._bulletImageDesigns[0]._images)
                {
                    GUIparams._defaultBulletImages[slide._slideIndex - 1].Add(image._imageData._path + image._imageData._filename);
                }
            }
        }

        /// <summary>
        /// Fills an empty side-image design list from the merged copy list, keeping only `SIDE`
        /// designs. A non-empty list is left as it is.
        /// </summary>
        public static void createPicturesDesignsList(Pr_Slide slide)
        {
            if (slide._designInfo._sideImageDesigns.Count == 0)
            {
                foreach (DeC_SlideDesignMatch item in slide._designInfo._newDesignsCopy)
                {
                    if (item._pictureState == PictureState.SIDE)
                    {
                        slide._designInfo._sideImageDesigns.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Counts merged designs of one picture state; `DONTCARE` returns the full count, including
        /// an unselected placeholder design if one was inserted.
        /// </summary>
        public static int numDesigns(Pr_Slide slide, PictureState type)
        {
            int ret = 0;
            if (type == PictureState.DONTCARE)
                return slide._designInfo._newDesignsCopy.Count;

            foreach (DeC_SlideDesignMatch item in slide._designInfo._newDesignsCopy)
            {
                if (item._pictureState == type)
                {
                    ret++;
                }
            }
            return ret;
        }

        /// <summary>
        /// Same as `createPicturesDesignsList` but for `MANY` (image-list) designs.
        /// </summary>
        public static void createImagelistDesignList(Pr_Slide slide)
        {
            if (slide._designInfo._bulletImageDesigns.Count == 0)
            {
                foreach (DeC_SlideDesignMatch item in slide._designInfo._newDesignsCopy)
                {
                    if (item._pictureState == PictureState.MANY)
                    {
                        slide._designInfo._bulletImageDesigns.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Same as `createPicturesDesignsList` but for `NONE` (no-image) designs.
        /// </summary>
        public static void createNoImageDesignList(Pr_Slide slide)
        {
            if (slide._designInfo._noImageDesigns.Count == 0)
            {
                foreach (DeC_SlideDesignMatch item in slide._designInfo._newDesignsCopy)
                {
                    if (item._pictureState == PictureState.NONE)
                    {
                        slide._designInfo._noImageDesigns.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the ordered list of designs the user steps through. If a copy list already
        /// exists, `_newDesigns` is simply refilled from it. Otherwise original-image designs come
        /// first, followed by a random interleave of bullet, side and no-image designs.
        /// `_newDesigns` and `_newDesignsCopy` are kept in step element by element throughout.
        /// </summary>
        public static void createRedesignSlideList(Pr_Slide slide)
        {
            slide._designInfo._newDesigns = new List<DeC_SlideDesignMatch>();
            if (slide._designInfo._newDesignsCopy != null)
            {
                slide._designInfo._newDesigns.AddRange(slide._designInfo._newDesignsCopy);
                return;
            }
            slide._designInfo._newDesignsCopy = new List<DeC_SlideDesignMatch>();
            int bPos = 0;
            int sPos = 0;
            int nPos = 0;
            Random random = new Random();
            if (slide._designInfo._originalImageDesigns != null)
            {
                slide._designInfo._newDesigns.AddRange(slide._designInfo._originalImageDesigns);
                slide._designInfo._newDesignsCopy.AddRange(slide._designInfo._originalImageDesigns);
            }
            // Each pass draws 0–9. 0–4 takes the next bullet design, 5–8 the next side design, and
            // 9 the next no-image design. About 50%, 40% and 10% of picks go to each. A draw that
            // lands on an exhausted kind adds nothing, and the loop runs until all three lists are
            // used up.
            while (bPos < slide._designInfo._bulletImageDesigns.Count || sPos < slide._designInfo._sideImageDesigns.Count || nPos < slide._designInfo._noImageDesigns.Count)
            {
                bool remark = false;
                int randomNumber = random.Next(10);
                // On the first slide, a no-image design whose layout is a title slide is taken
                // before any random choice, so title layouts move to the front.
                if (slide._slideIndex == 1 && !remark && nPos < slide._designInfo._noImageDesigns.Count && slide._designInfo._noImageDesigns[nPos]._layout.isTitleSlide())
                {
                    slide._designInfo._newDesigns.Add(slide._designInfo._noImageDesigns[nPos]);
                    slide._designInfo._newDesignsCopy.Add(slide._designInfo._noImageDesigns[nPos++]);
                    remark = true;
                }
                if (!remark && bPos < slide._designInfo._bulletImageDesigns.Count && randomNumber < 5)
                {
                    slide._designInfo._newDesigns.Add(slide._designInfo._bulletImageDesigns[bPos]);
                    slide._designInfo._newDesignsCopy.Add(slide._designInfo._bulletImageDesigns[bPos++]);
                    remark = true;
                }
                if (!remark && sPos < slide._designInfo._sideImageDesigns.Count && randomNumber > 4 && randomNumber < 9)
                {
                    slide._designInfo._newDesigns.Add(slide._designInfo._sideImageDesigns[sPos]);
                    slide._designInfo._newDesignsCopy.Add(slide._designInfo._sideImageDesigns[sPos++]);
                    remark = true;
                }
                if (!remark && nPos < slide._designInfo._noImageDesigns.Count && randomNumber == 9)
                {
                    // A no-image design is taken only once something is already listed, or once
                    // side and bullet designs are exhausted. This keeps a no-image design from
                    // leading the list while image designs remain; the second condition ensures
                    // the loop can still finish.
                    if (slide._designInfo._newDesigns.Count > 0 || (sPos >= slide._designInfo._sideImageDesigns.Count && bPos >= slide._designInfo._bulletImageDesigns.Count))
                    {
                        slide._designInfo._newDesigns.Add(slide._designInfo._noImageDesigns[nPos]);
                        slide._designInfo._newDesignsCopy.Add(slide._designInfo._noImageDesigns[nPos++]);
                        remark = true;
                    }
                }
            }

            // In re-enhance mode, slides the user did not select get a placeholder `UNSELECTED`
            // design at the front, which leaves the slide as it was.
            if (CustomTags.reenhancePresentation && !CustomTags._selectedSlides.Contains(slide._slideIndex - 1))
            {
                DeC_SlideDesignMatch item = new DeC_SlideDesignMatch() { _pictureState = PictureState.UNSELECTED };
                slide._designInfo._newDesigns.Insert(0, item);
                slide._designInfo._newDesignsCopy.Insert(0, item);
            }

            // Runs after the placeholder insert, because `clearMultipleDesignRetained` decides its
            // start index based on whether that placeholder is present.
            clearMultipleDesignRetained(slide);
            moveToEndSameDesign(slide);
            createDebugDesignList(slide);
        }

        /// <summary>
        /// In re-enhance mode, the first design that reproduces the slide's existing layout and
        /// images is moved to the end of both lists, so the user is offered something different
        /// first. Only one design is moved. The same index is removed from both lists, which relies
        /// on them being in step.
        /// </summary>
        static void moveToEndSameDesign(Pr_Slide slide)
        {
            if (!CustomTags.reenhancePresentation)
                return;
            if ( slide._designInfo == null || slide._designInfo._newDesigns == null )
                return;
            for (int i = 0; i < slide._designInfo._newDesigns.Count; i++)
            {
                DeC_SlideDesignMatch design = slide._designInfo._newDesigns[i];
                if ( sameDesignAsBefore(slide, design) )
                {
                    slide._designInfo._newDesigns.RemoveAt(i);
                    slide._designInfo._newDesignsCopy.RemoveAt(i);
                    slide._designInfo._newDesigns.Add(design);
                    slide._designInfo._newDesignsCopy.Add(design);
                    return;
                }
            }
        }

        /// <summary>
        /// A design counts as the same as before when its layout id equals the layout id in the
        /// slide's tags. Each of its images must also be either in the slide's picture tags or have
        /// id 0. A design with no images and the matching layout counts as the same.
        /// </summary>
        static bool sameDesignAsBefore(Pr_Slide currentSlide, DeC_SlideDesignMatch design)
        {
            if (design == null || currentSlide == null || currentSlide._slideTags == null || design._layout == null)
                return false;
            DeC_LayoutData layout = design._layout;

            Dictionary<int, PicTags> pictureTags = currentSlide._slideTags.getPictureInfos();

            if ( layout.LayoutID == currentSlide._slideTags.getLayoutID() )
            {
                var allImages = design._images;
                if (allImages == null || allImages.Count == 0)
                    return true;
                
                foreach ( DeC_ScoredImage img  in allImages)
                {
                    if (!pictureTags.ContainsKey(img._imageData._imageID) && img._imageData._imageID != 0)
                        return false;
                }
                return true;
            }
            else
                return false;
           
        }

        /// <summary>
        /// Keeps only one copy-slide (no layout or `_copySlide`) design, the first found from
        /// `firstIndex`, and removes the rest from both lists by reference. For an unselected
        /// re-enhance slide with no real designs, the search starts at index 1. Example:
        /// [UNSELECTED, copyA, copyB] keeps copyA and drops copyB. With a real design present, the
        /// placeholder at index 0 is itself the kept copy design.
        /// </summary>
        static void clearMultipleDesignRetained(Pr_Slide slide)
        {
            int firstIndex = 0;
            bool hasRealDesigns = false;

            if (CustomTags.reenhancePresentation && !CustomTags._selectedSlides.Contains(slide._slideIndex - 1))
            {
                foreach (DeC_SlideDesignMatch item in slide._designInfo._newDesigns)
                {
                    if (item._layout != null && !item._layout._copySlide)
                    {
                        hasRealDesigns = true;
                        break;
                    }
                }
                if (!hasRealDesigns)
                    firstIndex = 1;
            }
            List<DeC_SlideDesignMatch> removeList = new List<DeC_SlideDesignMatch>();
            int firstNoLayout = -1;
            for (int i = firstIndex; i < slide._designInfo._newDesigns.Count; i++)
            {
                if (slide._designInfo._newDesigns[i]._layout == null || slide._designInfo._newDesigns[i]._layout._copySlide == true)
                {
                    if (firstNoLayout == -1)
                        firstNoLayout = i;
                    else
                        removeList.Add(slide._designInfo._newDesigns[i]);
                }
            }
            foreach ( DeC_SlideDesignMatch item in removeList)
            {
                slide._designInfo._newDesigns.Remove(item);
                slide._designInfo._newDesignsCopy.Remove(item);
            }
        }

        /// <summary>
        /// Builds one readable line per merged design for the GUI design list. The line gives the
        /// copy marker, kind, layout name and image file names; unselected placeholders list the
        /// slide's picture tags instead.
        /// </summary>
        static void createDebugDesignList(Pr_Slide slide)
        {
            GUIparams._designList[slide._slideIndex - 1] = new List<string>();
            foreach (DeC_SlideDesignMatch item in slide._designInfo._newDesignsCopy)
            {
                string result = "";
                if (item._pictureState == PictureState.UNSELECTED)
                {
                    result = "(COPY) - SLIDE NOT SELECTED";
                    Dictionary<int, PicTags> pictureTags = slide._slideTags.getPictureInfos();
                    if (pictureTags.Count > 0)
                        result += ", IMAGE IDs :  ";
                    foreach (KeyValuePair<int, PicTags> kvp in pictureTags)
                    {
                        result += kvp + "  ";
                    }
                    GUIparams._designList[slide._slideIndex - 1].Add(result);
                    continue;
                }
                if (item._layout == null || item._layout._copySlide == true)
                    result += "(COPY) ";
                switch (item._pictureState)
                {
                    case PictureState.MANY:
                        result += "IMAGE_LIST:  ";
                        break;
                    case PictureState.SIDE:
                        result += "IMAGES    :  ";
                        break;
                    case PictureState.NONE:
                        result += "NO_IMAGES :  ";
                        break;
                    default:
                        break;
                }
                string layoutName;
                if (item._layout == null)
                {
                    layoutName = "No Layout";
                }
                else layoutName = item._layout.Filename;
                // Pads short layout names to 14 characters so the image names line up. Example:
                // "a.pptx" (6 chars) gets 8 spaces. Longer names are left as they are.
                if (layoutName.Length < 14)
                {
                    layoutName += "                            ".Substring(0, 14 - layoutName.Length);
                }
                result += layoutName;
                if (item._pictureState != PictureState.NONE)
                {
                    result += " - ";
                    foreach (DeC_ScoredImage image in item._images)
                    {
                        result += System.IO.Path.GetFileName(image._imageData._filename) + "  ";
                    }
                }
                GUIparams._designList[slide._slideIndex - 1].Add(result);
            }
        }

        /// <summary>
        /// Looks for bullet images in the text box that `_layouts` marked for bullet images. Noun
        /// hypergroups are tried before verb hypergroups. The first group with at least two
        /// hyponyms to yield a non-null score result wins. Scoring is tried without and then with
        /// inflation. Returns null when there is no text box, no hypergroup, or no group produces a
        /// result.
        /// </summary>
        private List<List<DeC_ScoredImage>> getBulletsImages(int mood, Pr_Slide slide)
        {
            Pr_SlideObject picturesSo = slide.GetObjectByID(_layouts._bulletImagesTextBoxID);
            if (picturesSo == null)
            {
                Log.WriteLine(Log.MsgType.INFORMATION, "Could not find Bullet images for slide. No TextBox assosiate with SmartArt with PicureList");

                return null;
            }
            Pr_TextBox textBox = picturesSo as Pr_TextBox;

            List<AnC_Hypergroup> hypergroups = new List<AnC_Hypergroup>();

            hypergroups.AddRange(textBox._text._analysisInfo._hyperGroupsNouns._hyperGroups);

            hypergroups.AddRange(textBox._text._analysisInfo._hyperGroupsVerbs._hyperGroups);

            if (hypergroups.Count == 0)
            {
                Log.WriteLine(Log.MsgType.INFORMATION, "Could not find Bullet images for slide. No HypernymGroups (verb or nouns).");
                return null;
            }
            
            foreach (AnC_Hypergroup hypergroup in hypergroups)
            {
                // Groups with fewer than two hyponyms are skipped, since a bullet image list needs
                // several related items.
                if (hypergroup._hyponyms.Count >= 2)
                {
                    string hypernyms = "";
                    foreach (string hypernym in hypergroup._hypernyms)
                    {
                        hypernyms += hypernym + ", ";
                    }
                    Log.WriteLine(Log.MsgType.INFORMATION, "Search Bullet Images for Hypernyms: " + hypernyms);
                    List<List<string>> hyponyms = hypergroupToHyponymList(hypergroup);
                    List<List<DeC_ScoredImage>> imagesFound = _images.GetBullets(hyponyms, hypergroup._pos);
                    List<List<DeC_ScoredImage>> result = null;
                    if (imagesFound != null)
                    {
                        Log.WriteLine("BulletImages - Trying keywords NORMAL");
                        result = _images.CalculateBulletScore(imagesFound, slide._analysisInfo._keywordHistogram, mood, false);
                        if (result == null)
                        {
                            Log.WriteLine("BulletImages - Trying keywords INFLATE");
                            result = _images.CalculateBulletScore(imagesFound, slide._analysisInfo._keywordHistogram, mood, true);
                        }
                    }
                    if (result != null)
                    {
                        Log.WriteLine("BulletImages - FOUND");
                        return result;
                    }
                }
            }
            Log.WriteLine("BulletImages - Found NOTHING");
            return null;
        }

        /// <summary>
        /// Runs three widening searches: slide keywords alone, keywords plus filtered hypernyms,
        /// and those plus keywords shared across the presentation. The first non-null result is
        /// returned as the primary choice. Every result, plus an inflated pass over the widest
        /// search, is merged into `imagesForUser` with `foundImageIDs` dropping repeats. Example:
        /// if the keyword pass returns null and the hypernym pass returns [A,B], [A,B] is returned.
        /// </summary>
        private List<DeC_ScoredImage> getSideImages(AnC_KeywordHistogram wordHistogram, AnC_KeywordHistogram hyperHistogram, Pr_Presentation presentation, int mood, out List<DeC_ScoredImage> imagesForUser)
        {
            imagesForUser = new List<DeC_ScoredImage>();
            HashSet<int> foundImageIDs = new HashSet<int>();
            if (wordHistogram == null || wordHistogram.getKeywords().Count == 0)
            {
                Log.WriteLine(Log.MsgType.INFORMATION, "Could not find Side images for slide. No Histogram.");
                return null;
            }
            AnC_KeywordHistogram keywordsPlusHypernyms;
            AnC_KeywordHistogram filteredHypernyms;

            List<DeC_ScoredImage> imagesFoundKeywords = _images.GetSide(wordHistogram, _scheme._pickedSchemeData._background);
            List<DeC_ScoredImage> imagesFoundHypernyms = null;
            List<DeC_ScoredImage> imagesFoundPresentation = null;

            List<DeC_ScoredImage> results = null;
            List<DeC_ScoredImage> resultFoundKeywordsNormal = null;
            
            // KEYWORDS
            if (imagesFoundKeywords != null)
            {
                Log.WriteLine("SideImages - Trying KEYWORDS NORMAL");
                // Scoring with the final argument false is the normal pass; the later call with
                // true is the inflated one.
                resultFoundKeywordsNormal = _images.CalculateSideScore(imagesFoundKeywords, wordHistogram, mood, false);
                if(resultFoundKeywordsNormal!=null)
                {
                    imagesForUser.AddRange(resultFoundKeywordsNormal);
                    foreach (DeC_ScoredImage item in resultFoundKeywordsNormal)
                    {
                        foundImageIDs.Add(item._imageData._imageID);
                    }
                }
            }

            // KEYWORDS + HYPERNYMS
            Log.WriteLine("SideImages - Trying HYPERS NORMAL");
            // Cloned so that adding hypernyms does not change the slide's own keyword histogram.
            keywordsPlusHypernyms = wordHistogram.clone();
            keywordsPlusHypernyms.addHistogram(hyperHistogram);
            filteredHypernyms = filterHypernyms(keywordsPlusHypernyms, wordHistogram);
            imagesFoundHypernyms = _images.GetSide(filteredHypernyms, _scheme._pickedSchemeData._background);
            results = _images.CalculateSideScore(imagesFoundHypernyms, filteredHypernyms, mood, false);
            // Only fills the primary result if the keyword pass gave none; later passes still add
            // their new images to the user list.
            if (resultFoundKeywordsNormal == null)
            {
                resultFoundKeywordsNormal = results;
            }
            if (results != null)
            {
                foreach (DeC_ScoredImage item in results)
                {
                    if (!foundImageIDs.Contains(item._imageData._imageID))
                    {
                        foundImageIDs.Add(item._imageData._imageID);
                        imagesForUser.Add(item);
                    }
                }
            }

            // KEYWORDS + HYPERNYMS + PRESENTATIONKEYWORDS
            Log.WriteLine("SideImages - Trying HYPERS and KEYWORDS FROM THE ENTIRE PRESENTATION");
            // The shared presentation keywords are cloned before the filtered hypernyms are added,
            // so the histogram returned by `filterPresentationKeywords` stays unchanged.
            AnC_KeywordHistogram presentationWords = filterPresentationKeywords(presentation).clone();
            keywordsPlusHypernyms = wordHistogram.clone();
            keywordsPlusHypernyms.addHistogram(hyperHistogram);
            filteredHypernyms = filterHypernyms(keywordsPlusHypernyms, wordHistogram);
            presentationWords.addHistogram(filteredHypernyms);
            imagesFoundPresentation = _images.GetSide(presentationWords, _scheme._pickedSchemeData._background);

            results = _images.CalculateSideScore(imagesFoundPresentation, presentationWords, mood, false);
            if (resultFoundKeywordsNormal == null)
            {
                resultFoundKeywordsNormal = results;
            }

            if (results != null)
            {
                foreach (DeC_ScoredImage item in results)
                {
                    if (!foundImageIDs.Contains(item._imageData._imageID))
                    {
                        foundImageIDs.Add(item._imageData._imageID);
                        imagesForUser.Add(item);
                    }
                }
            }

            // KEYWORDS + HYPERNYMS + PRESENTATIONKEYWORDS INFLATE
            List<DeC_ScoredImage> resultsInflate = _images.CalculateSideScore(imagesFoundPresentation, presentationWords, mood, true);

            if (resultsInflate != null)
            {
                foreach (DeC_ScoredImage item in resultsInflate)
                {
                    if (!foundImageIDs.Contains(item._imageData._imageID))
                    {
                        foundImageIDs.Add(item._imageData._imageID);
                        imagesForUser.Add(item);
                    }
                }
            }

            if (resultFoundKeywordsNormal == null)
            {
                Log.WriteLine("SideImages - Found NOTHING");
                return null;
            }
            Log.WriteLine("SideImages - FOUND");
            return resultFoundKeywordsNormal;
        }

        /// <summary>
        /// Keeps presentation keywords that occur in at least two slides. Each kept grade is scaled
        /// by the fraction of slides containing the keyword. Example: found in 4 of 10 slides, a
        /// grade of 50 becomes 20. Keywords found in only one slide are left out.
        /// </summary>
        private AnC_KeywordHistogram filterPresentationKeywords(Pr_Presentation presentation)
        {
            AnC_KeywordHistogram ret = new AnC_KeywordHistogram();
            AnC_KeywordHistogram source = presentation._analysisInfo._keywordHistogram;
            foreach (WordPosVal<int> keyword in source.getKeywords())
            {
                int count = presentation._pSlides.FindAll(p => p._analysisInfo._keywordHistogram.hasKeyword(keyword._word, keyword._pos)).Count;
                if (count >= 2)
                {
                    WordStat value;
                    source.TryGetValue(keyword._word, keyword._pos, out value);
                    float numSlides = (float)presentation._pSlides.Count;
                    value.grade *= count / numSlides;
                    ret.addKeyword(keyword._word, keyword._pos, value);
                }
            }
            return ret;
        }

        /// <summary>
        /// Keeps an entry if more than one origin word led to it, or if it is itself a slide
        /// keyword. Example: a hypernym reached from two different nouns is kept; one reached from
        /// a single noun is kept only if that word is also in `wordHistogram`.
        /// </summary>
        private AnC_KeywordHistogram filterHypernyms(AnC_KeywordHistogram histogram, AnC_KeywordHistogram wordHistogram)
        {
            AnC_KeywordHistogram ret = new AnC_KeywordHistogram();
            foreach (WordPosVal<int> word in histogram.getKeywords())
            {
                WordStat val;
                histogram.TryGetValue(word._word, word._pos, out val);
                if (val.origins.Count > 1 || wordHistogram.hasKeyword(word._word, word._pos))
                {
                    ret.addKeyword(word._word, word._pos, val);
                }
            }
            return ret;
        }

        /// <summary>
        /// Copies the outer list only; each inner hyponym list is the same object as in the group.
        /// </summary>
        private List<List<string>> hypergroupToHyponymList(AnC_Hypergroup group)
        {
            List<List<string>> result = new List<List<string>>();
            foreach (List<string> item in group._hyponyms)
            {
                result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Writes the chosen design into the slide. A null layout means the slide is copied, so
        /// only the layout is cleared. Otherwise the layout file is queued for download. A
        /// many-picture SmartArt gets all images. Each `PICTURE` slot gets the next image in order
        /// until the images run out.
        /// </summary>
        private void updateDesignInfo(Pr_Slide slide, DeC_SlideDesignMatch result)
        {
            if (result._layout == null)
            {
                Log.WriteLine("Copying slide #" + slide._slideIndex);
                slide._designInfo._layout = null;//copyslide
                return;
            }

            slide._designInfo._layout = result._layout;
            _filesToDownload.Add(result._layout.Path + result._layout.Filename);
            int currImageIndex = 0;
            foreach (DeTa_LayoutObject obj in slide._designInfo._layout.Objects)
            {
                if (obj.Type == ObjectType.SMARTART)
                {
                    DeTa_SmartArt da = obj as DeTa_SmartArt;
                    if (da != null && da.PictureType == DeTa_SmartArt.SmartArtPicType.MANY)
                    {
                        da.PictureList = getPictures(result._images);
                    }
                }
                if (obj.Type == ObjectType.PICTURE)
                {
                    DeTa_Picture dp = obj as DeTa_Picture;
                    if (dp != null && result._images != null && result._images.Count > currImageIndex)
                    {
                        int imageID = result._images[currImageIndex]._imageData._imageID;
                        string fullName = result._images[currImageIndex]._imageData._path + result._images[currImageIndex]._imageData._filename;
                        float width = result._images[currImageIndex]._imageData._size._width;
                        float height = result._images[currImageIndex]._imageData._size._height;
                        // A stored size under one pixel in either dimension is taken as unknown,
                        // and the size is looked up by filename in the image database; that lookup
                        // yields zeros if no entry matches.
                        if (width < 1 || height < 1)
                        {
                            getPictureSize(result._images[currImageIndex]._imageData._filename, out width, out height);
                        }
                        dp._picture = new De_Picture(imageID, fullName, width, height, result._images[currImageIndex]._imageData._cutout);

                        // Derives the resized image's filename for the layout slot with the final
                        // argument false; that file is queued for download unless its name starts
                        // with the original-image prefix.
                        string resultPath = ImageManipulator.picSizeToFilename(fullName, dp._width, dp._height, dp._picture._width, dp._picture._height, false); //destinattion image size not yet defined during design phase.

                        if ( ! Path.GetFileName(resultPath).StartsWith(EngineSettings._originalImageFilePrefix ) )
                        {
                            _filesToDownload.Add(resultPath);
                        }


                        
                        // The picture kept in the layout uses the filename derived with the final
                        // argument true, replacing the one built just above.
                        string resultPathCut = ImageManipulator.picSizeToFilename(fullName, dp._width, dp._height, dp._picture._width, dp._picture._height, true); 
                        dp._picture = new De_Picture(imageID, resultPathCut, width, height, result._images[currImageIndex]._imageData._cutout);

                        currImageIndex++;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the size of the first database image whose filename (without path) equals
        /// `filename`, or false with both sizes zero when none does.
        /// </summary>
        private bool getPictureSize(string filename, out float width, out float height)
        {
            foreach (DeC_ImageData item in _database._imagesList)
            {
                if (item._filename == filename)
                {
                    width = item._size._width;
                    height = item._size._height;
                    return true;
                }
            }
            width = 0;
            height = 0;
            return false;
        }

        /// <summary>
        /// Returns the first layout object whose `MatchSlideObjectID` equals `slideObjID`, or null
        /// when none does.
        /// </summary>
        private DeTa_LayoutObject FindLayoutObject(DeC_LayoutData layout, int slideObjID)
        {
            foreach (DeTa_LayoutObject obj in layout.Objects)
            {
                if (obj.MatchSlideObjectID == slideObjID)
                    return obj;
            }
            return null;
        }

        /// <summary>
        /// Builds a picture for every scored image with its stored size and queues each image's
        /// full path for download.
        /// </summary>
        private List<De_Picture> getPictures(List<DeC_ScoredImage> Images)
        {
            List<De_Picture> Pictures = new List<De_Picture>();
            foreach (DeC_ScoredImage color in Images)
            {
                Pictures.Add(new De_Picture(color._imageData._imageID, color._imageData._path + color._imageData._filename,
                    color._imageData._size._width, color._imageData._size._height, color._imageData._cutout));
                _filesToDownload.Add(color._imageData._path + color._imageData._filename);
            }
            return Pictures;
        }

        /// <summary>
        /// Releases memory held by the image searcher; the other helpers are left untouched.
        /// </summary>
        public void freeMemory()
        {
            if (_images != null)
            {
                _images.freeMemory();
            }
        }
    }
}
