using System;
using ClientUtilities;

namespace N_WordNetHelper
{
    /// <summary>
    /// Used in keyword suggestion.
    /// </summary>
    public class Keyword
    {
        public String _word;
        public String _pos;
        /// <summary>
        /// Not set by the code that builds keyword suggestions; those fill only the text tag.
        /// </summary>
        public N_HunposHelper.POS _posEnum;
        public int _weight;
    }
}
