/*
 * Holds a slide's layout, the design applied to it, the design, image and layout candidates
 * gathered for it, and stacks of designs for undo and redo. freeMemory walks each collection it
 * holds, calls freeMemory on each element and then empties the collection, skipping collections
 * that are null. Afterwards the fields still point at their now-empty collections, so the slide
 * can be refilled. _layout and _currentDesign are freed but stay referenced.
 */
using System.Collections.Generic;
using System.Linq;
using N_EngineGlobals;

namespace N_Design
{
    public class De_Slide : De_Object
    {
        // Slide Layout
        public DeC_LayoutData _layout = null;
        // The current Design being applied to the slide
        public DeC_SlideDesignMatch _currentDesign = null;
        // A List of Design Matches returned from the Server that have a Bullet Image
        public List<DeC_SlideDesignMatch> _bulletImageDesigns = null;
        // A List of Design Matches returned from the Server that have a Side Image
        public List<DeC_SlideDesignMatch> _sideImageDesigns = null;
        // A List of Design Matches returned from the Server that have no Image
        public List<DeC_SlideDesignMatch> _noImageDesigns = null;
        /// <summary>
        /// Created empty rather than left null, unlike the server lists above, so callers can add
        /// to it without a null check first.
        /// </summary>
        public List<DeC_SlideDesignMatch> _originalImageDesigns = new List<DeC_SlideDesignMatch>();
        //A List of Designs that have Image Types
        public List<DeC_SlideDesignMatch> _newDesigns = new List<DeC_SlideDesignMatch>();
        // A List of Designs that have Image Types
        public List<DeC_SlideDesignMatch> _newDesignsCopy = null;
        // Set to True to not animate the preview on lliklihood results
        public bool _suppressAnimation = false;
        // Stack to keep track of DeC_SlideDesignMatch objects for undo
        public Stack<DeC_SlideDesignMatch> _undoDesigns = new Stack<DeC_SlideDesignMatch>();
        // Stack to keep track of DeC_SlideDesignMatch objects for redo
        public Stack<DeC_SlideDesignMatch> _redoDesigns = new Stack<DeC_SlideDesignMatch>();
        // List of Bullets returned from server
        public List<List<DeC_ScoredImage>> _allBulletImages;
        // List of Original Pictures that are from our image library
        public List<DeC_ScoredImage> _allOriginalImages;
        // List of Side Pictures returned from server
        public List<DeC_ScoredImage> _allSideImages;
        // Qualified layouts
        public List<DeC_LayoutData> _qualifiedLayouts;
        // Picture layouts
        public List<DeC_LayoutData> _titlePictureLayouts;
        // Picture layouts
        public List<DeC_LayoutData> _dividerPictureLayouts;
        // Picture layouts
        public List<DeC_LayoutData> _thankyouPictureLayouts;
        // Picture layouts
        public List<DeC_LayoutData> _agendaPictureLayouts;

        /// <summary>
        /// Passes ObjectType.SLIDE to De_Object as this object's type.
        /// </summary>
        public De_Slide() : base(ObjectType.SLIDE) { }

        /// <summary>
        /// Elements of the design and layout lists are used without a null check, so those lists
        /// must not contain null entries when this runs. Only the scored-image lists guard against
        /// null items.
        /// </summary>
        public void freeMemory()
        {
            if (_layout != null)
            {
                _layout.freeMemory();
            }
            if (_currentDesign != null)
            {
                _currentDesign.freeMemory();
            }
            // The lists of design matches are each handled the same way: every match is freed,
            // then the list is cleared but kept.
            if (_bulletImageDesigns != null)
            {
                foreach (DeC_SlideDesignMatch design in _bulletImageDesigns)
                {
                    design.freeMemory();
                }
                _bulletImageDesigns.Clear();
            }
            if (_sideImageDesigns != null)
            {
                foreach (DeC_SlideDesignMatch design in _sideImageDesigns)
                {
                    design.freeMemory();
                }
                _sideImageDesigns.Clear();
            }
            if (_noImageDesigns != null)
            {
                foreach (DeC_SlideDesignMatch design in _noImageDesigns)
                {
                    design.freeMemory();
                }
                _noImageDesigns.Clear();
            }
            if (_originalImageDesigns != null)
            {
                foreach (DeC_SlideDesignMatch design in _originalImageDesigns)
                {
                    design.freeMemory();
                }
                _originalImageDesigns.Clear();
            }
            if (_newDesigns != null)
            {
                foreach (DeC_SlideDesignMatch design in _newDesigns)
                {
                    design.freeMemory();
                }
                _newDesigns.Clear();
            }
            if (_newDesignsCopy != null)
            {
                foreach (DeC_SlideDesignMatch design in _newDesignsCopy)
                {
                    design.freeMemory();
                }
                _newDesignsCopy.Clear();
            }
            // Popping frees each design as it leaves the stack, and both stacks end empty, so no
            // undo or redo history survives this call.
            if (_undoDesigns != null)
            {
                while (_undoDesigns.Count > 0)
                {
                    DeC_SlideDesignMatch design = _undoDesigns.Pop();
                    design.freeMemory();
                }
            }
            if (_redoDesigns != null)
            {
                while (_redoDesigns.Count > 0)
                {
                    DeC_SlideDesignMatch design = _redoDesigns.Pop();
                    design.freeMemory();
                }
            }
            // Bullet images form a list of lists. Each inner list is freed and cleared before the
            // outer list is cleared, and null inner lists and null images are skipped.
            if (_allBulletImages != null)
            {
                foreach (List<DeC_ScoredImage> scoreImageList in _allBulletImages)
                {
                    if (scoreImageList != null)
                    {
                        foreach (DeC_ScoredImage scoreImage in scoreImageList)
                        {
                            if (scoreImage != null)
                                scoreImage.freeMemory();
                        }
                        scoreImageList.Clear();
                    }
                }
                _allBulletImages.Clear();
            }
            if (_allOriginalImages != null)
            {
                foreach (DeC_ScoredImage scoreImage in _allOriginalImages)
                {
                    if (scoreImage != null)
                        scoreImage.freeMemory();
                }
                _allOriginalImages.Clear();
            }
            if (_allSideImages != null)
            {
                foreach (DeC_ScoredImage scoreImage in _allSideImages)
                {
                    if (scoreImage != null)
                        scoreImage.freeMemory();
                }
                _allSideImages.Clear();
            }
            // The picture layout lists below are freed in the reverse order of their declaration,
            // and each follows the same free-then-clear pattern.
            if (_qualifiedLayouts != null)
            {
                foreach (DeC_LayoutData layout in _qualifiedLayouts)
                {
                    layout.freeMemory();
                }
                _qualifiedLayouts.Clear();
            }
            if (_agendaPictureLayouts != null)
            {
                foreach (DeC_LayoutData layout in _agendaPictureLayouts)
                {
                    layout.freeMemory();
                }
                _agendaPictureLayouts.Clear();
            }
            if (_thankyouPictureLayouts != null)
            {
                foreach (DeC_LayoutData layout in _thankyouPictureLayouts)
                {
                    layout.freeMemory();
                }
                _thankyouPictureLayouts.Clear();
            }
            if (_dividerPictureLayouts != null)
            {
                foreach (DeC_LayoutData layout in _dividerPictureLayouts)
                {
                    layout.freeMemory();
                }
                _dividerPictureLayouts.Clear();
            }
            if (_titlePictureLayouts != null)
            {
                foreach (DeC_LayoutData layout in _titlePictureLayouts)
                {
                    layout.freeMemory();
                }
                _titlePictureLayouts.Clear();
            }
        }
    }
}
