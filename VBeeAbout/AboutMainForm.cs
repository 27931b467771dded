/*
 * Builds the About box entirely in code. The constructor stacks labels, two link labels and an OK
 * button top-down in one padded FlowLayoutPanel, and it reads only the four version parts and the
 * user name from the given Settings. The OK button's DialogResult closes the form when it is shown
 * modally, and AcceptButton lets Enter press it. Each link opens its fixed address through
 * Process.Start, in a click handler that Link attaches.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ClientUtilities;

namespace VBeeAbout
{
    /// <summary>
    /// The ribbon's About box: the product's version as the settings give it (the add-in assembly's version),
    /// the signed-in user, and links to the product's homepage and support pages.
    /// </summary>
    public class AboutMainForm : Form
    {
        private const String HOMEPAGE_URL = "http://www.vendor.example";
        private const String SUPPORT_URL = "http://www.vendor.example/support.html";

        public AboutMainForm(Settings settings)
        {
            Text = "About VelleTec";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(340, 170);

            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(12) };
            panel.Controls.Add(new Label { AutoSize = true, Font = new Font(Font, FontStyle.Bold), Text = "VelleTec for PowerPoint" });
            panel.Controls.Add(new Label { Name = "labelVersion", AutoSize = true,
                Text = "Version " + settings.VersionMajor + "." + settings.VersionMinor + "." + settings.VersionBuild + "." + settings.VersionRevision });
            panel.Controls.Add(new Label { AutoSize = true, Text = "User: " + settings.Username });
            panel.Controls.Add(Link("VelleTec Homepage", HOMEPAGE_URL));
            panel.Controls.Add(Link("Support Center", SUPPORT_URL));
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            panel.Controls.Add(ok);
            AcceptButton = ok;
            Controls.Add(panel);
        }

        private static LinkLabel Link(String text, String url)
        {
            LinkLabel link = new LinkLabel { AutoSize = true, Text = text };
            link.LinkClicked += (s, e) =>
            {
                // Any failure to start the browser is swallowed, and the log line is written only
                // when Process.Start returns without throwing.
                try
                {
                    Process.Start(url);
                    Log.WriteLine(Log.MsgType.Info, "Activate browser from About. URL= " + url);
                }
                catch { };
            };
            return link;
        }
    }
}
