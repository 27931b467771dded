using System;

namespace DraviMex
{
    public partial class ThisAddIn
    {
        // The ribbon's Load does the add-in's start (settings, software update, registration).
        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            // Mono's remoting HttpChannel client keeps every call's connection, and a host's connection limit is
            // fixed when its first call is made (the software update check at load, before any sign-in).
            System.Net.ServicePointManager.DefaultConnectionLimit = int.MaxValue;
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
        }

        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }
    }
}
