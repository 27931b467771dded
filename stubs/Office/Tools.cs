// A stand-in for PowerPoint/VSTO: the VSTO 3.0 ribbon classes and custom task panes, with raisers for what Office would do
// (load the ribbon, click a control, show or hide a pane).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools
{
    public class CustomTaskPane : IDisposable
    {
        bool visible;
        internal CustomTaskPane(UserControl c, string title, object window) { Control = c; Title = title; Window = window; }
        public UserControl Control { get; }
        public string Title { get; }
        public object Window { get; }
        public MsoCTPDockPosition DockPosition { get; set; } = MsoCTPDockPosition.msoCTPDockPositionRight;
        /// <summary>
        /// Width and Height take any value here, whatever the dock position. In VSTO, setting Width
        /// on a pane docked at the top or bottom, or Height on a pane docked left or right, throws
        /// InvalidOperationException.
        /// </summary>
        public int Width { get; set; } = 300;
        public int Height { get; set; }
        public bool Visible
        {
            get { return visible; }
            set { if (visible == value) return; visible = value; if (VisibleChanged != null) VisibleChanged(this, EventArgs.Empty); }
        }
        public event EventHandler VisibleChanged;
        public event EventHandler Disposed;
        public void Dispose() { if (Disposed != null) Disposed(this, EventArgs.Empty); if (Control != null) Control.Dispose(); }
    }

    /// <summary>
    /// This collection has no Remove or RemoveAt, unlike VSTO's CustomTaskPaneCollection, so here a
    /// pane leaves it only when it is disposed.
    /// </summary>
    public class CustomTaskPaneCollection : IEnumerable<CustomTaskPane>
    {
        List<CustomTaskPane> l = new List<CustomTaskPane>();
        public event EventHandler<CustomTaskPaneEventArgs> Added;
        public int Count { get { return l.Count; } }
        public CustomTaskPane this[int i] { get { return l[i]; } }
        public CustomTaskPane Add(UserControl control, string title) { return Add(control, title, null); }
        public CustomTaskPane Add(UserControl control, string title, object window)
        {
            var p = new CustomTaskPane(control, title, window);
            l.Add(p);
            p.Disposed += (s, e) => l.Remove(p);
            if (Added != null) Added(this, new CustomTaskPaneEventArgs(p));
            return p;
        }
        public IEnumerator<CustomTaskPane> GetEnumerator() { return l.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return l.GetEnumerator(); }
    }

    // The VSTO add-in base: the add-in's generated half gets the application in Initialize and names its ribbons in
    // CreateRibbonObjects. Load/Unload are what PowerPoint does with an add-in when it starts and when it closes.
    public class AddIn
    {
        public CustomTaskPaneCollection CustomTaskPanes { get; } = new CustomTaskPaneCollection();
        public Ribbon.OfficeRibbon[] Ribbons { get; private set; } = new Ribbon.OfficeRibbon[0];
        public event EventHandler Startup;
        public event EventHandler Shutdown;
        protected virtual void Initialize(Microsoft.Office.Interop.PowerPoint.Application application) { }
        protected virtual Ribbon.OfficeRibbon[] CreateRibbonObjects() { return new Ribbon.OfficeRibbon[0]; }

        // Creates the add-in class an add-in assembly holds (the one deriving from AddIn), as the VSTO loader does.
        public static AddIn Create(System.Reflection.Assembly assembly)
        {
            Type t = assembly.GetTypes().First(x => typeof(AddIn).IsAssignableFrom(x) && !x.IsAbstract);
            return (AddIn)Activator.CreateInstance(t, true);
        }

        public void Load(Microsoft.Office.Interop.PowerPoint.Application application)
        {
            Initialize(application);
            Ribbons = CreateRibbonObjects();
            if (Startup != null) Startup(this, EventArgs.Empty);
            foreach (var r in Ribbons) r.PerformLoad();
        }

        public void Unload()
        {
            foreach (var r in Ribbons) r.PerformClose();
            if (Shutdown != null) Shutdown(this, EventArgs.Empty);
        }
    }

    public class CustomTaskPaneEventArgs : EventArgs
    {
        public CustomTaskPaneEventArgs(CustomTaskPane p) { Pane = p; }
        public CustomTaskPane Pane { get; }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public class RibbonComponent : Component
    {
        public string Name { get; set; } = "";
        public object Tag { get; set; }
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout = true) { }
        public void PerformLayout() { }
    }

    public class RibbonControl : RibbonComponent
    {
        public string Id { get { return Name; } }
        public string Label { get; set; } = "";
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public RibbonControlId ControlId { get; } = new RibbonControlId();
    }

    public enum RibbonControlIdType { Custom = 0, Office = 1 }

    public class RibbonControlId
    {
        public RibbonControlIdType ControlIdType { get; set; }
        public string OfficeId { get; set; } = "";
    }

    public class RibbonControlEventArgs : EventArgs
    {
        public RibbonControlEventArgs(RibbonControl control) { Control = control; }
        public RibbonControl Control { get; }
    }

    public class RibbonUIEventArgs : EventArgs { }

    public class RibbonButton : RibbonControl
    {
        public RibbonControlSize ControlSize { get; set; }
        public System.Drawing.Image Image { get; set; }
        public bool ShowImage { get; set; }
        public string ScreenTip { get; set; } = "";
        public string SuperTip { get; set; } = "";
        public event EventHandler<RibbonControlEventArgs> Click;
        public void PerformClick() { if (Click != null) Click(this, new RibbonControlEventArgs(this)); }
    }

    public class RibbonLabel : RibbonControl { }
    public class RibbonSeparator : RibbonControl { }

    public class RibbonMenu : RibbonControl
    {
        public List<RibbonControl> Items { get; } = new List<RibbonControl>();
        public System.Drawing.Image Image { get; set; }
        public bool ShowImage { get; set; }
        public string ScreenTip { get; set; } = "";
        public string SuperTip { get; set; } = "";
    }

    public class RibbonBox : RibbonControl { public List<RibbonControl> Items { get; } = new List<RibbonControl>(); }
    public class RibbonGroup : RibbonControl { public List<RibbonControl> Items { get; } = new List<RibbonControl>(); }
    public class RibbonTab : RibbonControl { public List<RibbonGroup> Groups { get; } = new List<RibbonGroup>(); }

    public class OfficeRibbon : RibbonComponent
    {
        public string RibbonType { get; set; } = "";
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();
        public event EventHandler<RibbonUIEventArgs> Load;
        public event EventHandler Close;
        public void PerformLoad() { if (Load != null) Load(this, new RibbonUIEventArgs()); }
        public void PerformClose() { if (Close != null) Close(this, EventArgs.Empty); }

        // Every control of the ribbon, tab by tab, group by group, boxes and menus opened.
        public IEnumerable<RibbonControl> AllControls()
        {
            Func<RibbonControl, IEnumerable<RibbonControl>> walk = null;
            walk = c => new[] { c }.Concat((c is RibbonGroup ? ((RibbonGroup)c).Items : c is RibbonBox ? ((RibbonBox)c).Items : c is RibbonMenu ? ((RibbonMenu)c).Items : new List<RibbonControl>()).SelectMany(walk));
            return Tabs.SelectMany(t => new RibbonControl[] { t }.Concat(t.Groups.SelectMany(walk)));
        }
    }

    public class RibbonReadOnlyCollection : IEnumerable<OfficeRibbon>
    {
        protected List<OfficeRibbon> Ribbons = new List<OfficeRibbon>();
        public void Add(OfficeRibbon r) { Ribbons.Add(r); }
        public T GetRibbon<T>() where T : OfficeRibbon { return Ribbons.OfType<T>().FirstOrDefault(); }
        public IEnumerator<OfficeRibbon> GetEnumerator() { return Ribbons.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return Ribbons.GetEnumerator(); }
    }
}
