/*
 * A presentation object with a theme, a logo path and a set of file names to download, which
 * freeMemory empties.
 */
using System;
using System.Collections.Generic;

namespace N_Design
{
    public class De_Presentation : De_Object
    {
        public DeC_theme _theme { get; set; }
        public String _logoPath;

        /// <summary>
        /// Being a HashSet, it stores a name added twice only once.
        /// </summary>
        public HashSet<string> FilesToDownload { get; set; }

        public De_Presentation() : base(N_EngineGlobals.ObjectType.PRESENTATION)
        {
            FilesToDownload = new HashSet<string>();
        }

        public void freeMemory()
        {
            // Only the download set is emptied; _theme and _logoPath keep their values. The setter
            // is public, so the set must not be null here.
            FilesToDownload.Clear();
        }
    }
}
