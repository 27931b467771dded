/*
 * Process-wide settings are held as static fields on a struct: tool directories, the user's
 * payment tier, a slide limit, the PowerPoint version and file-name prefixes.
 */
using System;

namespace N_EngineGlobals
{
    public enum UserPaymentProfile { FREE, CONTRACT, PREMIUM, STANDARD, TRIAL }

    public struct EngineSettings
    {
        /// <summary>
        /// These directories are null until assigned. OrigPresCopyFilename.get appends a file name
        /// directly to TempDirectory, so that value needs a trailing separator.
        /// </summary>
        public static String TempDirectory = null;
        public static String WordNetDirectory = null;
        public static String HunposDirectory = null;
        public static String DomainDirectory = null;
        public static bool _beforeOffice2007SP2 = false;
        public static UserPaymentProfile _userClass = UserPaymentProfile.FREE;
        public const bool FREE_DESIGNS_LIMIT_SLIDES = true;
        public const int SLIDES_LIMIT = 10;
        public static String _originalImageFilePrefix = "~";
        public static String LinkToSiteUpgrade = null;
        /// <summary>
        /// Stays 0 until a version is assigned.
        /// </summary>
        public static double _pptVersion = 0;
        public static string _slideThumbnailPrefix = "Slide";
    }
}
