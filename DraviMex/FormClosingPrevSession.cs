using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;

namespace DraviMex
{
    /// <summary>
    /// Shown while a previous enhance session (its form parked off screen) is still closing. It polls the
    /// predicate; once the previous session has ended it closes and replays the click that had to wait.
    /// </summary>
    public class FormClosingPrevSession : Form
    {
        private readonly Action<object, RibbonControlEventArgs> _replay;
        private readonly Func<bool> _isPreviousOpen;
        private readonly Timer _timer = new Timer();

        public FormClosingPrevSession(Action<object, RibbonControlEventArgs> replay, Func<bool> isPreviousOpen)
        {
            _replay = replay;
            _isPreviousOpen = isPreviousOpen;

            Text = "VelleTec";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(320, 80);
            Controls.Add(new Label { Text = "Please wait, the previous session is closing...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });

            _timer.Interval = 500;
            _timer.Tick += new EventHandler(timer_Tick);
            _timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (_isPreviousOpen())
                return;
            _timer.Stop();
            Close();
            _replay(null, null);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _timer.Stop();
            base.OnFormClosed(e);
        }
    }
}
