/*
 * Text analysis keeping separate hypergroups for nouns and for verbs.
 */
namespace N_Analysis
{
    public class An_Text: An_Object
    {
        public AnC_Hypergroups _hyperGroupsNouns { get; set; }
        public AnC_Hypergroups _hyperGroupsVerbs { get; set; }
    }
}
