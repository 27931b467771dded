/*
 * Handles a slide after the first that has exactly one center title and one subtitle. It replaces
 * the subtitle with a plain text box that keeps the subtitle's ID, position, size and text.
 */
using N_EngineGlobals;
using System.Collections.Generic;
using N_Presentation;

namespace N_Normalizer
{
    public class DividerSlide : INormalizer
    {
        public bool Execute(Pr_Slide slide)
        {
            // A _slideIndex of 1 is skipped, so that slide keeps its subtitle.
            if (slide._slideIndex == 1)
                return false;

            List<Pr_SlideObject> titles = slide.getObjects(ObjectType.CENTERTITLE);
            if (titles == null || titles.Count != 1)
                return false;

            List<Pr_SlideObject> subtitles = slide.getObjects(ObjectType.SUBTITLE);
            if (subtitles == null || subtitles.Count != 1)
                return false;

            Pr_Subtitle subtitle = subtitles[0] as Pr_Subtitle;

            // The constructor takes the bounds in the order Top, Left, Width, Height.
            Pr_TextBox textbox = new Pr_TextBox(subtitle.ID, subtitle.Top, subtitle.Left, subtitle.Width, subtitle.Height);
            textbox._text = subtitle.Text;
            slide._pObjects.Remove(subtitle);
            slide._pObjects.Add(textbox);
            return true;
        }
    }
}
