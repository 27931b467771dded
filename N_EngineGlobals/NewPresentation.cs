/*
 * Holds the newly built presentation and its scale factors, and checks the application's active
 * presentation. Each helper catches any exception: the existence and read-only checks then report
 * false, and password removal does nothing.
 */
using Microsoft.Office.Interop.PowerPoint;
using System;

namespace N_EngineGlobals
{
    public static class NewPresentation
    {
        /// <summary>
        /// Both scale factors default to 1, so sizes are unchanged until they are set.
        /// </summary>
        public static float _scaleWidth = 1;
        public static float _scaleHeight = 1;
        public static String _fbThumbFilename = "";
        public static Presentation _newPres;

        public static bool origPresentationExists(Microsoft.Office.Interop.PowerPoint.Application app)
        {
            try
            {
                // With no presentations open, the method returns false without touching
                // ActivePresentation.
                if (app.Presentations.Count == 0)
                    return false;

                Presentation origPres = app.ActivePresentation;
                // An open presentation with no slides is also reported as absent.
                if (origPres.Slides.Count > 0)
                    return true;
                
                return false;
            }
            catch(Exception)
            {
                return false;
            }
        }

        public static void removePassword(Microsoft.Office.Interop.PowerPoint.Application app)
        {
            try
            {
                var origPres = app.ActivePresentation;
                // Any failure here, such as having no active presentation, is ignored without
                // notice.
                origPres.Password = "";
            }
            catch (Exception)
            {
            }
        }

        public static bool isReadOnly(Microsoft.Office.Interop.PowerPoint.Application app)
        {
            try
            {
                Presentation origPres = app.ActivePresentation;
                // Only msoTrue counts as read-only; every other tri-state value gives false.
                return origPres.ReadOnly == Microsoft.Office.Core.MsoTriState.msoTrue;
            }
            catch(Exception)
            {
                return false;
            }
        }
    }
}
