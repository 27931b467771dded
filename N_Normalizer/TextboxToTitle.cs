/*
 * Promotes the topmost text box to a title on slides that have no title, center title or subtitle.
 * The candidate's top must be above 100, and it must be the only box within 20 of that top. It
 * must also have at most two paragraphs and 150 characters, carry no bullet sign and touch no
 * picture. It is then replaced by a Pr_Title with the same ID and geometry, and its text is copied
 * in.
 */
using System;
using System.Collections.Generic;
using N_Analysis;
using N_Design;
using N_EngineGlobals;
using N_Presentation;

namespace N_Normalizer
{
    public class TextboxToTitle : INormalizer
    {
        private const int MAX_TEXTBOX_CHARS_length = 150;

        /// <summary>
        /// Examines whether textboxes are possible having the conditions to be Title
        /// </summary>
        /// <param name="slide">Slide to be examined</param>
        public bool Execute(Pr_Slide slide)
        {
            List<Pr_SlideObject> textboxes = slide.getObjects(ObjectType.TEXT_BOX);
            if (textboxes == null || textboxes.Count == 0)
                return false;

            List<ObjectType> objTypes = new List<ObjectType>{
                ObjectType.TITLE,
                ObjectType.CENTERTITLE, 
                ObjectType.SUBTITLE};

            if (slide.hasObjects(objTypes))
                return false;

            Pr_TextBox topTextbox = null;
            // Starts at 1000 so that any box with Top under 100 replaces it. On equal tops the
            // first box found is kept.
            float topBorder = 1000;

            /* Get the top textbox */
            foreach (Pr_SlideObject obj in textboxes)
            {
                if (obj.Top < 100 && obj.Top < topBorder)
                {
                    topBorder = obj.Top;
                    topTextbox = obj as Pr_TextBox;
                }
            }

            if (topTextbox == null)
                return false;

            foreach (Pr_SlideObject obj in textboxes)
            {
                // Another box within 20 of the chosen top means a shared row, so no single title
                // is picked.
                if (Math.Abs(obj.Top - topBorder) < 20 && (obj != topTextbox))
                    return false;
            }

            if (topTextbox._text.getNumOfParagraphs() > 2 || topTextbox._text.textlength() > MAX_TEXTBOX_CHARS_length)
                return false;

            if (topTextbox._text.hasBulletSign())
                return false;

            // Pictures are checked only for overlap with the candidate.
            List<Pr_SlideObject> pictures = slide.getObjects(ObjectType.PICTURE);
            if (pictures != null)
            {
                foreach (Pr_SlideObject obj in pictures)
                {
                    if (CheckObjectsOverlay(topTextbox, obj))
                        return false;
                }
            }

            Pr_Title tmp = new Pr_Title(topTextbox.ID, topTextbox.Top, topTextbox.Left,
                topTextbox.Width, topTextbox.Height);

            tmp.CopyTextFromMultiParagraphs(topTextbox._text);

            slide._pObjects.Remove(topTextbox);
            slide._pObjects.Add(tmp);

            return true;
        }

        /// <summary>
        /// Treats each object as the span Left to Left+Width by Top to Top+Height. It reports
        /// overlap when both spans intersect. The comparisons are inclusive, so edges that only
        /// touch count: a box from 0 to 100 and a picture from 100 to 200 intersect horizontally.
        /// </summary>
        private bool CheckObjectsOverlay(Pr_SlideObject obj1, Pr_SlideObject obj2)
        {
            float obj1L1 = obj1.Left;
            float obj1L2 = obj1L1 + obj1.Width;
            float obj1L3 = obj1.Top;
            float obj1L4 = obj1L3 + obj1.Height;

            float obj2L1 = obj2.Left;
            float obj2L2 = obj2L1 + obj2.Width;
            float obj2L3 = obj2.Top;
            float obj2L4 = obj2L3 + obj2.Height;

            bool intersectLeft = false;
            if ((obj1L1 <= obj2L1) && (obj1L2 >= obj2L1))
                intersectLeft = true;
            if ((obj1L1 <= obj2L2) && (obj1L2 >= obj2L2))
                intersectLeft = true;
            if ((obj1L1 >= obj2L1) && (obj1L2 <= obj2L2))
                intersectLeft = true;
            if ((obj1L1 <= obj2L1) && (obj1L2 >= obj2L2))
                intersectLeft = true;

            bool intersectTop = false;
            if ((obj1L3 <= obj2L3) && (obj1L4 >= obj2L3))
                intersectTop = true;
            if ((obj1L3 <= obj2L4) && (obj1L4 >= obj2L4))
                intersectTop = true;
            if ((obj1L3 >= obj2L3) && (obj1L4 <= obj2L4))
                intersectTop = true;
            if ((obj1L3 <= obj2L3) && (obj1L4 >= obj2L4))
                intersectTop = true;

            if (intersectLeft && intersectTop)
                return true;

            return false;
        }
    }
}
