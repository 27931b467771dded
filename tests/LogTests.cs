/*
 * Opens the log in a fresh temp folder and writes one error, one warning, one plain line and one
 * exception. It then checks that the file holds exactly four lines in that order, each with its
 * kind's tag. The first line must start with the calling class and method. WriteError must end its
 * line with the message followed by the exception's message.
 */
using System;
using System.IO;
using ClientUtilities;
using Xunit;

namespace DraviMex.Tests
{
    public class LogTests
    {
        [Fact]
        public void WritesALineOfEachKindToItsFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), "log_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Log.CloseLogFile(); // another test's session may have left the log open elsewhere
            Assert.True(Log.OpenLogFile(dir));
            Log.WriteLine(Log.MsgType.TYPE_ERROR, "an error");
            Log.WriteLine(Log.MsgType.WARN, "a warning");
            Log.WriteLine("some info");
            Log.WriteError("failed", new InvalidOperationException("boom"));
            Log.CloseLogFile();
            // The file is read only after CloseLogFile, so every line has been written out.
            string[] lines = File.ReadAllLines(Path.Combine(dir, Log.LogFilename));
            // Exactly one line per call, with no header line.
            Assert.Equal(4, lines.Length);
            Assert.Contains("(EROR)", lines[0]);
            Assert.EndsWith("an error", lines[0]);
            Assert.StartsWith("(LogTests:WritesALineOfEachKindToItsFile:", lines[0]);
            Assert.Contains("(WARN)", lines[1]);
            Assert.Contains("(INFO)", lines[2]);
            Assert.EndsWith("failed. Error: boom", lines[3]);
        }
    }
}
