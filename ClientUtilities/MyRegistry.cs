/*
 * Wraps reads, writes and deletes of registry values in the local-machine or current-user hive
 * behind static methods that return a flag or a default instead of throwing. Every method catches
 * any exception and stores its message in one shared field, which callers read through GetError
 * after a false, null or 0 result.
 */
using System;
using Microsoft.Win32;

namespace ClientUtilities
{
    public static class MyRegistry
    {
        /// <summary>
        /// Only the catch blocks and ReadIntQuiet assign this, so a later successful call leaves an
        /// older message in place.
        /// </summary>
        private static string _errorMsg = "";

        /// <summary>
        /// The extra names are aliases of the same two values; the methods test only for HKLM, so
        /// any other value goes to the current-user hive.
        /// </summary>
        public enum Root
        {
            HKLM,   //HKEY_LOCAL_MACHINE
            HKCU,   //HKEY_CURRENT_USER
            HKEY_LOCAL_MACHINE = HKLM, LOCAL_MACHINE = HKLM, LocalMachine = HKLM,
            HKEY_CURRENT_USER = HKCU, CURRENT_USER = HKCU, CurrentUser = HKCU
        };

        public static string GetError()
        {
            return _errorMsg;
        }

        public static bool WriteInt(Root root, string path, string key, int value)
        {
            try
            {
                var keyHub = (root == Root.HKLM) ? Registry.LocalMachine : Registry.CurrentUser;
                // CreateSubKey opens the path or creates it with any missing parent keys, so a
                // write needs no prior setup.
                var keyOut = keyHub.CreateSubKey(path, RegistryKeyPermissionCheck.Default);
                //Now we got an pointer where to store value.
                keyOut.SetValue(key, value, RegistryValueKind.DWord);
                keyOut.Close();
                keyHub.Close();
                return true;
            }
            catch (Exception e)
            {
                _errorMsg = e.Message;
                return false;
            }
        }

        public static bool WriteStr(Root root, string path, string key, string value)
        {
            try
            {
                var keyHub = (root == Root.HKLM) ? Registry.LocalMachine : Registry.CurrentUser;
                var keyOut = keyHub.CreateSubKey(path, RegistryKeyPermissionCheck.Default);
                //Now we got an pointer where to store value.
                keyOut.SetValue(key, value, RegistryValueKind.String);
                keyOut.Close();
                keyHub.Close();
                return true;
            }
            catch (Exception e)
            {
                _errorMsg = e.Message;
                return false;
            }
        }

        public static int ReadInt(Root root, string path, string key)
        {
            try
            {
                var keyHub = (root == Root.HKLM) ? Registry.LocalMachine : Registry.CurrentUser;
                // A missing path returns 0 without recording an error, and a missing value also
                // yields the default 0, so a stored 0 looks the same as absence.
                var keyOut = keyHub.OpenSubKey(path, RegistryKeyPermissionCheck.Default);
                if (keyOut == null)
                { 
                    keyHub.Close();
                    return 0; 
                }
                var value = keyOut.GetValue(key, 0);
                keyOut.Close();
                keyHub.Close();
                // A value stored as a string or another non-DWord kind makes this cast throw, so
                // the catch returns 0 and records the message.
                return (Int32)value;
            }
            catch (Exception e)
            {
                _errorMsg = e.Message;
                return 0;
            }
        }

        /// <summary>
        /// ReadInt without recording a failure in GetError: for optional values that may be absent.
        /// </summary>
        public static int ReadIntQuiet(Root root, string path, string key)
        {
            // The message is captured before the call so that anything ReadInt records is undone.
            string lastError = _errorMsg;
            int value = ReadInt(root, path, key);
            _errorMsg = lastError;
            return value;
        }

        public static string ReadStr(Root root, string path, string key)
        {
            try
            {
                var keyHub = (root == Root.HKLM) ? Registry.LocalMachine : Registry.CurrentUser;
                var keyOut = keyHub.OpenSubKey(path, RegistryKeyPermissionCheck.Default);
                if (keyOut == null)
                {
                    keyHub.Close();
                    return null;
                }
                // Using as instead of a cast makes a value of another kind, such as a DWord, come
                // back as null instead of throwing.
                var value = keyOut.GetValue(key, null) as string;
                keyOut.Close();
                keyHub.Close();
                return value;
            }
            catch (Exception e)
            {
                _errorMsg = e.Message;
                return null;
            }
        }

        public static bool DeleteValue(Root root, string path, string value)
        {
            try
            {
                var keyHub = (root == Root.HKLM) ? Registry.LocalMachine : Registry.CurrentUser;
                // The key is opened writable because a delete needs write access; the finally
                // closes it even when the delete throws.
                var keyOut = keyHub.OpenSubKey(path, true);
                try
                {
                    keyOut.DeleteValue(value);
                }
                finally
                {
                    keyOut.Close();
                }
                keyHub.Close();
                return true;
            }
            catch (Exception e)
            {
                _errorMsg = e.Message;
                return false;
            }
        }

        public static bool DeletePath(Root root, string path)
        {
            try
            {
                var keyHub = (root == Root.HKLM) ? Registry.LocalMachine : Registry.CurrentUser;
                // DeleteSubKey throws if the key is missing or still has subkeys, so only an
                // existing childless key is removed.
                keyHub.DeleteSubKey(path);
                keyHub.Close();
                return true;
            }
            catch (Exception e)
            {
                _errorMsg = e.Message;
                return false;
            }
        }
    }
}
