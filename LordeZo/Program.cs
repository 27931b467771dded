/*
 * Re-registers a PowerPoint add-in for the current user by writing its registry entries through
 * MyRegistry. Main refuses to run while a PowerPoint window is open, asks for confirmation,
 * performs the registration and reports completion; with /s every prompt and error dialog is
 * skipped. Exceptions in Main and in the registration step are swallowed, so the process ends
 * quietly on failure.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using LordeZo.Properties;
using ClientUtilities;

namespace LordeZo
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            try
            {
                // Only an argument exactly equal to /s, compared case-sensitively, turns on silent
                // mode.
                bool silentMode = isSilentMode(args);

                // Checked before the prompt and before any write, so no registry value changes
                // while a PowerPoint window is open.
                if (isPowerPointRunning())
                {
                    if (!silentMode)
                        MessageBox.Show("Please close PowerPoint before running VelleTec Recovery tool!", "VelleTec Recovery", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (!silentMode)
                {
                    DialogResult answer = MessageBox.Show("Click OK to recover VelleTec addin for PowerPoint", "VelleTec Recovery", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                    if (answer != DialogResult.OK)
                        return;
                }

                LordeZo(silentMode);

                if (!silentMode)
                    MessageBox.Show("VelleTec recovery is done. Please run PowerPoint.", "VelleTec Recovery", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch
            {
            }
        }


        private static void LordeZo(bool silentMode)
        {
            try
            {
                string regKeyClient = @"Software\Velletec\Client\";
                // The per-user install directory wins; the machine-wide value is read only when
                // the per-user one is missing or empty.
                string installDir = MyRegistry.ReadStr(MyRegistry.Root.HKCU, regKeyClient, "InstallDir");
                if (installDir == null || installDir == "")
                    installDir = MyRegistry.ReadStr(MyRegistry.Root.HKLM, regKeyClient, "InstallDir");

                string regKeySolvelio = @"Software\Microsoft\Office\PowerPoint\Addins\VelleTecClient\";
                // The write runs before silentMode is tested, so silent mode suppresses only the
                // dialog, never the write, and GetError then holds this failure's message.
                if (!MyRegistry.WriteStr(MyRegistry.Root.HKCU, regKeySolvelio, "Description", "VelleTec for Microsoft PowerPoint" ) && !silentMode)
                    DisplayErrorMessage("Error writing to registry Description. Error- " + MyRegistry.GetError());

                if (!MyRegistry.WriteStr(MyRegistry.Root.HKCU, regKeySolvelio, "FriendlyName", "VelleTecClient") && !silentMode)
                    DisplayErrorMessage("Error writing to registry FriendlyName. Error- " + MyRegistry.GetError());

                if (!MyRegistry.WriteInt(MyRegistry.Root.HKCU, regKeySolvelio, "LoadBehavior", 3) && !silentMode)
                    DisplayErrorMessage("Error writing to registry LoadBehavior. Error- " + MyRegistry.GetError());

                // Manifest is written only when an install directory was found; with installDir
                // C:\Apps it becomes C:\Apps\ plus the manifest file name and the |vstolocal
                // suffix.
                if (installDir != null && installDir != "")
                    if (!MyRegistry.WriteStr(MyRegistry.Root.HKCU, regKeySolvelio, "Manifest", installDir + "\\DraviMex.vsto|vstolocal") && !silentMode)
                        DisplayErrorMessage("Error writing to registry Manifest. Error- " + MyRegistry.GetError());


                // An entry under the VSTO security inclusion list that holds the public key and
                // the file URL of the manifest.
                string regKeyFileUrls = @"Software\Microsoft\VSTO\Security\Inclusion\9b4ecfcf-3cf6-44eb-8349-68623d422c5e\";

                if (!MyRegistry.WriteStr(MyRegistry.Root.HKCU, regKeyFileUrls, "PublicKey", @"<RSAKeyValue><Modulus>mKe30CY0zk0zZ8vIDJiKpb2H+Y0JD+tgvvXmL2EZPYUSTMnent25XEmpi1tf+6Z5MfIasRZM0iygd0FCbMDsl7tn3+zdjfPZ7zNRq67cK/rEKB0c/I2yE5jPWKekFSzxOANMyJKlSP8kkziBEgUB1eHinnECslWB048S1Q+wqmrjaFcBHr/tOkjIst5LGGemEQjshrGOT9khFN1p2G0uDIvR2/RGS8txPyC1MnoXSYT9XGkQyfltZcz5LmhizRxQSpLAF6ayXZxmaXjFGXM3C5ncyQg3xFl09w1+6cxlbFP8gFtMPu+UkFBeBslDDg0E0POO7yTbw9qREzyFp1L2xQ==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>") && !silentMode)
                    DisplayErrorMessage("Error writing to registry PublicKey. Error- " + MyRegistry.GetError());

                if (installDir != null && installDir != "")
                    if (!MyRegistry.WriteStr(MyRegistry.Root.HKCU, regKeyFileUrls, "Url", "file:///" + installDir + "\\DraviMex.vsto") && !silentMode)
                        DisplayErrorMessage("Error writing to registry Url. Error- " + MyRegistry.GetError());

                string regKeyDisabledItem12 = @"Software\Microsoft\Office\12.0\PowerPoint\Resiliency\DisabledItems";
                string regKeyDisabledItem14 = @"Software\Microsoft\Office\14.0\PowerPoint\Resiliency\DisabledItems";

                // Removes the whole DisabledItems key for Office 12.0 and 14.0, so every entry
                // under it goes, not only this add-in's; failures such as a missing key are
                // ignored.
                MyRegistry.DeletePath(MyRegistry.Root.HKCU, regKeyDisabledItem12);
                MyRegistry.DeletePath(MyRegistry.Root.HKCU, regKeyDisabledItem14);
            }
            catch
            {
            }
        }


        private static void DisplayErrorMessage(string msg)
        {
            MessageBox.Show(msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private static bool isPowerPointRunning()
        {
            try
            {
                Process[] processlist = Process.GetProcesses();

                foreach (Process theprocess in processlist)
                {
                    // Reading another process's properties can throw, so each check has its own
                    // try and a failing process is skipped instead of ending the scan.
                    try
                    {
                        // Matches any process whose main window title contains PowerPoint,
                        // case-sensitively; a process without a main window has an empty title and
                        // never matches.
                        if (theprocess.MainWindowTitle.Contains("PowerPoint"))
                        {
                            return true;
                        }
                    }
                    catch
                    {
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        private static bool isSilentMode(string[] args)
        {
            foreach (string arg in args)
            {
                if (arg == "/s")
                {
                    return true;
                }
            }
            return false;
        }

    }
}
