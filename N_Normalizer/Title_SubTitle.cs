/*
 * Turns a slide holding one subtitle, possibly with one text box and any pictures, into a
 * center-title layout. With no text boxes, the subtitle's text moves into a new Pr_CenterTitle
 * that takes the subtitle's ID. The subtitle itself stays on the slide, blanked with a new ID,
 * zero bounds and empty text. With one text box, the box becomes the center title when it has no
 * bullet sign and at most five words; otherwise the subtitle is moved as in the first case.
 */
using N_Design;
using N_EngineGlobals;
using System.Collections.Generic;
using N_Presentation;

namespace N_Normalizer
{
    public class Title_SubTitle : INormalizer
    {
        /// <summary>
        /// Word limit for promoting the text box. For example, a six-word box stays in place and
        /// the subtitle's text moves to the title instead.
        /// </summary>
        private const int MAX_TITLE_NUM_OF_WORDS = 5;

        public bool Execute(Pr_Slide slide)
        {
            List<Pr_SlideObject> subtitles = slide.getObjects(ObjectType.SUBTITLE);
            if (subtitles == null)
                return false;
            List<ObjectType> otherObjectsToExclude = new List<ObjectType> 
            { 
                ObjectType.SUBTITLE, 
                ObjectType.TEXT_BOX, 
                ObjectType.PICTURE
            };
            // Any object other than subtitles, text boxes and pictures, a title included, stops
            // the rule.
            bool hasOtherObjects = slide.hasOtherObjects(otherObjectsToExclude);
            if (subtitles.Count != 1 || hasOtherObjects)
                return false;

            List<Pr_SlideObject> textboxs = slide.getObjects(ObjectType.TEXT_BOX);

            // Only a null list takes this branch; an empty list ends at the final return false.
            if (textboxs == null)//Move subtitle to title
            {
                Pr_Subtitle subtitle = subtitles[0] as Pr_Subtitle;

                Pr_CenterTitle title = new Pr_CenterTitle();
                title.CopyTextFromMultiParagraphs(subtitle.Text);
                title.ID = subtitle.ID;
                slide._pObjects.Add(title);

                // The subtitle is blanked rather than removed, so a subtitle object remains on the
                // slide next to the new center title.
                subtitle.ID = slide.GetObjectNewID();
                subtitle.Top = subtitle.Left = subtitle.Width = subtitle.Height = 0;
                subtitle.Text = new Pr_Text();
                return true;
            }
            else if (textboxs.Count == 1)
            {
                Pr_Subtitle subtitle = subtitles[0] as Pr_Subtitle;
                Pr_TextBox textbox = textboxs[0] as Pr_TextBox;

                if (textbox._text.hasBulletSign() == true || textbox._text.numberOfWords() > MAX_TITLE_NUM_OF_WORDS)//Move subtitle to title
                {
                    Pr_CenterTitle title = new Pr_CenterTitle();
                    title.CopyTextFromMultiParagraphs(subtitle.Text);
                    title.ID = subtitle.ID;
                    slide._pObjects.Add(title);

                    subtitle.ID = slide.GetObjectNewID();
                    subtitle.Top = subtitle.Left = subtitle.Width = subtitle.Height = 0;
                    subtitle.Text = new Pr_Text();
                }
                else //Move textbox to title
                {
                    // The new Pr_CenterTitle takes the box's text and ID, and the subtitle is left
                    // as it is.
                    Pr_CenterTitle newSubtitle = new Pr_CenterTitle();
                    newSubtitle.CopyTextFromMultiParagraphs(textbox._text);
                    newSubtitle.ID = textbox.ID;
                    slide._pObjects.Remove(textbox);
                    slide._pObjects.Add(newSubtitle);
                }
                return true;
            }
            return false;
        }
    }
}
