/*
 * Base type giving every analysis object a keyword histogram field.
 */
namespace N_Analysis
{
    public class An_Object
    {
        public AnC_KeywordHistogram _keywordHistogram;
    }
}
