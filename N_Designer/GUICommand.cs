/*
 * Turns the button last pushed in the GUI, read from the shared GUIparams, into the design to
 * apply to one slide. perform dispatches on that button to a handler. Most handlers take a
 * candidate from the slide's design lists (_newDesigns, _sideImageDesigns, _bulletImageDesigns,
 * _noImageDesigns) and remove it from the other lists so it is not offered again. Most then
 * rebuild the slide's entry in _alternativeLayouts through getAlternativeLayouts, and
 * redesignLayout later reads that entry to cycle layouts. Only getAlternativeLayouts grows the
 * outer per-slide lists; other methods index them at slide index minus one, so that entry must
 * already exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace N_Designer
{
  /// <summary>
  /// Holds per-slide alternative-layout state between button presses, so one instance must serve
  /// every call for a presentation for layout cycling to continue.
  /// </summary>
  public class GUICommand
  {
    /// <summary>
    /// Per slide, at index _slideIndex - 1, the alternative designs still waiting to be offered;
    /// redesignLayout consumes them from the front.
    /// </summary>
    public List<List<N_Design.DeC_SlideDesignMatch>> _alternativeLayouts;
    /// <summary>
    /// Unconsumed copy of each per-slide list, used by redesignLayout to refill _alternativeLayouts
    /// when it runs empty so the same alternatives cycle again.
    /// </summary>
    public List<List<N_Design.DeC_SlideDesignMatch>> _alternativeLayoutsCopy;

    /// <summary>
    /// Searched by getImageParams when a replacement file is not among the slide's own images.
    /// </summary>
    N_Database.Database _database;

    public GUICommand(N_Database.Database database)
    {
      _alternativeLayouts = new List<List<N_Design.DeC_SlideDesignMatch>>();
      _alternativeLayoutsCopy = new List<List<N_Design.DeC_SlideDesignMatch>>();
      _database = database;
    }

    /// <summary>
    /// Returns null when the pushed button has no case in the switch, or when the chosen handler
    /// finds nothing, for example redesignLayout with no alternatives left.
    /// </summary>
    public N_Design.DeC_SlideDesignMatch perform(N_Presentation.Pr_Slide slide, N_Presentation.Pr_Presentation presentation)
    {

      N_Design.DeC_SlideDesignMatch newDesign = null;

      // The button is read from global GUI state, so it must be set before perform is called.
      switch (N_EngineGlobals.GUIparams._pushedButton)
      {
        case N_EngineGlobals.Buttons.COPY:
          newDesign = copyOriginal(slide);
          break;
        case N_EngineGlobals.Buttons.undo:
          newDesign = undo(slide);
          break;
        case N_EngineGlobals.Buttons.redo:
          newDesign = redo(slide);
          break;
        case N_EngineGlobals.Buttons.REDESIGN_PICTURES:
          newDesign = redesignPictures(slide);
          break;
        case N_EngineGlobals.Buttons.REDESIGN_PICTURE_LIST:
          newDesign = redesignPictureList(slide);
          break;
        case N_EngineGlobals.Buttons.REDESIGN_NO_PICTURES:
          newDesign = redesignNoPictures(slide);
          break;
        case N_EngineGlobals.Buttons.REDESIGN_LAYOUT:
          newDesign = redesignLayout(slide);
          break;
        case N_EngineGlobals.Buttons.CHOOSE_PICTURES:
          newDesign = choosePictures(slide);
          break;
        case N_EngineGlobals.Buttons.CHOOSE_PICTURES_FROM_DISK:
          newDesign = choosePictureFromDisk(slide);
          break;
        case N_EngineGlobals.Buttons.REDESIGN_SLIDE:
          newDesign = redesignSlide(slide, presentation);
          break;
        case N_EngineGlobals.Buttons.DEBUG_CHOOSE_DESIGN:
          newDesign = debugSelectDesign(slide);
          break;
        // These buttons do not pick a new layout: they return a fresh match object carrying the
        // current design's images, layout, picture state and user-copy mode, so other settings can
        // be applied without altering the stored current design; the new object refers to the same
        // image list, not a copy.
        case N_EngineGlobals.Buttons.choosePictures:
        case N_EngineGlobals.Buttons.copyOriginalWithAnimation:
        case N_EngineGlobals.Buttons.removeOrder:
        case N_EngineGlobals.Buttons.changeBalance:
        case N_EngineGlobals.Buttons.chooseLayout:
        case N_EngineGlobals.Buttons.CHOOSE_THEME:
        case N_EngineGlobals.Buttons.CHOOSE_TRANSITION:
          N_Design.DeC_SlideDesignMatch tempDesign = slide._designInfo._currentDesign;
          if (tempDesign == null)
          {
            // With no current design yet, a blank match is returned.
            newDesign = new N_Design.DeC_SlideDesignMatch();
          }
          else
          {
            newDesign = new N_Design.DeC_SlideDesignMatch
            {
              _images = tempDesign._images,
              _layout = tempDesign._layout,
              _pictureState = tempDesign._pictureState,
              _userCopy = tempDesign._userCopy,
            };
          }
          break;
        // Same carry-over as above, with _retainColors also set; with no current design only
        // _retainColors is set.
        case N_EngineGlobals.Buttons.RETAIN_COLORS:
          {
            N_Design.DeC_SlideDesignMatch tempDesign2 = slide._designInfo._currentDesign;
            if (tempDesign2 == null)
            {
              newDesign = new N_Design.DeC_SlideDesignMatch
              {
                _retainColors = true
              };
            }
            else
            {
              newDesign = new N_Design.DeC_SlideDesignMatch
              {
                _images = tempDesign2._images,
                _layout = tempDesign2._layout,
                _pictureState = tempDesign2._pictureState,
                _userCopy = tempDesign2._userCopy,
                _retainColors = true
              };
            }

            break;
          }

      } //end switch

      // For every button except undo and redo, a non-null result is flagged to suppress animation
      // when the slide's index is in _removeAnimations. Undo and redo instead toggle the slide's
      // membership in that collection, even when the result is null: if slide 3 is listed it is
      // removed, otherwise it is added.
      if (N_EngineGlobals.GUIparams._pushedButton != N_EngineGlobals.Buttons.undo && N_EngineGlobals.GUIparams._pushedButton != N_EngineGlobals.Buttons.redo &&
          newDesign != null)
      {
        newDesign._suppressAnimation = N_EngineGlobals.GUIparams._removeAnimations.Contains(slide._slideIndex);
      }
      else if (N_EngineGlobals.GUIparams._pushedButton == N_EngineGlobals.Buttons.undo || N_EngineGlobals.GUIparams._pushedButton == N_EngineGlobals.Buttons.redo)
      {

        if (N_EngineGlobals.GUIparams._removeAnimations.Contains(slide._slideIndex))
          N_EngineGlobals.GUIparams._removeAnimations.Remove(slide._slideIndex);
        else
          N_EngineGlobals.GUIparams._removeAnimations.Add(slide._slideIndex);

      }
      return newDesign;

    } //end perform


    /// <summary>
    /// Returns the _newDesignsCopy entry at the index the GUI stored in _selectedDesignIndex,
    /// without removing anything or rebuilding alternatives.
    /// </summary>
    private N_Design.DeC_SlideDesignMatch debugSelectDesign(N_Presentation.Pr_Slide slide)
    {
      return slide._designInfo._newDesignsCopy[N_EngineGlobals.GUIparams._selectedDesignIndex];
    }

    /// <summary>
    /// The top of _undoDesigns is treated as the design on screen and moved to _redoDesigns; the
    /// entry beneath it is popped and returned. This pops twice, so the stack must hold at least
    /// two designs, and the returned design is not pushed back here.
    /// </summary>
    private N_Design.DeC_SlideDesignMatch undo(N_Presentation.Pr_Slide slide)
    {
      N_Design.De_Slide curDesign = slide._designInfo;
      curDesign._redoDesigns.Push(curDesign._undoDesigns.Pop());
      N_Design.DeC_SlideDesignMatch design = curDesign._undoDesigns.Pop();
      getAlternativeLayouts(slide, design);
      return design;
    }

    /// <summary>
    /// Pops the latest entry of _redoDesigns and returns it; nothing is pushed onto _undoDesigns
    /// here.
    /// </summary>
    private N_Design.DeC_SlideDesignMatch redo(N_Presentation.Pr_Slide slide)
    {
      N_Design.De_Slide curDesign = slide._designInfo;
      N_Design.DeC_SlideDesignMatch design = curDesign._redoDesigns.Pop();
      getAlternativeLayouts(slide, design);
      return design;
    }

    /// <summary>
    /// Restores the slide's original images with no layout. The user-copy mode is ORIG_TEMPLATE
    /// when _copyOriginalSlideTemplate is set and ENHANCE_TEMPLATE otherwise. The picture state is
    /// SetPicturesToGivenLocation when at least one original image exists, and RemovePictures when
    /// that list is null or empty.
    /// </summary>
    private N_Design.DeC_SlideDesignMatch copyOriginal(N_Presentation.Pr_Slide slide)
    {
      N_Design.DeC_SlideDesignMatch newDesign = new N_Design.DeC_SlideDesignMatch
      {
        _layout = null,
        _userCopy = N_EngineGlobals.GUIparams._copyOriginalSlideTemplate ?
                      N_Design.UserCopy.ORIG_TEMPLATE : N_Design.UserCopy.ENHANCE_TEMPLATE,
        _images = slide._designInfo._allOriginalImages,
        _pictureState = ((slide._designInfo._allOriginalImages != null) && (slide._designInfo._allOriginalImages.Count > 0)) ?
          N_EngineGlobals.PictureState.SetPicturesToGivenLocation : N_EngineGlobals.PictureState.RemovePictures
      };

      // With match._layout null, every same-image design that has a layout survives the filtering
      // in getAlternativeLayouts, apart from duplicate layout file names.
      getAlternativeLayouts(slide, newDesign);
      return newDesign;
    }

    /// <summary>
    /// Takes the next side-image design, building the list through DesignPresentation only when it
    /// is empty. The design is removed from that list and from _newDesigns so the next press yields
    /// a different one.
    /// </summary>
    private N_Design.DeC_SlideDesignMatch redesignPictures(N_Presentation.Pr_Slide slide)
    {

      if (slide._designInfo._sideImageDesigns.Count == 0)
      {
        DesignPresentation.createPicturesDesignsList(slide);
      }
      N_Design.DeC_SlideDesignMatch currentDesign = null;
      // Candidates are consumed in list order, front first.
      currentDesign = slide._designInfo._sideImageDesigns[0];
      slide._designInfo._sideImageDesigns.RemoveAt(0);
      slide._designInfo._newDesigns.Remove(currentDesign);

      getAlternativeLayouts(slide, currentDesign);

      return currentDesign;
    }

    /// <summary>
    /// Same scheme as redesignPictures, but over the bullet image-list designs.
    /// </summary>
    private N_Design.DeC_SlideDesignMatch redesignPictureList(N_Presentation.Pr_Slide slide)
    {
      if (slide._designInfo._bulletImageDesigns.Count == 0)
        DesignPresentation.createImagelistDesignList(slide);
      N_Design.DeC_SlideDesignMatch currentDesign = null;
      currentDesign = slide._designInfo._bulletImageDesigns[0];
      slide._designInfo._bulletImageDesigns.RemoveAt(0);
      slide._designInfo._newDesigns.Remove(currentDesign);
      getAlternativeLayouts(slide, currentDesign);
      return currentDesign;
    }

    /// <summary>
    /// Same scheme as redesignPictures, but over the designs without pictures.
    /// </summary>
    private N_Design.DeC_SlideDesignMatch redesignNoPictures(N_Presentation.Pr_Slide slide)
    {
      if (slide._designInfo._noImageDesigns.Count == 0)
        DesignPresentation.createNoImageDesignList(slide);
      N_Design.DeC_SlideDesignMatch currentDesign = null;
      currentDesign = slide._designInfo._noImageDesigns[0];
      slide._designInfo._noImageDesigns.RemoveAt(0);
      slide._designInfo._newDesigns.Remove(currentDesign);
      getAlternativeLayouts(slide, currentDesign);
      return currentDesign;
    }

    /// <summary>
    /// Picks from _newDesigns the candidate chosen by getChosenDesignIdx, which prefers images not
    /// already shown on other slides. The pick is removed from _newDesigns and from all three typed
    /// lists by reference. If _newDesigns is still empty after createRedesignSlideList,
    /// currentDesign stays null.
    /// </summary>
    public N_Design.DeC_SlideDesignMatch redesignSlide(N_Presentation.Pr_Slide slide, N_Presentation.Pr_Presentation presentation)
    {

      if (slide._designInfo._newDesigns.Count == 0)
      {
        DesignPresentation.createRedesignSlideList(slide);
      }
      N_Design.DeC_SlideDesignMatch currentDesign = null;

      if (slide._designInfo._newDesigns.Count != 0)
      {
        // The index is always within range here, because getChosenDesignIdx returns either a loop
        // index below the count or 0, and the list is non-empty.
        int i = getChosenDesignIdx(slide, presentation);
        currentDesign = slide._designInfo._newDesigns[i];
        slide._designInfo._newDesigns.RemoveAt(i);
        slide._designInfo._sideImageDesigns.Remove(currentDesign);
        slide._designInfo._bulletImageDesigns.Remove(currentDesign);
        slide._designInfo._noImageDesigns.Remove(currentDesign);
      }
      getAlternativeLayouts(slide, currentDesign);


      return currentDesign;


    }

    /// <summary>
    /// Returns the first index in _newDesigns whose images appear on no other slide's current
    /// design, or 0 when every candidate clashes. It returns 0 at once when the first candidate has
    /// no images, or when its first image's path is empty.
    /// </summary>
    private int getChosenDesignIdx(N_Presentation.Pr_Slide currentSlide, N_Presentation.Pr_Presentation presentation)
    {
      int i = 0;

      if (currentSlide._designInfo._newDesigns[0]._images == null || currentSlide._designInfo._newDesigns[0]._images.Count == 0)
        return 0;

      if (currentSlide._designInfo._newDesigns[0]._images[0]._imageData._path == "")
        return 0;


      // For example, with three candidates where candidate 0 shares image ID 17 with another slide
      // and candidate 1 shares nothing, the loop stops with i = 1.
      for (i = 0; i < currentSlide._designInfo._newDesigns.Count; i++)
      {
        bool alreadyExists = false;
        foreach (N_Presentation.Pr_Slide slide in presentation._pSlides)
        {

          // The slide being redesigned is skipped so its own current images never count as a
          // clash.
          if (slide == currentSlide)
            continue;

          // Slides that show virtual images are checked against the picture tags stored on that
          // slide, keyed by image ID; an ID of 0 never counts as a clash here.
          if (slide._designInfo != null && slide._designInfo._currentDesign != null && slide._designInfo._currentDesign._pictureState == N_EngineGlobals.PictureState.SetVirtualImages)
          {
            Dictionary<int, N_Presentation.PicTags> pictureInfo = slide._slideTags.getPictureInfos();

            if (currentSlide._designInfo._newDesigns[i]._images != null)
              foreach (N_Design.DeC_ScoredImage scoredImage in currentSlide._designInfo._newDesigns[i]._images)
              {
                if (scoredImage._imageData._imageID != 0 && pictureInfo.ContainsKey(scoredImage._imageData._imageID))
                {
                  alreadyExists = true;
                  break;
                }
              }

            if (alreadyExists)
              break;

          }
          else if (slide._designInfo != null && slide._designInfo._currentDesign != null && slide._designInfo._currentDesign._images != null)
          {

            foreach (N_Design.DeC_ScoredImage scoredImage in slide._designInfo._currentDesign._images)
            {

              if (currentSlide._designInfo._newDesigns[i]._images != null)
                foreach (N_Design.DeC_ScoredImage checkScoredImage in currentSlide._designInfo._newDesigns[i]._images)
                {
                  if (scoredImage._imageData._imageID == checkScoredImage._imageData._imageID)
                  {
                    alreadyExists = true;
                    break;
                  }
                }
              if (alreadyExists)
                break;

            }
          }
          if (alreadyExists)
            break;
        }

        // The first candidate that clashes with no slide ends the search, leaving i at its index.
        if (!alreadyExists)
          break;
      }

      // When every candidate clashes, the loop ends with i equal to the count, and the result
      // falls back to 0.
      if (i >= currentSlide._designInfo._newDesigns.Count)
        i = 0;
      return i;
    }

    /// <summary>
    /// Cycles the slide's alternatives: it takes and removes the front entry, and when the list is
    /// empty it refills it from the copy so the cycle restarts. It returns null when the copy is
    /// empty too. The pick is also removed from the four design lists, and the alternatives are not
    /// rebuilt, so the next press continues the same cycle.
    /// </summary>
    private N_Design.DeC_SlideDesignMatch redesignLayout(N_Presentation.Pr_Slide slide)
    {
      // Per-slide lists are stored at slide index minus one; slide 1 uses entry 0.
      int idx = slide._slideIndex - 1;
      if (_alternativeLayouts[idx] == null || _alternativeLayouts[idx].Count < 1)
        if (_alternativeLayoutsCopy[idx] != null && _alternativeLayoutsCopy[idx].Count > 0)
        {
          _alternativeLayouts[idx] = new List<N_Design.DeC_SlideDesignMatch>();
          _alternativeLayouts[idx].AddRange(_alternativeLayoutsCopy[idx]);
        }
        else
          return null;
      N_Design.DeC_SlideDesignMatch match = _alternativeLayouts[idx][0];
      _alternativeLayouts[idx].RemoveAt(0);

      slide._designInfo._noImageDesigns.Remove(match);
      slide._designInfo._sideImageDesigns.Remove(match);
      slide._designInfo._bulletImageDesigns.Remove(match);
      slide._designInfo._newDesigns.Remove(match);

      return match;
    }

    /// <summary>
    /// Searches for a stored design showing the same images as match, in order: no-image,
    /// side-image and bullet designs, then redo and undo history when searchHistory is set. The
    /// first hit wins. removeFlag applies only to the three typed lists; history is always searched
    /// with false, so it is never modified.
    /// </summary>
    public N_Design.DeC_SlideDesignMatch getAnotherLayout(N_Design.De_Slide slideDesign, N_Design.DeC_SlideDesignMatch match, bool removeFlag, bool searchHistory)
    {

      N_Design.DeC_SlideDesignMatch foundMatch; // in case another layout with the same images already exists in the design list
      foundMatch = getDesignSameImages(slideDesign._noImageDesigns, match, removeFlag);
      if (foundMatch != null)
        return foundMatch;

      foundMatch = getDesignSameImages(slideDesign._sideImageDesigns, match, removeFlag);
      if (foundMatch != null)
        return foundMatch;

      foundMatch = getDesignSameImages(slideDesign._bulletImageDesigns, match, removeFlag);
      if (foundMatch != null)
        return foundMatch;


      if (searchHistory)
      {
        foundMatch = getDesignSameImages(slideDesign._redoDesigns, match, false);
        if (foundMatch != null)
          return foundMatch;

        foundMatch = getDesignSameImages(slideDesign._undoDesigns, match, false);
        if (foundMatch != null)
          return foundMatch;
      }
      return null;
    }

    /// <summary>
    /// Returns the first design with the same images, or null; with onlyFirst set the scan stops at
    /// that first hit.
    /// </summary>
    public N_Design.DeC_SlideDesignMatch getDesignSameImages(IEnumerable<N_Design.DeC_SlideDesignMatch> imageLists, N_Design.DeC_SlideDesignMatch images, bool removeFlag)
    {

      List<N_Design.DeC_SlideDesignMatch> tempAlternativeLayout = getDesignsSameImages(imageLists, images, removeFlag, true);
      if (tempAlternativeLayout != null && tempAlternativeLayout.Count > 0)
        return tempAlternativeLayout[0];

      return null;
    }

    /// <summary>
    /// Collects every design with the same images instead of stopping at the first.
    /// </summary>
    public  List<N_Design.DeC_SlideDesignMatch> getDesignsSameImages(IEnumerable<N_Design.DeC_SlideDesignMatch> imageLists,
      N_Design.DeC_SlideDesignMatch images,  bool removeFlag)
    {
      return getDesignsSameImages(imageLists, images, removeFlag, false);
    }

    // get designs which use the same images as "images"

    public List<N_Design.DeC_SlideDesignMatch> getDesignsSameImages(IEnumerable<N_Design.DeC_SlideDesignMatch> imageLists,
      N_Design.DeC_SlideDesignMatch images, bool removeFlag, bool onlyFirst)
    {
      // Two designs count as having the same images when both have none (null or empty), or when
      // both have the same count and an equal _filename at each position. Order matters: [a.jpg,
      // b.jpg] does not match [b.jpg, a.jpg], and the comparison uses Equals, so letter case
      // matters too.
      List<N_Design.DeC_SlideDesignMatch> tempAlternativeLayout = new List<N_Design.DeC_SlideDesignMatch>();

      // A null reference design is treated like one without pictures, so it matches only designs
      // that have no images.
      bool noPictures = ((images == null) ||
                         ((images._images != null) && (images._images.Count == 0)) ||
                          (images._images == null));

      foreach (N_Design.DeC_SlideDesignMatch match in imageLists)
      {
        bool sameImages = true;
        bool matchNoImages = ((match._images != null) && (match._images.Count == 0)) ||
                              (match._images == null);
        if (noPictures == matchNoImages)
        {
          if (!matchNoImages)
          {
            // A count mismatch rules a candidate out before any file name is compared.
            if (match._images.Count != images._images.Count)
              continue;
            for (int i = 0; i < match._images.Count; i++)
            {
              if (!match._images[i]._imageData._filename.Equals(images._images[i]._imageData._filename))
              {  // not the same images
                sameImages = false;
                break;
              }
            }
          }

          if (sameImages)
          {
            N_Design.DeC_SlideDesignMatch foundDesign = match;

            // Removal only happens when the sequence really is a List; other sequences, such as
            // the history stacks, are left untouched even with removeFlag set.
            if (removeFlag)
            {
              if ((imageLists as List<N_Design.DeC_SlideDesignMatch>) != null)
              {
                (imageLists as List<N_Design.DeC_SlideDesignMatch>).Remove(match);
              }

            }

            tempAlternativeLayout.Add(foundDesign);
            if (onlyFirst)
              return tempAlternativeLayout;

          }

        }
      }

      return tempAlternativeLayout;
    }

    /// <summary>
    /// Builds a design from the images the user picked in _replacementImages and finds a layout for
    /// it. The picture state copies the current layout's image type. It falls back to
    /// SetPicturesToGivenLocation when that layout is null, a copy slide or RemovePictures. The
    /// design starts with the slide's current layout and is replaced only when that layout is
    /// unusable.
    /// </summary>
    private N_Design.DeC_SlideDesignMatch choosePictures(N_Presentation.Pr_Slide slide)
    {
      N_Design.DeC_SlideDesignMatch design = new N_Design.DeC_SlideDesignMatch
      {
        _images = new List<N_Design.DeC_ScoredImage>(),
      };

      // we create virtual images with same type as before, and then we decide if to call createVirtualImage  ("setVirtualImages action").
      if ((slide._designInfo._layout != null) && (!slide._designInfo._layout._copySlide) &&
          (slide._designInfo._layout.ImageType != N_EngineGlobals.PictureState.RemovePictures))
        design._pictureState = slide._designInfo._layout.ImageType;
      else
        design._pictureState = N_EngineGlobals.PictureState.SetPicturesToGivenLocation;


      // go over the chosen replacementImages
      foreach (N_EngineGlobals.ReplacementImage replacementImage in N_EngineGlobals.GUIparams._replacementImages)
      {
        // Reuses the stored scored image for this file name when the slide or database already
        // knows it, so existing image data is kept.
        N_Design.DeC_ScoredImage scoredImage = getImageParams(slide, replacementImage._filename);
        if (scoredImage == null)
        {
          // Unknown files get a bare image record whose path is the directory plus a trailing
          // backslash and whose filename is the bare name: dir\a.jpg gives path dir\ and filename
          // a.jpg.
          scoredImage = new N_Design.DeC_ScoredImage
          {
            _imageData = new N_Design.DeC_ImageData
            {
              _path = System.IO.Path.GetDirectoryName(replacementImage._filename) + "\\",
              _filename = System.IO.Path.GetFileName(replacementImage._filename)
            }
          };
        }
        design._images.Add(scoredImage);
      }
      design._layout = slide._designInfo._layout;

      Match tempMatch;
      List<N_Design.DeC_SlideDesignMatch> alternativeLayout;

      // first try to use layout of original slide
      bool suppressMixedMode = false;
      // but handle a problem that can happen when we actually created a layout with a mix of pictures types.
      // the problem is that the matchSideImages below doesn't understand this mix.

      if ((slide._designInfo._layout != null) && (design._layout != null) && (!slide._designInfo._layout._copySlide)
                                              && (!design._layout._copySlide) &&
                                               (slide._designInfo._layout.ImageType == N_EngineGlobals.PictureState.SetPicturesToGivenLocation))
      {
        // Checks whether any picked image's file name already appears in a design of
        // _newDesignsCopy, comparing case-sensitively. When none does, suppressMixedMode is set,
        // and this slide's alternatives are recomputed by Match below instead of by
        // getAlternativeLayouts.
        bool found = false;
        foreach (N_Design.DeC_ScoredImage currentImage in design._images)
        {
          foreach (N_Design.DeC_SlideDesignMatch tempDesign in slide._designInfo._newDesignsCopy)
          {
            if (tempDesign._images != null && tempDesign._images.Any(designImage => designImage._imageData._filename == System.IO.Path.GetFileName(currentImage._imageData._filename)))
            {
              found = true;
            }
            if (found)
              break;
          }
          if (found)
            break;
        }
        suppressMixedMode = !found;
      }
      // try matching now
      if (suppressMixedMode)
      {
        tempMatch = new Match();
        List<N_Design.DeC_SlideDesignMatch> tempAlternativeLayout = tempMatch.matchSideImages(design._images, slide._designInfo._qualifiedLayouts,
                          design._images.Count, slide._slideIndex, false);
        // Both of this slide's lists are replaced by the Match result and left empty when it
        // returns null; the entry at slide index minus one must already exist.
        _alternativeLayouts[slide._slideIndex - 1] = new List<N_Design.DeC_SlideDesignMatch>();
        _alternativeLayoutsCopy[slide._slideIndex - 1] = new List<N_Design.DeC_SlideDesignMatch>();

        if (tempAlternativeLayout != null)
        {
          _alternativeLayouts[slide._slideIndex - 1].AddRange(tempAlternativeLayout);
          _alternativeLayoutsCopy[slide._slideIndex - 1].AddRange(tempAlternativeLayout);

        }

      }



      // The current layout is unusable when it is absent, a copy slide, or one that removed
      // pictures. In that case a stored design with the same images is sought, removing it from
      // the typed lists and also searching history.
      if ((design._layout == null) || (design._layout._copySlide) || slide._designInfo._layout.ImageType == N_EngineGlobals.PictureState.RemovePictures) 
      {
        N_Design.DeC_SlideDesignMatch tempDesign = getAnotherLayout(slide._designInfo, design, true, true);

        if (tempDesign == null)
        {
          // With no stored match, one of the Match candidates is chosen at random and returned at
          // once, and the rest become this slide's alternatives. This early return skips
          // removeFromDesigns and getAlternativeLayouts, and null comes back when Match yields no
          // candidates.
          if ((slide._designInfo._layout == null) || (slide._designInfo._layout._copySlide) ||
               (slide._designInfo._layout.ImageType == N_EngineGlobals.PictureState.SetPicturesToGivenLocation) ||
               (slide._designInfo._layout.ImageType == N_EngineGlobals.PictureState.RemovePictures))
          {
            // change pictures type thus also changes layout

            Match tempMatch2 = new Match();
            List<N_Design.DeC_SlideDesignMatch> tempAlternativeLayout2 = tempMatch2.matchSideImages(design._images, slide._designInfo._qualifiedLayouts,
                                     design._images.Count, slide._slideIndex, false);
            if ((tempAlternativeLayout2 != null) && (tempAlternativeLayout2.Count > 0))
            {
              // A new Random is created on each call; with 4 candidates idx is one of 0 to 3.
              Random rn2 = new Random();
              int idx = rn2.Next(tempAlternativeLayout2.Count);
              tempDesign = tempAlternativeLayout2[idx];
              tempAlternativeLayout2.RemoveAt(idx);
              _alternativeLayouts[slide._slideIndex - 1] = new List<N_Design.DeC_SlideDesignMatch>();
              _alternativeLayouts[slide._slideIndex - 1].AddRange(tempAlternativeLayout2);
              _alternativeLayoutsCopy[slide._slideIndex - 1] = new List<N_Design.DeC_SlideDesignMatch>();
              _alternativeLayoutsCopy[slide._slideIndex - 1].AddRange(tempAlternativeLayout2);
            }

            return tempDesign;
          }


        }
        // not copy slide - first try to fit side pictures by adding floating pictures or rescale etc.
        if ((tempDesign == null) && (design._images.Count > 0))
        {
          // try to do the same as bullets:
          List<List<N_Design.DeC_ScoredImage>> tempImageslist = new List<List<N_Design.DeC_ScoredImage>>();

          // Each image is wrapped in its own one-element list, the shape matchBulletImages takes;
          // three images give three lists of one.
          for (int i = 0; i < design._images.Count; i++)
          {
            tempImageslist.Add(new List<N_Design.DeC_ScoredImage> { design._images[i] });
          }


          tempMatch = new Match();
          alternativeLayout = tempMatch.matchBulletImages(tempImageslist, slide._designInfo._qualifiedLayouts, slide._slideIndex, null);
          if (alternativeLayout != null && alternativeLayout.Count > 0)
          {
            tempDesign = alternativeLayout[0];

          }
          design = tempDesign;


        }


        if (tempDesign != null)
        {
          design = tempDesign;
        }

      }

      // The chosen design is removed from _newDesigns and from its typed list so it is not offered
      // again. Alternatives are rebuilt from _newDesignsCopy only when Match has not already
      // filled them above.
      removeFromDesigns(slide, design);
      if (!suppressMixedMode)
        getAlternativeLayouts(slide, design);
      return design;
    }

    /// <summary>
    /// Same as choosePictures, only that the new image is retrieved from disk and not from the ClientUtilities (from previous images)
    /// </summary>
    private N_Design.DeC_SlideDesignMatch choosePictureFromDisk(N_Presentation.Pr_Slide slide)
    {
      // Uses only the first replacement image, marked _imageFromDisk, with picture state
      // SetPicturesToGivenLocation; _replacementImages must hold at least one entry.
      N_Design.DeC_SlideDesignMatch design = new N_Design.DeC_SlideDesignMatch
      {
        _images = new List<N_Design.DeC_ScoredImage>(),
      };

      design._pictureState = N_EngineGlobals.PictureState.SetPicturesToGivenLocation;

      N_EngineGlobals.ReplacementImage replacementImage = N_EngineGlobals.GUIparams._replacementImages[0];
      N_Design.DeC_ScoredImage scoredImage = new N_Design.DeC_ScoredImage
      {
        _imageData = new N_Design.DeC_ImageData
        {
          _path = System.IO.Path.GetDirectoryName(replacementImage._filename) + "\\",
          _filename = System.IO.Path.GetFileName(replacementImage._filename),
          _imageFromDisk = true
        }
      };

      // The full path is kept so the file itself can be opened to read its size.
      string filename = replacementImage._filename;

      // Sometimes it can be that the file is no-longer around (i.e. our own invention sadly)
      if (System.IO.File.Exists(filename))
      {
        // The image's real pixel size replaces whatever was recorded. If the file is missing or
        // fails to load, the size fields keep their default values.
        try
        {
          // a low quality picture may have been enhanced, therefore we retrieve the real size properties of the image
          using (System.Drawing.Image img = System.Drawing.Image.FromFile(filename))
          {
            scoredImage._imageData._size._width = img.Width;
            scoredImage._imageData._size._height = img.Height;
          }
        }
        catch (System.Exception)
        {
          // ignore.
        }
      }

      
      design._images.Add(scoredImage);

      // The current layout is kept only when it places given pictures and currently shows exactly
      // one side image, so the single new picture can take that image's place.
      if (slide._designInfo != null && slide._designInfo._layout != null &&
          slide._designInfo._layout.ImageType == N_EngineGlobals.PictureState.SetPicturesToGivenLocation &&
          slide._designInfo._layout.getCurrentNumOfSideImages() == 1)
      {
          design._layout = slide._designInfo._layout;
      }

      bool testOld = true;

      Match tempMatch;
           
      if (testOld)
      {
        tempMatch = new Match();
        // This slide's alternatives are always rebuilt from Match here, with true as the last
        // argument where choosePictures passes false; a null result leaves both lists empty.
        List<N_Design.DeC_SlideDesignMatch> tempAlternativeLayout = tempMatch.matchSideImages(design._images, slide._designInfo._qualifiedLayouts,
                                  design._images.Count, slide._slideIndex, true);
        _alternativeLayouts[slide._slideIndex - 1] = new List<N_Design.DeC_SlideDesignMatch>();
        _alternativeLayoutsCopy[slide._slideIndex - 1] = new List<N_Design.DeC_SlideDesignMatch>();

        if (tempAlternativeLayout != null)
        {
          _alternativeLayouts[slide._slideIndex - 1].AddRange(tempAlternativeLayout);
          _alternativeLayoutsCopy[slide._slideIndex - 1].AddRange(tempAlternativeLayout);
        }
      }
      // first layout
      if ((design._layout == null) || (design._layout._copySlide) || slide._designInfo._layout.ImageType != N_EngineGlobals.PictureState.SetPicturesToGivenLocation)
      {
        // Reached when the current layout was not kept. A stored design with the same image is
        // preferred. Failing that, or if the stored design has no layout, a random Match candidate
        // is returned and the others become this slide's alternatives, with null returned if Match
        // yields nothing. Unlike choosePictures, this path does not remove the result from the
        // design lists.
        N_Design.DeC_SlideDesignMatch tempDesign = getAnotherLayout(slide._designInfo, design, true, true);

        if (tempDesign == null || tempDesign._layout == null)
        {
          Match tempMatch2 = new Match();
          List<N_Design.DeC_SlideDesignMatch> tempAlternativeLayout2 = tempMatch2.matchSideImages(design._images, slide._designInfo._qualifiedLayouts,
                                   design._images.Count, slide._slideIndex, true);
          if ((tempAlternativeLayout2 != null) && (tempAlternativeLayout2.Count > 0))
          {
            Random rn2 = new Random();
            int idx = rn2.Next(tempAlternativeLayout2.Count);
            tempDesign = tempAlternativeLayout2[idx];
            tempAlternativeLayout2.RemoveAt(idx);
            _alternativeLayouts[slide._slideIndex - 1] = new List<N_Design.DeC_SlideDesignMatch>();
            _alternativeLayouts[slide._slideIndex - 1].AddRange(tempAlternativeLayout2);
            _alternativeLayoutsCopy[slide._slideIndex - 1] = new List<N_Design.DeC_SlideDesignMatch>();
            _alternativeLayoutsCopy[slide._slideIndex - 1].AddRange(tempAlternativeLayout2);
          }

          return tempDesign;
        }

        if (tempDesign != null)
        {
          design = tempDesign;
        }
      }


      return design;
    }

    /// <summary>
    /// Removes from _newDesigns, and from the typed list chosen by picture state, the first entry
    /// equal to delDesign. IMAGE_LIST maps to the bullet list, given location to the side-image
    /// list and RemovePictures to the no-image list. Any other state touches only _newDesigns, and
    /// a design without a layout is skipped entirely.
    /// </summary>
    private void removeFromDesigns(N_Presentation.Pr_Slide slide, N_Design.DeC_SlideDesignMatch delDesign)
    {
      if (delDesign._layout == null)
        return;
      removeFromDesignList(slide._designInfo._newDesigns, delDesign);

      List<N_Design.DeC_SlideDesignMatch> currentDesignList = null;
      switch (delDesign._pictureState)
      {
        case N_EngineGlobals.PictureState.IMAGE_LIST:
          currentDesignList = slide._designInfo._bulletImageDesigns;
          break;
        case N_EngineGlobals.PictureState.SetPicturesToGivenLocation:
          currentDesignList = slide._designInfo._sideImageDesigns;
          break;
        case N_EngineGlobals.PictureState.RemovePictures:
          currentDesignList = slide._designInfo._noImageDesigns;
          break;
      }
      if (currentDesignList != null)
        removeFromDesignList(currentDesignList, delDesign);

    }

    /// <summary>
    /// Equality here is by value, not by reference: the same layout Filename, the same image count
    /// and the same _filename at each position. This lets an equal design built by Match remove the
    /// matching stored one.
    /// </summary>
    private void removeFromDesignList(List<N_Design.DeC_SlideDesignMatch> designList, N_Design.DeC_SlideDesignMatch delDesign)
    {

      bool sameValues;
      foreach (N_Design.DeC_SlideDesignMatch design in designList)
      {
        if (design._layout.Filename == delDesign._layout.Filename && design._images.Count == delDesign._images.Count)
        {
          sameValues = true;
          for (int i = 0; i < design._images.Count; i++)
          {
            if (design._images[i]._imageData._filename != delDesign._images[i]._imageData._filename)
            {
              sameValues = false;
              break;
            }
          }

          if (sameValues)
          {
            // Only the first equal entry is removed. The break right after Remove is needed,
            // because continuing the foreach over a List that has just been modified would make
            // the enumerator throw.
            designList.Remove(design);
            break;
          }
        }
      }
    }

    /// <summary>
    /// Finds a scored image for a file by comparing lower-cased bare file names and ignoring
    /// directories, so dir\Photo.JPG matches a stored photo.jpg. It searches the slide's original
    /// images, then its side images, then the database list, where a hit is wrapped in a new scored
    /// image. It returns null when nothing matches.
    /// </summary>
    private N_Design.DeC_ScoredImage getImageParams(N_Presentation.Pr_Slide slide, string imageFilenamer)
    {
      string imageFilename = System.IO.Path.GetFileName(imageFilenamer).ToLower();

      // look in slide existing images, maybe its already there
      if (slide._designInfo._allOriginalImages != null)
        foreach (N_Design.DeC_ScoredImage scoredImage in slide._designInfo._allOriginalImages)
        {
          if (System.IO.Path.GetFileName(scoredImage._imageData._filename).ToLower().Equals(imageFilename))
            return scoredImage;
        }
      if (slide._designInfo._allSideImages != null)
        foreach (N_Design.DeC_ScoredImage scoredImage in slide._designInfo._allSideImages)
        {
          if (System.IO.Path.GetFileName(scoredImage._imageData._filename).ToLower().Equals(imageFilename))
            return scoredImage;
        }

      // look in database
      foreach (N_Design.DeC_ImageData imageData in _database._imagesList)
      {
        if (System.IO.Path.GetFileName(imageData._filename).ToLower().Equals(imageFilename))
        {
          N_Design.DeC_ScoredImage scoredImage = new N_Design.DeC_ScoredImage
          {
            _imageData = imageData,
          };
          return scoredImage;
        }

      }

      return null;
    }

    /// <summary>
    /// Rebuilds this slide's alternatives from the designs in _newDesignsCopy that have the same
    /// images as match. The copy keeps all of them, while the working list drops those without a
    /// layout, with match's own layout, or with a layout file name already seen. Layouts A
    /// (match's), B, B and C leave [B, C] in the working list and all four in the copy.
    /// </summary>
    public void getAlternativeLayouts(N_Presentation.Pr_Slide slide, N_Design.DeC_SlideDesignMatch match)
    {
      List<int> alternativeDesignCopyIdxToRemove = new List<int>();
      HashSet<String> layoutsInAlternativeLayout = new HashSet<string>();

      // extend empty lists
      if (_alternativeLayouts == null)
      {
        _alternativeLayouts = new List<List<N_Design.DeC_SlideDesignMatch>>();
        _alternativeLayoutsCopy = new List<List<N_Design.DeC_SlideDesignMatch>>();
      }

      // Grows both outer lists so that index slideIndex - 1 exists: with slideIndex 5 and 2
      // entries, three empty lists are added to each.
      while (_alternativeLayouts.Count < slide._slideIndex)
      {
        _alternativeLayouts.Add(new List<N_Design.DeC_SlideDesignMatch>());
        _alternativeLayoutsCopy.Add(new List<N_Design.DeC_SlideDesignMatch>());
      }
      N_Design.De_Slide slideDesign = slide._designInfo;

      // Reads _newDesignsCopy rather than _newDesigns, so designs already consumed by the redesign
      // handlers still count as alternatives.
      _alternativeLayouts[slide._slideIndex - 1] = getDesignsSameImages(slideDesign._newDesignsCopy, match, false);


      // this is our copy to avoid taken same layout and removing as now
      _alternativeLayoutsCopy[slide._slideIndex - 1] = new List<N_Design.DeC_SlideDesignMatch>();
      // The copy is taken before filtering, so a refill in redesignLayout brings back match's own
      // layout and any duplicate layouts as well.
      _alternativeLayoutsCopy[slide._slideIndex - 1].AddRange(_alternativeLayouts[slide._slideIndex - 1]);

      // remove same layouts other than match
      for (int i = 0; i < _alternativeLayouts[slide._slideIndex - 1].Count; i++)
      {
        N_Design.DeC_SlideDesignMatch tempDesign = _alternativeLayouts[slide._slideIndex - 1][i];

        if ((tempDesign._layout == null) || (tempDesign._layout == match._layout) || layoutsInAlternativeLayout.Contains(tempDesign._layout.Filename))
        {
          alternativeDesignCopyIdxToRemove.Add(i);
        }
        else
        {
          layoutsInAlternativeLayout.Add(tempDesign._layout.Filename);
        }

      }

      // Indices are removed from last to first so the earlier collected indices stay valid.
      // Removing [0, 2] front first would shift the second target down to index 1.
      for (int i = alternativeDesignCopyIdxToRemove.Count - 1; i >= 0; i--)
        _alternativeLayouts[slide._slideIndex - 1].RemoveAt(alternativeDesignCopyIdxToRemove[i]);

    }
   

  }//end class def

}//end namespace
