using System.Collections.Generic;

namespace N_Presentation
{
    /**
     * The Pr_Notes class takes care of all the Notes information, the string 
     * stores each paragraph but includes blank lines in between paragraphs
     * 
     * An object of this class is expected to belong to exactly one slide
     */
    public class Pr_Notes
    {
        /// <summary>
        /// notes that apear on the Notes page in MS PowerPoint
        /// </summary>
        public List<string> _notes;

        /// <summary>
        /// The list starts empty rather than null, so callers can add paragraphs without a check.
        /// </summary>
        public Pr_Notes()
        {
            this._notes = new List<string>();
        }

        public void freeMemory()
        {
            // Clears in place, so any holder of this list sees it empty afterwards.
            if (this._notes != null)
            {
                this._notes.Clear();
            }
        }
    }
}
