/*
 * A slide object type with no members of its own.
 */
namespace N_Design
{
    public class De_SubTitle : De_SlideObject
    {
        public De_SubTitle() { }
    }
}
