using System.Collections.Generic;

namespace N_Presentation
{
    /// <summary>
    /// Pr_Presentation holds all the summarized info
    /// of the current presentation. It also serve as the communication point
    /// between different high level modules.
    /// </summary>
    public class Pr_Presentation : Pr_Object
    {
        #region Properties
        
        public readonly List<Pr_Slide> _pSlides;            // the core part of PowerPoint (PPT) presentation slides 
        public readonly Pr_Tags _presentationTags = new Pr_Tags();

        public N_Analysis.An_Presentation _analysisInfo;    // analysis info filled by module ContentAnalyzer
        public N_Design.De_Presentation _designInfo;       // design info filled by module DesignProducer

        public Pr_SlideMaster _slideMaster;                 // provides textstyle information
        public Pr_PageSetup _pageSetup;                     // provides slide size (width & height) information
        public readonly string _originalPath;               // filled by N_PresentationConverter.Pr_Population
        public readonly string _originalFilename;           // filled by N_PresentationConverter.Pr_Population
        public Microsoft.Office.Interop.PowerPoint.PpDirection _layoutDirection; // LTR or RTL

        public int _firstSlideNumber = 1;

        public Microsoft.Office.Core.MsoLanguageID _languageID;
        #endregion

        #region Constructors

        public Pr_Presentation()
            : base(N_EngineGlobals.ObjectType.PRESENTATION)
        {
            this._pSlides = new List<Pr_Slide>();
        }

        public Pr_Presentation(string path, string filename)
            : base(N_EngineGlobals.ObjectType.PRESENTATION)
        {
            this._pSlides = new List<Pr_Slide>();
            this._originalPath = path;
            this._originalFilename = filename;

        }

        #endregion

        #region methods
        /// <summary>
        /// A clean procedure after each presentation is processed
        /// because the size of current presentation classes could be 
        /// as big as 5MB for a 50-slide .pptx file
        /// </summary>
        public void freeMemory()
        {
            if (_pSlides != null)
            {
                // Each slide is freed before the list is emptied, since clearing alone would leave
                // their contents held.
                foreach (Pr_Slide s in _pSlides)
                {
                    s.freeMemory();
                }

                _pSlides.Clear();
            }

            if (this._analysisInfo != null)
            {
                this._analysisInfo.freeMemory();
            }

            if (this._designInfo != null)
            {
                this._designInfo.freeMemory();
            }


            if (this._presentationTags != null)
            {
                this._presentationTags.freeMemory();
            }

            if (this._slideMaster != null)
            {
                this._slideMaster.freeMemory();
            }

            if (this._pageSetup != null)
            {
                this._pageSetup.freeMemory();
            }
        } 
        #endregion
    }
}
