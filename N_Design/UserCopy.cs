/*
 * A three-valued enum: NO is 0, ORIG_TEMPLATE 1, ENHANCE_TEMPLATE 2.
 */
namespace N_Design
{
    public enum UserCopy
    {
        NO,
        ORIG_TEMPLATE,
        ENHANCE_TEMPLATE
    };
}
