using Office = Microsoft.Office.Core;

namespace N_Presentation
{
    public class Pr_PageSetup
    {
        ////////////////////////////////////////
        //setup information:

        /// <summary>
        /// width of the slide
        /// </summary>
        public float _width = -1;
        
        /// <summary>
        /// height of the slide
        /// </summary>
        public float _height = -1;

        /// <summary>
        /// orientation of the slide when it was created
        /// (should be always treated as msoOrientationHorizontal because we
        /// normalize the slide dimensions when we open a file)
        /// </summary>
        public Office.MsoOrientation _slideOrientation;

        /// <summary>
        /// orientation of the notes when it was created - IGNORE (FOR FUTURE VERSIONS!)
        /// </summary>
        public Office.MsoOrientation _notesOrientation;

        /// <summary>
        /// Leaves both sizes at -1 and both orientations at their enum default.
        /// </summary>
        public Pr_PageSetup()
        { }

        public Pr_PageSetup(Office.MsoOrientation slideOrientation, Office.MsoOrientation notesOrientation)
        {
            _slideOrientation = slideOrientation;
            _notesOrientation = notesOrientation;
        }

        /// <summary>
        /// Nothing to release; kept so that callers can free every model object the same way.
        /// </summary>
        public void freeMemory()
        { }
    }
}
