// Stand-in for the Wnlib library (a WordNet reader), which no registry serves. Own code written from
// what N_WordNetHelper/WordNetHelper.cs calls and from the WordNet 3.0 file formats (wndb(5WN),
// morphy(7WN)): it reads index.*, data.* and *.exc in WNCommon.path (Debian's wordnet-base installs
// them in /usr/share/wordnet), follows the search type's pointers (hypernyms) and finds base forms
// through the exception lists and the rules of detachment.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Wnlib
{
    /// <summary>The dictionary folder, and the files read from it (each read once per folder).</summary>
    public static class WNCommon
    {
        public static string path;
        private static readonly Dictionary<string, object> _files = new Dictionary<string, object>();

        private static T Load<T>(string name, Func<string, T> read) where T : class
        {
            string file = Path.Combine((path ?? "").Replace('\\', Path.DirectorySeparatorChar), name);
            lock (_files)
            {
                object o;
                if (!_files.TryGetValue(file, out o))
                    _files[file] = o = read(file);
                return (T)o;
            }
        }

        /// <summary>Lines of an index or exception file by their first field (license lines start with a space).</summary>
        internal static Dictionary<string, string[]> Lines(string name)
        {
            return Load(name, f => File.ReadLines(f).Where(l => l.Length > 0 && l[0] != ' ')
                .Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .GroupBy(t => t[0]).ToDictionary(g => g.Key, g => g.First()));
        }

        /// <summary>The data file line starting at a synset's byte offset.</summary>
        internal static string DataLine(PartOfSpeech pos, long offset)
        {
            byte[] data = Load("data." + pos.name, File.ReadAllBytes);
            int end = Array.IndexOf(data, (byte)'\n', (int)offset);
            return Encoding.UTF8.GetString(data, (int)offset, (end < 0 ? data.Length : end) - (int)offset);
        }
    }

    public class PartOfSpeech
    {
        public readonly string name;
        internal readonly char symbol;
        private static readonly Dictionary<string, PartOfSpeech> _all = new[] {
            new PartOfSpeech("noun", 'n'), new PartOfSpeech("verb", 'v'), new PartOfSpeech("adj", 'a'), new PartOfSpeech("adv", 'r') }
            .ToDictionary(p => p.name);

        private PartOfSpeech(string name, char symbol) { this.name = name; this.symbol = symbol; }

        /// <summary>"noun", "verb", "adj" or "adv"; null for any other name.</summary>
        public static PartOfSpeech of(string name)
        {
            PartOfSpeech p;
            return name != null && _all.TryGetValue(name, out p) ? p : null;
        }

        /// <summary>By a data file's pointer part of speech ('s', a satellite adjective, reads data.adj).</summary>
        internal static PartOfSpeech of(char symbol)
        {
            return _all.Values.First(p => p.symbol == (symbol == 's' ? 'a' : symbol));
        }
    }

    /// <summary>Which pointers a search follows; recursive follows them up to the end of the chain.</summary>
    public class SearchType
    {
        public readonly bool recursive;
        public readonly string name;
        internal readonly string[] pointers;
        private static readonly Dictionary<string, string[]> _pointers = new Dictionary<string, string[]> {
            { "HYPERPTR", new[] { "@", "@i" } }, { "HYPOPTR", new[] { "~", "~i" } }, { "ANTPTR", new[] { "!" } } };

        public SearchType(bool recursive, string name)
        {
            if (!_pointers.TryGetValue(name, out pointers))
                throw new ArgumentException("Unknown WordNet search type: " + name);
            this.recursive = recursive;
            this.name = name;
        }
    }

    public class Lexeme
    {
        public string word;
    }

    public class SynSetList : List<SynSet> { }

    public class SynSet
    {
        public readonly long hereiam;
        public readonly PartOfSpeech pos;
        public readonly List<Lexeme> words = new List<Lexeme>();
        public readonly string defn;
        private readonly List<KeyValuePair<string, string[]>> _pointers = new List<KeyValuePair<string, string[]>>();
        private readonly SearchType _searchType;
        private SynSetList _senses;

        /// <summary>Reads the synset at a data file offset: words, pointers and gloss (wndb(5WN)).</summary>
        internal SynSet(long offset, PartOfSpeech pos, SearchType searchType)
        {
            hereiam = offset;
            this.pos = pos;
            _searchType = searchType;
            string line = WNCommon.DataLine(pos, offset);
            int bar = line.IndexOf('|');
            defn = bar < 0 ? "" : line.Substring(bar + 1).Trim();
            string[] t = (bar < 0 ? line : line.Substring(0, bar)).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int wordCount = Convert.ToInt32(t[3], 16), i = 4;
            for (int w = 0; w < wordCount; w++, i += 2)
            {
                // Adjectives may carry a syntactic marker: "(a)", "(p)", "(ip)".
                int mark = t[i].IndexOf('(');
                words.Add(new Lexeme { word = mark < 0 ? t[i] : t[i].Substring(0, mark) });
            }
            int pointerCount = int.Parse(t[i++]);
            for (int p = 0; p < pointerCount; p++, i += 4)
                _pointers.Add(new KeyValuePair<string, string[]>(t[i], new[] { t[i + 1], t[i + 2] }));
        }

        /// <summary>The synsets the search type's pointers lead to, each with its own when the search is recursive.</summary>
        public SynSetList senses
        {
            get
            {
                if (_senses == null)
                {
                    _senses = new SynSetList();
                    if (_searchType != null)
                        foreach (var p in _pointers.Where(p => _searchType.pointers.Contains(p.Key)))
                            _senses.Add(new SynSet(long.Parse(p.Value[0]), PartOfSpeech.of(p.Value[1][0]),
                                _searchType.recursive ? _searchType : null));
                }
                return _senses;
            }
        }
    }

    public class Search
    {
        public readonly string word;
        public readonly PartOfSpeech pos;
        public readonly SearchType sch;
        /// <summary>The word's synsets in sense order (all for sense number 0, else only that sense).</summary>
        public readonly SynSetList senses = new SynSetList();
        /// <summary>Each base form of the word other than itself (see MorphStr), with the same search on it.</summary>
        public readonly Dictionary<string, Search> morphs = new Dictionary<string, Search>();

        public Search(string word, bool doMorphs, PartOfSpeech pos, SearchType sch, int whichSense)
        {
            this.word = word;
            this.pos = pos;
            this.sch = sch;
            if (pos == null || word == null)
                return;
            string[] offsets = Offsets(Key(word), pos);
            for (int i = 0; i < offsets.Length; i++)
                if (whichSense == 0 || whichSense == i + 1)
                    senses.Add(new SynSet(long.Parse(offsets[i]), pos, sch));
            if (!doMorphs)
                return;
            MorphStr morphStr = new MorphStr(word, pos);
            string morph;
            while ((morph = morphStr.next()) != null)
                if (!morphs.ContainsKey(morph))
                    morphs.Add(morph, new Search(morph, false, pos, sch, whichSense));
        }

        /// <summary>The index file's spelling: lower case, words joined by underscores.</summary>
        internal static string Key(string word)
        {
            return string.Join("_", word.Trim().ToLowerInvariant().Split(new[] { ' ', '_' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>The synset offsets of an index entry: its last synset_cnt fields (wndb(5WN)).</summary>
        internal static string[] Offsets(string key, PartOfSpeech pos)
        {
            string[] t;
            if (!WNCommon.Lines("index." + pos.name).TryGetValue(key, out t))
                return new string[0];
            int count = int.Parse(t[2]);
            return t.Skip(t.Length - count).ToArray();
        }
    }

    /// <summary>
    /// Base forms of a word that WordNet holds in the part of speech (morphy(7WN)): the exception list's
    /// entries if the word is there, else the rules of detachment; a collocation has its verb (first
    /// word) or each of its words reduced. next() gives one per call, then null; never the word itself.
    /// </summary>
    public class MorphStr
    {
        private static readonly Dictionary<string, string[]> _rules = new Dictionary<string, string[]> {
            { "noun", new[] { "s", "", "ses", "s", "xes", "x", "zes", "z", "ches", "ch", "shes", "sh", "men", "man", "ies", "y" } },
            { "verb", new[] { "s", "", "ies", "y", "es", "e", "es", "", "ed", "e", "ed", "", "ing", "e", "ing", "" } },
            { "adj", new[] { "er", "", "est", "", "er", "e", "est", "e" } },
            { "adv", new string[0] } };
        private readonly List<string> _forms = new List<string>();
        private int _next;

        public MorphStr(string word, PartOfSpeech pos)
        {
            if (word == null || pos == null)
                return;
            string key = Search.Key(word);
            string[] parts = key.Split('_');
            IEnumerable<string> found = Bases(key, pos);
            if (!found.Any() && parts.Length > 1)
            {
                if (pos.name == "verb")
                    parts[0] = Bases(parts[0], pos).DefaultIfEmpty(parts[0]).First();
                else
                    parts = parts.Select(p => Bases(p, pos).DefaultIfEmpty(p).First()).ToArray();
                found = new[] { string.Join("_", parts) };
            }
            _forms = found.Where(f => f != key && Search.Offsets(f, pos).Length > 0).Distinct()
                .Select(f => f.Replace('_', ' ')).ToList();
        }

        private static IEnumerable<string> Bases(string key, PartOfSpeech pos)
        {
            string[] exc;
            if (WNCommon.Lines(pos.name + ".exc").TryGetValue(key, out exc))
                return exc.Skip(1);
            string[] r = _rules[pos.name];
            var bases = new List<string>();
            for (int i = 0; i < r.Length; i += 2)
                if (key.EndsWith(r[i]) && key.Length > r[i].Length)
                    bases.Add(key.Substring(0, key.Length - r[i].Length) + r[i + 1]);
            return bases.Where(b => Search.Offsets(b, pos).Length > 0).ToList();
        }

        public string next()
        {
            return _next < _forms.Count ? _forms[_next++] : null;
        }
    }
}
