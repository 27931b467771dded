/*
 * Scans every slide's text runs for click hyperlinks whose address fails
 * Uri.IsWellFormedUriString. It records each one with its slide number in the shared static list
 * and deletes that hyperlink from the presentation. getNumBadLinks reads that list afterwards, so
 * findBadLinks must run first. Each scan replaces the list rather than adding to it.
 */
using Microsoft.Office.Interop.PowerPoint;
using System;
using System.Collections.Generic;

namespace N_EngineGlobals
{
    public class BadLink
    {
        public int _slideNum;
        public string _address;
    }

    public static class BadLinks
    {
        public static List<BadLink> _badLinks;

        /// <summary>
        /// Returns -1 when no scan has run yet, which callers can tell apart from a scan that found
        /// zero bad links.
        /// </summary>
        public static int getNumBadLinks()
        {
            if (BadLinks._badLinks == null)
                return -1;
            return BadLinks._badLinks.Count;
        }

        public static void findBadLinks(Presentation presentation)
        {
            BadLinks._badLinks = new List<BadLink>();
            // Slides is 1-based in the PowerPoint object model, so i runs from 1 to Count and is
            // stored unchanged as the slide number.
            for (int i = 1; i <= presentation.Slides.Count; i++)
            {
                Slide slide = presentation.Slides[i];
                foreach (Shape shape in slide.Shapes)
                {
                    if (shape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                    {
                        if (shape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                        {
                            foreach (TextRange r in shape.TextFrame.TextRange.Runs())
                            {
                                // Runs with no click hyperlink give a null Address and are passed
                                // over.
                                if (r.ActionSettings[PpMouseActivation.ppMouseClick].Hyperlink.Address != null)
                                {
                                    String linkAddress = r.ActionSettings[PpMouseActivation.ppMouseClick].Hyperlink.Address;

                                    if (!Uri.IsWellFormedUriString(linkAddress, UriKind.RelativeOrAbsolute))
                                    {
                                        BadLinks._badLinks.Add(new BadLink { _address = linkAddress, _slideNum = i});
                                        // The address is recorded first, then only the hyperlink
                                        // on that run is deleted.
                                        r.ActionSettings[PpMouseActivation.ppMouseClick].Hyperlink.Delete();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
