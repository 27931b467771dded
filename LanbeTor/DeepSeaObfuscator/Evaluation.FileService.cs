using System;

namespace DeepSeaObfuscator
{
    /// <summary>
    /// Holds a warning text; the internal constructor allows use only inside this assembly.
    /// </summary>
    sealed class Evaluation : System.Attribute
    {
        internal readonly String Warning;
        internal Evaluation(String warning)
        {
            this.Warning = warning;
        }
    }
}
