/*
 * Detects slides whose text boxes form a grid of equal-sized blocks and merges them into one
 * block-list group. Execute reads the boxes' Y, X, width and height values from the slide and
 * rejects the slide unless each list has at least two entries. It also rejects the slide when all
 * Y values, or all X values, lie within 20 of their mean, so boxes in a single row or a single
 * column don't qualify. Only when widths and heights are both uniform does it call
 * CombineAllTextBoxes and return true.
 */
using System.Linq;
using N_Design;
using N_EngineGlobals;
using System.Collections.Generic;
using N_Presentation;
using System;

namespace N_Normalizer
{
    public class BlockList : INormalizer
    {
        public bool Execute(Pr_Slide slide)
        {
            List<float> textBoxesY = slide.GetTextBoxesY();

            if (textBoxesY == null || textBoxesY.Count < 2)
                return false;

            if (CheckSimilarity(textBoxesY))
                return false;

            List<float> textBoxesX = slide.GetTextBoxesX();

            if (textBoxesX == null || textBoxesX.Count < 2)
                return false;

            if (CheckSimilarity(textBoxesX))
                return false;

            List<float> textBoxesWidth = slide.GetTextBoxesWidth();
            List<float> textBoxesHeight = slide.GetTextBoxesHeight();

            if (textBoxesWidth == null || textBoxesWidth.Count < 2)
                return false;

            if (textBoxesHeight == null || textBoxesHeight.Count < 2)
                return false;

            bool similarWidth = CheckSimilarity(textBoxesWidth);
            bool similarHeight = CheckSimilarity(textBoxesHeight);

            if (similarWidth && similarHeight)
            {
                slide.CombineAllTextBoxes(DeTa_SmartArt.SmartArtGroups.BlockList);
                return true;
            }
            
            return false;
        }
        
        /// <summary>
        /// Returns true when every value is within 20 of the list's mean. For example, widths 100,
        /// 110 and 130 have mean 113.3; the farthest value, 130, is 16.7 away, so the result is
        /// true.
        /// </summary>
        private bool CheckSimilarity(List<float> fList)
        {
            float average = CalcAverage(fList);

            foreach (float f in fList)
            {
                if (Math.Abs(f - average) > 20)
                    return false;
            }
            return true;
        }
        private float CalcAverage(List<float> textBoxesY)
        {
            float sum = 0;
            foreach (float fl in textBoxesY)
                sum += fl;
            // Execute checks that Count is at least 2 before calling, so the division never has a
            // zero count.
            return (sum / textBoxesY.Count);
        }
    }
}
