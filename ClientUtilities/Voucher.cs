using System;
using System.Text.RegularExpressions;

namespace ClientUtilities
{
    /// <summary>
    /// Local format check of an activation code before the server is asked about it.
    /// </summary>
    public static class Voucher
    {
        // Four groups of four capital letters or digits joined by hyphens, e.g. "AB12-CD34-EF56-GH78";
        // the input boxes turn what is typed into capitals.
        private static readonly Regex Format = new Regex("^[A-Z0-9]{4}(-[A-Z0-9]{4}){3}$");

        public static bool Valid(String voucher)
        {
            return voucher != null && Format.IsMatch(voucher);
        }
    }
}
