using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using ClientUtilities;
using N_EngineGlobals;
namespace N_HunposHelper
{
    public class HunposHelper
    {
        private readonly Process _process;
        public HunposHelper()
        {
            _process = new Process
            {
                StartInfo =
                {
                    Arguments = "english.model",
                    CreateNoWindow = true,
                    Domain = "",
                    ErrorDialog = true,
                    FileName = EngineSettings.HunposDirectory + "hunpos-tag.exe",
                    LoadUserProfile = false,
                    Password = null,
                    RedirectStandardError = true,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    StandardErrorEncoding = null,
                    StandardOutputEncoding = null,
                    UserName = "",
                    UseShellExecute = false,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    WorkingDirectory = EngineSettings.HunposDirectory
                }
            };

            Log.WriteLine("HUNPOS path: " + _process.StartInfo.FileName);
        }
        /// <summary>
        /// Must be called before pos, which writes to the process's redirected standard input.
        /// </summary>
        public void start()
        {
            _process.Start();
            // AutoFlush is needed so each token written by pos reaches the tagger before its
            // output line is read.
            _process.StandardInput.AutoFlush = true;
        }
        public void exit()
        {
            _process.Close();
        }

        /// <summary>
        /// Returns an empty list for null input; otherwise one entry per tagged token, in sentence
        /// order, with the word as hunpos echoes it.
        /// </summary>
        public List<WordPosVal<int>> pos(string paragraph)
        {
            var result = new List<WordPosVal<int>>();
            if (paragraph == null)
                return result;

            var paraWithoutNewlines = paragraph.Replace('\n', ' ');
            // Consecutive spaces give empty strings here; they yield no tokens below because the
            // inner loop never runs for them.
            var words = paraWithoutNewlines.Split(' ');
            for (int i = 0; i < words.Length; i++) //lower case words according to Penn convention
            {
                // Words containing either apostrophe form keep their case.
                if (words[i].IndexOfAny("'’".ToCharArray()) < 0) //only make lowercase if there is no apostrophe
                    words[i] = words[i].ToLower();
            }

            // two problems: the punctuation at various points in a word gets included (I.V.D.V. -> ivdv) or
            // there is a comma at the end of the targeted word, this shouldn't be a problem however because
            // it will probably make it easier on hunpos.
            // this goes through each char in the word, and checks to make sure it's an OK char.
            var wordList = new List<string>();
            foreach (var word in words)
            {
                string newWord = "";
                for (int i = 0; i < word.Length; i++)
                {
                    var ch = word[i];
                    // An apostrophe is kept only when it is second to last, so "beat's" stays one
                    // token while "rock'n'roll" splits into "rock", "'", "n", "'", "roll".
                    if (Char.IsLetterOrDigit(ch) || ((ch == '\'' || ch == '’') && i == (word.Length - 2))) //clean any madeup words like beat's
                        newWord += ch;
                    else
                    {
                        if (newWord != "")
                            wordList.Add(newWord);
                        newWord = "";
                        // Every rejected character becomes its own token, so "I.V.D.V." gives "i",
                        // ".", "v", ".", and so on, and each space-free run of punctuation still
                        // gets tagged.
                        wordList.Add("" + ch);
                    }
                }
                if (newWord != "")
                    wordList.Add(newWord);
            }


            //send the cleaned word list to hunpos to be tagged
            foreach (string w in wordList)
                _process.StandardInput.Write(w + '\n');

            // The empty line marks the end of the sentence for hunpos; without it the tagger waits
            // for more input and ReadLine blocks.
            _process.StandardInput.Write('\n');
            // Hunpos ends a sentence with an empty line, so reading stops after one tagged line
            // per token sent; an empty line read in between extends the loop by one so it is
            // skipped without using up a token's slot.
            for (int i = wordList.Count(), j = 0; j < i; j++) //loop through the tag list
            {
                var line = _process.StandardOutput.ReadLine();
                if (line == "")
                    i++;
                else
                {
                    var chunks = line.Split('\t');
                    // Lines without a tab are dropped, so the result can hold fewer entries than
                    // the token list.
                    if (chunks.Length >= 2)
                    {
                        var pos = translatePOStag(chunks[1]);
                        // Each tagged token counts as one occurrence, so merging these into a
                        // WordPOSDic<int> counts words per class.
                        result.Add(new WordPosVal<int> { _pos = pos, _value = 1, _word = chunks[0] });
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Classes without their own case, including UNKNOWN and IGNORE, all give "unknown".
        /// </summary>
        public static string translateTagPOS(POS pos)
        {
            switch (pos)
            {
                case POS.NOUN:
                    return "noun";
                case POS.VERB:
                    return "verb";
                case POS.ADJECTIVE:
                    return "adj";
                case POS.ADVERB:
                    return "adv";
                case POS.COLLOCATION:
                    return "collocation";
            }
            return "unknown";
        }
        /// <summary>
        /// Accepts both hunpos Penn tags and the plain class names stored in test files; any other
        /// string maps to UNKNOWN.
        /// </summary>
        public static POS translatePOStag(string posStr)
        {
            POS pos;
            switch (posStr)
            {
                #region HUNPOS to POS
                case "NNP":
                case "NNPS":
                case "NN":
                case "NNS":

                    pos = POS.NOUN;
                    break;

                case "VB":
                case "VBD":
                case "VBG":
                case "VBN":
                case "VBP":
                case "VBZ":

                    pos = POS.VERB;
                    break;

                case "JJ":
                case "JJR":
                case "JJS":

                    pos = POS.ADJECTIVE;
                    break;

                case "RB":
                case "RBR":
                case "RBS":
                case "WRB":

                    pos = POS.ADVERB;
                    break;

                case "CC":
                case "CD":
                case "EX":
                case "IN":
                case "POS":
                case "PRP":
                case "PRP$":
                case "RP":
                case "TO":

                    pos = POS.IGNORE;
                    break;

                case "UH":
                    pos = POS.INTERJECTION;
                    break;

                case "FW":
                    pos = POS.FOREIGN;
                    break;

                case "SYM":
                    pos = POS.SYMBOL;
                    break;

                case "DT":
                case "WDT":
                case "PDT":

                    pos = POS.DETERMINER;
                    break;

                case "LS":
                    pos = POS.LIST_ITEM;
                    break;

                case "MD":
                    pos = POS.MODAL;
                    break;

                #endregion

                #region direct conversion
                // these are cases that used by the test files, whatever format they store these words in, just convert it normally.
                case "noun":
                    pos = POS.NOUN;
                    break;
                case "verb":
                    pos = POS.VERB;
                    break;
                case "adjective":
                    pos = POS.ADJECTIVE;
                    break;
                case "adverb":
                    pos = POS.ADVERB;
                    break;
                case "symbol":
                case ".": //hunpos finds these
                    pos = POS.SYMBOL;
                    break;
                case "foreign":
                    pos = POS.FOREIGN;
                    break;
                case "collocation":
                    pos = POS.COLLOCATION;
                    break;
                case "interjection":
                    pos = POS.INTERJECTION;
                    break;
                #endregion

                default:
                    pos = POS.UNKNOWN;
                    break;
            }
            return pos;
        }
        public void freeMemory()
        {
        }

    }
    /// <summary>
    /// Maps a word to its values per class; any word with a space is always stored and looked up
    /// under COLLOCATION, whatever class is passed.
    /// </summary>
    public class WordPOSDic<T>
    {
        public Dictionary<string, Dictionary<POS, T>> _dic;
        public WordPOSDic()
        {
            _dic = new Dictionary<string, Dictionary<POS, T>>();
        }
        //this is insert, it won't work if there is an already entered word:pos
        public void insert(string word, POS pos, T data)
        {
            //if the word has spaces, then it doesn't matter what POS is specified,
            //otherwise it should just be a word.
            var usePOS = word.Contains(" ") ? POS.COLLOCATION : pos;
            if (_dic.ContainsKey(word))
            {
                if (_dic[word].ContainsKey(usePOS))
                {
                    Log.WriteLine(Log.MsgType.Warning, "Inserted word:'" + word + "' with POS:" + pos +
                        " is already in WordPosDic. Skipping problematic word.");
                    return;
                }
                _dic[word].Add(usePOS, data);
            }
            else
            {
                _dic.Add(word, new Dictionary<POS, T>
                {
                    {usePOS, data}
                });
            }
        }

        //returns the value after fetching it
        public T getValue(string word, POS pos)
        {
            var usePOS = word.Contains(" ") ? POS.COLLOCATION : pos;
            if (_dic.ContainsKey(word) && _dic[word].ContainsKey(usePOS))
            {
                return _dic[word][usePOS];
            }

            // Callers that cannot be sure of the key should check containsKey first.
            throw new KeyNotFoundException();
        }

        public bool addOrInsert(string word, POS pos, int value)
        {
            //if the word has spaces, then it doesn't matter what POS is specified,
            //otherwise it should just be a word.
            var usePOS = word.Contains(" ") ? POS.COLLOCATION : pos;

            // Adding values is only supported when T is int; for any other T the cast gives null
            // and nothing changes.
            var asInt = _dic as Dictionary<string, Dictionary<POS, int>>;
            if (asInt == null)
                return false;

            // An existing value is summed, so inserting "run":VERB with 2 and then 3 stores 5.
            if (containsKey(word, usePOS))
                asInt[word][usePOS] += value;
            else if (asInt.ContainsKey(word))
                asInt[word].Add(usePOS, value);
            else
            {
                asInt.Add(word, new Dictionary<POS, int>
                {
                    {usePOS, value}
                });
            }

            return true;
        }
        /// <summary>
        /// Stops at the first entry that fails, so a false result can leave the earlier entries
        /// already merged.
        /// </summary>
        public bool addOrInsert(WordPOSDic<int> addThese)
        {
            var lst = addThese.getList();
            foreach (var addWord in lst)
                if (!addOrInsert(addWord._word, addWord._pos, addWord._value))
                    return false;

            return true;
        }
        public bool addOrInsert(WordPOSDic<float> addThese)
        {
            var lst = addThese.getList();
            // Each float entry calls the float overload, which returns false unless T is float.
            foreach (var addWord in lst)
                if (!addOrInsert(addWord._word, addWord._pos, addWord._value))
                    return false;

            return true;
        }
        public bool addOrInsert(string word, POS pos, float value)
        {
            //if the word has spaces, then it doesn't matter what POS is specified,
            //otherwise it should just be a word.
            var usePOS = word.Contains(" ") ? POS.COLLOCATION : pos;

            // Only succeeds when T is float; for other T nothing changes.
            var asInt = _dic as Dictionary<string, Dictionary<POS, float>>;
            if (asInt == null)
                return false;

            if (containsKey(word, usePOS))
                asInt[word][usePOS] += value;
            else if (asInt.ContainsKey(word))
                asInt[word].Add(usePOS, value);
            else
            {
                asInt.Add(word, new Dictionary<POS, float>
                {
                    {usePOS, value}
                });
            }

            return true;
        }
        public bool containsKey(string word, POS pos)
        {
            var usePOS = word.Contains(" ") ? POS.COLLOCATION : pos;

            if (_dic.ContainsKey(word) && _dic[word].ContainsKey(usePOS))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The class is matched as given, with no COLLOCATION substitution for multi-word keys.
        /// </summary>
        public Dictionary<string, T> getAllWithPOS(POS pos)
        {
            var result = new Dictionary<string, T>();
            foreach (var word in _dic)
            {
                if (word.Value.ContainsKey(pos))
                {
                    result.Add(word.Key, word.Value[pos]);
                }
            }
            return result;
        }

        /// <summary>
        /// One entry per word and class pair, so a word with two classes appears twice.
        /// </summary>
        public List<WordPosVal<T>> getList()
        {
            var result = new List<WordPosVal<T>>();
            foreach (var key in _dic)
            {
                foreach (var posKey in key.Value)
                {
                    result.Add(new WordPosVal<T>
                    {
                        _word = key.Key,
                        _pos = posKey.Key,
                        _value = posKey.Value
                    });
                }
            }
            return result;
        }

        public void freeMem()
        {
            if (_dic != null)
            {
                foreach (var x in _dic.Keys)
                {
                    // Inner dictionaries are cleared first, so any reference held to one becomes
                    // empty too.
                    _dic[x].Clear();
                }
                _dic.Clear();
            }
        }
    }

    public enum POS
    {
        NOUN,		//hunpos: NNP NNPS NN NNS
        VERB,		//hunpos: VB VBD VBG VBN VBP VBZ
        COLLOCATION,
        ADJECTIVE,	//hunpos: JJ JJR JJS
        ADVERB,		//hunpos: RB RBR RBS WRB
        INTERJECTION, //hunpos: UH
        DETERMINER,	//hunpos: DT WDT PDT
        SYMBOL,		//hunpos: SYM
        FOREIGN,	//hunpos: FW
        MODAL,		//hunpos: MD
        LIST_ITEM,	//hunpos: LS
        UNKNOWN,

        //Hunpos to pos cases exist that are unused, and words tagged with these will be dropped
        // CC, CD, EX, IN, POS, PRP, PRP$, RP, TO
        IGNORE,

        // The analyzer's names; it keeps multi-word terms under Adjective, read as collocations.
        Noun = NOUN, Verb = VERB, Adjective = COLLOCATION,

        // The designer's class for its special keywords ([title picture], ...).
        SLIDE_TITLE_POS
    }

    public class WordPosVal<T>
    {
        public string _word;
        public POS _pos;
        public T _value;
    }
}
