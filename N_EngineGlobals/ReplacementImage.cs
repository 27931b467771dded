/*
 * Describes one candidate image file, its source and a premium flag.
 */
namespace N_EngineGlobals
{
    public class ReplacementImage
    {
        public string _filename  = "";
        public bool _premium = false;
        public bool _fromDisk = false;
        public string _imageProvider = "";
    }
}
