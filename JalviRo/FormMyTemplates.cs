/*
 * "My Templates" (the details page's banner; the ribbon names it "Have VelleTec use your own company
 * Templates in the Enhanced presentations"). No control of the page raises its banner click; the
 * form only says how the own template is kept: the details page's
 * Keep My Template setting, when the account allows it.
 */
using System.Drawing;
using System.Windows.Forms;
using ClientComServices;
using ClientUtilities;

namespace JalviRo
{
    public class FormMyTemplates : Form
    {
        public FormMyTemplates(string templateName, Settings settings, ClientComService comService, Microsoft.Office.Interop.PowerPoint.Application application)
        {
            Text = "My Templates";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 90);
            Controls.Add(new Label { Location = new Point(10, 10), Size = new Size(340, 40), Text = "To keep your own template" + (templateName == "" ? "" : " (" + templateName + ")") + ", select 'Keep My Template' before choosing a style." });
            Controls.Add(new Button { Text = "OK", Location = new Point(275, 55), DialogResult = DialogResult.OK });
        }
    }
}
