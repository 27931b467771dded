/*
 * Gives a slide that has a center title but no subtitle a Pr_Subtitle. With no text boxes it adds
 * an empty subtitle under a fresh ID. With exactly one text box it copies that box's text into the
 * new subtitle, reuses the box's ID and removes the box. Two or more text boxes leave the slide
 * unchanged and the method returns false.
 */
using N_EngineGlobals;
using System.Collections.Generic;
using N_Presentation;

namespace N_Normalizer
{
    public class Title_CTitle : INormalizer
    {
        public bool Execute(Pr_Slide slide)
        {
            if (slide.hasObject(ObjectType.CENTERTITLE) && slide.hasObject(ObjectType.SUBTITLE) == false)
            {
                List<Pr_SlideObject> textboxs = slide.getObjects(ObjectType.TEXT_BOX);
                if (textboxs == null || textboxs.Count == 0)
                {
                    Pr_Subtitle newSubtitle = new Pr_Subtitle();
                    newSubtitle.ID = slide.GetObjectNewID();
                    slide._pObjects.Add(newSubtitle);
                    return true;
                }
                else if (textboxs.Count == 1)
                {
                    Pr_Subtitle newSubtitle = new Pr_Subtitle();
                    Pr_TextBox textbox = textboxs[0] as Pr_TextBox;
                    newSubtitle.CopyTextFromMultiParagraphs(textbox._text);
                    newSubtitle.ID = textbox.ID;
                    slide._pObjects.Add(newSubtitle);
                    slide._pObjects.Remove(textbox);
                    return true;
                }
            }
            return false;
        }
    }
}
