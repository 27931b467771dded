/*
 * Paragraph analysis holding keywords and a word-tag-value list.
 */
using N_HunposHelper;
using System.Collections.Generic;

namespace N_Analysis
{
    public class An_Paragraph: An_Object
    {
        public AnC_Keywords _keywords;
        public List<WordPosVal<int>> _pos;

        public An_Paragraph()
        {

        }

        public An_Paragraph(WordPOSDic<int> keyList)
        {
            // The initializer replaces the keyword dictionary made by the AnC_Keywords
            // constructor; the lemma dictionary stays new and empty.
            _keywords = new AnC_Keywords()
            {
                _keywords = keyList
            };
        }

    }
}
