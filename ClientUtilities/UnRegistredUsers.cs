using System;

namespace ClientUtilities
{
    //Tells if a username is an incognito user or a public user.
    public static class UnRegistredUsers
    {
        public const string PUBLIC_USERNAME = "public";
        public const int PUBLIC_DOMAIN_ID = 1;


        /// <summary>
        /// Throws if username is null. Any name holding both brackets counts, in any order or
        /// position, and the "public" check is case-sensitive.
        /// </summary>
        public static bool isUserUnRegistred(string username)
        {
            //An incognito user has a username contained within "[" and "]".
            //A public user has a username of "public".
            if ((username.Contains("[") && username.Contains("]")) || (username == PUBLIC_USERNAME))
                return true;
            else
                return false;
        }
    }
}
