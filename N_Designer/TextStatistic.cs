/*
 * Scores how well slide text fits its space by measuring word-wrapped text with GDI+ on the
 * Graphics of a TextBox created once in the constructor. CheckTitle and CheckTextBox go through
 * CalcFontSize, which shrinks the font one point at a time until the text fits. They report the
 * surviving size as a 0–10 fraction of the requested size, or -1 when the font would have to drop
 * below a threshold. CheckTextBoxToSmartArt rejects lists with too many bullets and dispatches by
 * layout type to a method that derives per-shape box sizes from the overall area. Those methods
 * measure bullets at a fixed size with CalculateTextboxHeight and score the tallest result with
 * CalculateScore. Across the public methods, -1 means the text does not fit or the layout is not
 * handled, and a larger positive number means the text uses more of its space or keeps more of its
 * font size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using N_Design;
using ClientUtilities;
namespace N_Designer {
    /// <summary>
    /// Manipulates text boxes and slide heights and widths to determine if text is going to overlow template image constraints
    /// </summary>
    public class TextStatistic {
        #region Members
        /// <summary>
        /// Horizontal room taken by a bullet glyph, subtracted from the available width in
        /// CheckTextBox when a bullet sign is drawn, so wrapping is measured against the narrower
        /// text column.
        /// </summary>
        private const float BULLET_WIDTH = 25.0f;
        /// <summary>
        /// Never shown on screen; it exists only so a Graphics can be obtained from it.
        /// </summary>
        private TextBox _textBox;
        /// <summary>
        /// Shared by every measurement in the class; its DpiY drives the conversion between the
        /// caller's font size and the point size used to build fonts, so every result depends on
        /// the display this Graphics reports.
        /// </summary>
        private Graphics _textBoxGraphics;
        #endregion Members

        /// <summary>
        /// The Graphics must exist before any Check method runs, because CalcFontSize and
        /// CalculateTextboxHeight read it on every call.
        /// </summary>
        public TextStatistic() {

            //use to make determinations about text overlow in template images
            _textBox = new TextBox();
            _textBoxGraphics = _textBox.CreateGraphics();
        }

        /// <summary>
        /// Check how much of the image title session height is by using a bullet list with only one item and the image title session height
        /// </summary>
        /// <param name="text"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="fontSize"></param>
        /// <param name="fontStyle"></param>
        /// <param name="fontName"></param>
        /// <returns></returns>
        public float CheckTitle(string text, float width, float height, int fontSize, int fontStyle, string fontName)
        {
            // An empty title scores 0 rather than -1, so callers can tell "nothing to place" apart
            // from "does not fit".
            if (text == "")
            {
                return 0f;
            }

            // Wrapping the title in a one-item list lets it reuse the same shrink-to-fit
            // measurement as bullet text boxes.
            List<string> bulletText = new List<string>();
            bulletText.Add(text);

            // The title is measured at the full width with no bullet allowance, unlike
            // CheckTextBox.
            float size = CalcFontSize(bulletText, width, height, fontName, fontSize, fontStyle);
            // A title may shrink to 70% of the requested size before it is rejected. For example,
            // with fontSize 20 a returned size of 15 passes (15 >= 14) and gives 15 / 20 * 10 =
            // 7.5, while a returned 0 from CalcFontSize (text never fit) always fails this test
            // and yields -1.
            if (size >= (fontSize * 0.70))
            {
                // A result of 10 means the title fit at its requested size without shrinking.
                return size / fontSize * 10;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Check how much of the textbox session height is by using a bullet list and the textbox session height
        /// </summary>
        /// <param name="bulletText"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="fontSize"></param>
        /// <param name="fontStyle"></param>
        /// <param name="fontName"></param>
        /// <returns></returns>
        public float CheckTextBox(List<string> bulletText, bool hasBulletSign, float width, float height, float fontSize, int fontStyle, string fontName)
        {
            // An empty bullet list scores 0, not -1, matching CheckTitle's empty-text case.
            if (bulletText.Count == 0)
            {
                return 0f;
            }

            // Example: width 400 with a bullet sign leaves 375 for wrapping; without one the full
            // 400 is used.
            float temp = (hasBulletSign ? (width - BULLET_WIDTH) : width);
            // All bullets are joined into one block and measured together, so the whole list must
            // fit the height at a single shared font size.
            float size = CalcFontSize(bulletText, temp, height, fontName, fontSize, fontStyle);
            // Text boxes allow less shrinking than titles: the font must stay at or above 80% of
            // the request. Example at 96 DPI with fontSize 24: CalcFontSize starts at 18 points;
            // if it fits at 16 points it returns 16 * 96 / 72 ≈ 21.3, which passes 19.2 and scores
            // 21.3 / 24 * 10 ≈ 8.9.
            if (size >= (fontSize * 0.8))
            {
                return size / fontSize * 10;
            }
            else
            {
                return -1;
            }
        }

        #region private helper functions
        /// <summary>
        /// Returns, in the same unit as fontSize, the largest size among at most eleven tried sizes
        /// (start and up to ten one-point reductions) at which the joined text wraps within width
        /// and stays within height, or 0 when none fits. Because the result is 0 on failure, every
        /// caller's percentage threshold rejects it.
        /// </summary>
        private float CalcFontSize(List<string> bulletText, float width, float height, string fontName, float fontSize, int fontStyle)
        {
            // Converts the caller's size into points through the display DPI: at 96 DPI, fontSize
            // 24 becomes 18 points. The final return reverses this conversion, so the result is
            // comparable with fontSize.
            float size = fontSize * 72 / _textBoxGraphics.DpiY;
            string currentText = "";

            //concatenate the text for measuring
            for (int i = 0; i < bulletText.Count; i++)
            {
                // Vertical tab (char 11) and carriage returns are turned into '\n' so
                // MeasureString breaks lines at the same places the text would break.
                string temp1 = bulletText[i].Replace((char)11, '\n');
                string temp2 = temp1.Replace('\r', '\n');
                currentText += temp2;
                // A newline goes between items but not after the last, so a trailing blank line is
                // not counted in the height.
                if (i < bulletText.Count - 1)
                {
                    currentText += ("\n");
                }
            }

            Font drawFont;
            bool decreaseFont = true;
            int count = 0;

            //loop through the decrement of font size, at most 10 times
            while (decreaseFont && count < 10 && size > 0)
            {
                //reset the font size
                FontStyle sty;
                // The font is rebuilt each pass because a Font's size cannot be changed after it
                // is created.
                try
                {
                    sty = ConvertFontStyle(fontStyle);
                    drawFont = new Font(fontName, size, sty, GraphicsUnit.Point);
                }
                catch (Exception ex)
                {
                    Log.WriteLine(Log.MsgType.ERROR, "Exception creating font! fontName=" + fontName + " fontStyle=" + fontStyle + " exception=" + ex.Message);
                    // If the requested font cannot be built, measurement continues with Verdana
                    // Regular at the same size instead of failing, so the result then reflects
                    // Verdana rather than the requested face.
                    drawFont = new Font("Verdana", size, FontStyle.Regular, GraphicsUnit.Point);
                }

                // Passing the width as an int makes MeasureString wrap the text at that width, so
                // the returned height grows with the number of wrapped lines; the fractional part
                // of the width is dropped.
                SizeF stringSize = _textBoxGraphics.MeasureString(currentText, drawFont, (int)width);
                // Disposed right after measuring since a new Font is created every pass and only
                // the measured size is kept.
                drawFont.Dispose();
                if (stringSize.Height > height)
                {
                    // The reduction is in points, not pixels, so each step removes 1/72 inch of
                    // glyph size whatever the DPI. If size reaches zero or below, the loop stops
                    // before another font is built.
                    size -= 1;
                    count++;
                    //re-measure
                }
                else
                {
                    decreaseFont = false;
                }
            }
            // Still true here only when the loop ended without a fit: ten reductions were used up,
            // the size fell to zero or below, or a non-positive starting size skipped the loop
            // entirely.
            if (decreaseFont)
            {
                return 0f;
            }
            // Example: a fit at 13 points at 96 DPI returns 13 * 96 / 72 ≈ 17.3.
            return size * _textBoxGraphics.DpiY / 72f;
        }


        /// <summary>
        /// Measures at a fixed font size, with no shrinking, and returns the summed height of the
        /// strings. Each string is measured on its own, so each starts on a fresh line, and an
        /// empty list returns 0. The SmartArt layout methods all build their heights from this.
        /// </summary>
        private float CalculateTextboxHeight(List<string> bulletText, float width, string fontName, int fontSize, int fontStyle)
        {
            // Same DPI conversion as CalcFontSize, so heights from both methods are measured on
            // the same basis.
            float size = fontSize * 72 / _textBoxGraphics.DpiY;

            // Create font and brush.
            Font drawFont;

            try
            {
                FontStyle sty = ConvertFontStyle(fontStyle);
                drawFont = new Font(fontName, size, sty, GraphicsUnit.Point);
            }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Exception creating font! fontName=" + fontName + " fontStyle=" + fontStyle + " exception=" + ex.Message);
                drawFont = new Font("Verdana", size, FontStyle.Regular, GraphicsUnit.Point);
            }

            float textHeight = 0f;
            // Heights add up item by item; no spacing between items is included beyond what
            // MeasureString reports for each string.
            foreach (string text in bulletText)
            {
                string temp1 = text.Replace((char)11, '\n');
                string temp2 = temp1.Replace('\r', '\n');
                // Each string must not be null, since Replace is called on it.
                SizeF stringSize = _textBoxGraphics.MeasureString(temp2, drawFont, (int)width);
                textHeight += stringSize.Height;
            }
            // One font serves every string in the list and is disposed once after the loop.
            drawFont.Dispose();
            return textHeight;
        }


        /// <summary>
        /// Reads the stored integer as bit flags and ignores all other bits. Example: 17 (1 + 16)
        /// gives Bold | Italic; 0 gives Regular.
        /// </summary>
        private FontStyle ConvertFontStyle(int fontStyle)
        {
            //Font styles are stored as ints.  Need to translate to drawing types.

            //now check properties
            FontStyle ret = FontStyle.Regular;
            if ((fontStyle & 1) == 1) //bold
            {
                ret |= FontStyle.Bold;
            }
            if ((fontStyle & 16) == 16) //italic
            {
                ret |= FontStyle.Italic;
            }
            if ((fontStyle & 256) == 256) //underline
            {
                ret |= FontStyle.Underline;
            }
            return ret;
        }

        /// <summary>
        /// When the text fits, the result runs from 0 to 10 in proportion to how much of the box it
        /// fills: 45 of 90 gives 5. When it overflows, the result is the plain ratio below 1,
        /// without the factor of 10. Every caller in this file first checks that the text fits, so
        /// they get the 0–10 form.
        /// </summary>
        private float CalculateScore(float textHeight, float boxHeight)
        {
            if (textHeight <= boxHeight)
            {
                return textHeight / boxHeight * 10;
            }
            else
            {
                // Example of the overflow form: text 120 in a box 60 gives 0.5.
                return boxHeight / textHeight;
            }
        }
        #endregion

        #region SmartArt functions

        /// <summary>
        /// One SmartArt item: a first-level line plus the second-level lines nested under it.
        /// </summary>
        public class BulletTextforSA
        {
            public string BulletL1;
            /// <summary>
            /// Created empty in the constructor so layout methods can call AddRange on it, or
            /// measure it, without a null check even when an item has no sub-bullets.
            /// </summary>
            public List<string> BulletsL2;

            public BulletTextforSA()
            {
                BulletsL2 = new List<string>();
            }
        }

        /// <summary>
        /// Check how much of the smartArt is by using a bullet list and the smartArt.
        /// Smart Art List: http://blogs.office.com/b/office-support/archive/2010/03/12/customizing-smartart-diagrams.aspx
        /// </summary>
        /// <param name="text">Bullet Text and Layout. In C# you can use it as a List of List of string.(Example:{{Item1, L2-1, L2-2}, {Item2, L2-1, L2-2}})</param>
        /// <param name="maxSubBulletLevel">Max level of sub-bullet</param>
        /// <param name="smartArtWidth">Max width of the smartArt</param>
        /// <param name="smartArtHeight">Max height of the smartArt</param>
        /// <param name="fontSize">Font size of the smartArt</param>
        /// <param name="fontStyle">Font Style of the smartArt</param>
        /// <param name="fontName">Font name of the smartArt</param>
        /// <returns></returns>
        public float CheckTextBoxToSmartArt(List<BulletTextforSA> text, int maxSubBulletLevel, float smartArtWidth, float smartArtHeight, int fontSize, int fontStyle, string fontName, DeTa_SmartArt.PPTSmartArtTypes smartArtType, int smartArtMaxBullets)
        {
            // If number of bullet points is greater then the specified maximum number of bullet points, return -1
            int numOfBullets = text.Count;
            // A list longer than the allowed number of bullets is rejected before any
            // layout-specific work or text measurement.
            if (numOfBullets > smartArtMaxBullets)
            {
                return -1;
            }

            //get the Automatic layout type
            DeTa_SmartArt.PPTSmartArtTypes layoutType = smartArtType;
            // Each case forwards the same arguments. The layout method alone decides the box
            // geometry and which sub-bullet depths it accepts, so the meaning of the score differs
            // between layouts.
            switch (layoutType)
            {
                //BasicListTemplates.cs
                case DeTa_SmartArt.PPTSmartArtTypes.VerticalBulletList:
                    return VerticalBulletList(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);
                case DeTa_SmartArt.PPTSmartArtTypes.HorizontalBulletList:
                    return HorizontalBulletList(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);
                case DeTa_SmartArt.PPTSmartArtTypes.BasicBlockList:
                    return BasicBlockList(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);
                case DeTa_SmartArt.PPTSmartArtTypes.VerticalPictureList:
                    return VerticalPictureList(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);
                case DeTa_SmartArt.PPTSmartArtTypes.HorizontalPictureList:
                    return HorizontalPictureList(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);
                case DeTa_SmartArt.PPTSmartArtTypes.VerticalPictureAccentList:
                    return VerticalPictureAccentList(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);
                case DeTa_SmartArt.PPTSmartArtTypes.ContinuousPictureList:
                    return ContinuousPictureList(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);
                case DeTa_SmartArt.PPTSmartArtTypes.BendingPictureAccentList:
                    return BendingPictureAccentList(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);
                case DeTa_SmartArt.PPTSmartArtTypes.PictureAccentList:
                    return PictureAccentList(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);
                case DeTa_SmartArt.PPTSmartArtTypes.PictureCaptionList:
                    return PictureCaptionList(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);
                case DeTa_SmartArt.PPTSmartArtTypes.GroupedList:
                    return GroupList(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);
                case DeTa_SmartArt.PPTSmartArtTypes.VerticalBoxList:
                    return VerticalBoxList(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);
                case DeTa_SmartArt.PPTSmartArtTypes.StackedList:
                    return StackedList(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);
                case DeTa_SmartArt.PPTSmartArtTypes.DetailedProcess:
                    return DetailedProcess(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);

                //ProcessTemplates.cs
                case DeTa_SmartArt.PPTSmartArtTypes.VerticalBlockList:
                    return VerticalBlockList(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);
                case DeTa_SmartArt.PPTSmartArtTypes.VerticalChevronList:
                    return VerticalChevronList(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);
                case DeTa_SmartArt.PPTSmartArtTypes.VerticalArrowList:
                    return VerticalArrowList(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);
                case DeTa_SmartArt.PPTSmartArtTypes.TrapezoidList:
                    return TrapezoidList(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);
                case DeTa_SmartArt.PPTSmartArtTypes.TableList:
                    return TableList(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);
                case DeTa_SmartArt.PPTSmartArtTypes.SegmentedProcess:
                    return SegmentedProcess(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);

                //RelationshipTemplates.cs
                case DeTa_SmartArt.PPTSmartArtTypes.PyramidList:
                    return PyramidList(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);
                case DeTa_SmartArt.PPTSmartArtTypes.TargetList:
                    return TargetList(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);

                //OrganizationTemplates.cs
                case DeTa_SmartArt.PPTSmartArtTypes.HierarchyList:
                    return HierarchyList(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);
                case DeTa_SmartArt.PPTSmartArtTypes.TableHierarchy:
                    return TableHierarchy(text, smartArtWidth, smartArtHeight, maxSubBulletLevel, fontName, fontSize, fontStyle);

                //Not Supported List
                default:
                    // Any layout type without a case here scores -1, the same value used for text
                    // that does not fit.
                    return -1;
            }
        }


        /// <summary>
        /// calculate the value
        /// </summary>
        /// <param name="text">bullet list</param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="fontName"></param>
        /// <param name="fontSize"></param>
        /// <param name="fontStyle"></param>
        /// <returns></returns>
        float VerticalBulletList(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            // Needs at least two items and no more than three levels.
            if (maxSubBulletLevel > 3)
                return -1;
            if (text.Count < 2)
            {
                return -1;
            }
            // Every first-level line is given the height of the tallest one, as if the items had
            // equal-height headers stacked vertically.
            float L1Height = 0;
            List<string> L2Text = new List<string>();
            foreach (BulletTextforSA bullet in text)
            {
                List<string> bulletL1 = new List<string>() { bullet.BulletL1 };
                // Each first-level line is measured across the full width, with no indentation
                // subtracted.
                float h = CalculateTextboxHeight(bulletL1, width, fontName, fontSize, fontStyle);
                if (L1Height < h)
                    L1Height = h;
                // Sub-bullets from every item are pooled into one list and measured together
                // below, since in this layout they stack in a single column.
                L2Text.AddRange(bullet.BulletsL2);
            }

            float L2Height = CalculateTextboxHeight(L2Text, width, fontName, fontSize, fontStyle);
            // Example: a tallest header of 20 with 3 items and pooled sub-bullets of 100 gives 20
            // * 3 + 100 = 160.
            float totalHeight = L1Height * text.Count + L2Height;
            // The text must fit in 90% of the height, but the score is measured against the full
            // height: 160 in a height of 200 passes (limit 180) and scores 8, so a passing score
            // here never exceeds 9.
            if (totalHeight <= height * 0.9f)
                return CalculateScore(totalHeight, height);
            else
                return -1;
        }


        /// <summary>
        /// calculate the value
        /// </summary>
        /// <param name="text">bullet list</param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="maxSubBulletLevel"></param>
        /// <param name="fontName"></param>
        /// <param name="fontSize"></param>
        /// <param name="fontStyle"></param>
        /// <returns></returns>
        float HorizontalBulletList(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            // Only lists whose deepest level is exactly 2 or 3 are accepted.
            if (maxSubBulletLevel != 2 && maxSubBulletLevel != 3)
                return -1;

            // Items sit side by side in columns: 90% of the width is divided equally. Example:
            // width 900 with 3 items gives 270 per column.
            float smartArtWidth = (width * 0.9f) / text.Count;
            float smartArtHeight = height * 0.8f;
            // First-level text wrapping onto more than two lines in its column rejects the layout
            // even if the total height would fit.
            if (NumofLinesAtL1(text, smartArtWidth, smartArtHeight, fontName, fontSize, fontStyle) > 2)
                return -1;

            return CheckSmartArtBox(text, smartArtWidth, smartArtHeight, fontName, fontSize, fontStyle);
        }



        /// <summary>
        /// calculate the value
        /// </summary>
        /// <param name="text">bullet list</param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="maxSubBulletLevel"></param>
        /// <param name="fontName"></param>
        /// <param name="fontSize"></param>
        /// <param name="fontStyle"></param>
        /// <returns></returns>
        float BasicBlockList(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            // Needs two to nine items and no more than three levels.
            if (maxSubBulletLevel > 3)
                return -1;
            if (text.Count < 2)
            {
                return -1;
            }
            float smartArtWidth, smartArtHeight;
            // Blocks are arranged in a grid, so each box is a fraction of both width and height,
            // and the fraction shrinks in steps as the count grows.
            switch (text.Count)
            {
                case 1:
                    smartArtWidth = width * 0.95f; smartArtHeight = height * 0.6f;
                    break;
                case 2:
                    // Two to four items use a half-width, half-height cell reduced by 20%.
                    // Example: 600 by 300 gives 240 by 120.
                    smartArtWidth = width / 2 * 0.8f; smartArtHeight = height / 2 * 0.8f;
                    break;
                case 3:
                    smartArtWidth = width / 2 * 0.8f; smartArtHeight = height / 2 * 0.8f;
                    break;
                case 4:
                    smartArtWidth = width / 2 * 0.8f; smartArtHeight = height / 2 * 0.8f;
                    break;
                case 5:
                    // Five or six items use thirds: 600 by 300 gives 160 by 80.
                    smartArtWidth = width / 3 * 0.8f; smartArtHeight = height / 3 * 0.8f;
                    break;
                case 6:
                    smartArtWidth = width / 3 * 0.8f; smartArtHeight = height / 3 * 0.8f;
                    break;
                case 7:
                    // Seven to nine items use thirds reduced by 30%: 600 by 300 gives 140 by 70.
                    smartArtWidth = width / 3 * 0.7f; smartArtHeight = height / 3 * 0.7f;
                    break;
                case 8:
                    smartArtWidth = width / 3 * 0.7f; smartArtHeight = height / 3 * 0.7f;
                    break;
                case 9:
                    smartArtWidth = width / 3 * 0.7f; smartArtHeight = height / 3 * 0.7f;
                    break;
                // More than nine items cannot be placed in this grid and score -1.
                default:
                    return -1;
            }
            return CheckSmartArtBox(text, smartArtWidth, smartArtHeight, fontName, fontSize, fontStyle);
        }

        /// <summary>
        /// Items stack as rows: each gets 80% of the width and an equal share of 90% of the height.
        /// Example: height 400 with 4 items gives 90 per row. Requires two or more items and at
        /// most three levels.
        /// </summary>
        float VerticalPictureList(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            if (maxSubBulletLevel > 3)
                return -1;
            if (text.Count < 2)
            {
                return -1;
            }
            if (text.Count == 0)
            {
                return -1;
            }
            float smartArtWidth = width * 0.8f;
            float smartArtHeight = height * 0.9f / text.Count;

            return CheckSmartArtBox(text, smartArtWidth, smartArtHeight, fontName, fontSize, fontStyle);
        }

        /// <summary>
        /// Items sit in columns: each gets an equal share of 80% of the width and half of the full
        /// height. Requires two or more items and at most three levels.
        /// </summary>
        float HorizontalPictureList(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            if (maxSubBulletLevel > 3)
                return -1;
            if (text.Count < 2)
            {
                return -1;
            }
            if (text.Count == 0)
            {
                return -1;
            }
            float smartArtWidth = width * 0.8f / text.Count;
            float smartArtHeight = height * 0.5f;

            return CheckSmartArtBox(text, smartArtWidth, smartArtHeight, fontName, fontSize, fontStyle);
        }

        /// <summary>
        /// Items stack as rows in 60% of the width, each with an equal share of 80% of the height.
        /// Requires two or more items and at most three levels.
        /// </summary>
        float VerticalPictureAccentList(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            if (maxSubBulletLevel > 3)
                return -1;
            if (text.Count < 2)
            {
                return -1;
            }
            if (text.Count == 0)
            {
                return -1;
            }
            float smartArtWidth = width * 0.6f;
            float smartArtHeight;
            if (text.Count == 1)
            {
                smartArtHeight = height * 0.5f;
            }
            else
            {
                smartArtHeight = height * 0.8f / text.Count;
            }
            return CheckSmartArtBox(text, smartArtWidth, smartArtHeight, fontName, fontSize, fontStyle);
        }

        /// <summary>
        /// Items sit in columns: each gets an equal share of 90% of the width and half the height.
        /// Requires two or more items and at most three levels.
        /// </summary>
        float ContinuousPictureList(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            if (maxSubBulletLevel > 3)
                return -1;
            if (text.Count < 2)
            {
                return -1;
            }
            if (text.Count == 0)
            {
                return -1;
            }
            float smartArtWidth = width * 0.9f / text.Count;
            float smartArtHeight = height * 0.5f;

            return CheckSmartArtBox(text, smartArtWidth, smartArtHeight, fontName, fontSize, fontStyle);
        }

        /// <summary>
        /// Accepts only lists whose deepest level is exactly 2, with two to eight items.
        /// </summary>
        float BendingPictureAccentList(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            if (maxSubBulletLevel != 2)
                return -1;
            if (text.Count < 2)
            {
                return -1;
            }
            float smartArtWidth, smartArtHeight;
            // Two or three items sit in one row at nearly full height. Four to six items use a
            // grid of three columns and two rows, and seven or eight use four columns and two
            // rows. Each cell keeps 90% of its column width and 80% of its row height.
            switch (text.Count)
            {
                case 1:
                    smartArtWidth = width * 0.5f; smartArtHeight = height * 0.85f;
                    break;
                case 2:
                    smartArtWidth = width / 2 * 0.9f; smartArtHeight = height * 0.85f;
                    break;
                case 3:
                    smartArtWidth = width / 3 * 0.9f; smartArtHeight = height * 0.7f;
                    break;
                case 4:
                    smartArtWidth = width / 3 * 0.9f;
                    smartArtHeight = height / 2 * 0.8f;
                    break;
                case 5:
                    smartArtWidth = width / 3 * 0.9f;
                    smartArtHeight = height / 2 * 0.8f;
                    break;
                case 6:
                    smartArtWidth = width / 3 * 0.9f; smartArtHeight = height / 2 * 0.8f;
                    break;
                case 7:
                    smartArtWidth = width / 4 * 0.9f; smartArtHeight = height / 2 * 0.8f;
                    break;
                case 8:
                    smartArtWidth = width / 4 * 0.9f; smartArtHeight = height / 2 * 0.8f;
                    break;
                default:
                    return -1;
            }
            // The line limit is checked against the cell width chosen above, so narrower grid
            // cells reject long first-level text sooner.
            if (NumofLinesAtL1(text, smartArtWidth, smartArtHeight, fontName, fontSize, fontStyle) > 2)
                return -1;

            return CheckSmartArtBox(text, smartArtWidth, smartArtHeight, fontName, fontSize, fontStyle);
        }

        /// <summary>
        /// Accepts at most two levels and up to eight items. The caption area is short: 30% of the
        /// height for up to three items, and a 90% share of a quarter of the height for four or
        /// more.
        /// </summary>
        float PictureCaptionList(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            if (maxSubBulletLevel > 2)
                return -1;
            float smartArtWidth, smartArtHeight;
            switch (text.Count)
            {
                // An empty list scores 0 here instead of -1, unlike the layouts that require at
                // least two items.
                case 0:
                    return 0;
                case 1:
                    smartArtWidth = width * 0.5f; smartArtHeight = height * 0.3f;
                    break;
                case 2:
                    smartArtWidth = width / 2 * 0.9f; smartArtHeight = height * 0.3f;
                    break;
                case 3:
                    smartArtWidth = width / 3 * 0.9f; smartArtHeight = height * 0.3f;
                    break;
                case 4:
                    smartArtWidth = width / 3 * 0.8f;
                    smartArtHeight = height / 4 * 0.9f;
                    break;
                case 5:
                    smartArtWidth = width / 3 * 0.8f;
                    smartArtHeight = height / 4 * 0.9f;
                    break;
                case 6:
                    smartArtWidth = width / 3 * 0.8f;
                    smartArtHeight = height / 4 * 0.9f;
                    break;
                case 7:
                    smartArtWidth = width / 4 * 0.9f;
                    smartArtHeight = height / 4 * 0.9f;
                    break;
                case 8:
                    smartArtWidth = width / 4 * 0.9f;
                    smartArtHeight = height / 4 * 0.9f;
                    break;
                default:
                    return -1;
            }
            return CheckSmartArtBox(text, smartArtWidth, smartArtHeight, fontName, fontSize, fontStyle);
        }

        /// <summary>
        /// Requires two or more items and a deepest level of 2 or 3. Columns share 60% of the width
        /// and use 80% of the height.
        /// </summary>
        float GroupList(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            if (maxSubBulletLevel != 2 && maxSubBulletLevel != 3)
                return -1;
            if (text.Count < 2)
            {
                return -1;
            }
            float smartArtWidth = width * 0.6f / text.Count;
            float smartArtHeight = height * 0.8f;
            // This layout tolerates first-level text of up to three lines, one more than the other
            // layouts with a line limit.
            if (NumofLinesAtL1(text, smartArtWidth, smartArtHeight, fontName, fontSize, fontStyle) > 3)
                return -1;

            return CheckSmartArtBox(text, smartArtWidth, smartArtHeight, fontName, fontSize, fontStyle);
        }

        /// <summary>
        /// Every item, whatever the count, is checked against the same box of 70% width and 85%
        /// height. There is no item-count check, and first-level text is limited to two lines.
        /// </summary>
        float VerticalBoxList(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            if (maxSubBulletLevel != 2 && maxSubBulletLevel != 3)
                return -1;
            float smartArtWidth = width * 0.7f;
            float smartArtHeight = height * 0.85f;
            if (NumofLinesAtL1(text, smartArtWidth, smartArtHeight, fontName, fontSize, fontStyle) > 2)
                return -1;

            return CheckSmartArtBox(text, smartArtWidth, smartArtHeight, fontName, fontSize, fontStyle);
        }

        /// <summary>
        /// Level-1 and level-2 text are treated as separate side-by-side columns (30% and 65% of
        /// the width) in rows sharing 90% of the height. Requires a deepest level of 2 or 3.
        /// </summary>
        float VerticalBlockList(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            if (maxSubBulletLevel != 2 && maxSubBulletLevel != 3)
                return -1;
            float L1Width = width * 0.3f;
            float L1Height = height * 0.9f / text.Count;
            float L2Width = width * 0.65f;
            float L2Height = height * 0.9f / text.Count;
            float L1textHeight = 0;
            float L2TextHeight = 0;
            // Tracks the tallest header and, separately, the tallest block of sub-bullets across
            // all items, because every row is given the same height.
            foreach (BulletTextforSA bullet in text)
            {
                List<string> bulletL1 = new List<string>() { bullet.BulletL1 };
                float h = CalculateTextboxHeight(bulletL1, L1Width, fontName, fontSize, fontStyle);
                if (L1textHeight < h)
                    L1textHeight = h;
                float h2 = CalculateTextboxHeight(bullet.BulletsL2, L2Width, fontName, fontSize, fontStyle);
                if (L2TextHeight < h2)
                    L2TextHeight = h2;
            }
            // Both columns must fit their row height; one overflowing column rejects the whole
            // layout.
            if (L1textHeight <= L1Height && L2TextHeight <= L2Height)
            {
                float L1Score = CalculateScore(L1textHeight, L1Height);
                float L2Score = CalculateScore(L2TextHeight, L2Height);
                // The lower of the two scores is returned, so the fuller column decides the
                // result. Example: header 10 and sub-bullets 40 in a row of 50 give scores 2 and
                // 8, and the result is 2.
                return L1Score <= L2Score ? L1Score : L2Score;
            }
            else
                return -1;
        }

        /// <summary>
        /// Same two-column measurement as VerticalBlockList, but rows share only half of the
        /// height, so the same text fails sooner.
        /// </summary>
        float VerticalChevronList(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            if (maxSubBulletLevel != 2 && maxSubBulletLevel != 3)
                return -1;
            float L1Width = width * 0.3f;
            float L1Height = height * 0.5f / text.Count;
            float L2Width = width * 0.65f;
            float L2Height = height * 0.5f / text.Count;
            float L1textHeight = 0;
            float L2TextHeight = 0;
            foreach (BulletTextforSA bullet in text)
            {
                List<string> bulletL1 = new List<string>() { bullet.BulletL1 };
                float h = CalculateTextboxHeight(bulletL1, L1Width, fontName, fontSize, fontStyle);
                if (L1textHeight < h)
                    L1textHeight = h;
                float h2 = CalculateTextboxHeight(bullet.BulletsL2, L2Width, fontName, fontSize, fontStyle);
                if (L2TextHeight < h2)
                    L2TextHeight = h2;
            }
            if (L1textHeight <= L1Height && L2TextHeight <= L2Height)
            {
                float L1Score = CalculateScore(L1textHeight, L1Height);
                float L2Score = CalculateScore(L2TextHeight, L2Height);
                return L1Score <= L2Score ? L1Score : L2Score;
            }
            else
                return -1;
        }

        /// <summary>
        /// Same two-column measurement as VerticalBlockList with 90% of the height, but the level-2
        /// column gets only half of the width, so sub-bullets wrap onto more lines.
        /// </summary>
        float VerticalArrowList(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            if (maxSubBulletLevel != 2 && maxSubBulletLevel != 3)
                return -1;
            float L1Width = width * 0.3f;
            float L1Height = height * 0.9f / text.Count;
            float L2Width = width * 0.5f;
            float L2Height = height * 0.9f / text.Count;
            float L1textHeight = 0;
            float L2TextHeight = 0;
            foreach (BulletTextforSA bullet in text)
            {
                List<string> bulletL1 = new List<string>() { bullet.BulletL1 };
                float h = CalculateTextboxHeight(bulletL1, L1Width, fontName, fontSize, fontStyle);
                if (L1textHeight < h)
                    L1textHeight = h;
                float h2 = CalculateTextboxHeight(bullet.BulletsL2, L2Width, fontName, fontSize, fontStyle);
                if (L2TextHeight < h2)
                    L2TextHeight = h2;
            }
            if (L1textHeight <= L1Height && L2TextHeight <= L2Height)
            {
                float L1Score = CalculateScore(L1textHeight, L1Height);
                float L2Score = CalculateScore(L2TextHeight, L2Height);
                return L1Score <= L2Score ? L1Score : L2Score;
            }
            else
                return -1;
        }

        /// <summary>
        /// Items sit in columns sharing 80% of the width, each using 70% of the height. Requires
        /// two or more items and at most three levels.
        /// </summary>
        float TrapezoidList(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            if (maxSubBulletLevel > 3)
                return -1;
            if (text.Count < 2)
            {
                return -1;
            }
            float smartArtWidth = width * 0.8f / text.Count;
            float smartArtHeight = height * 0.7f;

            return CheckSmartArtBox(text, smartArtWidth, smartArtHeight, fontName, fontSize, fontStyle);
        }

        /// <summary>
        /// Accepts only single-level lists. Each item gets the full width and an equal share of
        /// half the height, and there is no minimum item count.
        /// </summary>
        float SegmentedProcess(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            if (maxSubBulletLevel > 1)
                return -1;
            float smartArtWidth = width;
            float smartArtHeight = height * 0.5f / text.Count;
            return CheckSmartArtBox(text, smartArtWidth, smartArtHeight, fontName, fontSize, fontStyle);
        }

        /// <summary>
        /// Items are given 30% of the width and an equal share of 60% of the height. Requires two
        /// or more items and at most three levels.
        /// </summary>
        float PyramidList(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            if (maxSubBulletLevel > 3)
                return -1;
            if (text.Count < 2)
            {
                return -1;
            }
            float smartArtWidth = width * 0.3f;
            float smartArtHeight = height * 0.6f / text.Count;

            return CheckSmartArtBox(text, smartArtWidth, smartArtHeight, fontName, fontSize, fontStyle);
        }

        /// <summary>
        /// Requires two or more items and at most three levels. The geometry depends on whether
        /// sub-bullets are present.
        /// </summary>
        float TargetList(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            if (maxSubBulletLevel > 3)
                return -1;
            if (text.Count < 2)
            {
                return -1;
            }
            // With only one level, each item uses the whole 65% width in a row sharing 60% of the
            // height.
            if (maxSubBulletLevel == 1)
            {
                float smartArtWidth = width * 0.65f;
                float smartArtHeight = height * 0.6f / text.Count;
                return CheckSmartArtBox(text, smartArtWidth, smartArtHeight, fontName, fontSize, fontStyle);
            }
            // With sub-bullets, the 65% width is split evenly between the header and sub-bullet
            // columns, then scored like VerticalBlockList, where the lower column score wins.
            float L1Width = (width * 0.65f) * 0.5f;
            float L1Height = height * 0.6f / text.Count;
            float L2Width = (width * 0.65f) * 0.5f;
            float L2Height = height * 0.6f / text.Count;
            float L1textHeight = 0;
            float L2TextHeight = 0;
            foreach (BulletTextforSA bullet in text)
            {
                List<string> bulletL1 = new List<string>() { bullet.BulletL1 };
                float h = CalculateTextboxHeight(bulletL1, L1Width, fontName, fontSize, fontStyle);
                if (L1textHeight < h)
                    L1textHeight = h;
                float h2 = CalculateTextboxHeight(bullet.BulletsL2, L2Width, fontName, fontSize, fontStyle);
                if (L2TextHeight < h2)
                    L2TextHeight = h2;
            }
            if (L1textHeight <= L1Height && L2TextHeight <= L2Height)
            {
                float L1Score = CalculateScore(L1textHeight, L1Height);
                float L2Score = CalculateScore(L2TextHeight, L2Height);
                return L1Score <= L2Score ? L1Score : L2Score;
            }
            else
                return -1;
        }


        /// <summary>
        /// Returns -1 for any input, the same result CheckTextBoxToSmartArt gives for an unlisted
        /// layout type.
        /// </summary>
        float PictureAccentList(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            // Not supported
            return -1;
        }

        float StackedList(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            // Not supported
            return -1;
        }

        float DetailedProcess(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            // Not supported
            return -1;
        }

        float TableList(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            // Not supported
            return -1;
        }

        float HierarchyList(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            // Not supported
            return -1;
        }

        float TableHierarchy(List<BulletTextforSA> text, float width, float height, int maxSubBulletLevel, string fontName, int fontSize, int fontStyle)
        {
            // Not supported
            return -1;
        }

        /// <summary>
        /// Shared check for layouts where an item's header and sub-bullets sit together in one
        /// shape: every item must fit the given box, and the score comes from the tallest item
        /// alone.
        /// </summary>
        float CheckSmartArtBox(List<BulletTextforSA> text, float widthBox, float heightBox, string fontName, int fontSize, int fontStyle)
        {
            float maxHeight = 0;
            foreach (BulletTextforSA bullet in text)
            {
                List<string> textBullet = new List<string>() { bullet.BulletL1 };
                // Each header and its sub-bullets are measured as one list, so their heights add
                // up within the box.
                textBullet.AddRange(bullet.BulletsL2);
                float h = CalculateTextboxHeight(textBullet, widthBox, fontName, fontSize, fontStyle);
                if (maxHeight < h)
                    maxHeight = h;
            }
            // Example: item heights 30, 55 and 40 in a box of height 60 give a maximum of 55,
            // which fits and scores about 9.2; a 65 anywhere would make the result -1.
            if (maxHeight <= heightBox)
                return CalculateScore(maxHeight, heightBox);
            else
                return -1;
        }

        /// <summary>
        /// Estimates how many lines the longest-wrapping first-level text needs at the given width,
        /// by comparing its height with the height of a single line.
        /// </summary>
        int NumofLinesAtL1(List<BulletTextforSA> text, float widthBox, float heightBox, string fontName, int fontSize, int fontStyle)
        {
            // A single "M" is measured to get the height of one line at this font and width.
            List<string> oneLinetext = new List<string>() { "M" };
            float oneLineLevel1 = CalculateTextboxHeight(oneLinetext, widthBox, fontName, fontSize, fontStyle);
            float maxLevel1Height = 0;
            foreach (BulletTextforSA bullet in text)
            {
                List<string> bulletL1 = new List<string>() { bullet.BulletL1 };
                float h = CalculateTextboxHeight(bulletL1, widthBox, fontName, fontSize, fontStyle);
                if (maxLevel1Height < h)
                    maxLevel1Height = h;
            }
            // Rounded up so a partly used extra line still counts. Example: a tallest header of 40
            // with a one-line height of 15 gives 2.67, which rounds up to 3 and fails a limit of
            // 2.
            int lineNum = (int)Math.Ceiling((double)maxLevel1Height / oneLineLevel1);
            return lineNum;
        }

        #endregion
    }
}
