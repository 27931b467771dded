using System.Collections.Generic;
using N_EngineGlobals;
using N_Analysis;

namespace N_Presentation
{
    public class Pr_Paragraph : Pr_Object
    {
        #region Enums
        public enum TextAlignment
        {
            Center,
            Distribute,
            Justify,
            JustifyLow,
            Left,
            Mix,
            Right,
            ThaiDistribute
        }
        #endregion
        #region Properties
        public List<Pr_Run> _pRuns;
        public int _bulletLevel;
        public An_Paragraph _analysisInfo;  // analysis info filled by module ContentAnalyzer
        public BulletSignType _bulletType;
        public Microsoft.Office.Core.MsoTextDirection _textDirection = Microsoft.Office.Core.MsoTextDirection.msoTextDirectionMixed;
        public TextAlignment _alignment = TextAlignment.Mix;
        public int? _bulletNumber;

        #endregion

        #region Constructors
        public Pr_Paragraph()
            : base(ObjectType.PARAGRAPH)
        {
            _pRuns = new List<Pr_Run>();
        }

        public Pr_Paragraph(int bulletLevel)
            : base(ObjectType.PARAGRAPH)
        {
            _pRuns = new List<Pr_Run>();
            _bulletLevel = bulletLevel;

        }

        public Pr_Paragraph(List<Pr_Run> runs, Microsoft.Office.Core.MsoTextDirection textDirection)
            : base(ObjectType.PARAGRAPH)
        {
            _textDirection = textDirection;
            // The run list is kept as given, not copied.
            _pRuns = runs;
            _bulletLevel = 1;
            _bulletType = BulletSignType.NONE;
        }

        public Pr_Paragraph(List<Pr_Run> runs, Microsoft.Office.Interop.PowerPoint.PpDirection textDirection)
            : base(ObjectType.PARAGRAPH)
        {
            // Every direction other than left-to-right maps to right-to-left.
            _textDirection = textDirection == Microsoft.Office.Interop.PowerPoint.PpDirection.ppDirectionLeftToRight ? Microsoft.Office.Core.MsoTextDirection.msoTextDirectionLeftToRight : 
                Microsoft.Office.Core.MsoTextDirection.msoTextDirectionRightToLeft;
            _pRuns = runs;
            _bulletLevel = 1;
            _bulletType = BulletSignType.NONE; ;
        }
 
        #endregion

        #region methods
        /// <summary>
        /// Combine the strings of all runs into one as a paragraph
        /// </summary>
        /// <returns>paragraph string</returns>
        public string getText()
        {
            string total = "";
            foreach (Pr_Run r in _pRuns)
            {
                total += r._text;
            }

            // Leading and trailing whitespace is trimmed, then carriage returns and character 11.
            return total.Trim().Trim('\r', (char)11);
        }

        /// <summary>
        /// This function calculates average font sizes based on each runs
        /// </summary>
        /// <returns>the length-weighted average font size of all the runs of this paragraph</returns>
        public float medianFontSize()
        {
            float total = 0;
            int totalLength = 0;
            foreach (Pr_Run r in _pRuns)
            {
                // Each run is weighted by its character count. Runs of 10 chars at 20pt and 30
                // chars at 12pt give 14pt.
                total += r._size * r.length();
                totalLength += r.length();
            }

            // Runs with no text give 0 instead of dividing by zero.
            if (totalLength == 0)
                return 0;

            return total / totalLength;
        }

        /// <summary>
        /// useful for calculating the total length or size of the phrase above for
        /// determining the medianFontSize
        /// </summary>
        /// <returns>the total length</returns>
        public int length()
        {
            int total = 0;
            foreach (Pr_Run r in _pRuns)
            {
                total += r.length();
            }

            return total;
        } 
        #endregion
    }
}
