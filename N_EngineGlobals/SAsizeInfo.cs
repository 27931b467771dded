/*
 * Holds a SmartArt bullet count and text and picture sizes, each defaulting to -1.
 */
namespace N_EngineGlobals
{
    public class SAsizeInfo
    {
        public int _numBullets = -1;
        public float _textWidth = -1;
        public float _textHeight = -1;
        public float _picWidth = -1;
        public float _picHeight = -1;
    }
}
