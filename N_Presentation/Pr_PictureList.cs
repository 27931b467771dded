using System.Collections.Generic;
using N_EngineGlobals;

namespace N_Presentation
{
    /// <summary>
    /// This class is used to store each block of image and its corresponding captions.
    /// </summary>
    public class Pr_PictureList : Pr_SlideObject
    {
        public List<Caption> _pictureList;
        public Pr_PictureList(int id)
            :base (ObjectType.PICTURE_LIST, id, 0, 0, 0, 0)
        {
            // Geometry is all zero; only the ID and the caption list are set.
            _pictureList = new List<Caption>();
        }

        public class Caption
        {
            public Pr_Picture _picture;
            public Pr_Text _text;
        }
    }
}
