/*
 * Converts a slide with one regular title, and at most one text box without bullets, into a center
 * title with a subtitle. The change applies only when the title's Top is greater than 100 or the
 * title is the slide's only object. The title is replaced by a Pr_CenterTitle with the same ID and
 * text. The text box, if present, becomes a Pr_Subtitle with its ID and text; otherwise an empty
 * subtitle with a fresh ID is added.
 */
using N_EngineGlobals;
using System.Collections.Generic;
using N_Presentation;

namespace N_Normalizer
{
    public class Title_Title : INormalizer
    {
        public bool Execute(Pr_Slide slide)
        {
            List<Pr_SlideObject> titles = slide.getObjects(ObjectType.TITLE);
            if (titles == null || titles.Count != 1)
                return false;
            Pr_Title title = titles[0] as Pr_Title;
            List<Pr_SlideObject> textboxs = slide.getObjects(ObjectType.TEXT_BOX);
            // A null list means no text box. An empty list has Count 0 and is rejected here.
            if (textboxs != null && textboxs.Count != 1)
                return false;
            Pr_TextBox subtitle = null;
            if (textboxs != null)
            {
                subtitle = textboxs[0] as Pr_TextBox;
                if (subtitle._text.hasBulletSign() == true)
                    return false;
            }
            // For example, a title at Top 150 qualifies, while a title at Top 40 qualifies only
            // when nothing else is on the slide; a text box present makes Count at least 2.
            if (title.Top > 100 || slide._pObjects.Count == 1)
            {
                //Create new center title object
                Pr_CenterTitle ct = new Pr_CenterTitle();
                ct.CopyTextFromMultiParagraphs(title.Text);
                ct.ID = title.ID;
                slide._pObjects.Remove(title);
                slide._pObjects.Add(ct);
                if (subtitle == null)
                {
                    Pr_Subtitle newST = new Pr_Subtitle();
                    newST.ID = slide.GetObjectNewID();
                    slide._pObjects.Add(newST);
                }
                else
                {
                    Pr_Subtitle newST = new Pr_Subtitle();
                    newST.CopyTextFromMultiParagraphs(subtitle._text);
                    newST.ID = subtitle.ID;
                    slide._pObjects.Remove(subtitle);
                    slide._pObjects.Add(newST);
                }
                return true;
            }
            return false;
        }
    }
}
