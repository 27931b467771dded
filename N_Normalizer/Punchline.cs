/*
 * Detects a closing punchline on a slide and moves it into a Pr_PunchTextBox. With one text box,
 * its last paragraph goes into a new punch box. With several boxes, the lowest box is replaced by
 * a punch box that keeps its ID, geometry and text. Both paths compare the candidate's dominant
 * font size and alignment with the body text. A clearly smaller candidate is rejected, and one of
 * about the same size must be centered under body text that is all left-aligned or all justified.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using N_EngineGlobals;
using N_Presentation;

namespace N_Normalizer
{
    public class Punchline : INormalizer
    {
        /// <summary>
        /// Tally for one font size in getCommonSize: the number of runs and the total characters at
        /// that size.
        /// </summary>
        private class CommonPair
        {
            public int _runs;
            public int _chars;
        };

        public bool Execute(Pr_Slide slide)
        {
            List<Pr_SlideObject> list = slide.getObjects(ObjectType.TEXT_BOX);
            if (list == null)
                return false;

            bool flag = false;
            if (list.Count == 1)
                flag = PunchlineWithOneBox(slide, (Pr_TextBox)list[0] );

            if (list.Count > 1)
                flag = PunchlineWithFewTextBox(slide, list);

            return flag;
        }

        /// <summary>
        /// Moves the punchline without its bullet sign to a new textbox
        /// </summary>
        /// <param name="slide">Slide to be examined</param>
        /// <param name="textbox">Textbox to be examined</param>
        private bool PunchlineWithOneBox(Pr_Slide slide, Pr_TextBox textbox)
        {
            // The last paragraph of this selection is dropped from the body sample. The candidate
            // itself is taken from the full paragraph list below.
            List<Pr_Paragraph> paragraphs = textbox._text.getParagraphs(1, 1);

            // At least two are needed so that one body paragraph remains after the removal.
            if (paragraphs == null || paragraphs.Count < 2)
                return false;

            Pr_Paragraph last = paragraphs[paragraphs.Count - 1];
            paragraphs.Remove( last );

            float commonSize;
            if (!getCommonSize(paragraphs, out commonSize))
                return false;

            Pr_Paragraph.TextAlignment commonAlignment = getCommonAlignment(paragraphs);

            List<Pr_Paragraph> paragraphsAll = textbox._text.getAllParagraphs();
            Pr_Paragraph LastAll = paragraphsAll[paragraphsAll.Count - 1];
            // Only a paragraph at bullet level 1 can become the punchline.
            if (LastAll._bulletLevel != 1)
                return false;

            float punchlineSize;
            List<Pr_Paragraph> Punchline = new List<Pr_Paragraph>() { LastAll };

            if (!getCommonSize(Punchline, out punchlineSize))
                return false;

            // Rejects a candidate 20% or more smaller than the body. With a body of 20, a
            // candidate of 16 gives -4 <= -4 and is rejected, while 17 passes.
            if ((punchlineSize - commonSize) <= (commonSize * -0.2f))
                return false;

            // Within 20% either way the sizes count as alike, and then alignment must set the
            // candidate apart. A candidate more than 20% larger skips this test; with a body of
            // 20, a candidate of 23 is alike and one of 25 is larger.
            if ((Math.Abs(punchlineSize - commonSize) <= (commonSize * 0.2f)))
            {
                if ((commonAlignment != Pr_Paragraph.TextAlignment.Left
                && commonAlignment != Pr_Paragraph.TextAlignment.Justify)
                || LastAll._alignment != Pr_Paragraph.TextAlignment.Center)
                    return false;
            }

            // Fresh ID; by the constructor order used in CreatePunchlineObject, the fixed
            // arguments are top 450, left 50, width 0 and height 0.
            Pr_TextBox getNew = new Pr_PunchTextBox(slide.GetObjectNewID(), 450, 50, 0, 0);
            // The same paragraph object is added here and removed from the old box below, so it
            // moves. The bullet sign is stripped in the new box's text.
            getNew._text._pParagraphs.Add(LastAll);
            getNew._text.removeBulletSign();
            slide._pObjects.Add(getNew);

            textbox._text._pParagraphs.Remove(LastAll);
            return true;
        }

        /// <summary>
        /// Checks if last textbox is a punchline
        /// </summary>
        /// <param name="slide">Slide to be examined</param>
        /// <param name="textboxs">Textboxes to be examined</param>
        private bool PunchlineWithFewTextBox(Pr_Slide slide, List<Pr_SlideObject> textboxs)
        {
            // Null when boxes share the lowest row or none sits low enough; see GetLowerTextBox.
            Pr_TextBox lowerTextbox = GetLowerTextBox(textboxs);
            
            if (lowerTextbox == null)
                return false;

            if (lowerTextbox._text == null || lowerTextbox._text._pParagraphs == null)
                return false;

            // The candidate box must hold exactly one paragraph with no bullet sign.
            if (lowerTextbox._text._pParagraphs.Count != 1)
                return false;

            if (lowerTextbox._text.hasBulletSign())
                return false;

            // The body sample is the paragraphs of every other box.
            List<Pr_Paragraph> paragraphs = GetAllParagraphs(textboxs, lowerTextbox);

            if (paragraphs == null || paragraphs.Count == 0)
                return false;

            float commonSize;
            if (!getCommonSize(paragraphs, out commonSize))
                return false;

            Pr_Paragraph.TextAlignment commonAlignment = getCommonAlignment(paragraphs);

            float punchlineSize;
            List<Pr_Paragraph> punchline = new List<Pr_Paragraph>() { lowerTextbox._text._pParagraphs[0] };

            if (!getCommonSize(punchline, out punchlineSize))
                return false;
            
            Pr_Paragraph.TextAlignment punchlineAli = getCommonAlignment(punchline);

            if ((punchlineSize - commonSize) <= (commonSize * -0.2f))
                return false;

            int backColor, foreColor;
            GetColors(textboxs, lowerTextbox, out backColor, out foreColor);

            // The alignment test applies only when the candidate has the same back and fore colors
            // as the other boxes. If the colors differ, a candidate of similar size is accepted on
            // size alone.
            if ((lowerTextbox._backColor == backColor) && (lowerTextbox._foreColor == foreColor))
            {
                if ((Math.Abs(punchlineSize - commonSize) <= (commonSize * 0.2f)))
                {
                    if ((commonAlignment != Pr_Paragraph.TextAlignment.Left
                    && commonAlignment != Pr_Paragraph.TextAlignment.Justify)
                    || punchlineAli != Pr_Paragraph.TextAlignment.Center)
                        return false;
                }
            }

            // The new punch box reuses the old box's ID, so the old box is removed after it is
            // added.
            slide._pObjects.Add(CreatePunchlineObject(lowerTextbox));
            slide._pObjects.Remove(lowerTextbox);

            return true;
        }

        /// <summary>
        /// Picks the font size that carries the most characters across all runs, and succeeds only
        /// if that size holds at least 60% of them. Example: 30 characters at 18 and 10 at 24 give
        /// 18 with 75%, accepted; 20 and 20 give 50% and fail. With no runs it returns false with
        /// -1. If every run is empty, any size passes, since 0 is not below 0.
        /// </summary>
        public static bool getCommonSize(List<Pr_Paragraph> paragraphs, out float commonSize)
        {
            commonSize = -1;
            Dictionary<float, CommonPair> hash = new Dictionary<float, CommonPair>();
            int totalChars = 0;

            foreach (Pr_Paragraph paragraph in paragraphs)
            {
                foreach (Pr_Run run in paragraph._pRuns)
                {
                    int chars = run._text.Length;
                    totalChars += chars;
                    if (hash.ContainsKey(run._size))
                    {
                        CommonPair cp = hash[run._size];
                        cp._chars += chars;
                        cp._runs++;
                    }
                    else
                    {
                        CommonPair cp = new CommonPair() { _chars = chars, _runs = 1 };
                        hash.Add(run._size, cp);
                    }
                }
            }

            if (hash.Count == 0)
                return false;

            float size = hash.Keys.First();
            foreach (float s in hash.Keys)
            {
                if (hash[s]._chars > hash[size]._chars)
                    size = s;
            }

            if (hash[size]._chars < totalChars * 0.6)
                return false;

            commonSize = size;
            return true;
        }

        /// <summary>
        /// Gets textbox with lower Y top and check if there are two textboxes in the same row
        /// </summary>
        /// <param name="textboxs">Textboxes to be examined</param>
        public static Pr_TextBox GetLowerTextBox(List<Pr_SlideObject> textboxs)
        {
            // Tracks the largest Top seen so far. A box whose top lies within 20 of the current
            // maximum counts as sharing a row, and the search ends with null. Example: tops 100
            // and 400 return the box at 400; tops 400 and 410 return null.
            float maxTop = -100;
            Pr_TextBox lowerTextbox = null;

            foreach (Pr_SlideObject obj in textboxs)
            {
                if (Math.Abs(obj.Top - maxTop) < 20)
                {
                    lowerTextbox = null;
                    // Resetting to 0 makes the 360 check below fail, so null is returned.
                    maxTop = 0;
                    break;
                }

                if (obj.Top > maxTop)
                {
                    maxTop = obj.Top;
                    lowerTextbox = obj as Pr_TextBox;
                }
            }

            // Only a box whose top is below 360 counts as the lower box.
            if (maxTop > 360)
                return lowerTextbox;

            return null;
        }

        /// <summary>
        /// Gets all paragraphs from all textboxes except lower textbox
        /// </summary>
        /// <param name="textboxs">Textboxes to be examined</param>
        /// <param name="lowerTextbox">Lower textbox</param>
        public static List<Pr_Paragraph> GetAllParagraphs(List<Pr_SlideObject> textboxs, Pr_TextBox lowerTextbox)
        {
            // Boxes are excluded by ID, so any box with the lower box's ID is skipped.
            List<Pr_Paragraph> paragraphs = new List<Pr_Paragraph>();

            foreach (Pr_SlideObject textbox in textboxs)
            {
                Pr_TextBox tmp = textbox as Pr_TextBox;
                if (tmp.ID != lowerTextbox.ID)
                    paragraphs.AddRange(tmp._text.getParagraphs(1, 1));
            }

            return paragraphs;
        }

        /// <summary>
        /// Gives the back and fore colors shared by all boxes other than the lower one. Both are
        /// set to 0 when those boxes disagree or when there is no other box.
        /// </summary>
        private void GetColors(List<Pr_SlideObject> textboxs, Pr_TextBox lowerTextbox, out int backColor, out int foreColor)
        {
            backColor = foreColor = 0;
            bool first = true;

            foreach (Pr_SlideObject textbox in textboxs)
            {
                Pr_TextBox tmp = textbox as Pr_TextBox;
                if (tmp.ID != lowerTextbox.ID)
                {
                    if (first)
                    {
                        backColor = tmp._backColor;
                        foreColor = tmp._foreColor;
                        first = false;
                    }

                    if (tmp._foreColor != foreColor || tmp._backColor != backColor)
                    {
                        backColor = foreColor = 0;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the punch box from the lower box's ID, position and size. It carries over that
        /// box's text, analysis, design, color, SmartArt and shape-size fields.
        /// </summary>
        private Pr_PunchTextBox CreatePunchlineObject(Pr_TextBox lowerTextbox)
        {
            Pr_PunchTextBox result = new Pr_PunchTextBox(lowerTextbox.ID,
                lowerTextbox.Top, lowerTextbox.Left, lowerTextbox.Width, lowerTextbox.Height);

            result._text = lowerTextbox._text;
            result._analysisInfo = lowerTextbox._analysisInfo;
            result._designInfo = lowerTextbox._designInfo;
            result._backColor = lowerTextbox._backColor;
            result._foreColor = lowerTextbox._foreColor;
            result._smartartCompatible = lowerTextbox._smartartCompatible;
            result._shapeSize = lowerTextbox._shapeSize;

            return result;
        }

        /// <summary>
        /// Returns Left, Justify or Center only when every paragraph has that alignment, and Mix
        /// otherwise. The counter right tallies Justify. An empty list returns Left, since 0 equals
        /// the count.
        /// </summary>
        private Pr_Paragraph.TextAlignment getCommonAlignment(List<Pr_Paragraph> paragraphs)
        {
            int left = 0, right = 0, center = 0;

            foreach (Pr_Paragraph paragraph in paragraphs)
            {
                if (paragraph._alignment == Pr_Paragraph.TextAlignment.Left)
                    ++left;
                if (paragraph._alignment == Pr_Paragraph.TextAlignment.Justify)
                    ++right;
                if (paragraph._alignment == Pr_Paragraph.TextAlignment.Center)
                    ++center;
            }

            if (left == paragraphs.Count)
                return Pr_Paragraph.TextAlignment.Left;
            if (right == paragraphs.Count)
                return Pr_Paragraph.TextAlignment.Justify;
            if (center == paragraphs.Count)
                return Pr_Paragraph.TextAlignment.Center;

            return Pr_Paragraph.TextAlignment.Mix;
        }
    }
}
