using System;

namespace N_Presentation
{
    /// <summary>
    /// The run class has a special "SymbolFont" subclass
    /// OfficeFileAgent.GetRuns basically gets a very general Run object, when
    /// encounter a symbol font, it searches the remainder of that run to find the
    /// longest contiguous chars of the same font and returns them as a single Run object:
    /// Pr_SymbolFont class is used by Pr_Run only
    /// </summary>
    public class Pr_SymbolFont
    {
        public string _typeFace;
        /// <summary>
        /// Nullable so an unknown pitch family or charset can be told apart from zero.
        /// </summary>
        public Nullable<int> _pitchFamily;
        public Nullable<int> _charset;
        public string _runText;
    }
}
