/*
 * Designer mode only: asks for the scheme ID the next enhance must use (0 lets the engine choose).
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalviRo
{
    /// <summary>
    /// A fixed-size dialog with one number field and an OK button. GetSchemeID reads that field
    /// directly, so it returns whatever the field holds when it is called.
    /// </summary>
    public class DebugChooseScheme : Form
    {
        private NumericUpDown numericSchemeID;
        private Button buttonOK;

        public DebugChooseScheme()
        {
            Text = "Choose Scheme";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(220, 70);
            Controls.Add(new Label { Text = "Scheme ID:", Location = new Point(10, 12), AutoSize = true });
            // Minimum is left at its default of 0, so no negative ID can be typed, and the
            // int.MaxValue cap keeps the cast in GetSchemeID within range.
            numericSchemeID = new NumericUpDown { Location = new Point(90, 10), Width = 110, Maximum = int.MaxValue };
            // Setting DialogResult lets a click close a modal showing with OK, with no Click
            // handler needed.
            buttonOK = new Button { Text = "OK", Location = new Point(125, 38), DialogResult = DialogResult.OK };
            Controls.Add(numericSchemeID);
            Controls.Add(buttonOK);
            // Pressing Enter in the number field also presses OK.
            AcceptButton = buttonOK;
        }

        public int GetSchemeID()
        {
            return (int)numericSchemeID.Value;
        }
    }
}
