/*
 * Runs a staged text analysis over a presentation. A HunposHelper tags every paragraph with parts
 * of speech, and keyword collocations are picked out against the database keyword set and
 * WordNetHelper. WordNetHelper hypernyms and lemmas are then gathered into presentation-wide maps,
 * which drive per-text-box hypernym groups, the keyword totals of titles, center titles and
 * subtitles, and finally the Statister histograms. Each stage reads what the previous one wrote
 * into the _analysisInfo of paragraphs, objects and the presentation, so the order in analyze must
 * be kept. Between stages the shared ExtraGlobals._stopEnhance flag is polled, and when it is set
 * the presentation-level result is dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using N_Presentation;
using N_Analysis;
using N_HunposHelper;
using N_ExtraGlobals;
using N_WordNetHelper;
using N_EngineGlobals;
using ClientUtilities;
using N_Database;

namespace N_Analyzer
{
    public class Analyzer
    {
        /// <summary>
        /// Source of _uniqueKeywords, the exact-match keyword set that getCollocations3 checks
        /// before any WordNetHelper lookup.
        /// </summary>
        readonly Database _database;
        /// <summary>
        /// Created and started anew by each analyze call and exited in its finally block. It is
        /// kept afterwards only so freeMemory can reach it, and it is null before the first
        /// analyze.
        /// </summary>
        HunposHelper _hunpos;

        public Analyzer(Database database)
        {
            _database = database;
            WordNetHelper.cleanMemory();
        }

        /// <summary>
        /// Analyzes a presentation containing format and text informations and provides it with some analysis informations.
        /// Key step in the process of presenter-advice.
        /// </summary>
        public void analyze(Pr_Presentation presentation)
        {
            // A fresh helper is started on every call. The try block opens right after it so that
            // exit runs on every path out, including the early returns on _stopEnhance and any
            // exception.
            _hunpos = new HunposHelper();
            _hunpos.start();
            try
            {
       
            // false keeps title, center title and subtitle paragraphs as well as text boxes, so
            // every paragraph gets POS data and keywords. Only the hypernym grouping later narrows
            // to text boxes.
            var paragraphs = getParagraphs(presentation, false);

            // Must come first: it creates each paragraph's An_Paragraph, replacing any earlier
            // one, and fills the _pos list that computeKeywords3 reads.
            computeAllPOS(paragraphs);
            // Cancellation only clears presentation._analysisInfo; paragraph and object info
            // written by stages that already ran stays in place.
            if (ExtraGlobals._stopEnhance)
            {
                resetAnalysisInfo(presentation);
                return;
            }

            // Reads the _pos lists filled above and writes _keywords into the same An_Paragraph
            // objects, which getAllHypernyms and the title stages read next.
            computeKeywords3(paragraphs);
            if (ExtraGlobals._stopEnhance)
            {
                resetAnalysisInfo(presentation);
                return;
            }

            Dictionary<string, HashSet<string>> allHypernymsNouns;
            Dictionary<string, HashSet<string>> allHypernymsVerbs;
            Dictionary<string, HashSet<string>> allHypernymGroupsNouns;
            Dictionary<string, HashSet<string>> allHypernymGroupsVerbs;
            WordPOSDic<string> lemmas;
            // Reads the keywords from computeKeywords3 and records each keyword's lemma back into
            // the paragraph keywords through addLemma. It returns word-to-hypernym maps in which
            // keyword and lemma keys share the same sets.
            getAllHypernyms(paragraphs, out allHypernymsNouns, out allHypernymGroupsNouns, out allHypernymsVerbs, out allHypernymGroupsVerbs, out lemmas);
            presentation._analysisInfo = new An_Presentation()
            {
                _dbHypernymMapNouns = allHypernymsNouns,
                _groupHypernymMapNouns = allHypernymGroupsNouns,
                _dbHypernymMapVerbs = allHypernymsVerbs,
                _groupHypernymMapVerbs = allHypernymGroupsVerbs,
                _lemmaMap = lemmas
            };

            // Uses the group maps, not the db maps, so text box hypernym groups are built from
            // groupHypernyms only; the db maps are just stored on the presentation.
            computeAllHypernymGroups(presentation, presentation._analysisInfo._groupHypernymMapNouns, presentation._analysisInfo._groupHypernymMapVerbs);
            if (ExtraGlobals._stopEnhance)
            {
                resetAnalysisInfo(presentation);
                return;
            }

            // The title, center title and subtitle stages need only paragraph keywords. Because
            // getParagraphs(false) covered those objects, their paragraphs already hold _keywords.
            addTitleInformation(presentation);
            if (ExtraGlobals._stopEnhance)
            {
                resetAnalysisInfo(presentation);
                return;
            }

            addCenterTitleInformation(presentation);
            if (ExtraGlobals._stopEnhance)
            {
                resetAnalysisInfo(presentation);
                return;
            }

            addSubtitleInformation(presentation);
            if (ExtraGlobals._stopEnhance)
            {
                resetAnalysisInfo(presentation);
                return;
            }

            addSlideInformation(presentation);
            if (ExtraGlobals._stopEnhance)
            {
                resetAnalysisInfo(presentation);
                return;
            }

            // The presentation keyword histogram is computed first because the presentation
            // hyperHistogram is derived from it.
            Statister statister = new Statister();
            presentation._analysisInfo._keywordHistogram = statister.keywordHistogram(presentation);
            if (ExtraGlobals._stopEnhance)
            {
                resetAnalysisInfo(presentation);
                return;
            }

            presentation._analysisInfo._hyperHistogram = Statister.hyperHistogram(presentation._analysisInfo._keywordHistogram, presentation);
            if (ExtraGlobals._stopEnhance)
            {
                resetAnalysisInfo(presentation);
                return;
            }

            // Per-slide hypernym histograms reuse the presentation's maps through the presentation
            // argument; no cancellation check follows this last step.
            foreach (var slide in presentation._pSlides)
                slide._analysisInfo._hyperHistogram = Statister.hyperHistogram(slide._analysisInfo._keywordHistogram, presentation);
            }
            finally
            {
                _hunpos.exit();
            }
        }

        /// <summary>
        /// Only the presentation-level result is removed, so a cancelled run shows as
        /// presentation._analysisInfo being null.
        /// </summary>
        private void resetAnalysisInfo(Pr_Presentation presentation)
        {
            presentation._analysisInfo = null;
        }

        /// <summary>
        /// Tags the paragraphs in list order. A cancellation stops before the next paragraph,
        /// leaving the remaining ones with whatever info they had.
        /// </summary>
        private void computeAllPOS(List<Pr_Paragraph> paragraphs)
        {
            foreach (Pr_Paragraph paragraph in paragraphs)
            {
                if (ExtraGlobals._stopEnhance)
                {
                    return;
                }

                paragraph._analysisInfo = new An_Paragraph()
                {
                    _pos = _hunpos.pos(paragraph.getText())
                };
            }
        }

        /// <summary>
        /// Flattens paragraphs across all slides in slide order, then object order. With
        /// hypernymable true, title, center title and subtitle objects are skipped and the flag is
        /// passed on to Pr_Text.getParagraphs; objects of any other type contribute nothing.
        /// </summary>
        private static List<Pr_Paragraph> getParagraphs(Pr_Presentation presentation, bool hypernymable)
        {
            List<Pr_Paragraph> paragraphs = new List<Pr_Paragraph>();
            Pr_Text text;
            foreach (var slide in presentation._pSlides)
            {
                foreach (var obj in slide._pObjects)
                {
                    // Reset per object so that a type matching none of the four checks leaves text
                    // null and is skipped.
                    text = null;
                    if (obj._type == ObjectType.TITLE)
                    {
                        if (hypernymable)
                        {
                            continue;
                        }

                        text = ((Pr_Title)obj).Text;
                    }
                    if (obj._type == ObjectType.CENTERTITLE)
                    {
                        if (hypernymable)
                        {
                            continue;
                        }

                        text = ((Pr_CenterTitle)obj).Text;
                    }
                    if (obj._type == ObjectType.SUBTITLE)
                    {
                        if (hypernymable)
                        {
                            continue;
                        }

                        text = ((Pr_Subtitle)obj).Text;
                    }
                    if (obj._type == ObjectType.TEXT_BOX)
                        text = ((Pr_TextBox)obj)._text;

                    if (text != null)
                    {
                        paragraphs.AddRange(text.getParagraphs(hypernymable));
                    }
                }
            }
            return paragraphs;
        }

        /// <summary>
        /// Builds the keyword dictionary for each paragraph from its POS list; a paragraph without
        /// _pos gets an empty dictionary.
        /// </summary>
        private void computeKeywords3(IList<Pr_Paragraph> paragraphs)
        {
            foreach (Pr_Paragraph paragraph in paragraphs)
            {
                if (ExtraGlobals._stopEnhance)
                {
                    return;
                }

                WordPOSDic<int> collocs;
                getCollocations3(paragraph, out collocs);

                paragraph._analysisInfo._keywords = new AnC_Keywords()
                {
                    _keywords = collocs
                };
            }
        }

        /// <summary>
        /// Greedy longest-first matching: span lengths run from the whole token list down to one
        /// word, and each window start j is tried in order. helper records token positions already
        /// claimed by an accepted keyword, so a shorter span can never reuse them. For tokens New,
        /// York, City, if "new york city" is accepted at length 3, positions 0 to 2 are claimed and
        /// "york" alone is never tried.
        /// </summary>
        private void getCollocations3(Pr_Paragraph paragraph, out WordPOSDic<int> collocs)
        {
            collocs = new WordPOSDic<int>();
            // Maps each claimed token position to its word; only the keys are ever read.
            Dictionary<int, string> helper = new Dictionary<int, string>();

            // Returning the empty dictionary when POS data is missing still gives the paragraph a
            // usable _keywords value.
            if (paragraph == null || paragraph._analysisInfo == null || paragraph._analysisInfo._pos == null)
                return;

            // iterate over number of elements in collocation
            for (int nbWords = paragraph._analysisInfo._pos.Count; nbWords >= 1; nbWords--)
            {
                // iterate over current sentence
                for (int j = 0; j < paragraph._analysisInfo._pos.Count - nbWords + 1; j++)
                {
                    // Set when the window holds a null or empty token, a token not starting with a
                    // letter, or an already claimed position. Such a window is skipped whole, so a
                    // punctuation token breaks any span that would cross it.
                    bool wordUsed = false;

                    for (int k = j; k < j + nbWords; k++)
                    {
                        if (k >= paragraph._analysisInfo._pos.Count || paragraph._analysisInfo._pos[k]._word == null)
                        {
                            wordUsed = true;
                            break;
                        }

                        if (helper.ContainsKey(k) || 
                            paragraph._analysisInfo._pos[k]._word.Length == 0 || 
                            !char.IsLetter(paragraph._analysisInfo._pos[k]._word[0]))
                        {
                            wordUsed = true;
                            break;
                        }
                    }

                    if (!wordUsed)
                    {
                        string readWord = "";
                        string foundWord = null;

                        if (nbWords == 1)
                        {
                            readWord = paragraph._analysisInfo._pos[j]._word;
                        }
                        else
                        {
                            // Joins the tokens with single spaces; the leading space from the
                            // first append is removed below.
                            for (int k = j; k < j + nbWords; k++)
                            {
                                readWord += " " + paragraph._analysisInfo._pos[k]._word;
                            }

                            if (readWord.StartsWith(" "))
                                readWord = readWord.Substring(1);
                        }

                        if (readWord != null)
                        {
                            readWord = readWord.ToLower();

                            // A trailing possessive is stripped after lowering, with either a
                            // straight or a curly apostrophe, so "company's" becomes "company".
                            if (readWord.EndsWith("'s") || readWord.EndsWith("’s"))
                                readWord = readWord.Substring(0, readWord.Length - 2);
                        }

                        // An exact database match wins and bypasses the POS condition below.
                        if (_database._uniqueKeywords.Contains(readWord))
                        {
                            foundWord = readWord;
                        }

                        // Marks a span that reads as several pieces. Split on space, hyphen,
                        // period and both apostrophes, it needs more than one piece and either a
                        // last piece longer than one character or a space. "e-mail" gives e and
                        // mail, so it is forced; "u.s" gives u and s with no space, so it is not.
                        bool multiWordForced = false;
                        string[] multiWords = readWord.Split(' ', '-', '\'', '.', '’');
                        if (multiWords.Length > 1)
                        {
                            if (multiWords[multiWords.Length - 1].Length > 1 || readWord.Contains(" "))
                                multiWordForced = true;
                        }

                        if (foundWord == null)
                        {
                            if (multiWordForced || paragraph._analysisInfo._pos[j]._pos == POS.Noun || paragraph._analysisInfo._pos[j]._pos == POS.Verb)
                            {
                                // Forced spans are looked up and stored under POS.Adjective, which
                                // the rest of this class treats as the collocation marker.
                                // Otherwise the first token's POS, Noun or Verb here, is used.
                                POS catchPOS = multiWordForced ? POS.Adjective : paragraph._analysisInfo._pos[j]._pos;
                                foundWord = WordNetHelper.wordExists(readWord, catchPOS);
                                if (foundWord != null)
                                {
                                    foundWord = foundWord.ToLower();
                                }
                            }
                        }

                        if (foundWord != null)
                        {
                            // Claims every position in the span, so later, shorter windows skip
                            // them.
                            for (int k = j; k < j + nbWords; k++)
                            {
                                if (!helper.ContainsKey(k))
                                {
                                    helper.Add(k, paragraph._analysisInfo._pos[k]._word);
                                }
                            }

                            // Underscores in a WordNetHelper result become spaces, so the stored
                            // form matches the space-joined text.
                            foundWord = foundWord.Replace('_', ' ');

                            bool foundIdenticalCollocation = false;
                            POS foundPOS = multiWordForced ? POS.Adjective : paragraph._analysisInfo._pos[j]._pos;
                            // An identical word and POS means the keyword was found again in this
                            // paragraph. Its existing entry is passed 1 through addOrInsert
                            // instead of a second entry being created.
                            foreach (var wpv in collocs.getList())
                            {
                                if (wpv._word == foundWord && wpv._pos == foundPOS)
                                {
                                    collocs.addOrInsert(wpv._word, wpv._pos, 1);
                                    foundIdenticalCollocation = true;
                                    break;
                                }
                            }

                            if (!foundIdenticalCollocation)
                            {
                                collocs.insert(foundWord.ToLower(), foundPOS, 1);
                            }
                        }

                        if (foundWord != null && foundWord != foundWord.ToLower())
                            Log.WriteLine(Log.MsgType.WARN, "FoundWord '" + foundWord + "' should be low");
                    }
                }
            }
        }

        private void addSlideInformation(Pr_Presentation presentation)
        {
        }

        /// <summary>
        /// Gives every title an An_Title whose keywords are its paragraphs' keyword dictionaries
        /// combined through AnC_Keywords.add. Those paragraphs already have _analysisInfo because
        /// getParagraphs(false) included titles.
        /// </summary>
        private void addTitleInformation(Pr_Presentation presentation)
        {
            foreach (var slide in presentation._pSlides)
            {
                foreach (var obj in slide._pObjects)
                {
                    if (obj._type == ObjectType.TITLE)
                    {
                        AnC_Keywords allKeywords = new AnC_Keywords();
                        Pr_Title title = (Pr_Title)obj;
                        foreach (var paragraph in title.Text.getParagraphs(false))
                        {
                            allKeywords.add(paragraph._analysisInfo._keywords);
                        }
                        title._analysisInfo = new An_Title()
                        {
                            _keywords = allKeywords
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Same aggregation as addTitleInformation, applied to center titles and stored as
        /// An_CenterTitle.
        /// </summary>
        private void addCenterTitleInformation(Pr_Presentation presentation)
        {
            foreach (var slide in presentation._pSlides)
            {
                foreach (var obj in slide._pObjects)
                {
                    if (obj._type == ObjectType.CENTERTITLE)
                    {
                        AnC_Keywords allKeywords = new AnC_Keywords();
                        Pr_CenterTitle title = (Pr_CenterTitle)obj;
                        foreach (var paragraph in title.Text.getParagraphs(false))
                        {
                            allKeywords.add(paragraph._analysisInfo._keywords);
                        }
                        title._analysisInfo = new An_CenterTitle()
                        {
                            _keywords = allKeywords
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Same aggregation for subtitles, except that a subtitle with null Text is skipped and
        /// keeps its previous _analysisInfo.
        /// </summary>
        private void addSubtitleInformation(Pr_Presentation presentation)
        {
            foreach (var slide in presentation._pSlides)
            {
                foreach (var obj in slide._pObjects)
                {
                    if (obj._type == ObjectType.SUBTITLE)
                    {
                        AnC_Keywords allKeywords = new AnC_Keywords();
                        Pr_Subtitle title = (Pr_Subtitle)obj;
                        if (title.Text != null)
                        {
                            foreach (var paragraph in title.Text.getParagraphs(false))
                            {
                                allKeywords.add(paragraph._analysisInfo._keywords);
                            }
                            title._analysisInfo = new An_Subtitle()
                            {
                                _keywords = allKeywords
                            };
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each text box, builds noun and verb hypernym groups from its hypernymable paragraphs
        /// and stores them as an An_Text on the box's text; other object types are not touched. The
        /// cancellation check runs once per slide.
        /// </summary>
        private void computeAllHypernymGroups(Pr_Presentation presentation, Dictionary<string, HashSet<string>> allHypernymsNouns, Dictionary<string, HashSet<string>> allHypernymsVerbs)
        {
            foreach(var slide in presentation._pSlides)
            {
                if (ExtraGlobals._stopEnhance)
                {
                    return;
                }

                foreach (var slideObject in slide._pObjects)
                {
                    if (slideObject._type == ObjectType.TEXT_BOX)
                    {
                        An_Text anText = new An_Text()
                        {
                            _hyperGroupsNouns = getParagraphHypernymGroups(((Pr_TextBox)slideObject)._text.getParagraphs(true), allHypernymsNouns, POS.Noun),
                            _hyperGroupsVerbs = getParagraphHypernymGroups(((Pr_TextBox)slideObject)._text.getParagraphs(true), allHypernymsVerbs, POS.Verb)
                        };

                        ((Pr_TextBox)slideObject)._text._analysisInfo = anText;
                    }
                }
            }
        }

        /// <summary>
        /// Noun and Adjective keywords are looked up as nouns, and Verb and Adjective keywords as
        /// verbs, so a collocation gets both lookups. lemmas caches word and POS to lemma, so a
        /// word with hypernyms is sent to WordNetHelper once per POS. Both the word and its lemma
        /// become map keys pointing at the same HashSet objects, and each accepted keyword's count
        /// is recorded on the paragraph under its lemma.
        /// </summary>
        private void getAllHypernyms(List<Pr_Paragraph> allParagraphs, out Dictionary<string, HashSet<string>> dbHypernymsNouns, out Dictionary<string, HashSet<string>> groupHypernymsNouns, out Dictionary<string, HashSet<string>> dbHypernymsVerbs, out Dictionary<string, HashSet<string>> groupHypernymsVerbs, out WordPOSDic<string> lemmas)
        {
            dbHypernymsNouns = new Dictionary<string, HashSet<string>>();
            groupHypernymsNouns = new Dictionary<string, HashSet<string>>();
            dbHypernymsVerbs = new Dictionary<string, HashSet<string>>();
            groupHypernymsVerbs = new Dictionary<string, HashSet<string>>();
            lemmas = new WordPOSDic<string>();
            foreach (Pr_Paragraph paragraph in allParagraphs)
            {
                List<WordPosVal<int>> list = paragraph._analysisInfo._keywords._keywords.getList();
                var listNouns = list.FindAll((p) => { return p._pos == POS.Adjective || p._pos == POS.Noun; } );
                foreach (WordPosVal<int> key in listNouns)
                {
                    string keyl = key._word.ToLower();

                    if (!lemmas.containsKey(keyl, POS.Noun))
                    {
                        string lemma;
                        HashSet<string> dbHypernyms;
                        HashSet<string> groupHypernyms;
                        WordNetHelper.getHypers(keyl, POS.Noun, out lemma, out dbHypernyms, out groupHypernyms);
                        // Lemmas use spaces like the keywords do, so a lemma returned as ice_cream
                        // matches the keyword form "ice cream".
                        lemma = lemma.Replace('_', ' ');

                        // A word with no hypernyms of either kind is neither cached nor given a
                        // lemma. It is therefore looked up again on every later occurrence and
                        // takes no part in hypernym groups.
                        if (dbHypernyms.Count == 0 && groupHypernyms.Count == 0)
                            continue;

                        dbHypernymsNouns.Add(keyl, dbHypernyms);
                        groupHypernymsNouns.Add(keyl, groupHypernyms);

                        // The lemma key may already exist from another form, and then the first
                        // form's sets stay. For "dogs" with lemma "dog", both keys end up mapped
                        // to the same sets, and a later "dog" is found in lemmas and skipped.
                        if (!dbHypernymsNouns.ContainsKey(lemma))
                        {
                            dbHypernymsNouns.Add(lemma, dbHypernyms);
                            groupHypernymsNouns.Add(lemma, groupHypernyms);
                        }

                        lemmas.insert(keyl, POS.Noun, lemma);
                        if (!lemmas.containsKey(lemma, POS.Noun))
                        {
                            lemmas.insert(lemma, POS.Noun, lemma);
                        }
                    }

                    // Records the keyword's count key._value under its lemma in the paragraph's
                    // _lemmas, which getParagraphHypers and getParagraphHypernymGroups read.
                    paragraph._analysisInfo._keywords.addLemma(lemmas.getValue(keyl, POS.Noun), POS.Noun, key._value);
                }

                // Same procedure for verbs; Adjective keywords pass through here as well.
                var listVerbs = list.FindAll((p) => { return p._pos == POS.Adjective || p._pos == POS.Verb; });
                foreach (WordPosVal<int> key in listVerbs)
                {
                    string keyl = key._word.ToLower();

                    if (!lemmas.containsKey(keyl, POS.Verb))
                    {
                        string lemma;
                        HashSet<string> dbHypernyms;
                        HashSet<string> groupHypernyms;
                        WordNetHelper.getHypers(keyl, POS.Verb, out lemma, out dbHypernyms, out groupHypernyms);
                        lemma = lemma.Replace('_', ' ');

                        if (dbHypernyms.Count == 0 && groupHypernyms.Count == 0)
                            continue;

                        dbHypernymsVerbs.Add(keyl, dbHypernyms);
                        groupHypernymsVerbs.Add(keyl, groupHypernyms);

                        if (!dbHypernymsVerbs.ContainsKey(lemma))
                        {
                            dbHypernymsVerbs.Add(lemma, dbHypernyms);
                            groupHypernymsVerbs.Add(lemma, groupHypernyms);
                        }

                        lemmas.insert(keyl, POS.Verb, lemma);
                        if (!lemmas.containsKey(lemma, POS.Verb))
                        {
                            lemmas.insert(lemma, POS.Verb, lemma);
                        }
                    }

                    paragraph._analysisInfo._keywords.addLemma(lemmas.getValue(keyl, POS.Verb), POS.Verb, key._value);
                }
            }
        }

        /// <summary>
        /// Returns the union of the hypernyms of all paragraph lemmas with the requested POS and of
        /// all Adjective (collocation) lemmas. Lemmas without an entry in allHypernyms add nothing.
        /// </summary>
        private HashSet<string> getParagraphHypers(Pr_Paragraph paragraph, Dictionary<string, HashSet<string>> allHypernyms, POS pos)
        {
            HashSet<string> paragrahHypernyms = new HashSet<string>();

            Dictionary<string, int> allWords = paragraph._analysisInfo._keywords._lemmas.getAllWithPOS(pos);
            Dictionary<string, int> allWordsCollocation = paragraph._analysisInfo._keywords._lemmas.getAllWithPOS(POS.Adjective);

            foreach (var word in allWords)
            {
                string s = "";
                if (allHypernyms.ContainsKey(word.Key))
                {
                    HashSet<string> helperLemmas = allHypernyms[word.Key];
                    foreach (string l in helperLemmas)
                    {
                        if (!paragrahHypernyms.Contains(l))
                        {
                            s += l + ", ";
                            paragrahHypernyms.Add(l);
                        }
                    }
                }
            }

            foreach (var word in allWordsCollocation)
            {
                string s = "";
                if (allHypernyms.ContainsKey(word.Key))
                {
                    HashSet<string> helperLemmas = allHypernyms[word.Key];
                    foreach (string l in helperLemmas)
                    {
                        if (!paragrahHypernyms.Contains(l))
                        {
                            s += l + ", ";
                            paragrahHypernyms.Add(l);
                        }
                    }

                    if (s != "")
                        Log.WriteLine("HYPERS for " + word + "[COLLOC](" + pos + "): " + s);
                }
            }
            
            return paragrahHypernyms;
        }

        /// <summary>
        /// A hypernym becomes a group only if every paragraph of the text box has at least one
        /// lemma under it: the first paragraph's set is intersected with each following one. For
        /// each surviving hypernym, each paragraph contributes the list of its lemmas that carry
        /// it, in paragraph order. Bullets "apple" and "pear" sharing "fruit" give one group fruit
        /// with hyponyms [[apple],[pear]]. An empty paragraph list yields an empty group set.
        /// </summary>
        private AnC_Hypergroups getParagraphHypernymGroups(List<Pr_Paragraph> paragraphs, Dictionary<string, HashSet<string>> allHypernyms, POS pos)
        {
            AnC_Hypergroups hyperGroups = new AnC_Hypergroups();
            if (paragraphs.Count < 1)
                return hyperGroups;

            HashSet<string> paragraphHypers = getParagraphHypers(paragraphs[0], allHypernyms, pos);
            for (int j = 1; j < paragraphs.Count; j++)
            {
                paragraphHypers.IntersectWith(getParagraphHypers(paragraphs[j], allHypernyms, pos));
            }

            foreach (string key in paragraphHypers)
            {
                List<List<string>> hyponymss = new List<List<string>>();
                foreach (Pr_Paragraph paragraph in paragraphs)
                {
                    List<string> hyponyms = new List<string>();
                    Dictionary<string, int> allWords = paragraph._analysisInfo._keywords._lemmas.getAllWithPOS(pos);
                    Dictionary<string, int> allWordsCollocation = paragraph._analysisInfo._keywords._lemmas.getAllWithPOS(POS.Adjective);

                    foreach (var word in allWords)
                    {
                        // A lemma missing from allHypernyms raises KeyNotFoundException here, and
                        // the empty catch leaves that lemma out.
                        try
                        {
                            if (allHypernyms[word.Key].Contains(key))
                            {
                                hyponyms.Add(word.Key);
                            }
                        }
                        catch (Exception) { }
                    }

                    foreach (var word in allWordsCollocation)
                    {
                        if (allHypernyms.ContainsKey(word.Key) && allHypernyms[word.Key].Contains(key))
                        {
                            hyponyms.Add(word.Key);
                        }
                    }

                    hyponymss.Add(hyponyms);
                }

                // Each group starts with a single hypernym; mergeHypergroups may append more.
                List<string> orderedHypernym = new List<string>() { key };
                AnC_Hypergroup hyperGroup = new AnC_Hypergroup(orderedHypernym, hyponymss, pos);

                hyperGroups._hyperGroups.Add(hyperGroup);
            }

            mergeHypergroups(hyperGroups);

            return hyperGroups;
        }


        /// <summary>
        /// Groups with identical hyponym lists, in identical paragraph order, are merged: the later
        /// group's hypernyms are appended to the first such group and the later group is removed.
        /// Lists are keyed as a string with '~' after each word and '|' after each paragraph, so
        /// [[apple],[pear]] becomes "apple~|pear~|". Groups "fruit" and "produce" with that pattern
        /// become one group with hypernyms fruit and produce.
        /// </summary>
        private void mergeHypergroups(AnC_Hypergroups hyperGroups)
        {
            List<int> listUsed = new List<int>();
            Dictionary<string, int> seenLemmasList = new Dictionary<string, int>();

            for(int i = 0; i < hyperGroups._hyperGroups.Count; i++)
            {
                AnC_Hypergroup source = hyperGroups._hyperGroups[i];
                string pattern = "";

                foreach (List<string> line in source._hyponyms)
                {
                    foreach (string s in line)
                    {
                        pattern += s + "~";
                    }
                    pattern += "|";
                }

                if (seenLemmasList.ContainsKey(pattern))
                {
                    hyperGroups._hyperGroups[seenLemmasList[pattern]]._hypernyms.AddRange(source._hypernyms);
                    listUsed.Add(i);
                }
                else
                {
                    seenLemmasList.Add(pattern, i);
                }
            }

            // listUsed is ascending because i only grows, so removing from the end keeps the
            // earlier indices valid.
            for (int m = listUsed.Count - 1; m >= 0; m--)
            {
                int j = listUsed[m];
                hyperGroups._hyperGroups.RemoveAt(j);
            }
        }

        /// <summary>
        /// Does nothing before the first analyze. Afterwards it reaches the helper left from the
        /// latest call, whose exit has already run.
        /// </summary>
        public void freeMemory()
        {
            if (_hunpos != null)
            {
                _hunpos.freeMemory();
            }
        }
    }
}
