using System.Collections.Generic;
using N_EngineGlobals;
using N_Design;

namespace N_Presentation
{
    /// <summary>
    /// This class has to do with the Group concept in Basic Matrix output 
    /// however is not necessary for any other types of outputs
    /// </summary>
    public class Pr_SmartArt : Pr_SlideObject
    {
        public Pr_Run _layoutUtilFontParams;

        public De_SmartArt _designInfo;     // design info filled by module SmartArtProducer

        public int _maxNumOfBullets;
        public DeTa_SmartArt.SmartArtPicType _pictureType;
        public List<SAsizeInfo> _sizeInfo;
        public SmartArtTypes _smartArtType;
        public List<Pr_Picture> _pictures;
        public Pr_Text _text;
        /// <summary>
        /// Smartart element that contains a layout engine indepedent information.
        /// </summary>
        public Pr_SmartArt(int id, float top, float left, float width, float height)
            : base(ObjectType.SMART_ART, id, top, left, width, height)
        {
            _designInfo = new De_SmartArt();
            // Font parameters start from a blank run with neutral formatting.
            _layoutUtilFontParams = new Pr_Run();
        }
    }

}
