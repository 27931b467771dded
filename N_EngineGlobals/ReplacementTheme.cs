/*
 * Describes a theme file; _id stays -1 until assigned.
 */
namespace N_EngineGlobals
{
    public class ReplacementTheme
    {
        public string _path = "";
        public string _filename = "";
        public bool _premium = false;
        public int _id = -1;
    }
}
