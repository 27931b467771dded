/*
 * Designs either a whole presentation or one chosen slide, through a DesignPresentation that keeps
 * its download set between calls. A full run resets the GUI parameters, clears each slide's
 * design, creates the design info with a theme, designs every slide and then adds the logo. When
 * GUIparams._redesignSlideNum is not -1, only that slide is redesigned, using the objects made by
 * the earlier full run. GUIparams and ExtraGlobals are static state that is read throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using N_Presentation;
using N_Database;
using N_EngineGlobals;
using N_Design;
using N_ExtraGlobals;
using N_ImageManipulator;
using System.IO;
using ClientUtilities;
namespace N_Designer
{
    public class Designer
    {
        private const int DESIGNING_PRESENTATION_EVENT = 55;

        private readonly Database _database;
        private AnalysisEvent _analysisEventFunc;

        /// <summary>
        /// Null until a full design run creates it, so single-slide redesign and
        /// getChoosenLayoutStyleID need that run to come first, while freeMemory checks for null.
        /// </summary>
        private DesignPresentation _presentationDesigner;
        public Designer(Database database, AnalysisEvent analysisEventFunc)
        {
            _database = database;
            _analysisEventFunc = analysisEventFunc;

        }

        /// <summary>
        /// Gets the presentations design
        /// </summary>
        /// <param name="presentation"></param>
        public void design(Pr_Presentation presentation)
        {
            if (GUIparams._redesignSlideNum != -1)
            {
                // A fresh set means that after this redesign, FilesToDownload lists only what this
                // slide needs, plus any new theme.
                _presentationDesigner._filesToDownload = new HashSet<string>();
                Redesign(presentation);
                return;
            }

            GUIparams.initGuiParams(presentation._pSlides.Count);

            _presentationDesigner = new DesignPresentation(_database);
            foreach (Pr_Slide slide in presentation._pSlides)
                slide._designInfo = null;

            // scheme pick
            pickScheme(presentation);
  
            // pickScheme must run before this because it creates presentation._designInfo, which
            // Redesign writes into; the logo step runs after it so the logo path joins the
            // designer's download set.
            Redesign(presentation);
            downloadLogo(presentation);
        }

        private void downloadLogo(Pr_Presentation presentation)
        {
            int logoImageID = _database.getLogoImageID();
            // A logo ID of 0 is treated as no logo, so nothing is added or set.
            if(logoImageID == 0)
            {
                return; // don't need to do anything
            }
            string path = _database.getImagePathByID(logoImageID);
            // designinfo is set by design() method or before
            _presentationDesigner._filesToDownload.Add(path);
            // Backslashes become forward slashes so GetFileName strips the folder whichever
            // separator the stored path uses, e.g. "img\\logo.png" gives "logo.png".
            presentation._designInfo._logoPath = System.IO.Path.GetFileName(path.Replace('\\', '/'));
        }

        public int getChoosenLayoutStyleID()
        {
            return _presentationDesigner.getChoosenLayoutStyleID();
        }

        /*
         * Will redesign all the slides ()
         */
        private void Redesign(Pr_Presentation presentation)
        {
            foreach (Pr_Slide slide in presentation._pSlides)
            {
                // Returning here also skips the FilesToDownload assignment below, so the
                // presentation keeps its earlier value.
                if (ExtraGlobals._stopEnhance)
                {
                    // quit the design, we need to stop because a user switched a presentation, and we should move on the the next one
                    return;
                }
                MessageFilter.resetTimeout(); // prevent the 5-sec/10-sec timeout, which will cause it to throw an exception

                // A full run designs every slide; single-slide mode designs only the slide whose
                // _slideIndex matches, and progress text such as "(3/10)" is sent only in a full
                // run.
                if (GUIparams._redesignSlideNum == -1 || GUIparams._redesignSlideNum == slide._slideIndex) 
                {
                    if (GUIparams._redesignSlideNum == -1) //means not improve mode
                    {
                           _analysisEventFunc(DESIGNING_PRESENTATION_EVENT, "Designing New Presentation...(" + slide._slideIndex + "/" + presentation._pSlides.Count + ")");
                    }
                    _presentationDesigner.designSlide(slide, presentation);
                }
            }

            presentation._designInfo.FilesToDownload = _presentationDesigner._filesToDownload;
            if (GUIparams._newTheme != null)
                presentation._designInfo.FilesToDownload.Add(GUIparams._newTheme._path + GUIparams._newTheme._filename);
         }

        private void pickScheme(Pr_Presentation presentation)
        {
            presentation._designInfo = new De_Presentation();
            // Keeping the existing look builds the theme from the slide master's fonts and
            // background lightness, unless the presentation is being re-enhanced, in which case a
            // scheme is picked by mood.
            if (GUIparams._maintainTheme && (!CustomTags.reenhancePresentation)) // Maintain the original color scheme
            {
                presentation._designInfo._theme = _presentationDesigner.setSchemeInfo(
                                                     presentation._slideMaster._bodyTextStyle._fontName, // font
                                                     presentation._slideMaster._titleTextStyle._fontName, // titleFont
                                                     presentation._slideMaster.isBackgroundLight(), // background light?
                                                     GUIparams._mood);

            }

            else
            { //pick Random Theme
                string themePath;
                int themeId;
                string filename;
                int themeIndex;
                if (_presentationDesigner.pickScheme(GUIparams._mood, GUIparams._debugChosenSchemeID, out themePath, out themeId, out filename, out themeIndex))
                {
                    presentation._designInfo._theme = new DeC_theme(themePath, themeId, filename, themeIndex, false);
                }
                else
                {
                    // The exception ends the run before any slide is designed.
                    presentation._designInfo._theme = null;
                    throw new Exception("Could not locate Scheme for presentation!");
                }
            }
        }

        public void freeMemory()
        {
            if (_presentationDesigner != null)
            {
                _presentationDesigner.freeMemory();
            }
        }
    }

}
