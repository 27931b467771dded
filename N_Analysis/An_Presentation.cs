/*
 * Presentation analysis with group and db hypernym maps for nouns and for verbs, a lemma map and a
 * hypernym histogram; freeMemory empties the four maps and the lemma map.
 */
using N_HunposHelper;
using System.Collections.Generic;

namespace N_Analysis
{
    public class An_Presentation: An_Object
    {
        public Dictionary<string, HashSet<string>> _groupHypernymMapNouns { get; set; }
        public Dictionary<string, HashSet<string>> _dbHypernymMapNouns { get; set; }

        public Dictionary<string, HashSet<string>> _groupHypernymMapVerbs { get; set; }
        public Dictionary<string, HashSet<string>> _dbHypernymMapVerbs { get; set; }

        public WordPOSDic<string> _lemmaMap { get; set; }

        public AnC_KeywordHistogram _hyperHistogram;

        public void freeMemory()
        {
            clearGroup(_groupHypernymMapNouns);
            clearGroup(_groupHypernymMapVerbs); 
            clearGroup(_dbHypernymMapNouns);
            clearGroup(_dbHypernymMapVerbs);
            _lemmaMap.freeMem();
        }

        private void clearGroup(Dictionary<string, HashSet<string>> group)
        {
            // A null map is skipped; otherwise each inner set is emptied before the outer
            // dictionary is cleared.
            if(group  != null)
            {
                foreach (string key in group.Keys)
                {
                    group[key].Clear();
                }
                group.Clear();
            }
            
        }
    }
}
