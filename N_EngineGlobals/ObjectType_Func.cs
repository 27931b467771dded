/*
 * Parses an object type name case-sensitively; any unparsable or null string maps to UNKNOWN.
 */
using System;

namespace N_EngineGlobals
{
    public static class ObjectType_Func
    {
        public static ObjectType convertString(string type)
        {
            try
            {
                return (ObjectType)Enum.Parse(typeof(ObjectType), type);
            }
            catch
            {
                return ObjectType.UNKNOWN;
            }
        }
    }
}
