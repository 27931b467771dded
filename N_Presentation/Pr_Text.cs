using Office=Microsoft.Office.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace N_Presentation
{
    public class Pr_NoteTextBox : Pr_TextBox
    {
        public Pr_NoteTextBox(int id, float top, float left, float width, float height)
            : base(N_EngineGlobals.ObjectType.NOTE_TEXT_BOX, id, top, left, width, height)
        { }
    }

    public class Pr_Text : Pr_Object
    {
        /// <summary>
        /// Analysis of the text performed by n_NLPImages server (null if analysis wasn't performed)
        /// </summary>
        public N_Analysis.An_Text _analysisInfo = null;

        public List<Pr_Paragraph> _pParagraphs;

        public Pr_Text()
            : base(N_EngineGlobals.ObjectType.TEXT)
        {
            _pParagraphs = new List<Pr_Paragraph>();
        }

        public Pr_Text(List<Pr_Paragraph> paragraphs)
            : base(N_EngineGlobals.ObjectType.TEXT)
        {
            _pParagraphs = paragraphs;
        }

        /// <summary>
        /// return the formatting changes of all the runs compared with the first run
        /// </summary>
        /// <returns></returns>
        public Pr_Run getFormatChanges()
        {
            Pr_Run res = new Pr_Run();
            if (_pParagraphs == null || _pParagraphs.Count == 0 || _pParagraphs[0]._pRuns == null || _pParagraphs[0]._pRuns.Count == 0)
                return res;

            Pr_Run preRun = null;

            foreach (Pr_Paragraph p in _pParagraphs)
            {
                foreach (Pr_Run run in p._pRuns)
                {
                    // preRun is set once and never moved on, so every run is compared with the
                    // first one, not with its neighbour.
                    if (preRun == null)
                    {
                        preRun = run;
                        continue;
                    }

                    Pr_Run format = preRun.getFormatChanges(run);
                    format.addChanges(res);
                }
            }
            return res;
        }

        /// <summary>
        /// return the text of subbullet level 'level' as a sequence of strings
        /// if 'level' == 0 then return all the text
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public List<string> getTextAsStrings(int level)
        {
            List<string> res = new List<string>();

            foreach (Pr_Paragraph p in _pParagraphs)
            {
                if (level == 0 || p._bulletLevel == level)
                    res.Add(p.getText());
            }
            return res;
        }

        /// <summary>
        /// get the maximum sub bullet level
        /// </summary>
        /// <returns></returns>
        public int getMaxSubBulletLevel()
        {
            int maxSubBulletLevel = 0;
            foreach (Pr_Paragraph p in _pParagraphs)
            {
                if (p._bulletLevel > maxSubBulletLevel)
                    maxSubBulletLevel = p._bulletLevel;
            }
            return maxSubBulletLevel;
        }

        /// <summary>
        /// convert the _pParagrahps to ONE joint paragraph
        /// </summary>
        /// <returns></returns>
        public Pr_Paragraph getJoinedParagraphs()
        {
            return getJoinedParagraphs(_pParagraphs);
        }

        /// <summary>
        /// convert the _pParagrahps to ONE joint paragraph
        /// </summary>
        /// <returns></returns>
        public static Pr_Paragraph getJoinedParagraphs(List<Pr_Paragraph> paragraphs)
        {
            Pr_Paragraph res = new Pr_Paragraph(1);
            res._pRuns = new List<Pr_Run>();
            
            string prefix;
            Pr_Run run;
            foreach (Pr_Paragraph p in paragraphs)
            {
                prefix = "";
                if (res._pRuns.Count > 0) 
                    prefix = "\n";
                
                foreach (Pr_Run r in p._pRuns)
                {
                    run = r.shallowCopy();
                    run._text = prefix + run._text;
                    prefix = "";
                    res._pRuns.Add(run);
                }
            }
            return res;
        }


        /// <summary>
        /// return the number of paragraphs in the specified subbullet level
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public int getNumOfParagraphs(int level)
        {
            int res = 0;
            foreach (Pr_Paragraph p in _pParagraphs)
            {
                if (p._bulletLevel == level)
                    res++;
            }
            return res;
        }

        /// <summary>
        /// return the number of paragraphs
        /// </summary>
        /// <returns></returns>
        public int getNumOfParagraphs()
        {
            return _pParagraphs.Count;
        }

        /// <summary>
        /// hypernymable - select from all the paragraphs
        /// 
        /// if hypernymable == true - paragraphs in level = 1
        /// else                    - all the paragraphs
        /// </summary>
        /// <param name="hypernymable"></param>
        /// <returns></returns>
        public List<Pr_Paragraph> getParagraphs(bool hypernymable)
        {
            if (hypernymable)
                return getParagraphs(1, 1);
            // The range 0..100 is taken as covering every bullet level.
            return getParagraphs(0, 100);
        }

        /// <summary>
        /// non-sematic:
        /// get all the paragraphs with bullet level between start level and end level (included)
        /// </summary>
        /// <param name="startBulletLevel"></param>
        /// <param name="endBulletLevel"></param>
        /// <returns></returns>
        public List<Pr_Paragraph> getParagraphs(int startBulletLevel, int endBulletLevel)
        {
            List<Pr_Paragraph> paragraphs = new List<Pr_Paragraph>();
            foreach (Pr_Paragraph p in _pParagraphs)
            {
                if (p._bulletLevel >= startBulletLevel && p._bulletLevel <= endBulletLevel)
                    paragraphs.Add(p);
            }
            return paragraphs;
        }

        public List<Pr_Paragraph> getAllParagraphs()
        {
            return getParagraphs(0, 100);
        }

        /// <summary>
        /// return true if at least one of the paragraphs have bullet sign
        /// </summary>
        /// <returns></returns>
        public bool hasBulletSign()
        {
            foreach (Pr_Paragraph p in _pParagraphs)
            {
                if (p._bulletType != N_EngineGlobals.BulletSignType.NONE)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// return true if all the paragraphs in the given bullet level have a bullet sign
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public bool hasBulletSignAllParagraphs(int level)
        {
            foreach (Pr_Paragraph p in _pParagraphs)
            {
                if (p._bulletLevel == level && p._bulletType == N_EngineGlobals.BulletSignType.NONE)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// remove all the bullet signs from the different paragraphs
        /// </summary>
        public void removeBulletSign()
        {
            foreach (Pr_Paragraph p in _pParagraphs)
            {
                p._bulletType = N_EngineGlobals.BulletSignType.NONE;
            }
        }

        /// <summary>
        /// Get the median font size in the text
        /// return 0 if can't calculate
        /// </summary>
        /// <returns></returns>
        public float textMedianFontSize()
        {
            float totalMedianFontSize = 0;
            int totalNumOfChars = 0;
            int numOfChars;
            foreach (Pr_Paragraph p in _pParagraphs)
            {
                numOfChars = p.length();
                totalNumOfChars += numOfChars;
                totalMedianFontSize += p.medianFontSize() * numOfChars;
            }

            if (totalNumOfChars == 0)
                return 0; //avoid division by 0 (can't calculate font size)

            return totalMedianFontSize / totalNumOfChars;
        }

        // number of chars {withouth the new paragraph chars}
        public int textlength()
        {
            int l = 0;
            foreach (Pr_Paragraph p in _pParagraphs)
            {
                l += p.getText().Length;
            }
            return l;
        }

        /// <summary>
        /// return the number of words in the text
        /// </summary>
        /// <returns></returns>
        public int numberOfWords()
        {
            int words = 0;
            foreach (Pr_Paragraph p in _pParagraphs)
            {
                string[] splitted = p.getText().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                words += splitted.Length;
            }

            return words;
        }


        /// <summary>
        /// return the numer of lines in the text
        /// </summary>
        /// <returns></returns>
        public int numberOfLines()
        {
            int lines = 0;
            char[] separators = { '\r', '\n', '\x0B' };
            foreach (Pr_Paragraph p in _pParagraphs)
            {
                string[] splitted = p.getText().Split(separators);
                lines += splitted.Length;
            }
            return lines;
        }

        /// <summary>
        /// return the mix alignment if not all of the paragraphs have the same text allignment
        /// else - return the allignment of the first paragraph
        /// return Pr_Paragraph.TextAlignment.Mix if there are no paragraphs
        /// </summary>
        /// <returns></returns>
        public Pr_Paragraph.TextAlignment getAlignment()
        {
            int count = _pParagraphs.Count;
            if (count == 0)
                return Pr_Paragraph.TextAlignment.Mix;

            Pr_Paragraph.TextAlignment alignment = _pParagraphs[0]._alignment;

            if (count == 1)
                return alignment;

            for (int i = 1; i < count; i++)
            {
                bool C_same = _pParagraphs[i]._alignment == alignment;
                if (!C_same)
                    return Pr_Paragraph.TextAlignment.Mix;
            }

            //all are the same alignment
            return alignment;
        }

        /// <summary>
        /// return true if there is an semantic/non-semantic format  - bold or italic
        /// </summary>
        /// <returns></returns>
        public bool hasFormat()
        {
            Pr_Run format = getFormatChanges();
            if (format._bold || format._caps != Office.MsoTextCaps.msoNoCaps || format._doubleStrikeThrough ||
                format._italic || format._shadow || format._strikeThrough || format._superscript ||
                format._subscript)
                return true;
            return false;
        }
    }
}
