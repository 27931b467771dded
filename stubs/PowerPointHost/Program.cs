// A stand-in for PowerPoint's part in running the add-in: opens the .pptx given on the command line (none: no open
// presentation) through the Office stand-in as the active presentation, creates the add-in as VSTO would, builds its
// ribbon and raises Load, and shows one window: a button per ribbon control (a click raises that control's Click),
// the slide list of the active presentation, and the add-in's task panes docked on the right.
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace PowerPointHost
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Mono's MessageBox leaves its form, never disposed, owned by the form it opened from (ShowDialog sets an
            // owner too). Mono's Form.Dispose, run by the finalizer of such a form, lays the owner out on the finalizer
            // thread and can end the process (e.g. a failed share's message box, then My Account's collection).
            // So a form's ownership is undone on the UI thread when it closes.
            Application.Idle += (s, e) => { foreach (Form f in Application.OpenForms) { f.FormClosed -= Disown; f.FormClosed += Disown; } };
            PowerPoint.Application app = new PowerPoint.Application();
            if (args.Length > 0)
                app.Presentations.Open(args[0]);
            AddIn addIn = AddIn.Create(Assembly.Load("DraviMex"));
            HostForm form = new HostForm(app, addIn);
            Application.Run(form);
            addIn.Unload();
        }

        private static void Disown(object sender, FormClosedEventArgs e)
        {
            foreach (Form owned in ((Form)sender).OwnedForms)
                owned.Owner = null;
            ((Form)sender).Owner = null;
        }
    }

    class HostForm : Form
    {
        private readonly PowerPoint.Application _app;
        private readonly AddIn _addIn;
        private readonly FlowLayoutPanel _ribbon = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = true };
        private readonly ListBox _slides = new ListBox { Dock = DockStyle.Fill };
        private readonly Panel _panes = new Panel { Dock = DockStyle.Right, Width = 0 };
        private readonly Timer _refresh = new Timer { Interval = 1000 };

        public HostForm(PowerPoint.Application app, AddIn addIn)
        {
            _app = app;
            _addIn = addIn;
            Text = "PowerPoint stand-in";
            Width = 1200;
            Height = 800;
            Controls.Add(_slides);
            Controls.Add(_panes);
            Controls.Add(_ribbon);
            _addIn.CustomTaskPanes.Added += (s, e) => Dock(e.Pane);
            _refresh.Tick += (s, e) => Refresh2();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Guard(() => _addIn.Load(_app));
            foreach (OfficeRibbon ribbon in _addIn.Ribbons)
                foreach (RibbonTab tab in ribbon.Tabs)
                    foreach (RibbonGroup group in tab.Groups)
                        _ribbon.Controls.Add(GroupBox(tab, group));
            Refresh2();
            _refresh.Start();
        }

        private GroupBox GroupBox(RibbonTab tab, RibbonGroup group)
        {
            FlowLayoutPanel buttons = new FlowLayoutPanel { Location = new System.Drawing.Point(4, 18), AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            foreach (RibbonButton control in Walk(group).OfType<RibbonButton>())
            {
                RibbonButton c = control;
                Button b = new Button { Text = c.Label.Trim() == "" ? c.Name : c.Label.Trim(), AutoSize = true, Tag = c };
                b.Click += (s, e) => { Guard(c.PerformClick); Refresh2(); };
                buttons.Controls.Add(b);
            }
            return new GroupBox { Text = tab.Label + " / " + group.Label, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Tag = group, Controls = { buttons } };
        }

        // As PowerPoint does, what the add-in throws from a callback is reported (here on stderr) and the host stays up.
        private static void Guard(Action callback)
        {
            try { callback(); }
            catch (Exception ex) { Console.Error.WriteLine("Add-in exception: " + ex); }
        }

        private static System.Collections.Generic.IEnumerable<RibbonControl> Walk(RibbonControl c)
        {
            var items = c is RibbonGroup ? ((RibbonGroup)c).Items : c is RibbonBox ? ((RibbonBox)c).Items : c is RibbonMenu ? ((RibbonMenu)c).Items : null;
            return new[] { c }.Concat(items == null ? Enumerable.Empty<RibbonControl>() : items.SelectMany(Walk));
        }

        // The ribbon's visible groups, visible and enabled buttons, the active presentation's slides.
        private void Refresh2()
        {
            foreach (GroupBox g in _ribbon.Controls)
            {
                g.Visible = ((RibbonGroup)g.Tag).Visible;
                foreach (Button b in g.Controls[0].Controls)
                {
                    b.Visible = ((RibbonButton)b.Tag).Visible;
                    b.Enabled = ((RibbonButton)b.Tag).Enabled;
                }
            }
            PowerPoint.Presentation p = _app.ActivePresentation;
            Text = "PowerPoint stand-in - " + (p == null ? "no presentation" : p.Name);
            string[] slides = p == null ? new string[0] : Enumerable.Range(1, p.Slides.Count).Select(i => SlideText(p.Slides[i])).ToArray();
            if (!slides.SequenceEqual(_slides.Items.Cast<string>()))
            {
                _slides.Items.Clear();
                _slides.Items.AddRange(slides);
            }
        }

        private static string SlideText(PowerPoint.Slide slide)
        {
            string title = "";
            foreach (PowerPoint.Shape shape in slide.Shapes)
                if (shape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue && shape.TextFrame.TextRange.Text.Trim() != "")
                {
                    title = shape.TextFrame.TextRange.Text.Trim().Split('\r', '\n')[0];
                    break;
                }
            return "Slide " + slide.SlideIndex + ": " + title;
        }

        // A pane is docked on the right while it is visible.
        private void Dock(CustomTaskPane pane)
        {
            GroupBox box = new GroupBox { Text = pane.Title, Dock = DockStyle.Right, Width = pane.Width };
            pane.Control.Dock = DockStyle.Fill;
            box.Controls.Add(pane.Control);
            EventHandler sync = (s, e) =>
            {
                box.Width = pane.Width;
                if (pane.Visible && box.Parent == null) _panes.Controls.Add(box);
                if (!pane.Visible) _panes.Controls.Remove(box);
                _panes.Width = _panes.Controls.Cast<Control>().Sum(c => c.Width);
            };
            pane.VisibleChanged += sync;
            pane.Disposed += (s, e) => { _panes.Controls.Remove(box); _panes.Width = _panes.Controls.Cast<Control>().Sum(c => c.Width); };
        }
    }
}
