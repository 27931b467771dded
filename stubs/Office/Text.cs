// A stand-in for PowerPoint/VSTO: one text model (characters with run and paragraph properties)
// behind both TextFrame.TextRange and TextFrame2.TextRange.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    internal sealed class RP
    {
        public MsoTriState Bold, Italic, Shadow;
        public MsoTextUnderlineType U;
        public float Size = 18, Baseline;
        public string Name = "Calibri", NameOther, Link, SubLink, Tip;
        public int? Color;
        public int Strike, Lang = 1033;
        public MsoTextCaps Caps;
        public RP Clone() { return (RP)MemberwiseClone(); }
        public bool Same(RP o)
        {
            return Bold == o.Bold && Italic == o.Italic && Shadow == o.Shadow && U == o.U && Size == o.Size && Baseline == o.Baseline
                && Name == o.Name && Color == o.Color && Strike == o.Strike && Caps == o.Caps && Lang == o.Lang && Link == o.Link && SubLink == o.SubLink;
        }
    }

    internal sealed class PPr
    {
        public int Align = 1, Dir = 1, Level = 1, Bullet;
        public PPr Clone() { return (PPr)MemberwiseClone(); }
    }

    internal struct Ch { public char C; public RP R; public PPr P; }

    internal sealed class Body
    {
        public List<Ch> C = new List<Ch>();
        public RP DefR = new RP();
        public PPr DefP = new PPr();
        public Shape Owner;
        public string Text { get { var sb = new StringBuilder(); foreach (var c in C) sb.Append(c.C); return sb.ToString(); } }
        public Body Clone(Shape owner) { return new Body { C = new List<Ch>(C), DefR = DefR, DefP = DefP, Owner = owner }; }

        public List<int[]> Paragraphs()
        {
            var l = new List<int[]>();
            int s = 0;
            for (int i = 0; i < C.Count; i++)
                if (C[i].C == '\r') { l.Add(new[] { s, i + 1 - s }); s = i + 1; }
            l.Add(new[] { s, C.Count - s });
            return l;
        }

        public void Replace(int s, int l, string t)
        {
            t = (t ?? "").Replace("\r\n", "\r").Replace('\n', '\r');
            RP r = l > 0 ? C[s].R : s > 0 && C[s - 1].C != '\r' ? C[s - 1].R : s < C.Count ? C[s].R : s > 0 ? C[s - 1].R : DefR;
            PPr p = s < C.Count ? C[s].P : s > 0 ? C[s - 1].P : DefP;
            C.RemoveRange(s, l);
            C.InsertRange(s, t.Select(ch => new Ch { C = ch, R = r, P = p }));
        }
    }

    // A range of a body: start, length and the unit its Count and items are made of (0 whole, 1 characters, 2 paragraphs, 3 runs).
    internal sealed class Span
    {
        public Body B; public int S, L, U;
        public Span(Body b, int s, int l, int u) { B = b; S = s; L = l; U = u; }
        int E { get { return S + L; } }

        public List<int[]> Segs(int u)
        {
            var r = new List<int[]>();
            if (u == 0) { r.Add(new[] { S, L }); return r; }
            if (u == 1) { for (int i = S; i < E; i++) r.Add(new[] { i, 1 }); return r; }
            foreach (var p in B.Paragraphs())
            {
                int ps = p[0], pe = p[0] + p[1];
                bool ov = (p[1] == 0 || L == 0) ? (ps <= E && S <= pe) : (ps < E && S < pe);
                if (!ov) continue;
                if (u == 2) { r.Add(p); continue; }
                int a = Math.Max(ps, S), z = Math.Min(pe, E), st = a;
                for (int i = a; i < z; i++)
                {
                    bool brk = i + 1 == z || (B.C[i + 1].C != '\r' && !B.C[i + 1].R.Same(B.C[st].R));
                    if (brk) { r.Add(new[] { st, i + 1 - st }); st = i + 1; }
                }
            }
            return r;
        }

        public int Count { get { return U == 0 ? 1 : Segs(U).Count; } }
        public Span Item(int i) { var g = Segs(U); if (i < 1 || i > g.Count) throw new ArgumentException("index"); return new Span(B, g[i - 1][0], g[i - 1][1], U); }
        public IEnumerable<Span> Items() { foreach (var g in Segs(U)) yield return new Span(B, g[0], g[1], U); }

        public Span Sub(int u, int start, int len)
        {
            var g = Segs(u);
            if (start == -1) { start = 1; len = g.Count; }
            else if (len == -1) len = 1;
            if (g.Count == 0 || start > g.Count || len < 1) return new Span(B, g.Count == 0 ? S : g[g.Count - 1][0] + g[g.Count - 1][1], 0, u);
            int last = Math.Min(start + len - 1, g.Count);
            int s = g[start - 1][0];
            return new Span(B, s, g[last - 1][0] + g[last - 1][1] - s, u);
        }

        public string Text
        {
            get { var sb = new StringBuilder(); for (int i = S; i < E; i++) sb.Append(B.C[i].C); return sb.ToString(); }
            set { B.Replace(S, L, value); L = (value ?? "").Replace("\r\n", "\r").Length; }
        }

        public Span InsertAfter(string t) { int at = E; B.Replace(at, 0, t); return new Span(B, at, (t ?? "").Replace("\r\n", "\r").Length, 0); }
        public void Delete() { B.C.RemoveRange(S, L); L = 0; }
        public Span Find(string what, int after, bool matchCase)
        {
            int i = Text.IndexOf(what, Math.Max(0, after), matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
            return i < 0 ? null : new Span(B, S + i, what.Length, 0);
        }

        public RP R { get { return L > 0 ? B.C[S].R : S > 0 && S <= B.C.Count ? B.C[S - 1].R : B.C.Count > 0 ? B.C[0].R : B.DefR; } }
        public PPr P { get { return S < B.C.Count ? B.C[S].P : S > 0 ? B.C[S - 1].P : B.DefP; } }

        public void SetR(Action<RP> f)
        {
            if (B.C.Count == 0) { var r = B.DefR.Clone(); f(r); B.DefR = r; return; }
            var done = new Dictionary<RP, RP>();
            for (int i = S; i < E; i++)
            {
                var c = B.C[i];
                RP n; if (!done.TryGetValue(c.R, out n)) { n = c.R.Clone(); f(n); done[c.R] = n; }
                c.R = n; B.C[i] = c;
            }
        }

        public void SetP(Action<PPr> f)
        {
            if (B.C.Count == 0) { var p = B.DefP.Clone(); f(p); B.DefP = p; return; }
            var done = new Dictionary<PPr, PPr>();
            foreach (var g in Segs(2))
                for (int i = g[0]; i < g[0] + g[1]; i++)
                {
                    var c = B.C[i];
                    PPr n; if (!done.TryGetValue(c.P, out n)) { n = c.P.Clone(); f(n); done[c.P] = n; }
                    c.P = n; B.C[i] = c;
                }
        }

        public int BulletNumber
        {
            get
            {
                int n = 0;
                foreach (var p in B.Paragraphs())
                {
                    var pp = p[1] > 0 ? B.C[p[0]].P : B.DefP;
                    n = pp.Bullet == 2 ? n + 1 : 0;
                    if (p[0] + p[1] > S || p[0] == S) break;
                }
                return Math.Max(n, 1);
            }
        }

        // No renderer: about half an em per character, lines wrapped at the shape's width less its insets.
        public float[] Bounds()
        {
            float avail = B.Owner != null && B.Owner.Width > 15 ? B.Owner.Width - 14.4f : float.MaxValue, w = 0, h = 0;
            foreach (var g in Segs(2))
            {
                float size = g[1] > 0 ? 0 : B.DefR.Size, lw = 0; int lines = 0;
                for (int i = g[0]; i <= g[0] + g[1]; i++)
                {
                    bool end = i == g[0] + g[1] || B.C[i].C == '\r' || B.C[i].C == '\v';
                    if (!end) { lw += B.C[i].R.Size * 0.5f; size = Math.Max(size, B.C[i].R.Size); continue; }
                    lines += Math.Max(1, (int)Math.Ceiling(lw / avail)); w = Math.Max(w, Math.Min(lw, avail)); lw = 0;
                    if (i < g[0] + g[1] && B.C[i].C == '\r') break;
                }
                h += lines * size * 1.2f;
            }
            float l = B.Owner != null ? B.Owner.Left + 7.2f : 0, t = B.Owner != null ? B.Owner.Top + 3.6f : 0;
            return new[] { l, t, w, h };
        }
    }

    public class TextFrame
    {
        internal Body B;
        internal TextFrame(Body b) { B = b; }
        /// <summary>
        /// Setting AutoSize only stores the value here; in PowerPoint it resizes the shape or text
        /// to fit. The anchor properties below are also only stored and are not used by Bounds,
        /// whereas in PowerPoint the vertical anchor moves where the text sits.
        /// </summary>
        public PpAutoSize AutoSize { get; set; }
        public MsoTriState HasText { get { return B.C.Count > 0 ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public MsoHorizontalAnchor HorizontalAnchor { get; set; } = MsoHorizontalAnchor.msoAnchorNone;
        public MsoVerticalAnchor VerticalAnchor { get; set; } = MsoVerticalAnchor.msoAnchorTop;
        public TextRange TextRange { get { return new TextRange(new Span(B, 0, B.C.Count, 0)); } }
    }

    public class TextRange : IEnumerable
    {
        internal Span X;
        internal TextRange(Span x) { X = x; }
        static TextRange W(Span s) { return s == null ? null : new TextRange(s); }
        public IEnumerator GetEnumerator() { return X.Items().Select(W).GetEnumerator(); }
        public TextRange _Index(int i) { return W(X.Item(i)); }
        public int Count { get { return X.Count; } }
        public string Text { get { return X.Text; } set { X.Text = value; } }
        public int Start { get { return X.S + 1; } }
        public int Length { get { return X.L; } }
        public TextRange Paragraphs(int Start = -1, int Length = -1) { return W(X.Sub(2, Start, Length)); }
        public TextRange Runs(int Start = -1, int Length = -1) { return W(X.Sub(3, Start, Length)); }
        public TextRange Characters(int Start = -1, int Length = -1) { return W(X.Sub(1, Start, Length)); }
        public TextRange InsertAfter(string NewText = "") { return W(X.InsertAfter(NewText)); }
        /// <summary>
        /// WholeWords is ignored, so a match inside a longer word is still returned; PowerPoint's
        /// Find honours it.
        /// </summary>
        public TextRange Find(string FindWhat, int After = 0, MsoTriState MatchCase = MsoTriState.msoFalse, MsoTriState WholeWords = MsoTriState.msoFalse) { return W(X.Find(FindWhat, After, MatchCase == MsoTriState.msoTrue)); }
        public void Delete() { X.Delete(); }
        public Font Font { get { return new Font(X); } }
        public ParagraphFormat ParagraphFormat { get { return new ParagraphFormat(X); } }
        public int IndentLevel { get { return X.P.Level; } set { X.SetP(p => p.Level = value); } }
        public MsoLanguageID LanguageID { get { return (MsoLanguageID)X.R.Lang; } set { X.SetR(r => r.Lang = (int)value); } }
        public ActionSettings ActionSettings { get { return new ActionSettings(() => X.R, X.SetR); } }
        public float BoundLeft { get { return X.Bounds()[0]; } }
        public float BoundTop { get { return X.Bounds()[1]; } }
        public float BoundWidth { get { return X.Bounds()[2]; } }
        public float BoundHeight { get { return X.Bounds()[3]; } }
        /// <summary>
        /// Gives the corners of the unrotated estimated box and ignores any shape rotation, while
        /// PowerPoint's RotatedBounds follows the rotated text.
        /// </summary>
        public void RotatedBounds(out float X1, out float Y1, out float X2, out float Y2, out float X3, out float Y3, out float X4, out float Y4)
        {
            var b = X.Bounds(); X1 = X4 = b[0]; Y1 = Y2 = b[1]; X2 = X3 = b[0] + b[2]; Y3 = Y4 = b[1] + b[3];
        }
    }

    public class Font
    {
        Span X;
        internal Font(Span x) { X = x; }
        public MsoTriState Bold { get { return X.R.Bold; } set { X.SetR(r => r.Bold = value); } }
        public MsoTriState Italic { get { return X.R.Italic; } set { X.SetR(r => r.Italic = value); } }
        public MsoTriState Underline { get { return X.R.U != MsoTextUnderlineType.msoNoUnderline ? MsoTriState.msoTrue : MsoTriState.msoFalse; } set { X.SetR(r => r.U = value == MsoTriState.msoTrue ? MsoTextUnderlineType.msoUnderlineSingleLine : MsoTextUnderlineType.msoNoUnderline); } }
        public MsoTriState Subscript { get { return X.R.Baseline < 0 ? MsoTriState.msoTrue : MsoTriState.msoFalse; } set { X.SetR(r => r.Baseline = value == MsoTriState.msoTrue ? -0.25f : 0); } }
        public MsoTriState Superscript { get { return X.R.Baseline > 0 ? MsoTriState.msoTrue : MsoTriState.msoFalse; } set { X.SetR(r => r.Baseline = value == MsoTriState.msoTrue ? 0.3f : 0); } }
        public float Size { get { return X.R.Size; } set { X.SetR(r => r.Size = value); } }
        public string Name { get { return X.R.Name; } set { X.SetR(r => r.Name = value); } }
        public string NameOther { get { return X.R.NameOther; } set { X.SetR(r => r.NameOther = value); } }
        public ColorFormat Color { get { return new ColorFormat(() => X.R.Color ?? 0, v => X.SetR(r => r.Color = v)); } }
    }

    public class ParagraphFormat
    {
        Span X;
        internal ParagraphFormat(Span x) { X = x; }
        public PpParagraphAlignment Alignment { get { return (PpParagraphAlignment)X.P.Align; } set { X.SetP(p => p.Align = (int)value); } }
        public PpDirection TextDirection { get { return (PpDirection)X.P.Dir; } set { X.SetP(p => p.Dir = (int)value); } }
        public BulletFormat Bullet { get { return new BulletFormat { Type = (PpBulletType)X.P.Bullet, Number = X.BulletNumber }; } }
    }

    public class BulletFormat { public PpBulletType Type { get; internal set; } public int Number { get; internal set; } }

    public class ColorFormat
    {
        int own; Func<int> g; Action<int> s;
        internal ColorFormat(Func<int> get = null, Action<int> set = null) { g = get; s = set; }
        public int RGB { get { return g != null ? g() : own; } set { if (s != null) s(value); else own = value; Type = MsoColorType.msoColorTypeRGB; } }
        public float TintAndShade { get; set; }
        public MsoColorType Type { get; set; } = MsoColorType.msoColorTypeRGB;
    }

    public class Hyperlink
    {
        Func<RP> g; Action<Action<RP>> s;
        internal Hyperlink(Func<RP> get, Action<Action<RP>> set) { g = get; s = set; }
        public string Address { get { return g().Link ?? ""; } set { s(r => r.Link = value); } }
        public string SubAddress { get { return g().SubLink ?? ""; } set { s(r => r.SubLink = value); } }
        public string ScreenTip { get { return g().Tip ?? ""; } set { s(r => r.Tip = value); } }
        public string EmailSubject { get { return ""; } }
        public string TextToDisplay { get { return ""; } }
        public MsoTriState ShowAndReturn { get { return MsoTriState.msoFalse; } }
        public MsoHyperlinkType Type { get { return MsoHyperlinkType.msoHyperlinkRange; } }
        public void Delete() { s(r => { r.Link = null; r.SubLink = null; r.Tip = null; }); }
    }

    public class ActionSetting
    {
        Func<RP> g; Action<Action<RP>> s;
        internal ActionSetting(Func<RP> get, Action<Action<RP>> set) { g = get; s = set; }
        /// <summary>
        /// Action comes only from whether a link or sub-address is stored, and it has no setter; in
        /// PowerPoint it is read/write and can name other action types.
        /// </summary>
        public PpActionType Action { get { return g().Link != null || g().SubLink != null ? PpActionType.ppActionHyperlink : PpActionType.ppActionNone; } }
        public string ActionVerb { get { return ""; } }
        public string Run { get { return ""; } }
        public string SlideShowName { get { return ""; } }
        public Hyperlink Hyperlink { get { return new Hyperlink(g, s); } }
    }

    public class ActionSettings
    {
        Func<RP> g; Action<Action<RP>> s;
        internal ActionSettings(Func<RP> get, Action<Action<RP>> set) { g = get; s = set; }
        /// <summary>
        /// The activation index is ignored, so mouse-click and mouse-over give the same settings
        /// over the same run properties; PowerPoint keeps separate settings for each.
        /// </summary>
        public ActionSetting this[PpMouseActivation i] { get { return new ActionSetting(g, s); } }
    }
}

namespace Microsoft.Office.Core
{
    using Microsoft.Office.Interop.PowerPoint;

    public class TextFrame2
    {
        internal Body B;
        internal TextFrame2(Body b) { B = b; }
        /// <summary>
        /// Setting AutoSize and the anchors only stores the values, and Bounds does not read them;
        /// in PowerPoint they change how the text is fitted and placed.
        /// </summary>
        public MsoAutoSize AutoSize { get; set; }
        public MsoHorizontalAnchor HorizontalAnchor { get; set; } = MsoHorizontalAnchor.msoAnchorNone;
        public MsoVerticalAnchor VerticalAnchor { get; set; } = MsoVerticalAnchor.msoAnchorTop;
        public TextRange2 TextRange { get { return new TextRange2(new Span(B, 0, B.C.Count, 0)); } }
    }

    public class Indexed2
    {
        Func<int, int, TextRange2> f;
        internal Indexed2(Func<int, int, TextRange2> f) { this.f = f; }
        public TextRange2 this[int Start = -1, int Length = -1] { get { return f(Start, Length); } }
    }

    public class TextRange2 : IEnumerable
    {
        internal Span X;
        public readonly Indexed2 Runs, Characters;
        internal TextRange2(Span x) { X = x; Runs = new Indexed2(get_Runs); Characters = new Indexed2(get_Characters); }
        static TextRange2 W(Span s) { return s == null ? null : new TextRange2(s); }
        public IEnumerator GetEnumerator() { return X.Items().Select(W).GetEnumerator(); }
        public TextRange2 Item(object Index) { return W(X.Item(Convert.ToInt32(Index))); }
        public int Count { get { return X.Count; } }
        public string Text { get { return X.Text; } set { X.Text = value; } }
        public int Start { get { return X.S + 1; } }
        public int Length { get { return X.L; } }
        public TextRange2 get_Paragraphs(int Start = -1, int Length = -1) { return W(X.Sub(2, Start, Length)); }
        public TextRange2 get_Runs(int Start = -1, int Length = -1) { return W(X.Sub(3, Start, Length)); }
        public TextRange2 get_Characters(int Start = -1, int Length = -1) { return W(X.Sub(1, Start, Length)); }
        public TextRange2 InsertAfter(string NewText = "") { return W(X.InsertAfter(NewText)); }
        /// <summary>
        /// WholeWords is ignored here as well, so partial-word matches are returned; PowerPoint's
        /// Find honours it.
        /// </summary>
        public TextRange2 Find(string FindWhat, int After = 0, MsoTriState MatchCase = MsoTriState.msoFalse, MsoTriState WholeWords = MsoTriState.msoFalse) { return W(X.Find(FindWhat, After, MatchCase == MsoTriState.msoTrue)); }
        public void Delete() { X.Delete(); }
        public Font2 Font { get { return new Font2(X); } }
        public ParagraphFormat2 ParagraphFormat { get { return new ParagraphFormat2(X); } }
        public MsoLanguageID LanguageID { get { return (MsoLanguageID)X.R.Lang; } set { X.SetR(r => r.Lang = (int)value); } }
        public float BoundLeft { get { return X.Bounds()[0]; } }
        public float BoundTop { get { return X.Bounds()[1]; } }
        public float BoundWidth { get { return X.Bounds()[2]; } }
        public float BoundHeight { get { return X.Bounds()[3]; } }
        /// <summary>
        /// Returns the axis-aligned corners of the estimated box and takes no account of rotation,
        /// unlike PowerPoint.
        /// </summary>
        public void RotatedBounds(out float X1, out float Y1, out float X2, out float Y2, out float X3, out float Y3, out float X4, out float Y4)
        {
            var b = X.Bounds(); X1 = X4 = b[0]; Y1 = Y2 = b[1]; X2 = X3 = b[0] + b[2]; Y3 = Y4 = b[1] + b[3];
        }
    }

    public class Font2
    {
        Span X;
        internal Font2(Span x) { X = x; }
        public MsoTriState Bold { get { return X.R.Bold; } set { X.SetR(r => r.Bold = value); } }
        public MsoTriState Italic { get { return X.R.Italic; } set { X.SetR(r => r.Italic = value); } }
        public MsoTextUnderlineType UnderlineStyle { get { return X.R.U; } set { X.SetR(r => r.U = value); } }
        public MsoTextCaps Caps { get { return X.R.Caps; } set { X.SetR(r => r.Caps = value); } }
        public MsoTriState StrikeThrough { get { return X.R.Strike == 1 ? MsoTriState.msoTrue : MsoTriState.msoFalse; } set { X.SetR(r => r.Strike = value == MsoTriState.msoTrue ? 1 : 0); } }
        public MsoTriState DoubleStrikeThrough { get { return X.R.Strike == 2 ? MsoTriState.msoTrue : MsoTriState.msoFalse; } set { X.SetR(r => r.Strike = value == MsoTriState.msoTrue ? 2 : 0); } }
        public MsoTriState Subscript { get { return X.R.Baseline < 0 ? MsoTriState.msoTrue : MsoTriState.msoFalse; } set { X.SetR(r => r.Baseline = value == MsoTriState.msoTrue ? -0.25f : 0); } }
        public MsoTriState Superscript { get { return X.R.Baseline > 0 ? MsoTriState.msoTrue : MsoTriState.msoFalse; } set { X.SetR(r => r.Baseline = value == MsoTriState.msoTrue ? 0.3f : 0); } }
        public float Size { get { return X.R.Size; } set { X.SetR(r => r.Size = value); } }
        public string Name { get { return X.R.Name; } set { X.SetR(r => r.Name = value); } }
        public string NameOther { get { return X.R.NameOther; } set { X.SetR(r => r.NameOther = value); } }
        public FillFormat Fill { get { return new FillFormat { ForeColor = new ColorFormat(() => X.R.Color ?? 0, v => X.SetR(r => r.Color = v)) }; } }
        /// <summary>
        /// Line is a new LineFormat held by this Font2 object alone, so values set on it are not
        /// stored with the characters and are not seen through a later Font2; in PowerPoint,
        /// Font2.Line sets the text outline.
        /// </summary>
        public LineFormat Line { get; } = new LineFormat();
        public ShadowFormat Shadow { get { return new ShadowFormat(X); } }
    }

    public class ShadowFormat
    {
        Span X; MsoTriState own;
        internal ShadowFormat(Span x = null) { X = x; }
        public MsoTriState Visible { get { return X != null ? X.R.Shadow : own; } set { if (X != null) X.SetR(r => r.Shadow = value); else own = value; } }
    }

    public class ParagraphFormat2
    {
        Span X;
        internal ParagraphFormat2(Span x) { X = x; }
        public MsoParagraphAlignment Alignment { get { return (MsoParagraphAlignment)X.P.Align; } set { X.SetP(p => p.Align = (int)value); } }
        public MsoTextDirection TextDirection { get { return (MsoTextDirection)X.P.Dir; } set { X.SetP(p => p.Dir = (int)value); } }
        public int IndentLevel { get { return X.P.Level; } set { X.SetP(p => p.Level = value); } }
        public BulletFormat2 Bullet { get { return new BulletFormat2 { Type = (MsoBulletType)X.P.Bullet, Number = X.BulletNumber }; } }
    }

    public class BulletFormat2 { public MsoBulletType Type { get; internal set; } public int Number { get; internal set; } }

    public class ColorFormat
    {
        int own; Func<int> g; Action<int> s;
        internal ColorFormat(Func<int> get = null, Action<int> set = null) { g = get; s = set; }
        public int RGB { get { return g != null ? g() : own; } set { if (s != null) s(value); else own = value; } }
        public MsoColorType Type { get; set; } = MsoColorType.msoColorTypeRGB;
    }

    public class FillFormat
    {
        public ColorFormat ForeColor { get; internal set; } = new ColorFormat();
        public ColorFormat BackColor { get; internal set; } = new ColorFormat();
    }

    public class LineFormat
    {
        public ColorFormat ForeColor { get; } = new ColorFormat();
        public MsoTriState Visible { get; set; }
        public float Weight { get; set; }
    }

    public class GradientStop
    {
        public ColorFormat Color { get; } = new ColorFormat();
        public float Transparency { get; set; }
    }

    public class GradientStops : IEnumerable
    {
        internal List<GradientStop> L = new List<GradientStop>();
        public GradientStop this[int i] { get { return L[i - 1]; } }
        public int Count { get { return L.Count; } }
        public IEnumerator GetEnumerator() { return L.GetEnumerator(); }
    }

    // The twelve theme colours (dk1 lt1 dk2 lt2 accent1-6 hlink folHlink), saved and loaded as an a:clrScheme file.
    public class ThemeColorScheme
    {
        internal int[] C = { 0, 0xFFFFFF, 0x7D491F, 0xE1ECEE, 0xBD814F, 0x4D50C0, 0x59BB9B, 0xA26480, 0xC6AC4B, 0x4696F7, 0xFF0000, 0x800080 };
        internal static readonly string[] N = { "dk1", "lt1", "dk2", "lt2", "accent1", "accent2", "accent3", "accent4", "accent5", "accent6", "hlink", "folHlink" };
        public void Save(string FileName)
        {
            var sb = new StringBuilder("<a:clrScheme xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" name=\"Custom\">");
            for (int i = 0; i < 12; i++) sb.Append("<a:" + N[i] + "><a:srgbClr val=\"" + Pptx.Hex(C[i]) + "\"/></a:" + N[i] + ">");
            System.IO.File.WriteAllText(FileName, sb.Append("</a:clrScheme>").ToString());
        }
        public void Load(string FileName)
        {
            var x = System.Xml.Linq.XElement.Load(FileName);
            for (int i = 0; i < 12; i++)
            {
                var e = x.Elements().FirstOrDefault(el => el.Name.LocalName == N[i]);
                var v = e == null ? null : e.Descendants().Select(d => (string)d.Attribute("val") ?? (string)d.Attribute("lastClr")).FirstOrDefault(s => s != null);
                if (v != null) C[i] = Pptx.Ole(v);
            }
        }
    }
}
