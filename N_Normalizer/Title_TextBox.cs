/*
 * Turns a slide with one or two text boxes, and no objects other than text boxes and pictures,
 * into a center title plus subtitle. Pictures are allowed only if very large or fairly small.
 * getTitleAndSubTitle picks the title. With one box it may split trailing smaller-font paragraphs
 * into a subtitle; with two it decides by median font size, then by position. Execute then
 * replaces the boxes with Pr_CenterTitle and Pr_Subtitle objects that keep the old IDs. When no
 * subtitle was found, it adds an empty one with a new ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using N_EngineGlobals;
using N_Presentation;

namespace N_Normalizer
{
    public class Title_TextBox : INormalizer
    {
        private const int MAX_TITLE_NUM_OF_WORDS = 5;
        private const int MAX_SUBTITLE_NUM_OF_WORDS = 10;

        /// <summary>
        /// Examines whether textboxes are possible having the conditions to be Title or Title and subtitle
        /// </summary>
        /// <param name="slide">Slide to be examined</param>
        public bool Execute(Pr_Slide slide)
        {
            List<Pr_SlideObject> textboxs = slide.getObjects(ObjectType.TEXT_BOX);
            if (textboxs == null)
                return false;

            List<ObjectType> objTypes = new List<ObjectType>{
                ObjectType.TEXT_BOX,
                ObjectType.PICTURE};

            bool otherObjectExist = slide.hasOtherObjects(objTypes);

            if ((textboxs.Count == 0) || (textboxs.Count > 2) || (otherObjectExist))
                return false;

            List<Pr_SlideObject> pictureList = slide.getObjects(ObjectType.PICTURE);
            if (pictureList != null)
            {
                foreach (Pr_SlideObject picture in pictureList)
                {
                    // Rejects medium pictures, those larger than 432 by 324 but not larger than
                    // 648 by 486. For example, 500 by 400 is rejected, while 700 by 500 and 300 by
                    // 200 are allowed.
                    if (!((picture.Width > 648) && (picture.Height > 486))
                        && ((picture.Width > 432) && (picture.Height > 324)))
                        return false;
                }
            }

            Pr_TextBox title, subtitle;
            getTitleAndSubTitle(slide, textboxs, out title, out subtitle);
            if (title == null)
                return false;

            // Even without subtitle text, an empty Pr_Subtitle is added so the slide still has
            // both parts.
            if (subtitle == null)
            {
                Pr_CenterTitle center_title = new Pr_CenterTitle();
                center_title.CopyTextFromMultiParagraphs(title._text);
                center_title.ID = title.ID;
                slide._pObjects.Remove(title);
                slide._pObjects.Add(center_title);

                Pr_Subtitle sub_title = new Pr_Subtitle();
                sub_title.ID = slide.GetObjectNewID();
                slide._pObjects.Add(sub_title);
            }
            else
            {
                Pr_CenterTitle center_title = new Pr_CenterTitle();
                center_title.CopyTextFromMultiParagraphs(title._text);
                center_title.ID = title.ID;
                slide._pObjects.Remove(title);
                slide._pObjects.Add(center_title);

                Pr_Subtitle sub_title = new Pr_Subtitle();
                sub_title.CopyTextFromMultiParagraphs(subtitle._text);
                sub_title.ID = subtitle.ID;
                slide._pObjects.Remove(subtitle);
                slide._pObjects.Add(sub_title);
            }
            return true;
        }

        private void getTitleAndSubTitle(Pr_Slide slide, List<Pr_SlideObject> textboxs, 
            out Pr_TextBox title, out Pr_TextBox subtitle)
        {
            // Both stay null when the count is neither 1 nor 2 or a check fails. Execute treats a
            // null title as no match.
            title = subtitle = null; // null for more than two

            if (textboxs.Count == 1)
            {
                title = textboxs[0] as Pr_TextBox;

                if (title._text.hasBulletSign())
                {
                    title = null;
                    return;
                }

                if (title._text.numberOfWords() > MAX_TITLE_NUM_OF_WORDS)
                {
                    title = null; // too many words
                    return;
                }

                // A single box is limited to 5 words and 2 lines.
                if (title._text.numberOfLines() > 2)
                {
                    title = null;
                    return;
                }

                // A one-paragraph title returns with no subtitle.
                if (title._text.getNumOfParagraphs() < 2)
                    return;

                List<Pr_Paragraph> paragraphs = title._text.getAllParagraphs();
                if (paragraphs.Count < 2)
                    return;

                // Walks from the last paragraph back to the second, comparing each with the one
                // before. A drop of at least 20% of the first paragraph's median size sets the
                // split index, and a rise of that size stops the walk. Example: sizes 30, 30, 20
                // give a bound of 6; i=2 has diff -10, so the split is at 2. Sizes 30, 20, 20
                // split at 1.
                float bound = paragraphs[0].medianFontSize() * 0.2f;
                int index = 0;
                for (int i = paragraphs.Count - 1; i > 0; i--)
                {
                    float diff = paragraphs[i].medianFontSize() - paragraphs[i - 1].medianFontSize();
                    if (diff <= -1 * bound)
                        index = i;
                    if (diff >= bound)
                        break;
                }
                if (index > 0)
                {
                    // This box is not added to the slide; Execute copies its paragraphs into a new
                    // Pr_Subtitle.
                    subtitle = new Pr_TextBox(slide.GetObjectNewID(), 450, 50, 0, 0);
                    for (int i = index; i < paragraphs.Count; i++)
                    {
                        subtitle._text._pParagraphs.Add(paragraphs[i]);
                        title._text._pParagraphs.Remove(paragraphs[i]);
                    }
                }
            }
            else if (textboxs.Count == 2)
            {
                Pr_TextBox textBox1 = textboxs[0] as Pr_TextBox;
                Pr_TextBox textBox2 = textboxs[1] as Pr_TextBox;
                float medFontSize1 = textBox1._text.textMedianFontSize();
                float medFontSize2 = textBox2._text.textMedianFontSize();

                // The larger median font size wins the title. On equal sizes the box with the
                // smaller Top is the title, and on equal tops the second box is.
                if (medFontSize1 > medFontSize2)
                {
                    title = textBox1;
                    subtitle = textBox2;
                }
                else if (medFontSize1 < medFontSize2)
                {
                    title = textBox2;
                    subtitle = textBox1;
                }
                else if (medFontSize1 == medFontSize2)
                {
                    if (textBox1.Top >= textBox2.Top)
                    {
                        title = textBox2;
                        subtitle = textBox1;
                    }
                    else
                    {
                        title = textBox1;
                        subtitle = textBox2;
                    }
                }

                // The title may have at most 5 words and the subtitle at most 10. A bullet sign on
                // either one clears both.
                if (title._text.hasBulletSign() || (title._text.numberOfWords() > MAX_TITLE_NUM_OF_WORDS))
                {
                    title = subtitle = null; // too many words
                    return;
                }

                if (subtitle._text.hasBulletSign() || (subtitle._text.numberOfWords() > MAX_SUBTITLE_NUM_OF_WORDS))
                {
                    title = subtitle = null; // too many words
                    return;
                }
            }
        }
    }
}
