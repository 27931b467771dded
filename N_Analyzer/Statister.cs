/*
 * Builds weighted keyword histograms for a presentation tree and maps them onto hypernyms for
 * debug output. The keywordHistogram overloads descend from presentation to slides, slide objects,
 * text boxes, paragraphs and finally keyword sets. Each level sums its children's histograms with
 * addHistogram and stores the result on that node's _analysisInfo, so later code can read the
 * cached histogram. Title-like objects scale their grades by the weights table. hyperHistogram
 * then folds a finished histogram into hypernym entries using the lookup maps held on the
 * presentation's analysis info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClientUtilities;
using N_Presentation;
using N_Analysis;
using N_HunposHelper;
using N_WordNetHelper;
using N_EngineGlobals;
using N_Database;

namespace N_Analyzer
{
    public class Statister
    {
        /// <summary>
        /// Grade multipliers keyed by object type: TITLE and CENTERTITLE scale by 3, SUBTITLE by 2,
        /// and PR_KEYWORDS sets how much each repeat of a keyword adds to its base grade.
        /// </summary>
        private readonly Dictionary<ObjectType, float> _weights = new Dictionary<ObjectType, float>()
        {
            { ObjectType.TITLE, 3f },
            { ObjectType.CENTERTITLE, 3f },
            { ObjectType.SUBTITLE, 2f },
            { ObjectType.PR_LEMMA, 0.6f },
            { ObjectType.PR_KEYWORDS, 0.4f }
        };  
        
        /// <summary>
        /// Sums every slide's histogram into one presentation histogram. A null presentation or
        /// slide list yields an empty histogram and stores nothing.
        /// </summary>
        public AnC_KeywordHistogram keywordHistogram(Pr_Presentation presentation)
        {
            AnC_KeywordHistogram presHist = new AnC_KeywordHistogram();

            if (presentation != null && presentation._pSlides != null)
            {
                foreach (var slide in presentation._pSlides)
                {
                    // Each slide call also stores that slide's own histogram on the slide, so one
                    // presentation call fills the cache on every level below it.
                    presHist.addHistogram(keywordHistogram(slide));
                }

                // Stored only when slides exist; the _analysisInfo object must already exist here,
                // because this level does not create it.
                presentation._analysisInfo._keywordHistogram = presHist;
            }

            return presHist;
        }

        /// <summary>
        /// Combines the histograms of a slide's title, center title, subtitle and text box objects.
        /// </summary>
        public AnC_KeywordHistogram keywordHistogram(Pr_Slide slide)
        {
            AnC_KeywordHistogram slideHist = new AnC_KeywordHistogram();

            if (slide != null && slide._pObjects != null)
            {
                foreach (var obj in slide._pObjects)
                {
                    // Objects of any other type add nothing to the slide histogram.
                    switch (obj._type)
                    {
                        case ObjectType.TITLE:
                            slideHist.addHistogram(keywordHistogram((Pr_Title)obj));
                            break;
                        case ObjectType.CENTERTITLE:
                            slideHist.addHistogram(keywordHistogram((Pr_CenterTitle)obj));
                            break;
                        case ObjectType.SUBTITLE:
                            slideHist.addHistogram(keywordHistogram((Pr_Subtitle)obj));
                            break;
                        case ObjectType.TEXT_BOX:
                            slideHist.addHistogram(keywordHistogram((Pr_TextBox)obj));
                            break;
                    }
                }

                // Created lazily so a slide that has not been analysed yet can still hold its
                // histogram.
                if (slide._analysisInfo == null)
                    slide._analysisInfo = new An_Slide();

                slide._analysisInfo._keywordHistogram = slideHist;
            }

            return slideHist;
        }

        /// <summary>
        /// Text boxes add no weight of their own; their keywords count at base grade.
        /// </summary>
        public AnC_KeywordHistogram keywordHistogram(Pr_TextBox textBox)
        {
            if (textBox != null && textBox._text != null)
            {
                return keywordHistogram(textBox._text);
            }
            return new AnC_KeywordHistogram();
        }

        /// <summary>
        /// Sums the unweighted paragraph histograms and caches the total on the text's analysis
        /// info, which must already exist.
        /// </summary>
        public AnC_KeywordHistogram keywordHistogram(Pr_Text paragraphs)
        {
            AnC_KeywordHistogram histo = new AnC_KeywordHistogram();

            if (paragraphs != null && paragraphs._pParagraphs != null)
            {
                foreach (var p in paragraphs._pParagraphs)
                {
                    histo.addHistogram(keywordHistogram(p));
                }

                paragraphs._analysisInfo._keywordHistogram = histo;
            }

            return histo;
        }

        /// <summary>
        /// Builds the keyword histogram for a title and scales every grade by 3. If the title has
        /// no analysis info, a new An_Title holding an empty histogram is attached instead.
        /// </summary>
        public AnC_KeywordHistogram keywordHistogram(Pr_Title title)
        {
            if (title != null && title._analysisInfo != null)
            {
                AnC_KeywordHistogram result = keywordHistogram(title._analysisInfo._keywords);
                // The key list is taken before the loop, so grades are changed in place through
                // the indexer while no entries are added or removed.
                List<WordPosVal<int>> keywords = result.getKeywords();
                foreach (var keyword in keywords)
                {
                    // Example: a keyword seen 3 times has base grade 1.8, which becomes 5.4 here.
                    result[keyword._word, keyword._pos].grade *= _weights[ObjectType.TITLE];
                }

                title._analysisInfo._keywordHistogram = result;
                return result;
            }

            // Reached when the title is null or not analysed; a null title just gets an empty
            // result with nothing stored.
            AnC_KeywordHistogram emptyRes = new AnC_KeywordHistogram();
            if (title != null)
            {
                if (title._analysisInfo == null)
                    title._analysisInfo = new An_Title();

                title._analysisInfo._keywordHistogram = emptyRes;
            }
            return emptyRes;
        }

        /// <summary>
        /// Same flow as the title overload, with the CENTERTITLE weight of 3 and An_CenterTitle as
        /// the lazily created info.
        /// </summary>
        public AnC_KeywordHistogram keywordHistogram(Pr_CenterTitle title)
        {
            if (title != null && title._analysisInfo != null)
            {
                AnC_KeywordHistogram result = keywordHistogram(title._analysisInfo._keywords);
                List<WordPosVal<int>> keywords = result.getKeywords();
                foreach (var keyword in keywords)
                {
                    result[keyword._word, keyword._pos].grade *= _weights[ObjectType.CENTERTITLE];
                }

                title._analysisInfo._keywordHistogram = result;
                return result;
            }

            AnC_KeywordHistogram emptyRes = new AnC_KeywordHistogram();
            if (title != null)
            {
                if (title._analysisInfo == null)
                    title._analysisInfo = new An_CenterTitle();

                title._analysisInfo._keywordHistogram = emptyRes;
            }
            return emptyRes;
        }

        /// <summary>
        /// Same flow as the title overload, with the SUBTITLE weight of 2; a keyword seen once gets
        /// grade 2.
        /// </summary>
        public AnC_KeywordHistogram keywordHistogram(Pr_Subtitle subtitle)
        {
            if (subtitle != null && subtitle._analysisInfo != null)
            {
                AnC_KeywordHistogram result = keywordHistogram(subtitle._analysisInfo._keywords);
                List<WordPosVal<int>> keywords = result.getKeywords();
                foreach (var keyword in keywords)
                {
                    result[keyword._word, keyword._pos].grade *= _weights[ObjectType.SUBTITLE];
                }

                subtitle._analysisInfo._keywordHistogram = result;
                return result;
            }

            AnC_KeywordHistogram emptyRes = new AnC_KeywordHistogram();
            if (subtitle != null)
            {
                if (subtitle._analysisInfo == null)
                    subtitle._analysisInfo = new An_Subtitle();

                subtitle._analysisInfo._keywordHistogram = emptyRes;
            }
            return emptyRes;
        }

        /// <summary>
        /// Paragraph histograms are not weighted, and unlike the other overloads they are not
        /// cached on the paragraph here.
        /// </summary>
        public AnC_KeywordHistogram keywordHistogram(Pr_Paragraph paragraph)
        {
            if (paragraph != null && paragraph._analysisInfo != null)
            {
                return keywordHistogram(paragraph._analysisInfo._keywords);
            }
            return new AnC_KeywordHistogram();
        }

        /// <summary>
        /// Turns raw keyword counts into histogram entries, one per word and part-of-speech pair,
        /// and caches the result on the keyword set.
        /// </summary>
        public AnC_KeywordHistogram keywordHistogram(AnC_Keywords keywords)
        {
            AnC_KeywordHistogram histo = new AnC_KeywordHistogram();
            if (keywords != null && keywords._lemmas != null)
            {
                foreach (var lemma in keywords._keywords._dic)
                {
                    foreach (var pos in lemma.Value)
                    {
                        // Grade grows linearly with repeats: count 1 gives 1, count 3 gives 1 + 2
                        // × 0.4 = 1.8, so extra occurrences weigh less than the first.
                        histo.addKeyword(lemma.Key, pos.Key,
                            new WordStat()
                            {
                                origins = new HashSet<string> { lemma.Key },
                                count = pos.Value,
                                grade = (1 + (pos.Value - 1) * _weights[ObjectType.PR_KEYWORDS])
                            });
                    }
                }

                keywords._keywordHistogram = histo;
            }

            return histo;
        }

        /// <summary>
        /// Maps each noun, verb or unknown-POS word onto its hypernyms from the presentation's noun
        /// and verb maps and adds the word's count and grade to each of them. Adjectives, adverbs
        /// and other tagged words are skipped. The input histogram is only read.
        /// </summary>
        public static AnC_KeywordHistogram hyperHistogram(AnC_KeywordHistogram wordHistogram, Pr_Presentation presentation)
        {
            AnC_KeywordHistogram hyperHistogram = new AnC_KeywordHistogram();

            foreach (var wordTriple in wordHistogram.getKeywords())
            {
                // Unknown-POS words are looked up in both maps, so they can feed noun and verb
                // hypernyms at once.
                if (wordTriple._pos == POS.NOUN || wordTriple._pos == POS.VERB || wordTriple._pos == POS.UNKNOWN)
                {
                    // Empty sets by default, so a word missing from the maps adds nothing.
                    HashSet<string> nounHypernyms = new HashSet<string>();
                    HashSet<string> verbHypernyms = new HashSet<string>();

                    if (wordTriple._pos == POS.NOUN && presentation._analysisInfo._dbHypernymMapNouns.ContainsKey(wordTriple._word))
                        nounHypernyms = presentation._analysisInfo._dbHypernymMapNouns[wordTriple._word];

                    if (wordTriple._pos == POS.VERB && presentation._analysisInfo._dbHypernymMapVerbs.ContainsKey(wordTriple._word))
                        verbHypernyms = presentation._analysisInfo._dbHypernymMapVerbs[wordTriple._word];

                    if (wordTriple._pos == POS.UNKNOWN)
                    {
                        if (presentation._analysisInfo._dbHypernymMapNouns.ContainsKey(wordTriple._word))
                            nounHypernyms = presentation._analysisInfo._dbHypernymMapNouns[wordTriple._word];
                        if (presentation._analysisInfo._dbHypernymMapVerbs.ContainsKey(wordTriple._word))
                            verbHypernyms = presentation._analysisInfo._dbHypernymMapVerbs[wordTriple._word];
                    }


                    foreach (var nounHypernym in nounHypernyms)
                    {
                        // Hypernyms that contain a space get UNKNOWN as their part of speech, so
                        // they key separately from a single-word noun with the same spelling.
                        POS pos = nounHypernym.Contains(" ") ? POS.UNKNOWN : POS.NOUN;

                        if (hyperHistogram.hasKeyword(nounHypernym, pos))
                        {
                            // Counts and grades add up across source words. Example: "dog" (count
                            // 2, grade 1.4) and "cat" (count 1, grade 1) under the same hypernym
                            // give count 3, grade 2.4 and origins {dog, cat}.
                            hyperHistogram[nounHypernym, pos].count += wordHistogram[wordTriple._word, wordTriple._pos].count;
                            hyperHistogram[nounHypernym, pos].grade += wordHistogram[wordTriple._word, wordTriple._pos].grade;
                            hyperHistogram[nounHypernym, pos].origins.Add(wordTriple._word);
                        }
                        else
                        {
                            // A word's full count and grade go to every hypernym it has, so
                            // hypernym totals can exceed the word totals.
                            hyperHistogram.addKeyword(nounHypernym, pos,
                                new WordStat()
                                {
                                    count = wordHistogram[wordTriple._word, wordTriple._pos].count,
                                    grade = wordHistogram[wordTriple._word, wordTriple._pos].grade,
                                    origins = new HashSet<string> {wordTriple._word}
                                });
                        }
                    }

                    foreach (var verbHypernym in verbHypernyms)
                    {
                        // Same multi-word rule as for nouns, with VERB as the single-word part of
                        // speech.
                        POS pos = verbHypernym.Contains(" ") ? POS.UNKNOWN : POS.VERB;

                        if (hyperHistogram.hasKeyword(verbHypernym, pos))
                        {
                            hyperHistogram[verbHypernym, pos].count += wordHistogram[wordTriple._word, wordTriple._pos].count;
                            hyperHistogram[verbHypernym, pos].grade += wordHistogram[wordTriple._word, wordTriple._pos].grade;
                            hyperHistogram[verbHypernym, pos].origins.Add(wordTriple._word);
                        }
                        else
                        {
                            hyperHistogram.addKeyword(verbHypernym, pos,
                                new WordStat()
                                {
                                    count = wordHistogram[wordTriple._word, wordTriple._pos].count,
                                    grade = wordHistogram[wordTriple._word, wordTriple._pos].grade,
                                    origins = new HashSet<string> { wordTriple._word }
                                });
                        }
                    }
                }
            }

            return hyperHistogram;
        }

        /// <summary>
        /// Logs the whole-presentation histogram, then each slide's histogram, numbering slides
        /// from 1. Running it rebuilds and re-stores the histograms at every level. The
        /// presentation and its slide list must be non-null, because the slide loop reads _pSlides
        /// directly.
        /// </summary>
        public void debugDisplay(Pr_Presentation presentation)
        {
            Log.WriteLine(Log.MsgType.DEBUG, "-----------------------------------------------");

            AnC_KeywordHistogram presHist = keywordHistogram(presentation);
            debugDisplay(presHist, presentation, "ALL PRESENTATION");

            int i = 1;
            foreach (var slide in presentation._pSlides)
            {
                // The slide histograms are rebuilt a second time here, replacing the ones cached
                // during the presentation pass with equal new ones.
                AnC_KeywordHistogram slideHist = keywordHistogram(slide);
                debugDisplay(slideHist, presentation, "SLIDE: " + i);
                i++;
            }

            Log.WriteLine(Log.MsgType.DEBUG, "-----------------------------------------------");
        }

        /// <summary>
        /// Logs the words of one histogram with count and grade, in the order sortedHistogram
        /// returns, followed by its hypernym histogram built from the presentation's lookup maps.
        /// </summary>
        public void debugDisplay(AnC_KeywordHistogram histogram, Pr_Presentation presentation, string message)
        {
            IEnumerable<WordPosVal<WordStat>> hypers = hyperHistogram(histogram, presentation).sortedHistogram();

            Log.WriteLine(Log.MsgType.DEBUG, "-----------------------------------------------");
            Log.WriteLine(Log.MsgType.DEBUG, message);
            Log.WriteLine(Log.MsgType.DEBUG, "WORDS:");
            Log.WriteLine(Log.MsgType.DEBUG, "-----------------------------------------------");

            foreach (var p in histogram.sortedHistogram())
            {
                Log.WriteLine(Log.MsgType.DEBUG, p._word + " Count:" + p._value.count + " Grade:" + p._value.grade);
            }

            Log.WriteLine(Log.MsgType.DEBUG, "");
            Log.WriteLine(Log.MsgType.DEBUG, "HYPERS:");
            foreach (var p in hypers)
            {
                Log.WriteLine(Log.MsgType.DEBUG, p._word + " Count:" + p._value.count + " Grade:" + p._value.grade);
            }

            Log.WriteLine(Log.MsgType.DEBUG, "-----------------------------------------------");
        }
    }
}
