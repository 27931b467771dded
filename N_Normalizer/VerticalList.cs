/*
 * Detects text boxes stacked in a single column and merges them into one vertical-list group.
 * Execute needs at least two X positions from the slide and rejects the slide if any two text
 * boxes overlap. It then requires every X value to lie within 30 of the mean X. When all checks
 * pass it calls CombineAllTextBoxes with the VerticalList group and returns true.
 */
using System.Linq;
using N_Design;
using N_EngineGlobals;
using System.Collections.Generic;
using N_Presentation;
using System;

namespace N_Normalizer
{
    public class VerticalList : INormalizer
    {
        public bool Execute(Pr_Slide slide)
        {
            List<float> textBoxesX = slide.GetTextBoxesX();

            if (textBoxesX == null || textBoxesX.Count < 2)
                return false;

            List<Pr_SlideObject> textboxes = slide.getObjects(N_EngineGlobals.ObjectType.TEXT_BOX);
            if (textboxesOverlap(textboxes))
                return false;   

            // For example, X values 50, 60 and 100 give a mean of 70. The value 100 is exactly 30
            // away, which is not more than 30, so the column still passes.
            float textBoxesXAverage = CalcAverage(textBoxesX);

            foreach (float x in textBoxesX)
            {
                if (Math.Abs(x - textBoxesXAverage) > 30)
                    return false;
            }

            //If we're passed this point it means we have a vertical list
            slide.CombineAllTextBoxes(DeTa_SmartArt.SmartArtGroups.VerticalList);
            return true;
        }
        /// <summary>
        /// Execute checks that Count is at least 2 first, so the division never has a zero count.
        /// </summary>
        private float CalcAverage(List<float> textBoxesX)
        {
            float sum = 0;
            foreach (float fl in textBoxesX)
                sum += fl;
            return (sum / textBoxesX.Count);
        }

        /// <summary>
        /// Uses the same pairwise test as PictureList.picturesOverlap. Boxes that only share an
        /// edge count as overlapping, and the first pair overlapping on both axes returns true.
        /// </summary>
        private bool textboxesOverlap(List<Pr_SlideObject> textboxes)
        {
            for (int i = 0; i < textboxes.Count; i++)
            {
                for (int j = i + 1; j < textboxes.Count; j++)
                {
                    Pr_SlideObject textA = textboxes[i];
                    float leftA = textA.Left;
                    float rightA = leftA + textA.Width;
                    float topA = textA.Top;
                    float bottomA = topA + textA.Height;

                    Pr_SlideObject textB = textboxes[j];
                    float leftB = textB.Left;
                    float rightB = leftB + textB.Width;
                    float topB = textB.Top;
                    float bottomB = topB + textB.Height;

                    bool xOverlap = false;
                    // Four containment cases are checked on the X axis. The Y check runs only when
                    // the boxes overlap in X.
                    if (leftA <= leftB && rightA >= leftB)
                        xOverlap = true;
                    if (leftA <= rightB && rightA >= rightB)
                        xOverlap = true;
                    if (leftA >= leftB && rightA <= rightB)
                        xOverlap = true;
                    if(leftA <= leftB && rightA >= rightB)
                        xOverlap = true;

                    if (xOverlap)
                    {
                        bool yOverlap = false;
                        if (topA <= topB && bottomA >= topB)
                            yOverlap = true;
                        if (topA <= bottomB && bottomA >= bottomB)
                            yOverlap = true;
                        if (topA >= topB && bottomA <= bottomB)
                            yOverlap = true;
                        if (topA <= topB && bottomA >= bottomB)
                            yOverlap = true;

                        if (yOverlap)
                            return true;
                    }
                }
            }
            return false;
        }
    }
}
