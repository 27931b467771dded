/*
 * Looks words up in the WordNet data through Wnlib, and uses the results for three things:
 * checking that a word exists, collecting hypernym sets, and suggesting related keywords. It also
 * classifies common function words. The public entry points that search WordNet each set
 * Wnlib.WNCommon.path from EngineSettings before searching. wordExists and getHypers keep their
 * answers in two static caches keyed by word and POS, and cleanMemory drops both. Suggestions flow
 * from getSuggestedWords through getHypernymSynsets and getSynsets, then the recursive
 * getHypernyms and removeUnderscores, and finally convertToWordData. getHypers relies on
 * parseHypernyms, which stops each chain at POS-specific ignore words.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using N_HunposHelper;
using ClientUtilities;
using N_EngineGlobals;

namespace N_WordNetHelper
{
    public static class WordNetHelper
    {
        /// <summary>
        /// Maps a word and POS to the form wordExists found in WordNet. When neither senses nor
        /// morphs turned up, a null is stored as well, so some failed lookups are also cached.
        /// </summary>
        private static WordPOSDic<String> _existingWords = new WordPOSDic<String>();
        /// <summary>
        /// Holds getHypers results by word and POS. The cached HashSets are handed out as they are,
        /// so a caller that changes them alters what later calls receive.
        /// </summary>
        private static WordPOSDic<HyperData> _computedHypers = new WordPOSDic<HyperData>();

        /// <summary>
        /// Memory cleaning algorithms in WordNetHelper.
        /// </summary>
        public static void cleanMemory()
        {
            // Assigning new dictionaries discards every cached entry, so later calls search
            // WordNet again.
            _existingWords = new WordPOSDic<String>();
            _computedHypers = new WordPOSDic<HyperData>();
        }

        /// <summary>
        /// Returns "word" if it is in WordNet, a morphological version of it if only that is, and null otherwise.
        /// </summary>
        /// <param name="word"></param>
        /// <param name="wordPos"></param>
        /// <returns></returns>
        public static String wordExists(String word, POS wordPos)
        {
            // Only these five POS values are looked up. Any other tag returns null without
            // touching the cache or WordNet.
            if (wordPos != POS.ADJECTIVE && wordPos != POS.ADVERB && 
                wordPos != POS.COLLOCATION &&
                wordPos != POS.VERB && wordPos != POS.NOUN)
                return null;

            // A word and POS already stored are answered from the cache without a new search.
            if(_existingWords.containsKey(word,wordPos))
                return _existingWords.getValue(word, wordPos);

            // The path is a static Wnlib field, so it is set before each search rather than once.
            Wnlib.WNCommon.path = EngineSettings.WordNetDirectory;
            Wnlib.PartOfSpeech partOfSpeech = null;
            String translatedPos = HunposHelper.translateTagPOS(wordPos);
            Boolean gotGoodSearch = false;
            Wnlib.Search search = null;

            if (wordPos != POS.COLLOCATION)
            {
                partOfSpeech = Wnlib.PartOfSpeech.of(translatedPos);
                try
                {
                    // Exceptions from the Wnlib search are rethrown as WordNetHelperException,
                    // which keeps only the message.
                    search = new Wnlib.Search(word, true, partOfSpeech, new Wnlib.SearchType(true, "HYPERPTR"), 1);
                }
                catch (Exception e)
                {
                    throw new WordNetHelperException( e.Message);
                }
            }
            else
            {
                gotGoodSearch = false;
                // A collocation has no single WordNet part of speech, so noun, verb, adjective and
                // adverb are tried in that order, stopping at the first that recognises the
                // phrase. For example, "ice cream" (2 words) may try all four, a 4-word phrase
                // tries only noun and verb, and a 5-word phrase returns null at once.
                foreach (String posType in new String[4]{"noun","verb","adj","adv"})
                {
                    // Words are counted by splitting on single spaces, so consecutive spaces count
                    // as extra empty words.
                    int wordSplitCount = word.Split(' ').Length;
                    if (wordSplitCount > 4)
                        return null;

                    if ((posType == "adj" || posType == "adv") && wordSplitCount > 2)
                        continue;

                    partOfSpeech = Wnlib.PartOfSpeech.of(posType);
                    try
                    {
                        search = new Wnlib.Search(word, true, partOfSpeech, new Wnlib.SearchType(true, "HYPERPTR"), 1);
                    }
                    catch (Exception e)
                    {
                        throw new WordNetHelperException( e.Message);
                    }

                    // The phrase is accepted if it has senses of its own, or if it has a
                    // morphological form. The one exception is that a verb reading longer than two
                    // words needs direct senses.
                    if (search.senses.Count > 0 || (search.morphs.Count > 0 && (posType != "verb" || wordSplitCount <= 2)))
                    {
                        if (wordSplitCount > 2)
                            Log.WriteLine("WORDNET RECOGNIZED LONG COLLOCATION:" + word + "[" + wordPos + "]");
                        gotGoodSearch = true;
                        break;
                    }
                }
                // No part of speech matched, so null is returned. This result is not stored in the
                // cache.
                if(!gotGoodSearch)
                    return null;
            }
            
            // An exact match is cached as itself. Otherwise a morphological form stands in for the
            // word. On the collocation path one of these branches always applies, because
            // gotGoodSearch required senses or morphs.
            if (search.senses.Count > 0)
            {
                _existingWords.insert(word, wordPos, word);
                return word;
            }
            else if (search.morphs.Count > 0)
            {
                // Only the first key enumerated from search.morphs is kept, so with several base
                // forms the result depends on the enumeration order.
                IEnumerator enumerator = search.morphs.Keys.GetEnumerator();
                enumerator.MoveNext();
                _existingWords.insert(word, wordPos, enumerator.Current.ToString());
                return enumerator.Current.ToString();
            }
            _existingWords.insert(word, wordPos, null);
            return null;
        }

        /// <summary>
        /// Gets the hypernyms of a given word using WordNet.
        /// </summary>
        /// <param name="word"></param>
        /// <param name="wordPos"></param>
        /// <param name="lemma"></param>
        /// <param name="databaseHypers"></param>
        /// <param name="groupingHypers"></param>
        public static void getHypers(String word, POS wordPos, out String lemma, out HashSet<String> databaseHypers, out HashSet<String> groupingHypers)
        {
            if (_computedHypers.containsKey(word, wordPos))
            {
                HyperData hyperData = _computedHypers.getValue(word, wordPos);
                lemma = hyperData._lemma;
                databaseHypers = hyperData._databaseHypers;
                groupingHypers = hyperData._groupingHypers;
                return;
            }

            Wnlib.WNCommon.path = EngineSettings.WordNetDirectory;
            Wnlib.PartOfSpeech partOfSpeech = null;
            // Collocations are searched as nouns. For adjectives, adverbs and any other POS,
            // partOfSpeech stays null when the search is built.
            if (wordPos == POS.NOUN || wordPos == POS.COLLOCATION)
                partOfSpeech = Wnlib.PartOfSpeech.of("noun");

            if (wordPos == POS.VERB)
                partOfSpeech = Wnlib.PartOfSpeech.of("verb");

            Wnlib.Search search = new Wnlib.Search(word, true, partOfSpeech, new Wnlib.SearchType(true, "HYPERPTR"), 0);

            // The lemma defaults to the lowercased word. When morphs exist, the loop leaves the
            // last key enumerated, unlike wordExists, which takes the first. Either way it is a
            // real key, so the morphs[lemma] lookup below finds it.
            lemma = word.ToLower();
            foreach (String str in search.morphs.Keys)
            {
                lemma = str;
            }

            // Very general top-level concepts. Noun grouping hypers stop as soon as a level
            // contains any of these.
            HashSet<String> groupingIgnoreWords = new HashSet<String>() { "%", "abstraction", "abstract_entity", "artefact", "artifact", "attribute", "causal_agent", "causal_agency", "cause", "entity", "group", "grouping", "object", "physical_entity", "physical_object", "thing", "unit", "whole" };

            // A longer list used for noun database hypers, so their chains stop at more specific
            // levels than the grouping hypers for the same senses.
            HashSet<String> nounIgnoreWords = new HashSet<String>() { "%", "ability", "abstraction", "abstract_entity", "act", "action", "activity", "area", "artefact", "artifact", "assets", "attribute", "being", "causal_agent", "causal_agency", "cause", "coating", "cognition", "cognitive_content", "cognitive_factor", "cognitive_state", "condition", "concept", "content", "device", "entity", "equipment", "establishment", "event", "experience", "fundamental_quantity", "group", "grouping", "happening", "living_thing", "location", "measure", "material", "matter", "message", "natural_object", "object", "operation", "organisation", "organism", "part", "people", "person", "physical_entity", "physical_object", "physiological_state", "physiological_condition", "possession", "power", "process", "property", "psychological_feature", "quality", "signal", "standard", "stage", "state", "statement", "structure", "substance", "thing", "trait", "transferred_property", "unit", "virtue", "visual_property", "whole", "substance", "system" };

            // An empty set, so verb grouping hypers never stop early and follow the whole chain up
            // to the depth limit.
            HashSet<String> verbGroupingIgnoreWords = new HashSet<String>() { };

            HashSet<String> verbIgnoreWords = new HashSet<String>() { "act", "be", "change", "change_state", "communicate", "experience", "have", "human action", "human activity", "interact", "make", "move", "operation", "perceive", "set", "take" };

            // An empty set, used for both results of every non-noun, non-verb POS. Collocations
            // therefore get no cut-off even though they are searched as nouns.
            HashSet<String> adjectiveIgnoreWords = new HashSet<String>() { };

            HashSet<String> wordIgnoreWords, gIgnoreWords;
            switch (wordPos)
            {
                case POS.NOUN:
                    wordIgnoreWords = nounIgnoreWords;
                    gIgnoreWords = groupingIgnoreWords;
                    break;
                case POS.VERB:
                    wordIgnoreWords = verbIgnoreWords;
                    gIgnoreWords = verbGroupingIgnoreWords;
                    break;
                default:
                    wordIgnoreWords = adjectiveIgnoreWords;
                    gIgnoreWords = adjectiveIgnoreWords;
                    break;
            }



            // When morphs exist, the senses come from the Search object stored under the lemma in
            // morphs. Otherwise they come from the direct search. Both result sets walk the same
            // senses and differ only in their ignore set.
            if (search.morphs.Count > 0)
            {
                groupingHypers = parseHypernyms(((Wnlib.Search)search.morphs[lemma]).senses, gIgnoreWords);
                databaseHypers = parseHypernyms(((Wnlib.Search)search.morphs[lemma]).senses, wordIgnoreWords);
            }
            else
            {
                groupingHypers = parseHypernyms(search.senses, gIgnoreWords);
                databaseHypers = parseHypernyms(search.senses, wordIgnoreWords);
            }

            // The result is cached even when both sets are empty, so a repeat call skips the
            // WordNet search.
            _computedHypers.insert(word,wordPos,
                new HyperData()
                {
                    _databaseHypers = databaseHypers,
                    _groupingHypers = groupingHypers,
                    _lemma = lemma
                });
        }

        /// <summary>
        /// For every input keyword, collects the words of its senses as suggestions. Each new word
        /// is added once, compared case-insensitively, and input words are never suggested back.
        /// definitions runs in parallel with suggestedWords: entry i holds the gloss of the sense
        /// that produced suggestion i.
        /// </summary>
        public static void getSuggestedWords(List<Keyword> wordDatas, out List<Keyword> suggestedWords, out List<String> definitions)
        {
            definitions = new List<String>();
            suggestedWords = new List<Keyword>();
            HashSet<String> wordsAdded = new HashSet<string>();

            // Seeding with the inputs in lowercase keeps them out of the suggestions.
            foreach (Keyword wd in wordDatas)
                wordsAdded.Add(wd._word.ToLower());


            foreach (Keyword wd in wordDatas)
            {
                // The outer list has a single element, so the loop below runs once per keyword.
                // Each inner list starts with a gloss followed by words.
                List<List<List<Keyword>>> synsets = new List<List<List<Keyword>>>(){
                    convertToWordData(getHypernymSynsets(wd._word, wd._pos, 1), wd._pos)
                };

                foreach (List<List<Keyword>> synset in synsets)
                {
                    for (int i = 0; i < synset.Count; ++i)
                    {
                        List<Keyword> defn = synset[i];
                        bool first = true;
                        foreach (var val in defn)
                        {
                            if (!first)
                            {
                                String word = val._word;
                                String pos = val._pos;
                                // A suggestion containing an inner space is tagged as a
                                // collocation, whatever the input POS.
                                if (word.Trim().Contains(" "))
                                    pos = "collocation";
                                if (!wordsAdded.Contains(word.ToLower()))
                                {
                                    suggestedWords.Add(new Keyword() { _weight = -1, _pos = pos, _word = word });
                                    wordsAdded.Add(word.ToLower());
                                    // The first entry of each list is the sense gloss, which
                                    // getSynsets adds before the words. The first flag skips it as
                                    // a suggestion.
                                    definitions.Add(defn[0]._word);
                                }
                            }
                            else first = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// level becomes maxLevel in getHypernyms. With 1, each list holds only the words of that
        /// sense's own synset, because the recursion at 0 returns at once.
        /// </summary>
        public static List<List<String>> getHypernymSynsets(String word, String pos, int level)
        {
            return getSynsets("HYPERPTR", word, pos, level);
        }

        public static Dictionary<String, int> getHypernyms(String word, int level)
        {
            return getNyms("HYPERPTR", word, level);
        }

        /// <summary>
        /// Always searches as a noun. The result counts only the words of the returned senses'
        /// synsets, since getHypernyms is called with maxLevel 1. The level argument only reaches
        /// the Search.
        /// </summary>
        public static Dictionary<String, int> getNyms(String command, String word, int level)
        {
            Wnlib.WNCommon.path = EngineSettings.WordNetDirectory;

            Wnlib.PartOfSpeech partOfSpeech = Wnlib.PartOfSpeech.of("noun");
            Wnlib.Search search = new Wnlib.Search(word, true, partOfSpeech, new Wnlib.SearchType(true, command), level);

            return getHypernyms(search.senses);
        }

        private static Dictionary<String, int> getHypernyms(Wnlib.SynSetList synSetList)
        {
            return getHypernyms(synSetList, 1);
        }

        private static Dictionary<String, int> getHypernyms(Wnlib.SynSetList synSetList, int maxLevel)
        {
            Dictionary<String, int> list = new Dictionary<String, int>();
            getHypernyms(synSetList, maxLevel, list);
            return list;
        }

        /// <summary>
        /// Adds 1 per synset in which each lexeme word appears, then recurses into the synsets
        /// linked from it with maxLevel reduced by one. For example, maxLevel 2 counts the words of
        /// each synset and of its linked synsets, and maxLevel 0 or a null list adds nothing.
        /// </summary>
        private static void getHypernyms(Wnlib.SynSetList synSetList, int maxLevel, Dictionary<String, int> list)
        {

            if (maxLevel == 0 || synSetList == null)
                return;
            foreach (Wnlib.SynSet synSet in synSetList)
            {
                foreach (Wnlib.Lexeme lexeme in synSet.words)
                {
                    if (list.ContainsKey(lexeme.word))
                    {
                        list[lexeme.word] = list[lexeme.word] + 1;
                    }
                    else
                        list.Add(lexeme.word, 1);

                }

                getHypernyms(synSet.senses, maxLevel - 1, list);
            }
        }

        /// <summary>
        /// Returns one list per sense, holding the gloss followed by the counted words with
        /// underscores turned to spaces. Senses of the word itself come first, then senses of each
        /// of its morphological base forms. So a word and its base form can both contribute lists.
        /// </summary>
        public static List<List<String>> getSynsets(String command, String word, String pos, int level)
        {
            pos = pos.ToLower();
            List<List<String>> defns = new List<List<String>>();
            Wnlib.WNCommon.path = EngineSettings.WordNetDirectory;

            // Names such as "adverb" or "adjective" are shortened to the forms passed to
            // PartOfSpeech.of. Any other value passes through lowercased.
            if (pos.StartsWith("adv"))
                pos = "adv";
            if (pos.StartsWith("adj"))
                pos = "adj";
            Wnlib.PartOfSpeech partOfSpeech = Wnlib.PartOfSpeech.of(pos);
            Wnlib.Search search = new Wnlib.Search(word, true, partOfSpeech, new Wnlib.SearchType(true, command), 0);
            // With no senses, the empty list is returned and the base-form pass is skipped as
            // well.
            if (search.senses == null)
                return defns;
            foreach (Wnlib.SynSet synSet in search.senses)
            {
                Wnlib.SynSetList list = new Wnlib.SynSetList();
                list.Add(synSet);
                Dictionary<String, int> newList = getHypernyms(list, level);

                List<String> defn = new List<String>();
                defn.Add(synSet.defn);
                defn.AddRange(removeUnderscores(newList.Keys));
                defns.Add(defn);
            }

            // MorphStr yields base forms one at a time until it returns null. Each one is searched
            // separately with the same part of speech and command.
            Wnlib.MorphStr morphStr = new Wnlib.MorphStr(word, Wnlib.PartOfSpeech.of(pos));
            String morph;

            while ((morph = morphStr.next()) != null)
            {
                Wnlib.Search search2 = new Wnlib.Search(morph, true, partOfSpeech, new Wnlib.SearchType(true, command), 0);
                foreach (Wnlib.SynSet synSet in search2.senses)
                {
                    Wnlib.SynSetList list = new Wnlib.SynSetList();
                    list.Add(synSet);
                    Dictionary<String, int> newList = getHypernyms(list, level);

                    List<String> defn = new List<String>();
                    defn.Add(synSet.defn);
                    defn.AddRange(removeUnderscores(newList.Keys));
                    defns.Add(defn);
                }
            }

            return defns;
        }

        /// <summary>
        /// WordNet joins the words of a multiword entry with underscores. For example, "ice_cream"
        /// becomes "ice cream".
        /// </summary>
        private static IEnumerable<String> removeUnderscores(Dictionary<String, int>.KeyCollection keyCollection)
        {
            List<String> list = new List<String>();
            foreach (String key in keyCollection)
            {
                String newKey = key.Replace('_', ' ');

                list.Add(newKey);
            }
            return list;
        }


        /// <summary>
        /// Every string becomes a Keyword with weight -1 and the given POS, including the leading
        /// gloss, so callers must skip the first element.
        /// </summary>
        private static List<List<Keyword>> convertToWordData(List<List<String>> synsets, String poser)
        {
            List<List<Keyword>> newSynsets = new List<List<Keyword>>();
            foreach (List<String> synset in synsets)
            {
                List<Keyword> newSynset = new List<Keyword>();
                foreach (String word in synset)
                {
                    newSynset.Add(new Keyword()
                    {
                        _weight = -1,
                        _pos = poser,
                        _word = word
                    });
                }
                newSynsets.Add(newSynset);
            }
            return newSynsets;
        }

        /// <summary>
        /// A depth of 1000 acts as an effectively unlimited walk up the hypernym chain.
        /// </summary>
        private static HashSet<String> parseHypernyms(Wnlib.SynSetList synSetList, HashSet<String> ignoreWords)
        {
            return parseHypernyms(synSetList, 1000, ignoreWords);
        }

        private static HashSet<String> parseHypernyms(Wnlib.SynSetList synSetList, int maxLevel, HashSet<String> ignoreWords)
        {
            HashSet<String> list = new HashSet<String>();
            parseHypernyms(synSetList, maxLevel, list, ignoreWords);
            return list;
        }

        /// <summary>
        /// If any word in any synset of the current list is an ignore word, nothing at this level
        /// or above is added. For example, in a chain A→B→C where C's synset contains "entity",
        /// only the words of A and B are added. Added words are lowercased with underscores
        /// replaced, while the ignore check compares the raw lexeme word.
        /// </summary>
        private static void parseHypernyms(Wnlib.SynSetList synSetList, int maxLevel, HashSet<String> list, HashSet<String> ignoreWords)
        {
            if (maxLevel == 0 || synSetList == null)
                return;
            foreach (Wnlib.SynSet synSet in synSetList)
            {
                foreach (Wnlib.Lexeme lexeme in synSet.words)
                {
                    // Returning here also drops the sibling synsets in the same list, not just the
                    // matching one.
                    if (ignoreWords.Contains(lexeme.word))
                        return;
                }
            }
            foreach (Wnlib.SynSet synSet in synSetList)
            {
                foreach (Wnlib.Lexeme lexeme in synSet.words)
                {
                    list.Add(lexeme.word.ToLower().Replace('_', ' '));

                }

                parseHypernyms(synSet.senses, maxLevel - 1, list, ignoreWords);
            }
        }

        /// <summary>
        /// True for articles, prepositions, conjunctions and pronouns. The input is lowercased but
        /// not trimmed, so multiword entries match only with single spaces and no padding.
        /// </summary>
        public static Boolean isIgnoredPOS(String words)
        {
            if (isPreposition(words) || isArticle(words) || isConjunction(words) || isPronoun(words))
                return true;
            return false;
        }

        /// <summary>
        /// The set is rebuilt on every call. The duplicate entries collapse inside the HashSet.
        /// </summary>
        private static Boolean isPronoun(String words)
        {
            HashSet<String> pronouns = new HashSet<string>() { 
                "i", "me", "we", "us", "you", "she", "her", "he", "him", "it", "they", "them",
                "that", "which", "who", "whom", "whose", "whichever", "whoever", "whomever",
                "this", "these", "that", "those",
                "anybody", "anyone", "anything", "each", "either", "everybody", "everyone", "everything",
                "neither", "nobody", "no one", "nothing", "one", "somebody", "someone", "something",
                "both", "few", "many", "several", "all", "any", "most", "none", "some",
                "myself", "ourselves", "yourself", "yourselves", "himself", "itself", "herself", "themselves",
                "what", "who", "which", "whom", "whose",
                "my", "your", "his", "her", "its", "our", "your", "their",
                "mine", "yours", "his", "hers", "our", "your", "their", "ours", "yours", "theirs"
            };

            return pronouns.Contains(words.ToLower());
        }

        private static Boolean isConjunction(String words)
        {
            HashSet<String> conjunctions = new HashSet<string>() { 
                "for", "and", "nor", "but", "or", "yet", "so", 
                "after", "although", "as", "as if", "as long as", "as much as", "as soon as", "as though", 
                "because", "before", "by the time",
                "even if", "even though",
                "if", "in order that", "in case", "lest",
                "once", "only if",
                "provided that",
                "since", "so that",
                "than", "that", "though", "till", "unless", "until",
                "when", "whenever", "where", "wherever", "while"
            };

            return conjunctions.Contains(words.ToLower());
        }

        private static Boolean isArticle(String words)
        {
            HashSet<String> articles = new HashSet<string>() { "a", "an", "the" };

            return articles.Contains(words.ToLower());
        }

        /// <summary>
        /// The first three sets hold one-, two- and three-word prepositions. The fourth holds
        /// particles. A match in any of them counts.
        /// </summary>
        private static Boolean isPreposition(String words)
        {
            HashSet<String> prepositions1 = new HashSet<string>() { 
                "aboard", "about", "above", "across", "after", "against", "along", "alongside", "amid", "amidst", 
                "among", "amongst", "around", "as", "aside", "astride", "at", "athwart", "atop", "barring", 
                "before", "behind", "below", "beneath", "beside", "besides", "between", "beyond", "but", 
                "by", "circa", "concerning", "despite", "down", "during", "except", "excluding", 
                "failing", "following", "for", "from", "given", "in", "including", "inside", "into", 
                "like", "mid", "minus", "near", "next", "notwithstanding", "of", "off", "on", "onto", 
                "opposite", "out", "outside", "over", "pace", "past", "per", "plus", "qua", 
                "regarding", "round", "save", "since", "than", "through", "throughout", "till", 
                "times", "to", "toward", "towards", "under", "underneath", "unlike", "until", 
                "up", "upon", "versus", "via", "with", "within", "without", "worth" 
            };

            HashSet<String> prepositions2 = new HashSet<string>() { 
                "according to", "ahead of", "as of", "as per", "as regards", "aside from", 
                "because of", "close to", "due to", "except for", "far from", "in to", 
                "inside of", "instead of", "near to", "next to", "on to", "out from", 
                "out of", "outside of", "owing to", "prior to", "pursuant to", "regardless of", 
                "subsequent to", "thanks to", "that of" 
            };

            HashSet<String> prepositions3 = new HashSet<string>() { 
                "as far as", "as well as", "by means of", "in accordance with", "in addition to", 
                "in case of", "in front of", "in lieu of", "in place of", "in spite of", 
                "on account of", "on behalf of", "on top of", "with regard to", "with respect to" 
            };

            HashSet<String> prepositions4 = new HashSet<string>() { 
                "ago", "apart", "aside", "away", "hence", "notwithstanding", "on", "through", "withal" 
            };

            return prepositions1.Contains(words.ToLower())
                || prepositions2.Contains(words.ToLower())
                || prepositions3.Contains(words.ToLower())
                || prepositions4.Contains(words.ToLower())
                    ;
        }
    }

    /// <summary>
    /// Raised by wordExists when a Wnlib search throws, carrying only the original message.
    /// </summary>
    public class WordNetHelperException : Exception
    {
        public WordNetHelperException(String errMsg)
            : base(errMsg)
        { }
    }

    /// <summary>
    /// Cached value for getHypers: the lemma it settled on and the two hypernym sets built with
    /// different ignore lists.
    /// </summary>
    public class HyperData
    {
        public String _lemma;
        public HashSet<String> _databaseHypers;
        public HashSet<String> _groupingHypers;
    }
}
