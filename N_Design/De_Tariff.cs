/*
 * Declares a picture placeholder and a centre title object. The picture placeholder starts with
 * _picture set to null until a picture is attached.
 */
using N_EngineGlobals;

namespace N_Design
{
    public class DeTa_Picture : DeTa_LayoutObject
    {
        public De_Picture _picture;
        /// <summary>
        /// Passes ObjectType.PICTURE along with the position, the size and the special type given
        /// by the caller.
        /// </summary>
        public DeTa_Picture(int id, float top, float left, float width, float height, N_EngineGlobals.SpecialType specialType) :
            base(ObjectType.PICTURE, id, top, left, width, height, specialType)
        {
            _picture = null;
        }
    }

    public class De_CenterTitle : De_SlideObject
    {
        public De_CenterTitle() { }
    }
}
