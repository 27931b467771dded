// A stand-in for PowerPoint/VSTO: reads and writes the in-memory model as real .pptx files through DocumentFormat.OpenXml.
// Masters, layouts and themes are copied from the package they came from; SmartArt, charts and OLE frames are kept as
// their XML with their parts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    internal static class Pptx
    {
        static readonly XNamespace A = "http://schemas.openxmlformats.org/drawingml/2006/main", P = "http://schemas.openxmlformats.org/presentationml/2006/main",
            R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        const string Tbl = "http://schemas.openxmlformats.org/drawingml/2006/table", Dgm = "http://schemas.openxmlformats.org/drawingml/2006/diagram", Chart = "http://schemas.openxmlformats.org/drawingml/2006/chart";
        static readonly string[] UL = { "none", "words", "sng", "dbl", "heavy", "dotted", "dottedHeavy", "dash", "dashHeavy", "dashLong", "dashLongHeavy", "dotDash", "dotDashHeavy", "dotDotDash", "dotDotDashHeavy", "wavy", "wavyHeavy", "wavyDbl" };
        static readonly string[] AL = { "", "l", "ctr", "r", "just", "dist", "thaiDist", "justLow" };
        static readonly Dictionary<string, PpPlaceholderType> PH = new Dictionary<string, PpPlaceholderType> {
            { "title", PpPlaceholderType.ppPlaceholderTitle }, { "body", PpPlaceholderType.ppPlaceholderBody }, { "ctrTitle", PpPlaceholderType.ppPlaceholderCenterTitle },
            { "subTitle", PpPlaceholderType.ppPlaceholderSubtitle }, { "obj", PpPlaceholderType.ppPlaceholderObject }, { "chart", PpPlaceholderType.ppPlaceholderChart },
            { "clipArt", PpPlaceholderType.ppPlaceholderBitmap }, { "media", PpPlaceholderType.ppPlaceholderMediaClip }, { "dgm", PpPlaceholderType.ppPlaceholderOrgChart },
            { "tbl", PpPlaceholderType.ppPlaceholderTable }, { "sldNum", PpPlaceholderType.ppPlaceholderSlideNumber }, { "hdr", PpPlaceholderType.ppPlaceholderHeader },
            { "ftr", PpPlaceholderType.ppPlaceholderFooter }, { "dt", PpPlaceholderType.ppPlaceholderDate }, { "pic", PpPlaceholderType.ppPlaceholderPicture } };

        public static string Hex(int rgb) { return (rgb & 0xFF).ToString("X2") + ((rgb >> 8) & 0xFF).ToString("X2") + ((rgb >> 16) & 0xFF).ToString("X2"); }
        public static int Ole(string hex) { int v = int.Parse(hex, NumberStyles.HexNumber); return ((v >> 16) & 0xFF) | (v & 0xFF00) | ((v & 0xFF) << 16); }
        public static string ImageType(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant()) { case ".jpg": case ".jpeg": return "image/jpeg"; case ".gif": return "image/gif"; case ".bmp": return "image/bmp"; default: return "image/png"; }
        }
        static float Pt(XAttribute a) { return a == null ? 0 : (float)(long)a / 12700f; }
        static long Emu(float pt) { return (long)Math.Round(pt * 12700); }
        static XElement Xml(OpenXmlPart p) { using (var s = p.GetStream(FileMode.Open, FileAccess.Read)) return XElement.Load(s); }
        static void Put(OpenXmlPart p, XElement x) { using (var s = p.GetStream(FileMode.Create, FileAccess.Write)) x.Save(s); }

        public static CustomLayout Match(List<Design> ds, CustomLayout l)
        {
            if (ds.Count == 0) return l;
            if (l != null && ds.Contains(l.Design)) return l;
            var all = ds.SelectMany(d => d.Layouts).ToList();
            return (l == null ? null : all.FirstOrDefault(x => x.Name == l.Name)) ?? all.FirstOrDefault();
        }

        // ---------- reading ----------
        class Ctx { public Design D; public OpenXmlPart Part; public Shapes Inherit, Inherit2; public string Major = "Calibri", Minor = "Calibri"; }

        public static Presentation New() { return Load(Blank(), ""); }
        public static Presentation Load(string file) { return Load(File.ReadAllBytes(file), file); }

        static Presentation Load(byte[] bytes, string file)
        {
            var ms = new MemoryStream(); ms.Write(bytes, 0, bytes.Length); ms.Position = 0;
            var doc = PresentationDocument.Open(ms, false);   // kept open: masters and kept frames are copied from it on save
            var pp = doc.PresentationPart; var px = Xml(pp);
            var pres = new PresentationClass();
            var sz = px.Element(P + "sldSz");
            if (sz != null) { pres.PageSetup.SlideWidth = Pt(sz.Attribute("cx")); pres.PageSetup.SlideHeight = Pt(sz.Attribute("cy")); }
            pres.PageSetup.FirstSlideNumber = (int?)px.Attribute("firstSlideNum") ?? 1;
            if ((string)px.Attribute("rtl") == "1") pres.LayoutDirection = PpDirection.ppDirectionRightToLeft;
            foreach (var m in px.Elements(P + "sldMasterIdLst").Elements())
                pres.D.Add(LoadDesign(pres, (SlideMasterPart)pp.GetPartById((string)m.Attribute(R + "id"))));
            foreach (var sid in px.Elements(P + "sldIdLst").Elements())
            {
                var sp = (SlidePart)pp.GetPartById((string)sid.Attribute(R + "id"));
                var lay = pres.D.SelectMany(d => d.Layouts).FirstOrDefault(l => sp.SlideLayoutPart != null && ((OpenXmlPart)l.Src).Uri == sp.SlideLayoutPart.Uri);
                var s = new Slide { SlideID = (int)(uint)sid.Attribute("id"), Layout = lay };
                var d = lay != null ? lay.Design : pres.D[0];
                var ctx = new Ctx { D = d, Part = sp, Inherit = lay != null ? lay.S : null, Inherit2 = d.Master.S, Major = d.Master.TextStyles.S[1].TextFrame.TextRange.Font.Name, Minor = d.Master.TextStyles.S[0].TextFrame.TextRange.Font.Name };
                var x = Xml(sp);
                ReadTree(x, s.Shapes, ctx);
                s.Tags = ReadTags(x.Element(P + "cSld").Element(P + "custDataLst"), sp);
                // A slide with its own background reads as not following the master, but Save
                // writes no background element, so the slide's own background is not kept in this
                // stub, unlike PowerPoint, which saves a slide's background with the slide.
                if (x.Element(P + "cSld").Element(P + "bg") != null) s.FollowMasterBackground = MsoTriState.msoFalse;
                if ((string)x.Attribute("showMasterSp") == "0") s.DisplayMasterShapes = MsoTriState.msoFalse;
                if (sp.NotesSlidePart != null)
                {
                    var ns = new Shapes(null);
                    ReadTree(Xml(sp.NotesSlidePart), ns, new Ctx { D = d, Part = sp.NotesSlidePart });
                    var body = ns.L.FirstOrDefault(z => z.Ph == PpPlaceholderType.ppPlaceholderBody);
                    if (body != null) { s.Notes.Shapes.L[1].B = body.B.Clone(s.Notes.Shapes.L[1]); }
                }
                pres.Slides.Insert(pres.Slides.Count, s);
            }
            pres.Tags.L = ReadTags(px.Element(P + "custDataLst"), pp).L;
            var title = doc.PackageProperties.Title;
            if (!string.IsNullOrEmpty(title)) pres.BuiltIn["Title"] = title;
            if (doc.CustomFilePropertiesPart != null)
                foreach (var e in Xml(doc.CustomFilePropertiesPart).Elements())
                    pres.Custom[(string)e.Attribute("name")] = e.Elements().Select(v => v.Value).FirstOrDefault();
            return pres;
        }

        static Design LoadDesign(_Presentation pres, SlideMasterPart mp)
        {
            var d = new Design { Pres = pres, Src = mp };
            var ctx = new Ctx { D = d, Part = mp };
            if (mp.ThemePart != null)
            {
                var t = Xml(mp.ThemePart);
                d.Name = (string)t.Attribute("name") ?? d.Name;
                var cs = t.Descendants(A + "clrScheme").FirstOrDefault();
                for (int i = 0; cs != null && i < 12; i++)
                {
                    var c = cs.Element(A + ThemeColorScheme.N[i]);
                    var v = c == null ? null : c.Elements().Select(e => (string)e.Attribute("lastClr") ?? (string)e.Attribute("val")).FirstOrDefault();
                    if (v != null && v.Length == 6) d.Colors.C[i] = Ole(v);
                }
                var fs = t.Descendants(A + "fontScheme").FirstOrDefault();
                if (fs != null)
                {
                    ctx.Major = (string)fs.Element(A + "majorFont").Element(A + "latin").Attribute("typeface");
                    ctx.Minor = (string)fs.Element(A + "minorFont").Element(A + "latin").Attribute("typeface");
                }
            }
            var mx = Xml(mp);
            var ts = d.Master.TextStyles.S;
            string[] st = { "otherStyle", "titleStyle", "bodyStyle" };
            for (int i = 0; i < 3; i++)
            {
                var sz = mx.Elements(P + "txStyles").Elements(P + st[i]).Elements(A + "lvl1pPr").Elements(A + "defRPr").Attributes("sz").FirstOrDefault();
                ts[i].TextFrame.B.DefR = new RP { Size = sz != null ? (int)sz / 100f : ts[i].TextFrame.B.DefR.Size, Name = i == 1 ? ctx.Major : ctx.Minor };
            }
            ReadTree(mx, d.Master.S, ctx);
            foreach (var lp in mp.SlideLayoutParts)
            {
                var lx = Xml(lp);
                var cl = new CustomLayout { Design = d, Src = lp, Name = (string)lx.Element(P + "cSld").Attribute("name") ?? "" };
                ReadTree(lx, cl.S, new Ctx { D = d, Part = lp, Inherit = d.Master.S, Major = ctx.Major, Minor = ctx.Minor });
                d.Layouts.Add(cl);
            }
            return d;
        }

        static Tags ReadTags(XElement cust, OpenXmlPart part)
        {
            var t = new Tags();
            if (cust == null) return t;
            foreach (var id in cust.Elements(P + "tags").Attributes(R + "id"))
                foreach (var tag in Xml(part.GetPartById(id.Value)).Elements(P + "tag"))
                    t.L.Add(new KeyValuePair<string, string>((string)tag.Attribute("name"), (string)tag.Attribute("val")));
            return t;
        }

        static void ReadTree(XElement root, Shapes into, Ctx c)
        {
            var tree = root.Name == P + "grpSp" ? root : root.Element(P + "cSld").Element(P + "spTree");
            foreach (var e in tree.Elements())
            {
                var s = ReadShape(e, c);
                if (s != null) { s.Parent = into; into.L.Add(s); }
            }
        }

        static Shape Find(Shapes l, Shape s)
        {
            if (l == null) return null;
            bool title = s.Ph == PpPlaceholderType.ppPlaceholderTitle || s.Ph == PpPlaceholderType.ppPlaceholderCenterTitle;
            return l.L.FirstOrDefault(x => x.Type == MsoShapeType.msoPlaceholder && s.PhIdx > 0 && x.PhIdx == s.PhIdx)
                ?? l.L.FirstOrDefault(x => x.Type == MsoShapeType.msoPlaceholder && x.Ph == s.Ph)
                ?? l.L.FirstOrDefault(x => x.Type == MsoShapeType.msoPlaceholder && (title ? x.Ph == PpPlaceholderType.ppPlaceholderTitle || x.Ph == PpPlaceholderType.ppPlaceholderCenterTitle : x.Ph == PpPlaceholderType.ppPlaceholderBody));
        }

        static Shape ReadShape(XElement e, Ctx c)
        {
            string ln = e.Name.LocalName;
            if (e.Name.Namespace != P || !new[] { "sp", "pic", "graphicFrame", "grpSp", "cxnSp" }.Contains(ln)) return null;
            var nv = e.Elements().First();
            var cnv = nv.Element(P + "cNvPr");
            var s = new Shape { Id = (int?)cnv.Attribute("id") ?? 0, Name = (string)cnv.Attribute("name") ?? "" };
            var ph = nv.Elements(P + "nvPr").Elements(P + "ph").FirstOrDefault();
            if (ph != null)
            {
                PpPlaceholderType t;
                s.Type = MsoShapeType.msoPlaceholder;
                s.Ph = PH.TryGetValue((string)ph.Attribute("type") ?? "obj", out t) ? t : PpPlaceholderType.ppPlaceholderObject;
                s.PhIdx = (int?)ph.Attribute("idx") ?? 0;
                if ((string)ph.Attribute("type") == "sldImg") s.HasText = false;
            }
            var xf = ln == "graphicFrame" ? e.Element(P + "xfrm") : e.Elements(P + (ln == "grpSp" ? "grpSpPr" : "spPr")).Elements(A + "xfrm").FirstOrDefault();
            if (xf != null)
            {
                var off = xf.Element(A + "off"); var ext = xf.Element(A + "ext");
                s.Left = Pt(off.Attribute("x")); s.Top = Pt(off.Attribute("y")); s.Width = Pt(ext.Attribute("cx")); s.Height = Pt(ext.Attribute("cy"));
            }
            else if (ph != null)
            {
                var from = Find(c.Inherit, s) ?? Find(c.Inherit2, s);
                if (from != null) { s.Left = from.Left; s.Top = from.Top; s.Width = from.Width; s.Height = from.Height; }
            }
            switch (ln)
            {
                case "sp":
                    if (ph == null) s.Type = (string)nv.Element(P + "cNvSpPr").Attribute("txBox") == "1" ? MsoShapeType.msoTextBox : MsoShapeType.msoAutoShape;
                    var prst = (string)e.Elements(P + "spPr").Elements(A + "prstGeom").Attributes("prst").FirstOrDefault();
                    // Only the roundRect and round1Rect presets are told apart here. Every other
                    // preset geometry reads as a rectangle in this stub, unlike PowerPoint, which
                    // reports the shape's own type, for example msoShapeOval for an ellipse.
                    s.AutoShapeType = prst == "roundRect" ? MsoAutoShapeType.msoShapeRoundedRectangle : prst == "round1Rect" ? MsoAutoShapeType.msoShapeRound1Rectangle : MsoAutoShapeType.msoShapeRectangle;
                    var fill = e.Elements(P + "spPr").Elements(A + "solidFill").FirstOrDefault();
                    // Only a solid sRGB or theme colour is read, and WriteShape never writes a
                    // fill back, so a shape's fill is lost when saving in this stub. PowerPoint
                    // keeps the fill of a shape when it saves.
                    if (fill != null) s.Fill.ForeColor.RGB = Color(fill, c) ?? 0;
                    if (e.Element(P + "txBody") != null) ReadBody(e.Element(P + "txBody"), s, c);
                    break;
                case "pic":
                    if (ph == null) s.Type = MsoShapeType.msoPicture;
                    s.HasText = false;
                    var emb = e.Descendants(A + "blip").Attributes(R + "embed").FirstOrDefault();
                    if (emb != null)
                    {
                        var ip = c.Part.GetPartById(emb.Value);
                        using (var st = ip.GetStream(FileMode.Open, FileAccess.Read)) { var b = new MemoryStream(); st.CopyTo(b); s.Image = b.ToArray(); }
                        s.ImageType = ip.ContentType;
                    }
                    break;
                case "graphicFrame":
                    s.HasText = false;
                    var gd = e.Descendants(A + "graphicData").First();
                    string uri = (string)gd.Attribute("uri");
                    if (uri == Tbl)
                    {
                        if (ph == null) s.Type = MsoShapeType.msoTable;
                        var tx = gd.Element(A + "tbl");
                        var cols = tx.Element(A + "tblGrid").Elements(A + "gridCol").ToList(); var rows = tx.Elements(A + "tr").ToList();
                        s.table = new Table(rows.Count, cols.Count);
                        for (int i = 0; i < cols.Count; i++) s.table.ColW[i] = Pt(cols[i].Attribute("w"));
                        for (int r = 0; r < rows.Count; r++)
                        {
                            s.table.RowH[r] = Pt(rows[r].Attribute("h"));
                            var cells = rows[r].Elements(A + "tc").ToList();
                            for (int k = 0; k < cells.Count && k < cols.Count; k++)
                            {
                                var cs = s.table.C[r, k].Shape;
                                cs.Width = s.table.ColW[k]; cs.Height = s.table.RowH[r];
                                if (cells[k].Element(A + "txBody") != null) ReadBody(cells[k].Element(A + "txBody"), cs, c);
                            }
                        }
                    }
                    else
                    {
                        if (ph == null) s.Type = uri == Dgm ? MsoShapeType.msoSmartArt : uri == Chart ? MsoShapeType.msoChart : MsoShapeType.msoEmbeddedOLEObject;
                        s.Raw = e.ToString(SaveOptions.DisableFormatting);
                        s.RawParts = new Dictionary<string, object>();
                        foreach (var id in e.DescendantsAndSelf().Attributes().Where(a => a.Name.Namespace == R).Select(a => a.Value).Distinct())
                        {
                            var part = c.Part.Parts.Where(x => x.RelationshipId == id).Select(x => x.OpenXmlPart).FirstOrDefault();
                            if (part == null) continue;
                            s.RawParts[id] = part;
                            if (part is DiagramDataPart)   // the diagram's drawing is related from the slide, named inside the data part
                                foreach (var rel in Xml(part).Descendants().Attributes("relId"))
                                {
                                    var dp = c.Part.Parts.Where(x => x.RelationshipId == rel.Value).Select(x => x.OpenXmlPart).FirstOrDefault();
                                    if (dp != null) s.RawParts[rel.Value] = dp;
                                }
                        }
                    }
                    break;
                case "grpSp":
                    s.Type = MsoShapeType.msoGroup; s.HasText = false;
                    foreach (var ch in e.Elements()) { var g = ReadShape(ch, c); if (g != null) s.Group.Add(g); }
                    break;
                case "cxnSp":
                    s.Type = MsoShapeType.msoLine; s.HasText = false;
                    break;
            }
            return s;
        }

        static int? Color(XElement fill, Ctx c)
        {
            var rgb = fill.Element(A + "srgbClr");
            if (rgb != null) return Ole((string)rgb.Attribute("val"));
            var sc = (string)fill.Elements(A + "schemeClr").Attributes("val").FirstOrDefault();
            if (sc == null) return null;
            sc = sc == "tx1" ? "dk1" : sc == "bg1" ? "lt1" : sc == "tx2" ? "dk2" : sc == "bg2" ? "lt2" : sc;
            int i = Array.IndexOf(ThemeColorScheme.N, sc);
            return i < 0 ? (int?)null : c.D.Colors.C[i];
        }

        static void ReadBody(XElement tb, Shape s, Ctx c)
        {
            bool title = s.Ph == PpPlaceholderType.ppPlaceholderTitle || s.Ph == PpPlaceholderType.ppPlaceholderCenterTitle;
            bool body = s.Type == MsoShapeType.msoPlaceholder && (s.Ph == PpPlaceholderType.ppPlaceholderBody || s.Ph == PpPlaceholderType.ppPlaceholderObject);
            var b = s.B;
            // The default run size is fixed by placeholder kind: 44 for a title, 28 for a body or
            // object placeholder, and 18 otherwise. Only the font name comes from the theme. In
            // PowerPoint, the default size is inherited from the layout, the master and the master
            // text styles.
            b.DefR = new RP { Size = title ? 44 : body ? 28 : 18, Name = title ? c.Major : c.Minor };
            var ps = tb.Elements(A + "p").ToList();
            for (int i = 0; i < ps.Count; i++)
            {
                var pr = ps[i].Element(A + "pPr");
                var pp = new PPr { Bullet = body ? 1 : 0 };
                if (pr != null)
                {
                    pp.Level = ((int?)pr.Attribute("lvl") ?? 0) + 1;
                    int al = Array.IndexOf(AL, (string)pr.Attribute("algn") ?? ""); if (al > 0) pp.Align = al;
                    if ((string)pr.Attribute("rtl") == "1") pp.Dir = 2;
                    if (pr.Element(A + "buNone") != null) pp.Bullet = 0;
                    if (pr.Element(A + "buChar") != null) pp.Bullet = 1;
                    if (pr.Element(A + "buAutoNum") != null) pp.Bullet = 2;
                    if (pr.Element(A + "buBlip") != null) pp.Bullet = 3;
                }
                RP last = b.DefR;
                foreach (var r in ps[i].Elements())
                {
                    if (r.Name == A + "r" || r.Name == A + "fld" || r.Name == A + "br")
                    {
                        last = ReadRP(r.Element(A + "rPr"), b.DefR, c);
                        string t = r.Name == A + "br" ? "\v" : (string)r.Element(A + "t") ?? "";
                        foreach (var ch in t) b.C.Add(new Ch { C = ch, R = last, P = pp });
                    }
                }
                if (ps[i].Element(A + "endParaRPr") != null && !ps[i].Elements(A + "r").Any()) last = ReadRP(ps[i].Element(A + "endParaRPr"), b.DefR, c);
                if (i < ps.Count - 1) b.C.Add(new Ch { C = '\r', R = last, P = pp });
                else if (b.C.Count == 0) { b.DefR = last; b.DefP = pp; }
            }
        }

        static RP ReadRP(XElement x, RP d, Ctx c)
        {
            var r = d.Clone();
            if (x == null) return r;
            Func<string, string> at = n => (string)x.Attribute(n);
            if (at("b") != null) r.Bold = at("b") == "1" || at("b") == "true" ? MsoTriState.msoTrue : MsoTriState.msoFalse;
            if (at("i") != null) r.Italic = at("i") == "1" || at("i") == "true" ? MsoTriState.msoTrue : MsoTriState.msoFalse;
            if (at("u") != null) r.U = (MsoTextUnderlineType)Math.Max(0, Array.IndexOf(UL, at("u")));
            if (at("sz") != null) r.Size = int.Parse(at("sz")) / 100f;
            if (at("strike") != null) r.Strike = at("strike") == "sngStrike" ? 1 : at("strike") == "dblStrike" ? 2 : 0;
            if (at("cap") != null) r.Caps = at("cap") == "small" ? MsoTextCaps.msoSmallCaps : at("cap") == "all" ? MsoTextCaps.msoAllCaps : MsoTextCaps.msoNoCaps;
            if (at("baseline") != null) r.Baseline = int.Parse(at("baseline")) / 100000f;
            if (at("lang") != null) try { r.Lang = CultureInfo.GetCultureInfo(at("lang")).LCID; } catch (Exception) { }
            var f = x.Element(A + "solidFill"); if (f != null) r.Color = Color(f, c);
            var lat = (string)x.Elements(A + "latin").Attributes("typeface").FirstOrDefault();
            if (lat != null) r.Name = lat == "+mj-lt" ? c.Major : lat == "+mn-lt" ? c.Minor : lat;
            var sym = (string)x.Elements(A + "sym").Attributes("typeface").FirstOrDefault(); if (sym != null) r.NameOther = sym;
            var hl = x.Element(A + "hlinkClick");
            if (hl != null)
            {
                var id = (string)hl.Attribute(R + "id");
                var rel = string.IsNullOrEmpty(id) ? null : c.Part.HyperlinkRelationships.FirstOrDefault(h => h.Id == id);
                if (rel != null) r.Link = rel.Uri.OriginalString;
                if (((string)hl.Attribute("action") ?? "").StartsWith("ppaction://")) r.SubLink = (string)hl.Attribute("action");
                r.Tip = (string)hl.Attribute("tooltip");
            }
            return r;
        }

        // ---------- writing ----------
        class W { public SlidePart Part; public int N; }

        public static void Save(_Presentation pres, string file)
        {
            var ms = new MemoryStream();
            using (var doc = PresentationDocument.Create(ms, DocumentFormat.OpenXml.PresentationDocumentType.Presentation))
            {
                var pp = doc.AddPresentationPart();
                uint next = 2147483648;
                var masters = new XElement(P + "sldMasterIdLst");
                var map = new Dictionary<CustomLayout, SlideLayoutPart>();
                ThemePart theme = null;
                foreach (var d in pres.D)
                {
                    var src = (SlideMasterPart)d.Src;
                    var nm = pp.AddPart(src);
                    var mx = Xml(nm);
                    uint mid = next++;
                    foreach (var l in mx.Elements(P + "sldLayoutIdLst").Elements()) l.SetAttributeValue("id", next++);
                    Put(nm, mx);
                    foreach (var cl in d.Layouts) map[cl] = (SlideLayoutPart)nm.GetPartById(src.GetIdOfPart((OpenXmlPart)cl.Src));
                    if (nm.ThemePart != null)
                    {
                        var tx = Xml(nm.ThemePart);
                        var cs = tx.Descendants(A + "clrScheme").FirstOrDefault();
                        for (int i = 0; cs != null && i < 12; i++)
                            if (cs.Element(A + ThemeColorScheme.N[i]) != null) cs.Element(A + ThemeColorScheme.N[i]).ReplaceNodes(new XElement(A + "srgbClr", new XAttribute("val", Hex(d.Colors.C[i]))));
                        Put(nm.ThemePart, tx);
                        if (theme == null) theme = nm.ThemePart;
                    }
                    masters.Add(new XElement(P + "sldMasterId", new XAttribute("id", mid), new XAttribute(R + "id", pp.GetIdOfPart(nm))));
                }
                if (theme != null) pp.AddPart(theme);
                var slides = new XElement(P + "sldIdLst");
                NotesMasterPart notesMaster = null;
                foreach (Slide s in pres.Slides)
                {
                    var sp = pp.AddNewPart<SlidePart>();
                    var lay = Match(pres.D, s.Layout);
                    if (lay != null && map.ContainsKey(lay)) sp.AddPart(map[lay]);
                    var w = new W { Part = sp };
                    var tree = Tree(s.Shapes.L, w);
                    var csld = new XElement(P + "cSld", tree);
                    if (s.Tags.Count > 0) csld.Add(new XElement(P + "custDataLst", TagsPart(sp, s.Tags)));
                    Put(sp, new XElement(P + "sld", new XAttribute(XNamespace.Xmlns + "a", A), new XAttribute(XNamespace.Xmlns + "r", R), new XAttribute(XNamespace.Xmlns + "p", P),
                        s.DisplayMasterShapes == MsoTriState.msoFalse ? new XAttribute("showMasterSp", "0") : null,
                        csld, new XElement(P + "clrMapOvr", new XElement(A + "masterClrMapping"))));
                    slides.Add(new XElement(P + "sldId", new XAttribute("id", Math.Max(256, s.SlideID)), new XAttribute(R + "id", pp.GetIdOfPart(sp))));
                    // Only the notes page's body placeholder is written, and the notes master is a
                    // new empty one built by NotesMaster. In this stub, any other notes-page
                    // shapes and the source notes master are dropped, unlike PowerPoint, which
                    // saves the whole notes page and its master.
                    if (s.notes != null && s.notes.Shapes.L.Any(z => z.Ph == PpPlaceholderType.ppPlaceholderBody && z.B.C.Count > 0))
                    {
                        if (notesMaster == null) notesMaster = NotesMaster(pp);
                        var np = sp.AddNewPart<NotesSlidePart>();
                        np.AddPart(notesMaster); np.AddPart(sp);
                        var nw = new W { Part = null };
                        Put(np, new XElement(P + "notes", new XAttribute(XNamespace.Xmlns + "a", A), new XAttribute(XNamespace.Xmlns + "r", R), new XAttribute(XNamespace.Xmlns + "p", P),
                            new XElement(P + "cSld", Tree(s.notes.Shapes.L.Where(z => z.Ph == PpPlaceholderType.ppPlaceholderBody), nw)), new XElement(P + "clrMapOvr", new XElement(A + "masterClrMapping"))));
                    }
                }
                var px = new XElement(P + "presentation", new XAttribute(XNamespace.Xmlns + "a", A), new XAttribute(XNamespace.Xmlns + "r", R), new XAttribute(XNamespace.Xmlns + "p", P),
                    pres.PageSetup.FirstSlideNumber != 1 ? new XAttribute("firstSlideNum", pres.PageSetup.FirstSlideNumber) : null,
                    pres.LayoutDirection == PpDirection.ppDirectionRightToLeft ? new XAttribute("rtl", "1") : null, masters);
                if (notesMaster != null) px.Add(new XElement(P + "notesMasterIdLst", new XElement(P + "notesMasterId", new XAttribute(R + "id", pp.GetIdOfPart(notesMaster)))));
                if (slides.HasElements) px.Add(slides);
                px.Add(new XElement(P + "sldSz", new XAttribute("cx", Emu(pres.PageSetup.SlideWidth)), new XAttribute("cy", Emu(pres.PageSetup.SlideHeight))),
                    new XElement(P + "notesSz", new XAttribute("cx", 6858000), new XAttribute("cy", 9144000)));
                if (pres.Tags.Count > 0) px.Add(new XElement(P + "custDataLst", TagsPart(pp, pres.Tags)));
                Put(pp, px);
                if (pres.BuiltIn.ContainsKey("Title")) doc.PackageProperties.Title = pres.BuiltIn["Title"];
                if (pres.Custom.Count > 0)
                {
                    XNamespace cp = "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties", vt = "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";
                    int pid = 2;
                    // Every custom property is written as a text value (vt:lpwstr), whatever it
                    // held. PowerPoint instead writes number, date and yes/no custom properties
                    // with their own types.
                    Put(doc.AddCustomFilePropertiesPart(), new XElement(cp + "Properties", new XAttribute(XNamespace.Xmlns + "vt", vt),
                        pres.Custom.Select(kv => new XElement(cp + "property", new XAttribute("fmtid", "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}"), new XAttribute("pid", pid++), new XAttribute("name", kv.Key), new XElement(vt + "lpwstr", kv.Value)))));
                }
            }
            File.WriteAllBytes(file, ms.ToArray());
        }

        static XElement TagsPart(OpenXmlPartContainer owner, Tags t)
        {
            OpenXmlPart part = owner is SlidePart ? (OpenXmlPart)((SlidePart)owner).AddNewPart<UserDefinedTagsPart>() : ((PresentationPart)owner).AddNewPart<UserDefinedTagsPart>();
            Put(part, new XElement(P + "tagLst", new XAttribute(XNamespace.Xmlns + "p", P), t.L.Select(kv => new XElement(P + "tag", new XAttribute("name", kv.Key), new XAttribute("val", kv.Value ?? "")))));
            var id = owner is SlidePart ? ((SlidePart)owner).GetIdOfPart(part) : ((PresentationPart)owner).GetIdOfPart(part);
            return new XElement(P + "tags", new XAttribute(R + "id", id));
        }

        static NotesMasterPart NotesMaster(PresentationPart pp)
        {
            var nm = pp.AddNewPart<NotesMasterPart>();
            var th = nm.AddNewPart<ThemePart>();
            using (var s = th.GetStream(FileMode.Create)) { var b = Encoding.UTF8.GetBytes(ThemeXml); s.Write(b, 0, b.Length); }
            Put(nm, XElement.Parse("<p:notesMaster " + Ns + "><p:cSld>" + EmptyTree + "</p:spTree></p:cSld>" + ClrMap + "</p:notesMaster>"));
            return nm;
        }

        static XElement Tree(IEnumerable<Shape> shapes, W w)
        {
            return new XElement(P + "spTree", new XElement(P + "nvGrpSpPr", new XElement(P + "cNvPr", new XAttribute("id", 1), new XAttribute("name", "")), new XElement(P + "cNvGrpSpPr"), new XElement(P + "nvPr")),
                new XElement(P + "grpSpPr"), shapes.Select(s => WriteShape(s, w)));
        }

        static XElement Xfrm(XName n, Shape s, bool group = false)
        {
            return new XElement(n, new XElement(A + "off", new XAttribute("x", Emu(s.Left)), new XAttribute("y", Emu(s.Top))), new XElement(A + "ext", new XAttribute("cx", Emu(s.Width)), new XAttribute("cy", Emu(s.Height))),
                group ? new XElement(A + "chOff", new XAttribute("x", Emu(s.Left)), new XAttribute("y", Emu(s.Top))) : null, group ? new XElement(A + "chExt", new XAttribute("cx", Emu(s.Width)), new XAttribute("cy", Emu(s.Height))) : null);
        }

        static XElement NvPr(Shape s)
        {
            if (s.Type != MsoShapeType.msoPlaceholder) return new XElement(P + "nvPr");
            var key = PH.FirstOrDefault(kv => kv.Value == s.Ph).Key ?? "obj";
            return new XElement(P + "nvPr", new XElement(P + "ph", key == "obj" ? null : new XAttribute("type", key), s.PhIdx > 0 ? new XAttribute("idx", s.PhIdx) : null));
        }

        static XElement CNv(Shape s) { return new XElement(P + "cNvPr", new XAttribute("id", s.Id), new XAttribute("name", s.Name ?? "")); }

        static XElement WriteShape(Shape s, W w)
        {
            if (s.Raw != null && w.Part != null)
            {
                string raw = s.Raw;
                foreach (var kv in s.RawParts)
                {
                    string id = kv.Key;
                    if (w.Part.Parts.Any(x => x.RelationshipId == id)) { id = "rs" + (++w.N); raw = raw.Replace("\"" + kv.Key + "\"", "\"" + id + "\""); }
                    w.Part.AddPart((OpenXmlPart)kv.Value, id);
                }
                var x = XElement.Parse(raw);
                x.Descendants(P + "cNvPr").First().SetAttributeValue("id", s.Id);
                x.Descendants(P + "cNvPr").First().SetAttributeValue("name", s.Name);
                if (x.Element(P + "xfrm") != null) x.Element(P + "xfrm").ReplaceWith(Xfrm(P + "xfrm", s));
                return x;
            }
            if (s.Type == MsoShapeType.msoGroup)
                return new XElement(P + "grpSp", new XElement(P + "nvGrpSpPr", CNv(s), new XElement(P + "cNvGrpSpPr"), new XElement(P + "nvPr")),
                    new XElement(P + "grpSpPr", Xfrm(A + "xfrm", s, true)), s.Group.Select(g => WriteShape(g, w)));
            if (s.Type == MsoShapeType.msoLine)
                return new XElement(P + "cxnSp", new XElement(P + "nvCxnSpPr", CNv(s), new XElement(P + "cNvCxnSpPr"), new XElement(P + "nvPr")),
                    new XElement(P + "spPr", Xfrm(A + "xfrm", s), Geom("line")));
            if (s.Image != null && w.Part != null)
            {
                var ip = w.Part.AddImagePart(s.ImageType ?? "image/png");
                using (var st = ip.GetStream(FileMode.Create)) st.Write(s.Image, 0, s.Image.Length);
                return new XElement(P + "pic", new XElement(P + "nvPicPr", CNv(s), new XElement(P + "cNvPicPr"), NvPr(s)),
                    new XElement(P + "blipFill", new XElement(A + "blip", new XAttribute(R + "embed", w.Part.GetIdOfPart(ip))), new XElement(A + "stretch", new XElement(A + "fillRect"))),
                    new XElement(P + "spPr", Xfrm(A + "xfrm", s), Geom("rect")));
            }
            if (s.table != null)
            {
                var t = s.table; int rows = t.C.GetLength(0), cols = t.C.GetLength(1);
                // A table keeps only its first-row and banded-row flags, its grid sizes and its
                // cell text. Cell fills, borders and merged cells are not written in this stub,
                // unlike PowerPoint, which keeps them when it saves.
                var tbl = new XElement(A + "tbl", new XElement(A + "tblPr", new XAttribute("firstRow", t.FirstRow ? 1 : 0), new XAttribute("bandRow", t.HorizBanding ? 1 : 0)),
                    new XElement(A + "tblGrid", Enumerable.Range(0, cols).Select(k => new XElement(A + "gridCol", new XAttribute("w", Emu(t.ColW[k] > 0 ? t.ColW[k] : s.Width / cols))))),
                    Enumerable.Range(0, rows).Select(r => new XElement(A + "tr", new XAttribute("h", Emu(t.RowH[r] > 0 ? t.RowH[r] : s.Height / rows)),
                        Enumerable.Range(0, cols).Select(k => new XElement(A + "tc", Body(t.C[r, k].Shape, w, A + "txBody"), new XElement(A + "tcPr"))))));
                return new XElement(P + "graphicFrame", new XElement(P + "nvGraphicFramePr", CNv(s), new XElement(P + "cNvGraphicFramePr"), NvPr(s)),
                    Xfrm(P + "xfrm", s), new XElement(A + "graphic", new XElement(A + "graphicData", new XAttribute("uri", Tbl), tbl)));
            }
            var prst = s.AutoShapeType == MsoAutoShapeType.msoShapeRoundedRectangle ? "roundRect" : s.AutoShapeType == MsoAutoShapeType.msoShapeRound1Rectangle ? "round1Rect" : "rect";
            return new XElement(P + "sp", new XElement(P + "nvSpPr", CNv(s), new XElement(P + "cNvSpPr", s.Type == MsoShapeType.msoTextBox ? new XAttribute("txBox", "1") : null), NvPr(s)),
                new XElement(P + "spPr", Xfrm(A + "xfrm", s), Geom(prst)), s.HasText ? Body(s, w, P + "txBody") : null);
        }

        static XElement Geom(string prst) { return new XElement(A + "prstGeom", new XAttribute("prst", prst), new XElement(A + "avLst")); }

        static XElement Body(Shape s, W w, XName n)
        {
            var b = s.B;
            var x = new XElement(n, new XElement(A + "bodyPr", s.Type == MsoShapeType.msoTextBox ? new XAttribute("wrap", "square") : null), new XElement(A + "lstStyle"));
            foreach (var p in b.Paragraphs())
            {
                var pp = p[1] > 0 ? b.C[p[0]].P : b.DefP;
                var pe = new XElement(A + "p", new XElement(A + "pPr", pp.Level > 1 ? new XAttribute("lvl", pp.Level - 1) : null, pp.Align != 1 ? new XAttribute("algn", AL[Math.Max(1, Math.Min(7, pp.Align))]) : null,
                    pp.Dir == 2 ? new XAttribute("rtl", "1") : null,
                    pp.Bullet == 0 ? new XElement(A + "buNone") : pp.Bullet == 2 ? new XElement(A + "buAutoNum", new XAttribute("type", "arabicPeriod")) : pp.Bullet == 1 ? new XElement(A + "buChar", new XAttribute("char", "•")) : null));
                var span = new Span(b, p[0], p[1], 3);
                RP last = p[1] > 0 ? b.C[p[0]].R : b.DefR;
                foreach (var g in span.Segs(3))
                {
                    var r = b.C[g[0]].R; last = r;
                    var txt = new string(b.C.GetRange(g[0], g[1]).Select(c => c.C).Where(c => c != '\r').ToArray());
                    var parts = txt.Split('\v');
                    for (int i = 0; i < parts.Length; i++)
                    {
                        if (i > 0) pe.Add(new XElement(A + "br", RPr(A + "rPr", r, w)));
                        if (parts[i].Length > 0) pe.Add(new XElement(A + "r", RPr(A + "rPr", r, w), new XElement(A + "t", parts[i])));
                    }
                }
                pe.Add(RPr(A + "endParaRPr", last, w));
                x.Add(pe);
            }
            return x;
        }

        static XElement RPr(XName n, RP r, W w)
        {
            string lang = "en-US";
            try { lang = CultureInfo.GetCultureInfo(r.Lang).Name; } catch (Exception) { }
            var x = new XElement(n, new XAttribute("lang", lang), new XAttribute("sz", (int)Math.Round(r.Size * 100)),
                r.Bold == MsoTriState.msoTrue ? new XAttribute("b", 1) : null, r.Italic == MsoTriState.msoTrue ? new XAttribute("i", 1) : null,
                r.U > 0 ? new XAttribute("u", UL[(int)r.U]) : null, r.Strike > 0 ? new XAttribute("strike", r.Strike == 1 ? "sngStrike" : "dblStrike") : null,
                r.Caps > 0 ? new XAttribute("cap", r.Caps == MsoTextCaps.msoSmallCaps ? "small" : "all") : null,
                r.Baseline != 0 ? new XAttribute("baseline", (int)(r.Baseline * 100000)) : null);
            if (r.Color != null) x.Add(new XElement(A + "solidFill", new XElement(A + "srgbClr", new XAttribute("val", Hex(r.Color.Value)))));
            if (!string.IsNullOrEmpty(r.Name)) x.Add(new XElement(A + "latin", new XAttribute("typeface", r.Name)));
            if (!string.IsNullOrEmpty(r.NameOther)) x.Add(new XElement(A + "sym", new XAttribute("typeface", r.NameOther)));
            if (!string.IsNullOrEmpty(r.Link) && w.Part != null)
            {
                Uri u;
                if (Uri.TryCreate(r.Link, UriKind.RelativeOrAbsolute, out u))
                    x.Add(new XElement(A + "hlinkClick", new XAttribute(R + "id", w.Part.AddHyperlinkRelationship(u, true).Id), r.Tip != null ? new XAttribute("tooltip", r.Tip) : null));
            }
            return x;
        }

        // ---------- a blank presentation: one master, two layouts, one theme ----------
        const string Ns = "xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\" xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\"";
        const string EmptyTree = "<p:spTree><p:nvGrpSpPr><p:cNvPr id=\"1\" name=\"\"/><p:cNvGrpSpPr/><p:nvPr/></p:nvGrpSpPr><p:grpSpPr/>";
        const string ClrMap = "<p:clrMap bg1=\"lt1\" tx1=\"dk1\" bg2=\"lt2\" tx2=\"dk2\" accent1=\"accent1\" accent2=\"accent2\" accent3=\"accent3\" accent4=\"accent4\" accent5=\"accent5\" accent6=\"accent6\" hlink=\"hlink\" folHlink=\"folHlink\"/>";
        static string PhSp(int id, string name, string type, int idx, long y, long cy)
        {
            return "<p:sp><p:nvSpPr><p:cNvPr id=\"" + id + "\" name=\"" + name + "\"/><p:cNvSpPr><a:spLocks noGrp=\"1\"/></p:cNvSpPr><p:nvPr><p:ph" + (type != null ? " type=\"" + type + "\"" : "") + (idx > 0 ? " idx=\"" + idx + "\"" : "")
                + "/></p:nvPr></p:nvSpPr><p:spPr><a:xfrm><a:off x=\"457200\" y=\"" + y + "\"/><a:ext cx=\"8229600\" cy=\"" + cy + "\"/></a:xfrm></p:spPr><p:txBody><a:bodyPr/><a:lstStyle/><a:p><a:endParaRPr lang=\"en-US\"/></a:p></p:txBody></p:sp>";
        }
        static string ThemeXml
        {
            get
            {
                string[] c = { "000000", "FFFFFF", "1F497D", "EEECE1", "4F81BD", "C0504D", "9BBB59", "8064A2", "4BACC6", "F79646", "0000FF", "800080" };
                var sb = new StringBuilder("<a:theme xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" name=\"Office Theme\"><a:themeElements><a:clrScheme name=\"Office\">");
                for (int i = 0; i < 12; i++) sb.Append("<a:" + ThemeColorScheme.N[i] + "><a:srgbClr val=\"" + c[i] + "\"/></a:" + ThemeColorScheme.N[i] + ">");
                string f = "<a:latin typeface=\"Calibri\"/><a:ea typeface=\"\"/><a:cs typeface=\"\"/>", fill = "<a:solidFill><a:schemeClr val=\"phClr\"/></a:solidFill>";
                sb.Append("</a:clrScheme><a:fontScheme name=\"Office\"><a:majorFont>" + f + "</a:majorFont><a:minorFont>" + f + "</a:minorFont></a:fontScheme><a:fmtScheme name=\"Office\"><a:fillStyleLst>");
                sb.Append(fill + fill + fill + "</a:fillStyleLst><a:lnStyleLst>");
                for (int i = 0; i < 3; i++) sb.Append("<a:ln w=\"9525\">" + fill + "</a:ln>");
                sb.Append("</a:lnStyleLst><a:effectStyleLst>");
                for (int i = 0; i < 3; i++) sb.Append("<a:effectStyle><a:effectLst/></a:effectStyle>");
                return sb.Append("</a:effectStyleLst><a:bgFillStyleLst>" + fill + fill + fill + "</a:bgFillStyleLst></a:fmtScheme></a:themeElements></a:theme>").ToString();
            }
        }

        static byte[] Blank()
        {
            var ms = new MemoryStream();
            using (var doc = PresentationDocument.Create(ms, DocumentFormat.OpenXml.PresentationDocumentType.Presentation))
            {
                var pp = doc.AddPresentationPart();
                var mp = pp.AddNewPart<SlideMasterPart>("rId1");
                var tp = mp.AddNewPart<ThemePart>("rId9");
                Action<OpenXmlPart, string> feed = (part, xml) => { using (var s = part.GetStream(FileMode.Create)) { var b = Encoding.UTF8.GetBytes(xml); s.Write(b, 0, b.Length); } };
                feed(tp, ThemeXml);
                string[] names = { "Title and Content", "Blank" };
                for (int i = 0; i < 2; i++)
                {
                    var lp = mp.AddNewPart<SlideLayoutPart>("rId" + (i + 1));
                    lp.AddPart(mp);
                    feed(lp, "<p:sldLayout " + Ns + (i == 0 ? " type=\"obj\"" : " type=\"blank\"") + "><p:cSld name=\"" + names[i] + "\">" + EmptyTree
                        + (i == 0 ? PhSp(2, "Title 1", "title", 0, 274638, 1143000) + PhSp(3, "Content Placeholder 2", null, 1, 1600200, 4525963) : "")
                        + "</p:spTree></p:cSld><p:clrMapOvr><a:masterClrMapping/></p:clrMapOvr></p:sldLayout>");
                }
                feed(mp, "<p:sldMaster " + Ns + "><p:cSld>" + EmptyTree + PhSp(2, "Title Placeholder 1", "title", 0, 274638, 1143000) + PhSp(3, "Text Placeholder 2", "body", 1, 1600200, 4525963)
                    + "</p:spTree></p:cSld>" + ClrMap + "<p:sldLayoutIdLst><p:sldLayoutId id=\"2147483649\" r:id=\"rId1\"/><p:sldLayoutId id=\"2147483650\" r:id=\"rId2\"/></p:sldLayoutIdLst>"
                    + "<p:txStyles><p:titleStyle><a:lvl1pPr><a:defRPr sz=\"4400\"/></a:lvl1pPr></p:titleStyle><p:bodyStyle><a:lvl1pPr><a:defRPr sz=\"3200\"/></a:lvl1pPr></p:bodyStyle><p:otherStyle><a:lvl1pPr><a:defRPr sz=\"1800\"/></a:lvl1pPr></p:otherStyle></p:txStyles></p:sldMaster>");
                pp.AddPart(tp);
                feed(pp, "<p:presentation " + Ns + "><p:sldMasterIdLst><p:sldMasterId id=\"2147483648\" r:id=\"rId1\"/></p:sldMasterIdLst><p:sldSz cx=\"9144000\" cy=\"6858000\"/><p:notesSz cx=\"6858000\" cy=\"9144000\"/></p:presentation>");
            }
            return ms.ToArray();
        }
    }
}
