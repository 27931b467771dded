/*
 * Collects hypergroups into one list that starts empty; isEmpty reports whether none have been
 * added, and a keyword histogram field is inherited.
 */
using N_HunposHelper;
using System;
using System.Collections.Generic;

namespace N_Analysis
{
    public class AnC_Hypergroups: An_Object
    {
        public AnC_Hypergroups()
        {
            _hyperGroups = new List<AnC_Hypergroup>();
        }

        public Boolean isEmpty()
        {
            return _hyperGroups.Count == 0;
        }

        public List<AnC_Hypergroup> _hyperGroups { get; set; }
    }
}
