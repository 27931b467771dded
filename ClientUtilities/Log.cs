/*
 * Provides one process-wide logger that writes timestamped lines to a single text file.
 * OpenLogFile must succeed before anything is written, and lines logged while the file is closed
 * are dropped. Every public write call goes through DoWriteLine. DoWriteLine tags each line with
 * the caller's class, method and line, then writes and flushes it under a lock. showDLLVersion
 * uses the same path to record versions of loaded assemblies.
 */
using System;
using System.IO;

namespace ClientUtilities
{
    public static class Log
    {
        /// <summary>
        /// The aliases share values with INFO, WARNING or ERROR, so they get the same tag. NONE
        /// gets no tag.
        /// </summary>
        public enum MsgType
        {
            INFO = 0,
            WARNING,
            ERROR,
            NONE,
            // Spellings used across the parts, joined to the three kinds above.
            TYPE_ERROR = ERROR, Error = ERROR, ERR = ERROR, ERROR_LEVEL = ERROR, FAILED = ERROR, FATAL = ERROR,
            TRACE_ERROR = ERROR, XMS_LOG_ERROR = ERROR,
            TYPE_WARNING = WARNING, WARN = WARNING, Warning = WARNING,
            TYPE_INFO = INFO, INFORMATION = INFO, Info = INFO, Infor = INFO, DEBUG = INFO, Debug = INFO, Trace = INFO,
            Process = INFO, CASUAL = INFO, Change = INFO, FORCED_LOG = INFO, Force = INFO, IMPORTANT = INFO, Log = INFO,
            Message = INFO, NORMAL = INFO, Normal = INFO, TEST = INFO, UI = INFO
        }

        /// <summary>
        /// OpenLogFile sets this even when creating the file fails.
        /// </summary>
        public static string LogPath = "";
        
        private static bool isOpen = false;
        private static StreamWriter _fileWriter = null;
        private static readonly object _writeLock = new object();

        //Returns true if file was opned for writing, false otherwise.
        public const String LogFilename = "DraviMexLogFile.txt";
        /// <summary>
        /// Only the first successful call creates the file. Later calls return true and ignore
        /// their path. CreateText replaces any existing file, so "logs" gives a fresh
        /// "logs\DraviMexLogFile.txt".
        /// </summary>
        public static bool OpenLogFile(string path)
        {
            if (isOpen)
                return true;
            LogPath = path;
            try
            {
                _fileWriter = File.CreateText(path + "\\" + LogFilename);
                if (_fileWriter != null)
                {
                    isOpen = true;
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Resetting isOpen lets OpenLogFile open a new file later. Any error while closing is
        /// ignored.
        /// </summary>
        public static void CloseLogFile()
        {
            try
            {
                if (isOpen)
                    _fileWriter.Close();
                isOpen = false;
            }
            catch
            { }
        }

        /// <summary>
        /// Produces text like "msg. Error: exception message".
        /// </summary>
        public static void WriteError(string msg, Exception e)
        {
            DoWriteLine(Log.MsgType.ERROR, msg + ". Error: " + e.Message);
        }
        
        /// <summary>
        /// NONE writes the caller and time with an empty type tag.
        /// </summary>
        public static void WriteLine()
        {
            DoWriteLine(MsgType.NONE, System.String.Empty);
        }

        public static void WriteLine(string msg)
        {
            DoWriteLine(MsgType.INFO, msg);
        }

        public static void WriteLine(MsgType type, string msg)
        {
            DoWriteLine(type, msg);
        }

        private static void DoWriteLine(MsgType type, string msg)
        {
            // When a debugger is attached but no file is open, the line is still formatted but
            // never written.
            if (!System.Diagnostics.Debugger.IsAttached && !isOpen)
                return;

            // The fields are not zero-padded, so 9:05:03 on 7 March reads "(9:5:3 7/3)".
            DateTime now = DateTime.Now;
            string hour = now.Hour.ToString();
            string minute = now.Minute.ToString();
            string sec = now.Second.ToString();
            string day = now.Day.ToString();
            string month = now.Month.ToString();
            string logType = "";
            switch (type)
            {
                case Log.MsgType.ERROR:
                    logType = "(EROR)";
                    break;
                case Log.MsgType.WARNING:
                    logType = "(WARN)";
                    break;
                case Log.MsgType.INFO:
                    logType = "(INFO)";
                    break;
            }
                // Frame 2 skips DoWriteLine and the public overload that called it, so the caller
                // is the code that logged. The line number is 0 when no symbol information is
                // available.
                System.Diagnostics.StackFrame frame = new System.Diagnostics.StackFrame(2, true);
                string method = frame.GetMethod().ReflectedType.Name;
                string function = frame.GetMethod().Name;
                string lineNr = frame.GetFileLineNumber().ToString();
                string time = "(" + hour + ":" + minute + ":" + sec + " " + day + "/" + month + ")";
                string caller = "(" + method + ":" + function + ":" + lineNr + ")";
                // PadRight only sets a minimum width, so longer fields push the message right and
                // are never cut.
                String str = caller.PadRight(16) + time.PadRight(16) + logType.PadRight(6) + " " + msg;
                try
                {
                    // The lock keeps lines from concurrent threads whole, and isOpen is checked
                    // again inside it.
                    lock (_writeLock)
                    {
                        if (isOpen)
                        {
                            _fileWriter.WriteLine(str);
                            _fileWriter.Flush();
                        }
                    }
                }
                catch
                {}        
        }

        /// <summary>
        /// Matches by case-insensitive prefix of the manifest module name, so "foo" matches both
        /// "Foo.dll" and "foobar.dll", and each match is logged. The assembly's display name
        /// carries the version. Returns false when no module matches or enumeration throws.
        /// </summary>
        public static bool showDLLVersion(string dllName)
        {
            dllName = dllName.ToLower();
            bool found = false;
            try
            {
                System.Reflection.Assembly[] Assemblies = AppDomain.CurrentDomain.GetAssemblies();
                foreach (System.Reflection.Assembly assembly in Assemblies)
                {
                    string name = assembly.ManifestModule.Name;
                    if (name.ToLower().StartsWith(dllName))
                    {
                        WriteLine("ASSEMBLY :"+dllName+", VERSION:"+assembly);
                        found = true;
                    }
                }
            }
            catch (Exception e)
            {
                WriteLine(MsgType.WARNING, "Could not retrieve Version of " + dllName + ", Error:" + e);
                return false;
            }
            if (!found)
            {
                WriteLine(MsgType.WARNING, "Could not retrieve Version of " + dllName);
                return false;
            }
            return true;
        }

    }

}
