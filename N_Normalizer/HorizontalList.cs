/*
 * Detects a row of two or more text boxes that each hold exactly one paragraph (counted with
 * argument 1) and whose tops all lie within 20 units of their mean. If the slide passes both
 * checks, its text boxes are combined into one horizontal-list group and the method returns true;
 * otherwise the slide is left unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using N_Design;
using N_EngineGlobals;
using N_Presentation;

namespace N_Normalizer
{
    public class HorizontalList : INormalizer
    {
        public bool Execute(Pr_Slide slide)
        {
            List<Pr_SlideObject> textBoxes = slide.getObjects(ObjectType.TEXT_BOX);
            if (textBoxes == null || textBoxes.Count < 2)
                return false;

            foreach (Pr_TextBox textBox in textBoxes)
            {
                int paragraphsNum1 = textBox._text.getNumOfParagraphs(1);
                if (paragraphsNum1 != 1)
                    return false;
            }

            List<float> textBoxesY = slide.GetTextBoxesY();
            float average = CalcAverage(textBoxesY);

            foreach (float top in textBoxesY)
            {
                // Example: tops 100, 110 and 140 give a mean of about 116.7, and 140 is about 23.3
                // away, so the slide is rejected; tops 100, 110 and 120 all pass.
                if (!(Math.Abs(top - average) < 20))
                    return false;
            }

            slide.CombineAllTextBoxes(DeTa_SmartArt.SmartArtGroups.HorizontalList);

            return true;
        }

        private float CalcAverage(List<float> textBoxesY)
        {
            float tmp = 0;
            foreach (float y in textBoxesY)
                tmp += y;
            return tmp / textBoxesY.Count;
        }
    }
}
