using N_EngineGlobals;

using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace N_Presentation
{
    public class Pr_Picture : Pr_SlideObject
    {
        /// <summary>
        /// filename in which the picture is saved
        /// </summary>
        public string _filename;

        /// <summary>
        /// original width of the picture
        /// </summary>
        public int _origWidth;

        /// <summary>
        /// original height of the picture
        /// </summary>
        public int _origHeight;

        // Cropping information
        public float _cropLeft;
        /// <summary>
        /// Crop values are stored as given, with no range check; setCrop takes them in the order
        /// left, top, right, bottom.
        /// </summary>
        public float _cropTop;
        public float _cropBottom;
        public float _cropRight;

        /// <summary>
        /// used when we want to insert a new picture not related to the presentation
        /// the picture will be saved as a file and the new picture object will be added
        /// to the Pr_Slide object (_additionalShapes list).
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="top"></param>
        /// <param name="left"></param>
        public Pr_Picture(string filename, float top, float left)
            : base(ObjectType.PICTURE, 0, top, left, 0, 0)
        {
            _filename = filename;
        }

        /// <summary>
        /// Id 0 marks a picture that has no source shape in the presentation.
        /// </summary>
        public Pr_Picture(string filename, float top, float left, float width, float height)
            : base(ObjectType.PICTURE, 0, top, left, width, height)
        {
            _filename = filename;
        }

        /// <summary>
        /// A picture taken from an existing shape has no file yet, so _filename stays null.
        /// </summary>
        public Pr_Picture(int id, float top, float left, float width, float height)
            : base(ObjectType.PICTURE, id, top, left, width, height)
        {
            _filename = null;
        }

        /// <summary>
        /// Same as the id constructor, but also records the special type of the picture.
        /// </summary>
        public Pr_Picture(int id, float top, float left, float width, float height, SpecialType specialType)
            : base(ObjectType.PICTURE, id, top, left, width, height)
        {
            _filename = null;
            _specialType = specialType;
        }

        /// <summary>
        /// Change the ID
        /// </summary>
        /// <param name="id"></param>
        public void SetID(int id)
        {
            ID = id;
        }

        /// <summary>
        /// set the size of the picture
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void setSize(float left, float top, float width, float height)
        {
            Left = left;
            Width = width;
            Height = height;
            Top = top;
        }

        /// <summary>
        /// set the original size of the picture
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void setOrigSize(int width, int height)
        {
            _origWidth = width;
            _origHeight = height;
        }

        /// <summary>
        /// set the cropping size of the picture
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="right"></param>
        /// <param name="bottom"></param>
        public void setCrop(float left, float top, float right, float bottom)
        {
            _cropLeft = left;
            _cropTop = top;
            _cropRight = right;
            _cropBottom = bottom;
        }
    }
}
