/*
 * The confirm-exit dialog of the enhance window. Only one may be open at a time: the window sets
 * _isOpen before showing it, and the dialog clears it when it closes. Yes runs the close action.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalviRo
{
    public class FormStopVelleTec : Form
    {
        public static bool _isOpen = false;

        private readonly Action _doClose;
        private Button buttonYes;
        private Button buttonNo;

        public FormStopVelleTec(Action doClose)
        {
            _doClose = doClose;
            Text = "Exit?";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(300, 100);
            Controls.Add(new Label { Text = "Are you sure you want to exit VelleTec?", Location = new Point(15, 20), AutoSize = true });
            buttonYes = new Button { Text = "Yes", Location = new Point(120, 60) };
            buttonNo = new Button { Text = "No", Location = new Point(205, 60) };
            buttonYes.Click += buttonYes_Click;
            buttonNo.Click += (s, e) => Close();
            Controls.Add(buttonYes);
            Controls.Add(buttonNo);
            AcceptButton = buttonYes;
            CancelButton = buttonNo;
            FormClosed += (s, e) => _isOpen = false;
        }

        private void buttonYes_Click(object sender, EventArgs e)
        {
            Close();
            _doClose();
        }
    }
}
