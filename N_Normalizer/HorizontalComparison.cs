/*
 * Merges a slide's text boxes, laid out as columns of a header over a body, into one text box
 * tagged as a horizontal-list SmartArt group. Execute groups boxes into columns by Left position,
 * then takes columns from left to right, ordering each pair by Top into header and body. Each
 * header's selected paragraphs are joined into one paragraph, followed by that column's body
 * paragraphs. Any column that fails a check returns false. Otherwise body bullet levels are raised
 * by one and all text boxes are swapped for the new box.
 */
using N_Design;
using N_EngineGlobals;
using N_Presentation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace N_Normalizer
{
    class HorizontalComparison : INormalizer
    {
        public bool Execute(Pr_Slide slide)
        {
            List<Pr_SlideObject> textboxes = slide.getObjects(ObjectType.TEXT_BOX);
            int count;
            if (textboxes == null || textboxes.Count < 4) 
                return false;           
            // Only the remainder is used, so an odd count is rejected: 6 boxes pass, 5 do not.
            Math.DivRem(textboxes.Count, 2, out count);
            if (count != 0)
                return false;

            Dictionary<float, List<Pr_SlideObject>> dict = new Dictionary<float, List<Pr_SlideObject>>();
            foreach(var t in textboxes)
            {
                var contails = false;
                foreach(var k in dict.Keys)
                {                   
                    // Compared against the column's key, the Left of its first box. With key 100,
                    // a box at 140 joins that column, while one at 160 starts a new one.
                    if(Math.Abs(t.Left - k) < 50)
                    {
                        List<Pr_SlideObject> list;
                        if (dict.TryGetValue(k, out list))
                        {
                            list.Add(t);
                            contails = true;
                            break;
                        }
                    }                            
                }
                if (!contails)
                    dict.Add(t.Left, new List<Pr_SlideObject> { t });
            }

            
            // Returning false after this point leaves the slide unchanged: body paragraphs are
            // only collected here, and their bullet levels are raised once every column matched.
            List<Pr_Paragraph> bodyParagraphs = new List<Pr_Paragraph>();
            // Position and size are fixed, whatever the removed boxes' geometry was.
            Pr_TextBox textbox = new Pr_TextBox(slide.GetObjectNewID(), 100, 36, 648, 360);
            textbox._designInfo.SmartArtGroup = DeTa_SmartArt.SmartArtGroups.HorizontalList;
            int columnCount = dict.Count;
            for(int i = 0; i < columnCount; i++)
            {
                // Each call removes the smallest key, so this loop visits columns left to right.
                // Every column must hold exactly two boxes.
                var Lowestobject = GetLowestKeyTextboxes(dict);
                if (Lowestobject == null || Lowestobject.Count != 2)
                    return false;

                Pr_TextBox header;
                Pr_TextBox body;
                if (!GetHeaderBodyTextbox(Lowestobject, out header, out body))
                    return false;

                // The header must be a single un-bulleted level so it can become one list entry.
                if (header._text.getMaxSubBulletLevel() != 1)
                    return false;
                if (header._text.hasBulletSign())
                    return false;

                List<Pr_Paragraph> pList = header._text.getParagraphs(1, 1);
                Pr_Paragraph p = Pr_Text.getJoinedParagraphs(pList);
                textbox._text._pParagraphs.Add(p);

                foreach(var para in body._text._pParagraphs)
                {
                    bodyParagraphs.Add(para);
                    textbox._text._pParagraphs.Add(para);
                }                               
            }
            foreach (var para in bodyParagraphs)
                para._bulletLevel++;
            slide._pObjects.RemoveAll(PredicateTextBox);
            slide._pObjects.Add(textbox);
            return true;
        }
        /// <summary>
        /// Used by RemoveAll to drop every object typed TEXT_BOX.
        /// </summary>
        bool PredicateTextBox(Pr_SlideObject obj)
        {
            if(obj._type == ObjectType.TEXT_BOX)
            {
                return true;
            }
            return false;
        }

        private List<Pr_SlideObject> GetLowestKeyTextboxes(Dictionary<float, List<Pr_SlideObject>> dic)
        {
            // Sentinel value: if no key is below 10000, nothing is removed and null is returned,
            // which makes Execute fail.
            float lowestKey = 10000;
            List<Pr_SlideObject> result = null;
            foreach(var d in dic)
            {
                if(d.Key < lowestKey)
                {
                    lowestKey = d.Key;
                    result = d.Value;
                }
            }
            if(lowestKey != 10000)
                dic.Remove(lowestKey);
            return result;
        }

        bool GetHeaderBodyTextbox(List<Pr_SlideObject> objects, out Pr_TextBox header, out Pr_TextBox body)
        {
            if (objects.Count != 2)
            {
                header = null;
                body = null;
                return false;

            }
            // The box with the smaller Top is the header. Equal Tops cannot be ordered, so they
            // fail.
            if (objects[0].Top < objects[1].Top)
            {
                header = objects[0] as Pr_TextBox;
                body = objects[1] as Pr_TextBox;
                return true;
            }
            else if (objects[0].Top > objects[1].Top)
            {
                header = objects[1] as Pr_TextBox;
                body = objects[0] as Pr_TextBox;
                return true;
            }
            header = null;
            body = null;
            return false;
        }
    }
}
