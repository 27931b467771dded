/*
 * One mood (style category) of the details page. A click reports the button's zero-based number
 * to the page, which marks it selected and shows that mood's styles.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalviRo
{
    public class MoodButton : UserControl
    {
        private Label label;
        private int _index;
        private Action<int> _clickFunc;

        public MoodButton()
        {
            label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Font = new Font("Arial", 9.75F, FontStyle.Bold), Cursor = Cursors.Hand };
            label.Click += label_Click;
            Controls.Add(label);
            Size = new Size(170, 30);
            setSelected(false);
        }

        public void setParams(string name, int index, Action<int> clickFunc)
        {
            label.Text = name;
            _index = index;
            _clickFunc = clickFunc;
        }

        public void setSelected(bool selected)
        {
            label.Image = selected ? Properties.Resources.bg_selected_orange : null;
            label.ForeColor = selected ? Color.FromArgb(20, 20, 20) : Color.White;
            BackColor = selected ? Color.FromArgb(233, 155, 25) : Color.Transparent;
        }

        private void label_Click(object sender, EventArgs e)
        {
            if (_clickFunc != null)
            {
                _clickFunc(_index);
            }
        }
    }
}
