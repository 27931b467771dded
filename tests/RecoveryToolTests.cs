/*
 * Runs the recovery executable under mono with /s, inside a throw-away home folder whose Mono file
 * registry is seeded by hand, then reads the values.xml files it leaves. RunSilent optionally
 * seeds an InstallDir value under the client key and always seeds one disabled-items value. It
 * points the machine registry at an empty folder, waits up to a minute for the tool and checks
 * that the disabled-items key is gone. The two tests then inspect the add-in and inclusion keys
 * the tool wrote, with and without an install directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace DraviMex.Tests
{
    // The recovery tool (LordeZo) run as a user runs it, against a throw-away Mono registry.
    public class RecoveryToolTests
    {
        static string RunSilent(string installDir)
        {
            string home = Path.Combine(Path.GetTempPath(), "lordezo_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            if (installDir != null)
            {
                // Mono keeps each registry key as a folder holding a values.xml file, so writing
                // that file sets a value without any registry API.
                string clientKey = Path.Combine(home, ".mono/registry/CurrentUser/software/velletec/client");
                Directory.CreateDirectory(clientKey);
                File.WriteAllText(Path.Combine(clientKey, "values.xml"),
                    "<values><value name=\"InstallDir\" type=\"string\">" + installDir + "</value></values>");
            }
            // Seeded so the run has a disabled item to clear; the assert after the run checks that
            // this key folder was removed.
            string disabled = Path.Combine(home, ".mono/registry/CurrentUser/software/microsoft/office/14.0/powerpoint/resiliency/disableditems");
            Directory.CreateDirectory(disabled);
            File.WriteAllText(Path.Combine(disabled, "values.xml"), "<values><value name=\"x\" type=\"int\">1</value></values>");

            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LordeZo.exe") + "\" /s")
            { UseShellExecute = false };
            // With HOME pointed at the temp folder, the tool's current-user registry lives there
            // and not in the real home.
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(home, "machine"); // an empty HKLM
            // MONO_IOMAP=all makes Mono resolve Windows-style paths, such as backslashes and
            // differing case, in the tool's file access.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var p = Process.Start(start))
                Assert.True(p.WaitForExit(60000));
            Assert.False(Directory.Exists(disabled));
            return home;
        }

        static string Values(string home, string key)
        {
            return File.ReadAllText(Path.Combine(home, ".mono/registry/CurrentUser", key, "values.xml"));
        }

        [Fact]
        public void SilentRunRegistersTheAddinFromInstallDir()
        {
            string home = RunSilent("/opt/velletec");
            string addin = Values(home, "software/microsoft/office/powerpoint/addins/velletecclient");
            // Mono writes a value's name and type attributes on separate lines, so the newline is
            // part of the match.
            Assert.Contains("name=\"LoadBehavior\"\ntype=\"int\">3<", addin);
            Assert.Contains(">VelleTecClient<", addin);
            Assert.Contains(">VelleTec for Microsoft PowerPoint<", addin);
            // The stored manifest path joins the Unix install folder and the file name with a
            // backslash and keeps the |vstolocal suffix.
            Assert.Contains(">/opt/velletec\\DraviMex.vsto|vstolocal<", addin);
            string inclusion = Values(home, "software/microsoft/vsto/security/inclusion/9b4ecfcf-3cf6-44eb-8349-68623d422c5e");
            Assert.Contains(">file:////opt/velletec\\DraviMex.vsto<", inclusion);
            // The key XML is stored escaped inside the value, so its angle brackets appear as
            // entities.
            Assert.Contains("&lt;RSAKeyValue&gt;", inclusion);
        }

        [Fact]
        public void WithoutInstallDirNoManifestIsWritten()
        {
            string home = RunSilent(null);
            string addin = Values(home, "software/microsoft/office/powerpoint/addins/velletecclient");
            Assert.Contains("LoadBehavior", addin);
            // With no InstallDir seeded, LoadBehavior is still written but no Manifest value is.
            Assert.DoesNotContain("Manifest", addin);
        }
    }
}
