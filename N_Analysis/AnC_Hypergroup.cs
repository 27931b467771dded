/*
 * Groups hypernym words with lists of hyponym words under one part of speech.
 */
using N_HunposHelper;
using System.Collections.Generic;

namespace N_Analysis
{
    public class AnC_Hypergroup
    {
        public List<string> _hypernyms { get; set; }
        public List<List<string>> _hyponyms { get; set; }
        public POS _pos;

        public AnC_Hypergroup()
        {
            _hypernyms = new List<string>();
            _hyponyms = new List<List<string>>();
        }

        /// <summary>
        /// Keeps the passed lists themselves, not copies, so later changes by the caller show up
        /// here.
        /// </summary>
        public AnC_Hypergroup(List<string> hypernyms, List<List<string>> hyponyms, POS pos)
        {
            _pos = pos;
            _hypernyms = hypernyms;
            _hyponyms = hyponyms;
        }
    }
}
