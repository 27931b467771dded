/*
 * Three title kinds, each adding keywords to the inherited noun and verb hypergroups.
 */
namespace N_Analysis
{
    public class An_Title: An_Text
    {
        public AnC_Keywords _keywords;
    }

    public class An_Subtitle: An_Text
    {
        public AnC_Keywords _keywords;
    }

    public class An_CenterTitle: An_Text
    {
        public AnC_Keywords _keywords;
    }
}
