/*
 * Keeps per-word, per-part-of-speech statistics: a summed count, a weighted grade and the set of
 * origins each word came from. Histograms are merged entry by entry with an optional grade factor,
 * scaled in place, read out as counts or as a copy sorted by count then grade, and released when
 * no longer needed.
 */
using N_HunposHelper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace N_Analysis
{
    public class AnC_KeywordHistogram
    {
        public WordPOSDic<WordStat> _histogram;

        public AnC_KeywordHistogram()
        {
            _histogram = new WordPOSDic<WordStat>();
        }

        /// <summary>
        /// Merging into an empty histogram sends every entry down the insert branch, so the clone
        /// gets new WordStat objects and new origin sets.
        /// </summary>
        public AnC_KeywordHistogram clone()
        {
            AnC_KeywordHistogram ret = new AnC_KeywordHistogram();
            ret.addHistogram(this);
            return ret;
        }

        public void addKeyword(string key, POS pos, WordStat value)
        {
            _histogram.insert(key, pos, value);
        }

        public bool hasKeyword(string key, POS pos)
        {
            return _histogram.containsKey(key, pos);
        }

        /// <summary>
        /// Keeps only the count of each entry; grade and origins are dropped.
        /// </summary>
        public List<WordPosVal<int>> getKeywords()
        {
            List<WordPosVal<int>> r = new List<WordPosVal<int>>();
            List<WordPosVal<WordStat>> t = _histogram.getList();

            foreach(WordPosVal<WordStat> stat in t)
            {
                r.Add(new WordPosVal<int>() { _pos = stat._pos, _value = stat._value.count, _word = stat._word });
            }

            return r;
        }

        public WordStat this[string keyword, POS pos]
        {
            get
            {
                return _histogram.getValue(keyword, pos);
            }

            set
            {
                _histogram.insert(keyword, pos, value);
            }
        }

        public void addHistogram(AnC_KeywordHistogram addHist)
        {
            addHistogram(addHist, 1.0f);
        }

        /// <summary>
        /// Counts are added unscaled while grades are multiplied first: an entry with count 2,
        /// grade 1.0 merged with count 1, grade 4.0 at factor 0.5 becomes count 3, grade 3.0.
        /// Origins are unioned, so duplicates collapse.
        /// </summary>
        public void addHistogram(AnC_KeywordHistogram addHist, float multiplyFactor)
        {
            List<WordPosVal<WordStat>> addList = addHist._histogram.getList();

            foreach (WordPosVal<WordStat> pp in addList)
            {
                if (_histogram.containsKey(pp._word, pp._pos))
                {
                    WordStat stat = _histogram.getValue(pp._word, pp._pos);
                    stat.count += pp._value.count;
                    stat.grade += pp._value.grade * multiplyFactor;
                    stat.origins.UnionWith(pp._value.origins);
                }
                else
                {
                    WordStat n = new WordStat() { grade = pp._value.grade * multiplyFactor, count = pp._value.count };
                    n.origins.UnionWith(pp._value.origins);
                    _histogram.insert(pp._word, pp._pos, n);
                }
            }
        }

        public void multiplyScore(float p)
        {
            // Changes grade on each stored WordStat directly, leaving count alone; grade 2.0 with
            // p 0.5 becomes 1.0.
            foreach (KeyValuePair<String, Dictionary<POS, WordStat>> pp in _histogram._dic)
            {
                foreach (KeyValuePair<POS, WordStat> pp2 in pp.Value)
                {
                    pp2.Value.grade *= p;
                }
            }
        }

        public IEnumerable<WordPosVal<WordStat>> sortedHistogram()
        {
            List<WordPosVal<WordStat>> list = new List<WordPosVal<WordStat>>();
            List<WordPosVal<WordStat>> tmp = _histogram.getList();
            foreach (WordPosVal<WordStat> val in tmp)
            {
                // Each item gets a new WordStat, but its origins field points at the same set as
                // the listed entry, not a copy.
                list.Add(new WordPosVal<WordStat>() { _pos = val._pos, _value = new WordStat() { count = val._value.count, grade = val._value.grade, origins = val._value.origins }, _word = val._word });
            }
            // Ties in count are broken by higher grade: two words with count 3 and grades 0.5 and
            // 0.9 come out with 0.9 first. The query runs when enumerated, over this snapshot
            // list.
            IEnumerable<WordPosVal<WordStat>> sortedItems = from item in list orderby item._value.count descending, item._value.grade descending select item;
            return sortedItems;
        }

        /// <summary>
        /// Returns a copy of the stored stat, so edits to it do not reach the histogram; on a
        /// missing key the out value is null and the result false.
        /// </summary>
        public bool TryGetValue(string key, POS pos, out WordStat stat)
        {
            WordStat newStat = new WordStat();
            bool ret = true;

            if(_histogram.containsKey(key, pos))
            {
                WordStat old = _histogram.getValue(key, pos);
                newStat.count = old.count;
                newStat.grade = old.grade;
                newStat.origins.UnionWith(old.origins);
               
            }
            else
            {
                ret = false;
                newStat = null;
            }

            stat = newStat;
            return ret;
        }

        public void freeMemory()
        {
            if(_histogram != null)
            {
                List<WordPosVal<WordStat>> t = _histogram.getList();
                if(t != null)
                {
                    t.Clear();
                }
                _histogram.freeMem();
            }
        }
    }

    /// <summary>
    /// Starts at zero count and grade with an empty, non-null origins set.
    /// </summary>
    public class WordStat
    {
        public int count;
        public float grade;
        public HashSet<string> origins;

        public WordStat()
        {
            count = 0;
            grade = 0;
            origins = new HashSet<string>();
        }
    }
}
