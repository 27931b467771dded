/*
 * Text box analysis carrying a single hypergroups collection.
 */
namespace N_Analysis
{
    public class An_Textbox: An_Object
    {
        public AnC_Hypergroups _hyperGroups;
    }
}
