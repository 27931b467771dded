using System;
using System.Security.Cryptography;
using System.Text;

namespace ClientUtilities
{
    /// <summary>
    /// Protects the password stored in the registry ("EP") for the current user, as base64 text.
    /// </summary>
    public static class DataProtection
    {
        /// <summary>
        /// Returns null when the text cannot be protected; callers then store it as it is.
        /// </summary>
        public static String Protect(String text)
        {
            try
            {
                byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser);
                return Convert.ToBase64String(data);
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.WARNING, "Exception at DataProtection.Protect. Error=" + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns null for text that Protect did not make (such as a password stored by an older
        /// version), so callers can fall back to the stored text itself.
        /// </summary>
        public static String Unprotect(String text)
        {
            try
            {
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(text), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
