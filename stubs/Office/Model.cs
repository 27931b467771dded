// A stand-in for PowerPoint/VSTO: the in-memory object model (application, presentations, slides, shapes),
// with 1-based collections as in PowerPoint's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public class Application
    {
        public Application() { Presentations = new Presentations(this); }
        public Presentations Presentations { get; }
        public Presentation ActivePresentation { get { return Presentations.Active; } }
        public DocumentWindow ActiveWindow { get { return ActivePresentation == null ? null : ActivePresentation.Window; } }
        /// <summary>
        /// A fixed string that callers can overwrite, unlike PowerPoint, where Version is read-only
        /// and reports the installed release.
        /// </summary>
        public string Version { get; set; } = "14.0";
        public string ProductCode { get; set; } = "{00000000-0000-0000-0000-000000000000}";
        public float Width { get; set; } = 1024;
    }

    public class Presentations : IEnumerable
    {
        internal List<Presentation> L = new List<Presentation>();
        internal Presentation Active;
        Application app;
        internal Presentations(Application a) { app = a; }
        public int Count { get { return L.Count; } }
        public Presentation this[int i] { get { return L[i - 1]; } }
        public IEnumerator GetEnumerator() { return L.GetEnumerator(); }
        public Presentation Add(MsoTriState WithWindow = MsoTriState.msoTrue) { return Keep(Pptx.New(), WithWindow, false); }
        public Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            var p = Pptx.Load(FileName);
            if (Untitled != MsoTriState.msoTrue) p.FullName = System.IO.Path.GetFullPath(FileName);
            return Keep(p, WithWindow, ReadOnly == MsoTriState.msoTrue);
        }
        Presentation Keep(Presentation p, MsoTriState win, bool ro)
        {
            p.App = app; p.ro = ro; L.Add(p);
            if (win == MsoTriState.msoTrue) Active = p;
            return p;
        }
    }

    public class _Presentation
    {
        internal Application App;
        internal bool ro;
        internal DocumentWindow win;
        internal List<Design> D = new List<Design>();
        internal ThemeColorScheme Colors { get { return D[0].Colors; } }
        internal string fullName = "";
        internal Dictionary<string, string> Custom = new Dictionary<string, string>(), BuiltIn = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        internal _Presentation() { Slides = new Slides(this); Designs = new Designs(this); }

        public Slides Slides { get; }
        public Tags Tags { get; } = new Tags();
        public PageSetup PageSetup { get; } = new PageSetup();
        public Designs Designs { get; }
        public Master SlideMaster { get { return D[0].Master; } }
        public string FullName { get { return fullName == "" ? Name : fullName; } internal set { fullName = value; } }
        public string Name { get { return fullName == "" ? "Presentation1" : System.IO.Path.GetFileName(fullName); } }
        public string Path { get { return fullName == "" ? "" : System.IO.Path.GetDirectoryName(fullName); } }
        public MsoTriState ReadOnly { get { return ro ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public string Password { get; set; } = "";
        public PpDirection LayoutDirection { get; set; } = PpDirection.ppDirectionLeftToRight;
        public MsoLanguageID DefaultLanguageID { get; set; } = MsoLanguageID.msoLanguageIDEnglishUS;
        public object BuiltInDocumentProperties { get { return new DocumentProperties(BuiltIn); } }
        public object CustomDocumentProperties { get { return new DocumentProperties(Custom); } }
        internal DocumentWindow Window { get { return win ?? (win = new DocumentWindow((Presentation)this)); } }

        public void Save() { if (fullName == "") throw new InvalidOperationException("The presentation has no file name."); Pptx.Save(this, fullName); }
        /// <summary>
        /// FileFormat and EmbedTrueTypeFonts are ignored here, so every call writes the same
        /// package through Pptx.Save whatever format is asked for, unlike PowerPoint, which writes
        /// the requested format.
        /// </summary>
        public void SaveAs(string FileName, PpSaveAsFileType FileFormat = PpSaveAsFileType.ppSaveAsOpenXMLPresentation, MsoTriState EmbedTrueTypeFonts = MsoTriState.msoFalse)
        {
            Pptx.Save(this, FileName); fullName = System.IO.Path.GetFullPath(FileName); ro = false;
        }
        /// <summary>
        /// As with SaveAs, the format and font arguments are ignored in this stub.
        /// </summary>
        public void SaveCopyAs(string FileName, PpSaveAsFileType FileFormat = PpSaveAsFileType.ppSaveAsOpenXMLPresentation, MsoTriState EmbedTrueTypeFonts = MsoTriState.msoFalse) { Pptx.Save(this, FileName); }
        public void ApplyTemplate(string FileName)
        {
            var t = Pptx.Load(FileName);
            D.Clear(); D.AddRange(t.D);
            foreach (Slide s in Slides) s.Layout = Pptx.Match(D, s.Layout);
        }
        public void Close()
        {
            if (App == null) return;
            App.Presentations.L.Remove((Presentation)this);
            if (App.Presentations.Active == this) App.Presentations.Active = App.Presentations.L.LastOrDefault();
        }
    }

    public class Presentation : _Presentation { internal Presentation() { } }
    public class PresentationClass : Presentation { internal PresentationClass() { } }

    // Late-bound document properties: Item(name).Value and Add(name, link, type, value, source), as the code calls them through reflection.
    public class DocumentProperties
    {
        Dictionary<string, string> d;
        internal DocumentProperties(Dictionary<string, string> d) { this.d = d; }
        public DocumentProperty this[object Index] { get { string v; if (!d.TryGetValue(Index.ToString(), out v)) throw new ArgumentException("No property " + Index); return new DocumentProperty(Index.ToString(), v); } }
        public int Count { get { return d.Count; } }
        /// <summary>
        /// LinkToContent, Type and LinkSource are ignored, and the value is stored and returned as
        /// a string, unlike Office, which keeps the property's declared type and link.
        /// </summary>
        public DocumentProperty Add(string Name, bool LinkToContent, object Type, object Value, object LinkSource) { d[Name] = Convert.ToString(Value); return new DocumentProperty(Name, d[Name]); }
    }

    public class DocumentProperty
    {
        internal DocumentProperty(string n, string v) { Name = n; Value = v; }
        public string Name { get; }
        public object Value { get; }
    }

    public class PageSetup
    {
        public float SlideWidth { get; set; } = 720;
        public float SlideHeight { get; set; } = 540;
        public int FirstSlideNumber { get; set; } = 1;
    }

    public class Tags
    {
        internal List<KeyValuePair<string, string>> L = new List<KeyValuePair<string, string>>();
        int Find(string n) { return L.FindIndex(k => string.Equals(k.Key, n, StringComparison.OrdinalIgnoreCase)); }
        public string this[string Name] { get { int i = Find(Name); return i < 0 ? "" : L[i].Value; } }
        public int Count { get { return L.Count; } }
        public void Add(string Name, string Value)
        {
            var kv = new KeyValuePair<string, string>(Name.ToUpperInvariant(), Value);
            int i = Find(Name); if (i < 0) L.Add(kv); else L[i] = kv;
        }
        public void Delete(string Name) { int i = Find(Name); if (i >= 0) L.RemoveAt(i); }
        public string Name(int Index) { return L[Index - 1].Key; }
        public string Value(int Index) { return L[Index - 1].Value; }
        internal Tags Clone() { return new Tags { L = new List<KeyValuePair<string, string>>(L) }; }
    }

    public class Design
    {
        internal _Presentation Pres;
        internal object Src;                 // the source package's master part (Pptx keeps the package open)
        internal Master Master = new Master();
        internal List<CustomLayout> Layouts = new List<CustomLayout>();
        internal ThemeColorScheme Colors = new ThemeColorScheme();
        public string Name { get; internal set; } = "Office Theme";
        public void Delete()
        {
            if (Pres == null || Pres.D.Count < 2) return;
            Pres.D.Remove(this);
            foreach (Slide s in Pres.Slides) if (s.Layout != null && s.Layout.Design == this) s.Layout = Pptx.Match(Pres.D, s.Layout);
        }
    }

    public class Designs : IEnumerable
    {
        _Presentation p;
        internal Designs(_Presentation p) { this.p = p; }
        public Design this[int i] { get { return p.D[i - 1]; } }
        public int Count { get { return p.D.Count; } }
        public IEnumerator GetEnumerator() { return p.D.GetEnumerator(); }
    }

    public class Master
    {
        internal Shapes S = new Shapes(null);
        public Shapes Shapes { get { return S; } }
        public ShapeRange Background { get; } = new ShapeRange(new List<Shape> { new Shape() });
        public TextStyles TextStyles { get; } = new TextStyles();
    }

    public class TextStyles
    {
        internal TextStyle[] S = { new TextStyle(18), new TextStyle(44), new TextStyle(32) };
        public TextStyle this[PpTextStyleType Type] { get { return S[(int)Type - 1]; } }
    }

    public class TextStyle
    {
        internal TextStyle(float size) { var b = new Body(); b.DefR = new RP { Size = size }; TextFrame = new TextFrame(b); }
        public TextFrame TextFrame { get; }
    }

    public class CustomLayout
    {
        internal Design Design;
        internal object Src;
        internal string Name = "";
        internal Shapes S = new Shapes(null);
        public Shapes Shapes { get { return S; } }
        public float Width { get { return Design != null && Design.Pres != null ? Design.Pres.PageSetup.SlideWidth : 720; } }
        public float Height { get { return Design != null && Design.Pres != null ? Design.Pres.PageSetup.SlideHeight : 540; } }
    }

    public class ColorScheme { }

    public class Slides : IEnumerable
    {
        internal _Presentation P;
        internal List<Slide> L = new List<Slide>();
        internal Slides(_Presentation p) { P = p; }
        public int Count { get { return L.Count; } }
        public Slide this[int Index] { get { return L[Index - 1]; } }
        public IEnumerator GetEnumerator() { return L.ToList().GetEnumerator(); }
        internal void Insert(int at, Slide s)
        {
            s.Owner = this; s.Layout = Pptx.Match(P.D, s.Layout);
            if (s.SlideID == 0) s.SlideID = L.Concat(new[] { s }).Max(x => x.SlideID) + 1;
            if (L.Any(x => x.SlideID == s.SlideID)) s.SlideID = L.Max(x => x.SlideID) + 1;
            L.Insert(at, s);
        }
        public int InsertFromFile(string FileName, int Index, int SlideStart = 1, int SlideEnd = -1)
        {
            var src = Pptx.Load(FileName);
            if (SlideEnd == -1) SlideEnd = src.Slides.Count;
            int n = 0;
            for (int i = SlideStart; i <= SlideEnd && i <= src.Slides.Count; i++, n++) Insert(Index + n, src.Slides[i].Clone());
            return n;
        }
        public SlideRange Paste(int Index = -1)
        {
            var c = Clipboard.Slide;
            if (c == null) throw new InvalidOperationException("Nothing to paste.");
            var s = c.Clone(); s.SlideID = 0;
            Insert(Index == -1 ? L.Count : Index - 1, s);
            return new SlideRange(new List<Slide> { s });
        }
    }

    /// <summary>
    /// A process-wide static slot that only Copy and Paste in this model read and write, unlike
    /// PowerPoint, which goes through the system clipboard, so nothing copied here is visible to
    /// other programs.
    /// </summary>
    internal static class Clipboard { public static Slide Slide; public static List<Shape> Shapes; }

    public class Slide
    {
        internal Slides Owner;
        internal CustomLayout Layout;
        internal Slide notes;
        public Slide() { Shapes = new Shapes(this); }
        public Slide _Slide { get { return this; } }
        public int SlideID { get; internal set; }
        public int SlideIndex { get { return Owner == null ? 0 : Owner.L.IndexOf(this) + 1; } }
        public Shapes Shapes { get; internal set; }
        public Tags Tags { get; internal set; } = new Tags();
        public TimeLine TimeLine { get; } = new TimeLine();
        public SlideShowTransition SlideShowTransition { get; } = new SlideShowTransition();
        public ShapeRange Background { get; } = new ShapeRange(new List<Shape> { new Shape() });
        public ColorScheme ColorScheme { get; set; } = new ColorScheme();
        public MsoTriState FollowMasterBackground { get; set; } = MsoTriState.msoTrue;
        public MsoTriState DisplayMasterShapes { get; set; } = MsoTriState.msoTrue;
        public CustomLayout CustomLayout { get { return Layout; } }
        public Design Design { get { return Layout == null ? null : Layout.Design; } set { if (value != null) Layout = Pptx.Match(new List<Design> { value }, Layout); } }
        public ThemeColorScheme ThemeColorScheme { get { return Layout != null ? Layout.Design.Colors : new ThemeColorScheme(); } }
        public SlideRange NotesPage { get { return new SlideRange(new List<Slide> { Notes }); } }
        internal Slide Notes
        {
            get
            {
                if (notes != null) return notes;
                notes = new Slide();
                var img = notes.Shapes.Add(new Shape { Type = MsoShapeType.msoPlaceholder, Ph = PpPlaceholderType.ppPlaceholderTitle, Name = "Slide Image Placeholder 1", Left = 90, Top = 54, Width = 360, Height = 270 });
                img.HasText = false;
                notes.Shapes.Add(new Shape { Type = MsoShapeType.msoPlaceholder, Ph = PpPlaceholderType.ppPlaceholderBody, Name = "Notes Placeholder 2", Left = 54, Top = 342, Width = 432, Height = 324 });
                return notes;
            }
        }
        public void Copy() { Clipboard.Slide = Clone(); }
        public void Delete() { if (Owner != null) Owner.L.Remove(this); Owner = null; }
        /// <summary>
        /// FilterName is ignored, and the file is always a blank white PNG of the computed size,
        /// unlike PowerPoint, which renders the slide's content in the format the filter names.
        /// </summary>
        public void Export(string FileName, string FilterName, int ScaleWidth = 0, int ScaleHeight = 0)
        {
            var ps = Owner != null ? Owner.P.PageSetup : new PageSetup();
            int w = ScaleWidth > 0 ? ScaleWidth : (int)(ps.SlideWidth * 4 / 3), h = ScaleHeight > 0 ? ScaleHeight : (int)(ps.SlideHeight * 4 / 3);
            using (var b = new System.Drawing.Bitmap(w, h))
            {
                using (var g = System.Drawing.Graphics.FromImage(b)) g.Clear(System.Drawing.Color.White);
                // Through a FileStream, so that MONO_IOMAP maps a \-joined path (libgdiplus would take it literally).
                using (var f = System.IO.File.Create(FileName)) b.Save(f, System.Drawing.Imaging.ImageFormat.Png);
            }
        }
        internal Slide Clone()
        {
            var s = new Slide { SlideID = SlideID, Layout = Layout, Tags = Tags.Clone(), FollowMasterBackground = FollowMasterBackground, DisplayMasterShapes = DisplayMasterShapes };
            s.Shapes = Shapes.Clone(s);
            if (notes != null) { s.notes = new Slide(); s.notes.Shapes = notes.Shapes.Clone(s.notes); }
            return s;
        }
    }

    public class SlideRange : IEnumerable
    {
        internal List<Slide> L;
        internal SlideRange(List<Slide> l) { L = l; }
        public Slide this[int Index] { get { return L[Index - 1]; } }
        public int Count { get { return L.Count; } }
        public IEnumerator GetEnumerator() { return L.GetEnumerator(); }
        public Shapes Shapes { get { return L[0].Shapes; } }
        public ShapeRange Background { get { return L[0].Background; } }
        public CustomLayout CustomLayout { get { return L[0].CustomLayout; } }
        public ColorScheme ColorScheme { get { return L[0].ColorScheme; } set { foreach (var s in L) s.ColorScheme = value; } }
        public Design Design { get { return L[0].Design; } set { foreach (var s in L) s.Design = value; } }
        public MsoTriState FollowMasterBackground { get { return L[0].FollowMasterBackground; } set { foreach (var s in L) s.FollowMasterBackground = value; } }
        public void Delete() { foreach (var s in L.ToList()) s.Delete(); }
        public void Export(string FileName, string FilterName, int ScaleWidth = 0, int ScaleHeight = 0) { L[0].Export(FileName, FilterName, ScaleWidth, ScaleHeight); }
    }

    public class SlideShowTransition { public PpEntryEffect EntryEffect { get; set; } }

    public class TimeLine
    {
        public Sequence MainSequence { get; } = new Sequence();
        public Sequences InteractiveSequences { get; } = new Sequences();
    }

    public class Sequences
    {
        internal List<Sequence> L = new List<Sequence>();
        public Sequence this[int Index] { get { return L[Index - 1]; } }
        public int Count { get { return L.Count; } }
    }

    public class Sequence : IEnumerable
    {
        internal List<Effect> L = new List<Effect>();
        public Effect this[int Index] { get { return L[Index - 1]; } }
        public int Count { get { return L.Count; } }
        public IEnumerator GetEnumerator() { return L.ToList().GetEnumerator(); }
        public Effect Clone(Effect Effect, int Index = -1)
        {
            var e = new Effect { Seq = this, Shape = Effect.Shape, EffectType = Effect.EffectType };
            L.Insert(Index == -1 ? L.Count : Math.Min(Index - 1, L.Count), e);
            return e;
        }
    }

    public class Effect
    {
        internal Sequence Seq;
        public Shape Shape { get; set; }
        public MsoAnimEffect EffectType { get; set; }
        public Timing Timing { get; } = new Timing();
        public void Delete() { if (Seq != null) Seq.L.Remove(this); }
    }

    public class Timing { public float Duration { get; set; } = 0.5f; }

    public class Shapes : IEnumerable
    {
        internal Slide Slide;
        internal List<Shape> L = new List<Shape>();
        internal Shapes(Slide s) { Slide = s; }
        public int Count { get { return L.Count; } }
        public Shape this[object Index] { get { return Index is string ? L.First(x => x.Name == (string)Index) : L[Convert.ToInt32(Index) - 1]; } }
        public IEnumerator GetEnumerator() { return L.ToList().GetEnumerator(); }
        public Placeholders Placeholders { get { return new Placeholders(L.Where(x => x.Type == MsoShapeType.msoPlaceholder).ToList()); } }
        internal int NextId() { return AllIds().DefaultIfEmpty(1).Max() + 1; }
        IEnumerable<int> AllIds() { return L.SelectMany(x => new[] { x.Id }.Concat(x.Group.SelectMany(g => g.AllShapes().Select(y => y.Id)))); }
        internal Shape Add(Shape s)
        {
            s.Parent = this;
            if (s.Id == 0 || AllIds().Contains(s.Id)) s.Id = NextId();
            if (string.IsNullOrEmpty(s.Name)) s.Name = s.Type + " " + s.Id;
            L.Add(s);
            return s;
        }
        /// <summary>
        /// Orientation is ignored, so every text box gets the default text direction, unlike
        /// PowerPoint, which honours the requested orientation.
        /// </summary>
        public Shape AddTextbox(MsoTextOrientation Orientation, float Left, float Top, float Width, float Height)
        {
            return Add(new Shape { Type = MsoShapeType.msoTextBox, Name = "TextBox " + NextId(), Left = Left, Top = Top, Width = Width, Height = Height });
        }
        /// <summary>
        /// LinkToFile and SaveWithDocument are ignored, and the file's bytes are always embedded,
        /// unlike PowerPoint, which can keep a link to the file instead.
        /// </summary>
        public Shape AddPicture(string FileName, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width = -1, float Height = -1)
        {
            var bytes = System.IO.File.ReadAllBytes(FileName);
            if (Width < 0 || Height < 0)
                using (var img = System.Drawing.Image.FromFile(FileName)) { if (Width < 0) Width = img.Width * 0.75f; if (Height < 0) Height = img.Height * 0.75f; }
            var s = new Shape { Type = MsoShapeType.msoPicture, Name = "Picture " + NextId(), Left = Left, Top = Top, Width = Width, Height = Height, Image = bytes, ImageType = Pptx.ImageType(FileName) };
            s.HasText = false;
            return Add(s);
        }
        public ShapeRange Paste()
        {
            if (Clipboard.Shapes == null) throw new InvalidOperationException("Nothing to paste.");
            return new ShapeRange(Clipboard.Shapes.Select(x => { var c = x.Clone(); c.Id = 0; return Add(c); }).ToList());
        }
        public ShapeRange Range(object Index = null) { return Pick(L, Index); }
        internal static ShapeRange Pick(List<Shape> l, object Index)
        {
            if (Index == null || Index == Type.Missing) return new ShapeRange(l.ToList());
            var items = Index is Array ? ((Array)Index).Cast<object>() : new[] { Index };
            return new ShapeRange(items.Select(o => o is string ? l.First(x => x.Name == (string)o) : l[Convert.ToInt32(o) - 1]).ToList());
        }
        internal Shapes Clone(Slide s) { var n = new Shapes(s); foreach (var x in L) { var c = x.Clone(); c.Parent = n; n.L.Add(c); } return n; }
    }

    public class Placeholders : IEnumerable
    {
        List<Shape> l;
        internal Placeholders(List<Shape> l) { this.l = l; }
        public int Count { get { return l.Count; } }
        public Shape this[int Index] { get { return l[Index - 1]; } }
        public IEnumerator GetEnumerator() { return l.GetEnumerator(); }
    }

    public class GroupShapes : IEnumerable
    {
        Shape g;
        internal GroupShapes(Shape g) { this.g = g; }
        public int Count { get { return g.Group.Count; } }
        public Shape this[object Index] { get { return g.Group[Convert.ToInt32(Index) - 1]; } }
        public IEnumerator GetEnumerator() { return g.Group.GetEnumerator(); }
        public ShapeRange Range(object Index = null) { return Shapes.Pick(g.Group, Index); }
    }

    public class Shape
    {
        internal Shapes Parent;
        internal Body B;
        internal bool HasText = true;
        internal PpPlaceholderType Ph;
        internal int PhIdx = -1;
        internal List<Shape> Group = new List<Shape>();
        internal byte[] Image;
        internal string ImageType;
        internal string Raw;                       // a graphic frame kept as its XML (SmartArt, chart, OLE)
        internal Dictionary<string, object> RawParts;
        internal RP Act = new RP();
        internal Table table;
        public Shape() { B = new Body { Owner = this }; }
        public int Id { get; internal set; }
        public string Name { get; set; }
        public MsoShapeType Type { get; internal set; } = MsoShapeType.msoAutoShape;
        public MsoAutoShapeType AutoShapeType { get; set; } = MsoAutoShapeType.msoShapeRectangle;
        public PpMediaType MediaType { get; internal set; } = PpMediaType.ppMediaTypeOther;
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
        public MsoTriState HasTextFrame { get { return HasText && Type != MsoShapeType.msoGroup && Type != MsoShapeType.msoTable && Type != MsoShapeType.msoPicture ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public MsoTriState HasTable { get { return table != null ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public TextFrame TextFrame { get { return new TextFrame(B); } }
        public TextFrame2 TextFrame2 { get { return new TextFrame2(B); } }
        public Table Table { get { if (table == null) throw new InvalidOperationException("This shape has no table."); return table; } }
        public GroupShapes GroupItems { get { return new GroupShapes(this); } }
        public PlaceholderFormat PlaceholderFormat
        {
            get
            {
                if (Type != MsoShapeType.msoPlaceholder) throw new InvalidOperationException("This shape is not a placeholder.");
                var ct = Image != null ? MsoShapeType.msoPicture : table != null ? MsoShapeType.msoTable : Raw != null ? MsoShapeType.msoSmartArt : MsoShapeType.msoAutoShape;
                return new PlaceholderFormat { Type = Ph, ContainedType = ct };
            }
        }
        public FillFormat Fill { get; internal set; } = new FillFormat();
        public LineFormat Line { get; internal set; } = new LineFormat();
        public PictureFormat PictureFormat { get; internal set; } = new PictureFormat();
        public AnimationSettings AnimationSettings { get; internal set; } = new AnimationSettings();
        public ActionSettings ActionSettings { get { return new ActionSettings(() => Act, f => { Act = Act.Clone(); f(Act); }); } }
        public Tags Tags { get; internal set; } = new Tags();
        public void Copy() { Clipboard.Shapes = new List<Shape> { Clone() }; }
        public void Delete() { if (Parent != null) Parent.L.Remove(this); Parent = null; }
        /// <summary>
        /// Only msoBringToFront and msoSendToBack change the order here, and every other command
        /// does nothing, unlike PowerPoint, which also moves a shape one step forward or backward.
        /// </summary>
        public void ZOrder(MsoZOrderCmd ZOrderCmd)
        {
            if (Parent == null) return;
            if (ZOrderCmd == MsoZOrderCmd.msoBringToFront) { Parent.L.Remove(this); Parent.L.Add(this); }
            if (ZOrderCmd == MsoZOrderCmd.msoSendToBack) { Parent.L.Remove(this); Parent.L.Insert(0, this); }
        }
        internal IEnumerable<Shape> AllShapes() { return new[] { this }.Concat(Group.SelectMany(g => g.AllShapes())); }
        internal Shape Clone()
        {
            var s = (Shape)MemberwiseClone();
            s.Parent = null; s.B = B.Clone(s); s.Tags = Tags.Clone();
            s.Group = Group.Select(g => g.Clone()).ToList();
            if (table != null) s.table = table.Clone();
            return s;
        }
    }

    public class ShapeRange : IEnumerable
    {
        internal List<Shape> L;
        internal ShapeRange(List<Shape> l) { L = l; }
        public Shape this[object Index] { get { return L[Convert.ToInt32(Index) - 1]; } }
        public int Count { get { return L.Count; } }
        public IEnumerator GetEnumerator() { return L.GetEnumerator(); }
        public MsoShapeType Type { get { return L[0].Type; } }
        public FillFormat Fill { get { return L[0].Fill; } }
        public Table Table { get { return L[0].Table; } }
        public float Left { get { return L[0].Left; } set { foreach (var s in L) s.Left = value; } }
        public float Top { get { return L[0].Top; } set { foreach (var s in L) s.Top = value; } }
        public float Width { get { return L[0].Width; } set { foreach (var s in L) s.Width = value; } }
        public float Height { get { return L[0].Height; } set { foreach (var s in L) s.Height = value; } }
        /// <summary>
        /// Stored on the range object itself and never passed to its shapes, unlike PowerPoint,
        /// which sets the flag on each shape in the range.
        /// </summary>
        public MsoTriState LockAspectRatio { get; set; }
        /// <summary>
        /// RelativeToOriginalSize and fScale are ignored, so the width always scales from the
        /// current size with the left edge fixed, unlike PowerPoint, which honours both arguments.
        /// </summary>
        public void ScaleWidth(float Factor, MsoTriState RelativeToOriginalSize, MsoScaleFrom fScale = MsoScaleFrom.msoScaleFromTopLeft) { foreach (var s in L) s.Width *= Factor; }
        /// <summary>
        /// The same holds for height: the current height is always multiplied, and the top edge
        /// stays where it is.
        /// </summary>
        public void ScaleHeight(float Factor, MsoTriState RelativeToOriginalSize, MsoScaleFrom fScale = MsoScaleFrom.msoScaleFromTopLeft) { foreach (var s in L) s.Height *= Factor; }
    }

    public class PlaceholderFormat
    {
        public PpPlaceholderType Type { get; internal set; }
        public MsoShapeType ContainedType { get; internal set; }
    }

    public class PictureFormat
    {
        public float CropLeft { get; set; }
        public float CropTop { get; set; }
        public float CropRight { get; set; }
        public float CropBottom { get; set; }
    }

    public class FillFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
        public MsoFillType Type { get; internal set; } = MsoFillType.msoFillSolid;
        public ColorFormat ForeColor { get; set; } = new ColorFormat();
        public ColorFormat BackColor { get; set; } = new ColorFormat();
        public float Transparency { get; set; }
        public MsoGradientColorType GradientColorType { get; internal set; } = MsoGradientColorType.msoGradientMixed;
        public float GradientDegree { get; internal set; }
        public GradientStops GradientStops { get; } = new GradientStops();
        public MsoGradientStyle GradientStyle { get; internal set; } = MsoGradientStyle.msoGradientMixed;
        public int GradientVariant { get; internal set; }
        public MsoPatternType Pattern { get; internal set; } = MsoPatternType.msoPatternMixed;
        public MsoPresetGradientType PresetGradientType { get; internal set; } = MsoPresetGradientType.msoPresetGradientMixed;
        public MsoPresetTexture PresetTexture { get; internal set; } = MsoPresetTexture.msoPresetTextureMixed;
        public MsoTextureType TextureType { get; internal set; } = MsoTextureType.msoTextureTypeMixed;
        public void Solid() { Type = MsoFillType.msoFillSolid; }
        public void Patterned(MsoPatternType Pattern) { Type = MsoFillType.msoFillPatterned; this.Pattern = Pattern; }
        public void OneColorGradient(MsoGradientStyle Style, int Variant, float Degree) { Type = MsoFillType.msoFillGradient; GradientColorType = MsoGradientColorType.msoGradientOneColor; GradientStyle = Style; GradientVariant = Variant; GradientDegree = Degree; }
        public void TwoColorGradient(MsoGradientStyle Style, int Variant) { Type = MsoFillType.msoFillGradient; GradientColorType = MsoGradientColorType.msoGradientTwoColors; GradientStyle = Style; GradientVariant = Variant; }
        public void PresetGradient(MsoGradientStyle Style, int Variant, MsoPresetGradientType PresetGradientType) { Type = MsoFillType.msoFillGradient; GradientColorType = MsoGradientColorType.msoGradientPresetColors; GradientStyle = Style; GradientVariant = Variant; this.PresetGradientType = PresetGradientType; }
        public void PresetTextured(MsoPresetTexture PresetTexture) { Type = MsoFillType.msoFillTextured; TextureType = MsoTextureType.msoTexturePreset; this.PresetTexture = PresetTexture; }
        /// <summary>
        /// Only the fill type changes, and the picture file is never read, unlike PowerPoint, which
        /// loads the image into the fill.
        /// </summary>
        public void UserPicture(string PictureFile) { Type = MsoFillType.msoFillPicture; }
    }

    public class LineFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
        public float Weight { get; set; } = 0.75f;
        public ColorFormat ForeColor { get; } = new ColorFormat();
    }

    public class AnimationSettings
    {
        public PpAdvanceMode AdvanceMode { get; set; } = PpAdvanceMode.ppAdvanceOnClick;
        public float AdvanceTime { get; set; }
        public PpAfterEffect AfterEffect { get; set; }
        public MsoTriState Animate { get; set; }
        public MsoTriState AnimateBackground { get; set; }
        public MsoTriState AnimateTextInReverse { get; set; }
        public int AnimationOrder { get; set; }
        public PpChartUnitEffect ChartUnitEffect { get; set; }
        public ColorFormat DimColor { get; } = new ColorFormat();
        public PpEntryEffect EntryEffect { get; set; }
        public PlaySettings PlaySettings { get; } = new PlaySettings();
        public PpTextLevelEffect TextLevelEffect { get; set; }
        public PpTextUnitEffect TextUnitEffect { get; set; }
    }

    public class PlaySettings
    {
        public string ActionVerb { get; set; } = "";
        public MsoTriState HideWhileNotPlaying { get; set; }
        public MsoTriState LoopUntilStopped { get; set; }
        public MsoTriState PauseAnimation { get; set; }
        public MsoTriState PlayOnEntry { get; set; }
        public MsoTriState RewindMovie { get; set; }
        public int StopAfterSlides { get; set; }
    }

    public class Table
    {
        internal Cell[,] C;
        internal float[] ColW, RowH;
        internal Table(int rows, int cols) { C = new Cell[rows, cols]; for (int r = 0; r < rows; r++) for (int c = 0; c < cols; c++) C[r, c] = new Cell(); ColW = new float[cols]; RowH = new float[rows]; }
        public Cell Cell(int Row, int Column) { return C[Row - 1, Column - 1]; }
        public Rows Rows { get { return new Rows { Count = C.GetLength(0) }; } }
        public Columns Columns { get { return new Columns { Count = C.GetLength(1) }; } }
        public bool FirstRow { get; set; } = true;
        public bool FirstCol { get; set; }
        public bool LastRow { get; set; }
        public bool LastCol { get; set; }
        public bool HorizBanding { get; set; } = true;
        public bool VertBanding { get; set; }
        /// <summary>
        /// An empty body, so no style is applied to the table, unlike PowerPoint, which reformats
        /// it with the given table style.
        /// </summary>
        public void ApplyStyle(string StyleID = "", bool SaveFormatting = false) { }
        internal Table Clone()
        {
            var t = (Table)MemberwiseClone(); t.C = (Cell[,])C.Clone();
            for (int r = 0; r < C.GetLength(0); r++) for (int c = 0; c < C.GetLength(1); c++) t.C[r, c] = new Cell { Shape = C[r, c].Shape.Clone() };
            return t;
        }
    }

    public class Rows { public int Count { get; internal set; } }
    public class Columns { public int Count { get; internal set; } }

    public class Cell
    {
        public Shape Shape { get; internal set; } = new Shape { Type = MsoShapeType.msoAutoShape };
        public Borders Borders { get; } = new Borders();
    }

    public class Borders
    {
        LineFormat[] l = Enumerable.Range(0, 6).Select(i => new LineFormat()).ToArray();
        public LineFormat this[PpBorderType BorderType] { get { return l[(int)BorderType - 1]; } }
    }

    public class DocumentWindow
    {
        Presentation p;
        internal DocumentWindow(Presentation p) { this.p = p; View = new View(p); }
        public PpViewType ViewType { get; set; } = PpViewType.ppViewNormal;
        public View View { get; }
        public Panes Panes { get { return new Panes(this); } }
        public Selection Selection { get { var s = View.Slide; return new Selection { SlideRange = new SlideRange(s == null ? new List<Slide>() : new List<Slide> { s }) }; } }
    }

    public class View
    {
        Presentation p; int cur = 1;
        internal View(Presentation p) { this.p = p; }
        public Slide Slide { get { return p.Slides.Count == 0 ? null : p.Slides[Math.Min(cur, p.Slides.Count)]; } }
        public void GotoSlide(int Index) { cur = Index; }
    }

    public class Panes
    {
        DocumentWindow w;
        internal Panes(DocumentWindow w) { this.w = w; }
        public Pane this[int Index] { get { return new Pane { ViewType = Index == 2 && w.ViewType == PpViewType.ppViewNormal ? PpViewType.ppViewSlide : w.ViewType }; } }
        public int Count { get { return 3; } }
    }

    public class Pane { public PpViewType ViewType { get; internal set; } }
    public class Selection { public SlideRange SlideRange { get; internal set; } }
}
