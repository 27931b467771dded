/*
 * Holds two word-and-part-of-speech dictionaries of integers, one for keywords and one for lemmas,
 * and merges another instance into both.
 */
using N_HunposHelper;
using System;

namespace N_Analysis
{
    public class AnC_Keywords: An_Object
    {
        public WordPOSDic<int> _keywords;
        public WordPOSDic<int> _lemmas;

        public AnC_Keywords()
        {
            _keywords = new WordPOSDic<int>();
            _lemmas = new WordPOSDic<int>();
        }

        public void addLemma(string word, POS pos, int value)
        {
            // Lowercasing first makes case variants of a lemma share one entry.
            word = word.ToLower();
            _lemmas.addOrInsert(word, pos, value);
        }

        public void add(AnC_Keywords keywords)
        {
            _keywords.addOrInsert(keywords._keywords);
            _lemmas.addOrInsert(keywords._lemmas);
        }
    }
}
