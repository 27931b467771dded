using System;
using Microsoft.Office.Interop.PowerPoint;

namespace ClientUtilities
{
    public static class PowerPointVersion
    {
        /// <summary>
        /// PowerPoint's version text as the Application reports it (e.g. "14.0"), sent with the
        /// login. "" when it cannot be read.
        /// </summary>
        public static String GetPowerpointVersion(Application application)
        {
            try
            {
                return application.Version;
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.WARNING, "Could not read the PowerPoint version. Error=" + e.Message);
                return "";
            }
        }
    }
}
