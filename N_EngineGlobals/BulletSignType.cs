/*
 * Kinds of bullet marker; XMS_BULLET_WITHOUT_SIGN is another name for NONE.
 */
namespace N_EngineGlobals
{
    public enum BulletSignType { NONE, NUMBERED, UNNUMBERED, PICTURE, MIX, NAType, XMS_BULLET_WITHOUT_SIGN = NONE }
}
