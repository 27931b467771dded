/*
 * Holds text formatting settings (size, underline style, language, italic, bold) as public mutable
 * fields, starts them at defaults, and prints them as one line.
 */
namespace N_SmartArtLib
{
    public enum Underline
    {
        SNG = 0,
        DBL,
        THICK_THIN,
        THIN_THICK,
        TRI,
        /// <summary>
        /// NONE comes last, so it takes the value 5.
        /// </summary>
        NONE
    }


    public class TextParams
    {
        /// <summary>
        /// The constructor starts this at -1 rather than any real size.
        /// </summary>
        public float _size;
        public Underline _underline;
        public string _language;
        public bool _italic;
        public bool _bold;

        public TextParams()
        {
            //set default value
            this._size = -1;
            this._underline = Underline.NONE;
            this._language = null;
            this._italic = false;
            this._bold = false;
        }

        public override string ToString()
        {
            // A null language adds nothing after "Language:".
            return "Language:" + this._language + ", " +
                "Size:" + this._size + ", " +
                "Italic:" + this._italic + ", " +
                "Bold:" + this._bold + ", " +
                "Underline:" + this._underline;
        }
    }


}
