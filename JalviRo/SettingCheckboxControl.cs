/*
 * One setting of the details page (Keep My Template, Internal Use): a checkbox whose changes go
 * straight to the callback given in setParams.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalviRo
{
    /// <summary>
    /// Wraps one CheckBox and its tooltip, and forwards each change of its checked state to the
    /// SetCheckbox callback that setParams supplies; before setParams runs, changes reach no
    /// callback.
    /// </summary>
    public delegate void SetCheckbox(bool value);

    public class SettingCheckboxControl : UserControl
    {
        private CheckBox checkBox;
        private ToolTip toolTip;
        private SetCheckbox _setFunc;

        public SettingCheckboxControl()
        {
            checkBox = new CheckBox { Dock = DockStyle.Fill, ForeColor = Color.White, Font = new Font("Arial", 9F) };
            toolTip = new ToolTip();
            checkBox.CheckedChanged += checkBox_CheckedChanged;
            Controls.Add(checkBox);
            Size = new Size(200, 24);
        }

        public void setParams(SetCheckbox fun, string text, string tip, bool value)
        {
            // The callback is cleared first so that setting Checked below, which raises
            // CheckedChanged when the value changes, does not report the initial value back as if
            // the user had changed it.
            _setFunc = null;
            checkBox.Text = text;
            checkBox.Checked = value;
            toolTip.SetToolTip(checkBox, tip);
            _setFunc = fun;
        }

        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_setFunc != null)
            {
                _setFunc(checkBox.Checked);
            }
        }
    }
}
