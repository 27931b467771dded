/*
 * Builds the temp-directory path for a copy of the original presentation, tagged with one letter
 * that randomize can change.
 */
using System;

using N_EngineGlobals.Properties;
using System.IO;

namespace N_EngineGlobals
{
    public static class OrigPresCopyFilename
    {
        public static char _origPresRandFilename = '1';

        public static void randomize()
        {
            var r = new Random();
            // r.Next(22) gives 0–21, so adding 65 yields a letter from 'A' through 'V'; before any
            // call the tag is '1'.
            _origPresRandFilename = Convert.ToChar(r.Next(22) + 65);
        }

        public static String get()
        {
            return EngineSettings.TempDirectory + Path.GetFileNameWithoutExtension(Properties.Resources.origPresCopyFilename) + "_" + _origPresRandFilename + ".pptx";
        }
    }
}
