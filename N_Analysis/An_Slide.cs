/*
 * Slide analysis with a hypernym histogram; freeMemory releases it and the inherited keyword
 * histogram, skipping whichever is null.
 */
using N_HunposHelper;

namespace N_Analysis
{
    public class An_Slide: An_Object
    {
        public AnC_KeywordHistogram _hyperHistogram;

        public void freeMemory()
        {
            if(_hyperHistogram != null)
            {
                _hyperHistogram.freeMemory();
            }
            if(_keywordHistogram != null)
            {
                _keywordHistogram.freeMemory();
            }
        }
    }
}
