/*
 * Shared state between the user interface and the engine: the last pushed button, chosen options,
 * and lists holding one entry per slide, where index 0 is the first slide. initGuiParams must run
 * with the slide count before any per-slide list is indexed. It resets those lists to disabled,
 * UNKNOWN or empty. skipRebuild maps the last pushed button to a yes/no answer for four specific
 * buttons.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.PowerPoint;

namespace N_EngineGlobals
{
    public static class GUIparams
    {
        /// <summary>
        /// Until initGuiParams or noPreviewButtonPushed sets NONE, this holds the enum default
        /// REDESIGN_LAYOUT (value 0).
        /// </summary>
        public static Buttons _pushedButton;   
        public static int _mood;
        public static int _debugChosenSchemeID;
        public static bool _maintainImages;
        public static bool _maintainTheme;
        public static bool _internalUse = false;
        public static int _redesignSlideNum = -1;
        public static bool _skipSlide = false;
        public static bool _copyOriginalSlideTemplate = false;
        public static ReplacementTheme _newTheme = null;
        public static PpEntryEffect? _newTransition = null;
        public static PpEntryEffect? _presentationTransition = null;
        /// <summary>
        /// Null until initGuiParams runs; afterwards it holds a set of ints that starts empty.
        /// </summary>
        public static HashSet<int> _removeAnimations = null;

        public static List<bool> _enableUndo;
        public static List<bool> _enableRedo;
        public static List<bool> _enableRedesignLayout;
        public static List<bool> _enableRedesignPictures;
        public static List<bool> _enableRedesignSlide;
        public static List<PictureState> _pictureState;

        public static List<List<String>> _designList;

        public static List<bool> _enableNoImages;
        public static List<bool> _enableSingleImages;
        public static List<bool> _enableMultipleImages;

        public static List<List<String>> _currentImages;
        public static List<List<ReplacementImage>> _sideImages = null;
        /// <summary>
        /// Per slide, a list of image lists; initGuiParams gives each slide an empty outer list.
        /// </summary>
        public static List<List<List<ReplacementImage>>> _bulletImages = null;
        public static List<List<String>> _defaultBulletImages = null;

        public static List<ReplacementImage> _replacementImages;

        public static int _selectedDesignIndex;
        public static Dictionary<int, ReplacementTheme> _alretnativeThemes = null;

        public static void initGuiParams(int numSlides)
        {
            // _mood, _debugChosenSchemeID, the maintain flags, _newTheme, the transitions,
            // _selectedDesignIndex and _alretnativeThemes are not reset here and keep their
            // earlier values.
            _removeAnimations = new HashSet<int>();
            
            _pushedButton = Buttons.NONE;

            _enableRedo       = new List<bool>();
            _enableUndo       = new List<bool>();
            _enableRedesignLayout   = new List<bool>();
            _enableRedesignSlide     = new List<bool>();
            _enableRedesignPictures = new List<bool>();
            _enableNoImages   = new List<bool>();
            _enableSingleImages = new List<bool>();
            _enableMultipleImages = new List<bool>();
            _pictureState = new List<PictureState>();
            
            _designList     = new List<List<string>>();
            _sideImages = new List<List<ReplacementImage>>();
            _bulletImages = new List<List<List<ReplacementImage>>>();

            _currentImages = new List<List<string>>();

            // _replacementImages is one flat list shared by all slides, not one list per slide.
            _replacementImages = new List<ReplacementImage>();
            _defaultBulletImages = new List<List<string>>();

            // For example, numSlides 3 gives every per-slide list 3 entries; 0 or a negative count
            // leaves them all empty.
            for (int i = 0; i < numSlides; i++)
            {
                _enableRedo.Add(false);
                _enableUndo.Add(false);
                _enableRedesignLayout.Add(false);
                _enableRedesignPictures.Add(false);
                _enableRedesignSlide.Add(false);
                _pictureState.Add(PictureState.UNKNOWN);
                _enableNoImages.Add(false);
                _enableSingleImages.Add(false);
                _enableMultipleImages.Add(false);
                _designList.Add(new List<String>());
                _currentImages.Add(new List<String>());
                _sideImages.Add(new List<ReplacementImage>());
                _bulletImages.Add(new List<List<ReplacementImage>>());
                _defaultBulletImages.Add(new List<String>());
            }
        }

        public static void noPreviewButtonPushed()
        {
            _pushedButton = Buttons.NONE;
        }

        public static bool skipRebuild()
        {
            // Only these four buttons return true; every other value, NONE included, returns
            // false.
            switch (_pushedButton)
            {
                case Buttons.ANIMATE_PRESENTATION_OFF:
                case Buttons.ANIMATE_SLIDE_OFF:
                case Buttons.CHOOSE_THEME:
                case Buttons.CHOOSE_TRANSITION:
                    return true;
                default:
                    return false;
            }
        }
    }
}
