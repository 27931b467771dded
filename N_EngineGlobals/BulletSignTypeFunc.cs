/*
 * Parses a bullet type name case-sensitively; an unknown name makes Enum.Parse throw.
 */
using System;

namespace N_EngineGlobals
{
    public static class BulletSignTypeFunc
    {
        public static BulletSignType convertString(string type)
        {
            return (BulletSignType)Enum.Parse(typeof(BulletSignType), type);
        }
    }
}
