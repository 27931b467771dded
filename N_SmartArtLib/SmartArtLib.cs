/*
 * Loads the diagram-data XML of a SmartArt part into a tree, edits it in memory, and writes it
 * back when save is called. load parses the part and builds lazy queries over its point (pt) and
 * connection (cxn) lists and finds the doc point's id. The other methods read and change the tree
 * through these queries, so load must come first and save must follow any edit that should
 * persist. Nodes are trimmed by a cascading delete of linked points. Bullets are added by cloning
 * an existing point and wiring it in with new connections and transition points, whose ids come
 * from one shared counter. Run formatting becomes DrawingML rPr content, and pictures in the part
 * can be replaced with files from disk, optionally cropped first.
 */
using System;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using System.Xml.Linq;
using System.IO;
using N_Presentation;
using N_Design;
using N_EngineGlobals;
using N_ImageManipulator;
using System.Collections.Generic;




using ClientUtilities;


namespace N_SmartArtLib
{
   /// <summary>
   /// Each instance works on one diagram part; a successful load replaces all the per-diagram state
   /// held below.
   /// </summary>
   public class SmartArtLib
   {
      private DiagramDataPart _diagram;
      /// <summary>
      /// _ptLst and _cxnLst are deferred LINQ queries, not copies: each enumeration walks the
      /// current tree, so elements added or removed later show up on the next use.
      /// </summary>
      private IEnumerable<XElement> _ptLst;
      private IEnumerable<XElement> _cxnLst;
      /// <summary>
      /// modelId of the point whose type is "doc"; top-level bullets are its children through
      /// untyped connections.
      /// </summary>
      private string _docModelId;
      /// <summary>
      /// Next free numeric model id. load sets it one past the largest numeric id, and every new
      /// point or connection post-increments it.
      /// </summary>
      private int _modelIdCounter;
      /// <summary>
      /// Root element of the parsed diagram data; save writes this whole tree back.
      /// </summary>
      private XElement _smartArtX;
      public static XNamespace _dgm = "http://schemas.openxmlformats.org/drawingml/2006/diagram";
      public static XNamespace _a = "http://schemas.openxmlformats.org/drawingml/2006/main";
      public static XNamespace _r = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";


      /// <summary>
      /// Parses the part's stream into _smartArtX and prepares the lists and the id counter;
      /// returns false for a null part.
      /// </summary>
      public bool load(DiagramDataPart diagram)
      {
         _diagram = diagram;
         // A null part gives false, and the previously parsed tree and lists keep whatever they
         // held.
         if (diagram == null) return false;
         TextReader reader = new StreamReader(_diagram.GetStream(FileMode.Open));
         _smartArtX = XElement.Load(reader);
         reader.Close();
         // The lists must exist before the counter scan, because that scan enumerates them.
         getNodeLists();
         resetModelIdCounter();
         return true;
      }


      /// <summary>
      /// FileMode.Create truncates the part's stream, so the whole tree replaces the old content;
      /// an exception is logged and swallowed, so the caller gets no sign of failure.
      /// </summary>
      public void save()
      {
         try
         {
            TextWriter writer = new StreamWriter(_diagram.GetStream(FileMode.Create));
            _smartArtX.Save(writer);
            writer.Close();
         }
         catch (Exception)
         {
            Log.WriteLine(Log.MsgType.ERROR, "ERROR - could not Save the SmartArt");
         }
         
      }


      private void getNodeLists()
      {
         // SelectMany flattens the pt children of every ptLst into one sequence, in document
         // order.
         _ptLst = _smartArtX.Elements(_dgm + "ptLst").SelectMany(lst => lst.Elements(_dgm + "pt"), (lst, pt) => pt);
         _cxnLst = _smartArtX.Elements(_dgm + "cxnLst").SelectMany(lst => lst.Elements(_dgm + "cxn"), (lst, c) => c);
         // Only the first doc point counts; with none, the id is null.
         _docModelId = _ptLst.Where(pt => ((string)pt.Attribute("type")) == "doc").Select(pt => (string)pt.Attribute("modelId")).FirstOrDefault();
      }
      /// <summary>
      /// Counts top-level nodes: connections from the doc point with no type attribute are
      /// parent-child links, while typed ones such as presOf are skipped.
      /// </summary>
      public int getNumNodes()
      {
         IEnumerable<XElement> cxns = _cxnLst.Where(c => (string)c.Attribute("srcId") == _docModelId && c.Attribute("type") == null);
         return cxns.Count();
      }
      public SmartArtTypes getSAtype()
      {
         // Takes the layout id from the first point's prSet and keeps the text after the last '/',
         // then drops any '#' suffix; e.g. "a/b/hList1#x" becomes "hList1".
         string[] tokens = _ptLst.First().Element(_dgm + "prSet").Attribute("loTypeId").Value.Split('/');
         string token = tokens[tokens.Length - 1];
         try
         {
            // Index 0 exists for any string, so a token without '#' comes back whole.
            token = token.Split('#')[0];
         }
         catch (Exception) { }
         // Maps the layout short name to the enum value; the table is built fresh on each call.
         Dictionary<string, SmartArtTypes> dict = new Dictionary<string, SmartArtTypes>() {
                        {"hList1",SmartArtTypes.HORIZONTAL_BULLET_LIST},
                        {"vList2",SmartArtTypes.PICTURE_CAPTION_LIST},
                        {"pList2",SmartArtTypes.Titled_Picture_Blocks},
                        {"vList4",SmartArtTypes.Titled_Pictures_Caption_List},
                        {"default",SmartArtTypes.Basic_Venn},
                        {"pList1",SmartArtTypes.PICTURE_ACCENT_LIST},
                        {"list1",SmartArtTypes.BASIC_BLOCK_LIST},
                        {"hList2",SmartArtTypes.Picture_Strips},
                        {"bList2",SmartArtTypes.Picture_Accent_Blocks3},
                        {"hList9",SmartArtTypes.Firework},
                        {"hProcess7",SmartArtTypes.Picture_Accent_Process},
                        {"lProcess2",SmartArtTypes.CONTINUOUS_PICTURE_LIST},
                        {"hList7",SmartArtTypes.Labeled_Hierarchy},
                        {"vList3",SmartArtTypes.VERTICAL_PICTURE_ACCENT_LIST},
                        {"vList5",SmartArtTypes.Picture_Caption_List2},
                        {"chevron2",SmartArtTypes.BENDING_PICTURE_ACCENT_LIST},
                        {"vList6",SmartArtTypes.Titled_Pictures_Blocks2},
                        {"hList6",SmartArtTypes.HORIZONTAL_PICTURE_LIST},
                        {"hList3",SmartArtTypes.Picture_Caption_List3},
                        {"process4",SmartArtTypes.Hexagonal_Cluster_Parent},
                        {"pyramid2",SmartArtTypes.PYRAMID_LIST},
                        {"target3",SmartArtTypes.TARGET_LIST},
                        {"hierarchy3",SmartArtTypes.HIERARCHY_LIST},
                        {"hierarchy4",SmartArtTypes.Picture_Organization_Chart}};
         // Any name not in the table gives UNKNOWN.
         if (!dict.ContainsKey(token)) return SmartArtTypes.UNKNOWN;
         return dict[token];
      }


      /// <summary>
      /// Trims the diagram to its first numNodes top-level nodes by srcOrd. It cannot add nodes:
      /// asking for more than exist returns false and changes nothing. Nodes go from the highest
      /// position down; e.g. with 5 nodes and numNodes 3, positions 4 and then 3 (zero-based) are
      /// removed.
      /// </summary>
      public bool setNumNodes(int numNodes)
      {
         // srcOrd is parsed as an int so the ordering is numeric; text order would put "10" before
         // "2".
         IEnumerable<XElement> cxns = _cxnLst.Where(c => (string)c.Attribute("srcId") == _docModelId && c.Attribute("type") == null).OrderBy(c => Convert.ToInt32(c.Attribute("srcOrd").Value));
         IEnumerable<string> ptIds = cxns.Select(c => (string)c.Attribute("destId"));
         if (ptIds.Count() < numNodes) return false;
         for (int n = ptIds.Count() - 1; n >= numNodes; n--)
         {
            removeNode(ptIds.ElementAt(n));
         }
         // Rebuilds the queries and the doc id after the removals.
         getNodeLists();
         return true;
      }
      /// <summary>
      /// Deletes a node and everything linked to it, breadth first. deleters holds all elements
      /// found so far, deleters1 is the current frontier and deleters2 the next one. For each
      /// frontier element it collects the outgoing connections, the points they lead to, and the
      /// connections pointing into it, until a round finds nothing new. Presentation points tied to
      /// any deleted id are then added along with their connections, and everything is removed.
      /// </summary>
      private void removeNode(string nodeId)
      {
         // First throws if no point has this id.
         XElement node = _ptLst.Where(p => (string)p.Attribute("modelId") == nodeId).First();
         List<XElement> deleters = new List<XElement>() { node };
         List<XElement> deleters1 = new List<XElement>() { node };
         List<XElement> deleters2 = new List<XElement>();

         do
         {
            deleters2.Clear();
            foreach (XElement c in deleters1)
            {
               string deleteId = (string)c.Attribute("modelId");
               // ToList fixes the match now. Left lazy, it would be re-run after deleters2 grows,
               // would then exclude these same connections, and the destId lookup below would find
               // nothing.
               IEnumerable<XElement> cxns = _cxnLst.Where(_c => (string)_c.Attribute("srcId") == deleteId && !deleters.Contains(_c) && !deleters1.Contains(_c) && !deleters2.Contains(_c)).ToList();
               deleters2.AddRange(cxns);
               IEnumerable<string> destPtIds = cxns.Select(cx => (string)cx.Attribute("destId"));
               // Excluding elements already gathered keeps cycles and shared links from being
               // visited twice.
               IEnumerable<XElement> pts = _ptLst.Where(p => destPtIds.Contains((string)p.Attribute("modelId")) && !deleters.Contains(p) && !deleters1.Contains(p) && !deleters2.Contains(p));
               deleters2.AddRange(pts);
               // Incoming connections are deleted as well, so no link is left pointing at a
               // removed point.
               cxns = _cxnLst.Where(_c => (string)_c.Attribute("destId") == deleteId && !deleters.Contains(_c) && !deleters1.Contains(_c) && !deleters2.Contains(_c));
               deleters2.AddRange(cxns);
            }

            // This round's finds become the next frontier; deleters remembers everything, so later
            // rounds skip it.
            deleters1.Clear();
            deleters1.AddRange(deleters2);
            deleters.AddRange(deleters2);

         } while (deleters1.Count > 0);
         // now we found all related subnodes

         IEnumerable<XElement> PresPts = _ptLst.Where(p => (string)p.Attribute("type") == "pres");
         IEnumerable<string> deletedIDs = deleters.Select(d => (string)d.Attribute("modelId"));
         // A pres point belongs to a data point through its prSet presAssocID. Those tied to
         // deleted ids, and every connection into or out of them, join the delete list so no
         // presentation shape outlives its data.
         IEnumerable<XElement> disconnectedPres = PresPts.Where(p => deletedIDs.Contains((string)p.Element(_dgm + "prSet").Attribute("presAssocID")));
         IEnumerable<string> disconnectedPresIds = disconnectedPres.Select(p => (string)p.Attribute("modelId"));
         IEnumerable<XElement> preCxns = _cxnLst.Where(c => disconnectedPresIds.Contains((string)c.Attribute("srcId")) || disconnectedPresIds.Contains((string)c.Attribute("destId")));
         // The Contains checks keep each element in the list only once.
         foreach (XElement c in preCxns) if (!deleters.Contains(c)) deleters.Add(c);
         foreach (XElement p in disconnectedPres) if (!deleters.Contains(p)) deleters.Add(p);
         //now delete
         foreach (XElement doomed in deleters)
         {
            try
            {
               // Remove throws for an element that has no parent; the error is logged and the
               // remaining elements are still removed.
               doomed.Remove();
            }
            catch (Exception e) { Log.WriteLine(e.ToString()); }
         }
      }

      /// <summary>
      /// Scans every connection and point id, ignoring ids that are not integers. E.g. ids "3", "7"
      /// and a non-numeric one give a counter of 8; with no numeric ids the counter starts at 1.
      /// </summary>
      private void resetModelIdCounter()
      {
         int max = 0;
         IEnumerable<string> cxnIds = _cxnLst.Select(c => (string)c.Attribute("modelId"));
         foreach (string cxnId in cxnIds)
         {
            int num;
            if (Int32.TryParse(cxnId, out num) && num > max) max = num;
         }
         IEnumerable<string> ptIds = _ptLst.Select(pt => (string)pt.Attribute("modelId"));
         foreach (string ptId in ptIds)
         {
            int num;
            if (Int32.TryParse(ptId, out num) && num > max) max = num;
         }
         _modelIdCounter = max + 1;
      }



      /// <summary>
      /// Adds a bullet with the given text under bullet SAbulletNum. Level 0 only replaces that
      /// top-level node's text. Deeper levels clone the located parent point as a new child, link
      /// it to the parent's presentation point through a copied presOf connection, add a
      /// parent-child connection, and add parTrans and sibTrans points. Each new bullet uses five
      /// ids from the counter.
      /// </summary>
      public bool addSubBullet(int SAbulletNum, int level, string text)
      {
         // Refreshes the queries so points added by earlier calls are searched too.
         getNodeLists();
         string fatherModelId = getLastSonId(_docModelId, level, SAbulletNum);
         if (level == 0)
         {
            // t/p is the node's first paragraph; First throws if the id matched no point.
            IEnumerable<XElement> textLines = _ptLst.Where(pt => (string)pt.Attribute("modelId") == fatherModelId).Select(pt => pt.Element(_dgm + "t").Element(_a + "p"));
            replaceNodeText(textLines.First(), text);
            return true;
         }

         //first find closest parent:
         XElement father = _ptLst.Where(pt => (string)pt.Attribute("modelId") == fatherModelId).First();
         // The XElement copy constructor makes a deep copy, so the clone keeps the parent's text
         // body and prSet as a template.
         XElement son = new XElement(father);

         //delete all lines but one:
         var ars = son.Element(_dgm + "t").Elements(_a + "p").Elements(_a + "r");
         while (ars.Count() > 1) ars.ElementAt(1).Remove();

         //delete <a:br/> elements
         var brs = son.Element(_dgm + "t").Elements(_a + "p").Elements(_a + "br");
         while (brs.Count() > 0) brs.First().Remove();


         int newId = _modelIdCounter++;
         replaceNodeText(son.Element(_dgm + "t").Element(_a + "p"), text);
         // The clone still carries the parent's modelId until it is replaced here.
         son.Attribute("modelId").Value = Convert.ToString(newId);

         // Appended to the first ptLst, the same list the queries read.
         _smartArtX.Elements(_dgm + "ptLst").First().Add(son);

         // The parent's presOf connection names its presentation point, and the clone gets a copy
         // of it; First throws if the parent has none.
         XElement presPt = _cxnLst.Where(c => (string)c.Attribute("srcId") == fatherModelId && (string)c.Attribute("type") == "presOf").First();
         string presModelId = (string)presPt.Attribute("destId");

         XElement prCxn = new XElement(presPt);
         prCxn.Attribute("srcId").Value = Convert.ToString(newId);
         prCxn.Attribute("modelId").Value = Convert.ToString(_modelIdCounter++);

         // The new presOf takes the next destOrd on that pres point, the largest existing value
         // plus one; e.g. 0 and 1 give 2. With none, LastOrDefault is null, Convert.ToUInt32 gives
         // 0, and the result is 1.
         string presOrd = _cxnLst.Where(c => (string)c.Attribute("destId") == presModelId).Select(c => c.Attribute("destOrd").Value).OrderBy(v => Convert.ToUInt32(v)).LastOrDefault();
         prCxn.Attribute("destOrd").Value = Convert.ToString(Convert.ToUInt32(presOrd) + 1);

         _smartArtX.Elements(_dgm + "cxnLst").First().Add(prCxn);

         XAttribute cxModelId = new XAttribute("modelId", _modelIdCounter++);
         XAttribute srcId = new XAttribute("srcId", fatherModelId);
         XAttribute destId = new XAttribute("destId", newId);
         // The new child goes after the parent's existing children: srcOrd values 0 and 1 give 2,
         // and a parent with no children gives 1.
         string maxOrd = _cxnLst.Where(c => (string)c.Attribute("srcId") == fatherModelId && c.Attribute("type") == null).Select(c => c.Attribute("srcOrd").Value).OrderBy(v => Convert.ToUInt32(v)).LastOrDefault();
         XAttribute srcOrd = new XAttribute("srcOrd", Convert.ToUInt32(maxOrd) + 1);
         XAttribute destOrd = new XAttribute("destOrd", "0");
         // The parTrans and sibTrans ids are written on the connection and reused as the modelIds
         // of the two transition points below, each of which points back through cxnId.
         XAttribute parTransId = new XAttribute("parTransId", _modelIdCounter++);
         XAttribute sibTransId = new XAttribute("sibTransId", _modelIdCounter++);

         XElement cxn = new XElement(_dgm + "cxn", cxModelId, srcId, destId, srcOrd, destOrd, parTransId, sibTransId);
         _smartArtX.Elements(_dgm + "cxnLst").First().Add(cxn);

         XElement parPt = new XElement(_dgm + "pt",
            new XAttribute("modelId", parTransId.Value),
            new XAttribute("type", "parTrans"),
            new XAttribute("cxnId", cxModelId.Value),
            new XElement(_dgm + "prSet"),
            new XElement(_dgm + "spPr"));
         XElement sibPt = new XElement(_dgm + "pt",
             new XAttribute("modelId", sibTransId.Value),
            new XAttribute("type", "sibTrans"),
             new XAttribute("cxnId", cxModelId.Value),
            new XElement(_dgm + "prSet"),
            new XElement(_dgm + "spPr"));
         _smartArtX.Elements(_dgm + "ptLst").First().Add(parPt);
         _smartArtX.Elements(_dgm + "ptLst").First().Add(sibPt);


         return true;
      }
      /// <summary>
      /// Works like the text overload but takes formatted runs, direction and numbering. If no node
      /// exists at the requested level, it climbs one level at a time and counts the steps. It
      /// returns that count, or null when nothing is found even at level 0. E.g. asking for level 3
      /// when the tree only reaches level 1 under this bullet gives 2.
      /// </summary>
      public int? addSubBullet(int SAbulletNum, int level, BulletSignType signType, int? bulletStartAt, Microsoft.Office.Core.MsoTextDirection direction, List<Pr_Run> prRuns, Pr_Run formatChanges)
      {
         int nodesDown;
         getNodeLists();
         string fatherModelId = null;
         nodesDown = 0;
         while (fatherModelId == null && level >= 0)
         {
            fatherModelId = getLastSonId(_docModelId, level, SAbulletNum);
            if (fatherModelId == null)
            {
               level--;
               nodesDown++;
            }
         }
         if (fatherModelId == null) return null;
         if (level == 0)
         {
            IEnumerable<XElement> textLines = _ptLst.Where(pt => (string)pt.Attribute("modelId") == fatherModelId).Select(pt => pt.Element(_dgm + "t").Element(_a + "p"));
            XElement textLine = textLines.First();

            // At level 0 the existing paragraph is edited in place. pPr gets rtl="1" and/or a
            // buAutoNum, and a missing pPr is created as the first child, since pPr precedes runs
            // in a DrawingML paragraph.
            if (direction == Microsoft.Office.Core.MsoTextDirection.msoTextDirectionRightToLeft || signType == BulletSignType.NUMBERED)
            {
               XElement pPr = textLine.Element(_a + "pPr");
               if (direction == Microsoft.Office.Core.MsoTextDirection.msoTextDirectionRightToLeft)
               {
                  XAttribute rtl = new XAttribute("rtl", "1");
                  if (pPr == null)
                  {
                     pPr = new XElement(_a + "pPr", rtl);
                     textLine.AddFirst(pPr);
                  }
                  else pPr.SetAttributeValue("rtl", "1");
               }
               else if (pPr == null)
               {
                  pPr = new XElement(_a + "pPr");
                  textLine.AddFirst(pPr);
               }
               if (signType == BulletSignType.NUMBERED)
               {
                  XAttribute type = new XAttribute("type", "arabicPeriod");
                  // XElement ignores null content, so startAt is omitted when no start number is
                  // given.
                  XAttribute startAt = bulletStartAt == null ? null : new XAttribute("startAt", bulletStartAt);
                  XElement buAutoNum = new XElement(_a + "buAutoNum", type, startAt);
                  pPr.Add(buAutoNum);
               }
            }

            replaceNodeText(textLine, prRuns, formatChanges);
            return nodesDown;
         }
         //first find closest parent:
         XElement father = _ptLst.Where(pt => (string)pt.Attribute("modelId") == fatherModelId).First();
         // Deep copy of the parent point, used as the template for the new bullet.
         XElement son = new XElement(father);


         // Only the first run of the whole text body is kept, as in the text overload.
         IEnumerable<XElement> pprs = son.Element(_dgm + "t").Elements(_a + "p").Elements(_a + "r");
         while (pprs.Count() > 1) pprs.ElementAt(1).Remove();

         //delete <a:br/> elements
         var brs = son.Element(_dgm + "t").Elements(_a + "p").Elements(_a + "br");
         while (brs.Count() > 0) brs.First().Remove();


         int newId = _modelIdCounter++;
         // The clone's paragraph and run properties are stripped so it does not inherit the
         // parent's formatting; the catches cover a clone that lacks t, p or r.
         try
         {
            IEnumerable<XElement> pPrs = son.Element(_dgm + "t").Element(_a + "p").Elements(_a + "pPr");
            while (pPrs.Count() > 0) pPrs.First().Remove();
         }
         catch (NullReferenceException) { }
         try
         {
            IEnumerable<XElement> rPrs = son.Element(_dgm + "t").Element(_a + "p").Element(_a + "r").Elements(_a + "rPr");
            while (rPrs.Count() > 0) rPrs.First().Remove();
         }
         catch (NullReferenceException) { }
         replaceNodeText(son.Element(_dgm + "t").Element(_a + "p"), prRuns, formatChanges);

         son.Attribute("modelId").Value = Convert.ToString(newId);
         // A fresh pPr is built here because the clone's were removed, and it is placed first in
         // the paragraph.
         if (direction == Microsoft.Office.Core.MsoTextDirection.msoTextDirectionRightToLeft || signType == BulletSignType.NUMBERED)
         {
            XElement sonTextLine = son.Element(_dgm + "t").Elements(_a + "p").First();
            XElement pPr;
            if (direction == Microsoft.Office.Core.MsoTextDirection.msoTextDirectionRightToLeft)
            {
               XAttribute rtl = new XAttribute("rtl", "1");
               pPr = new XElement(_a + "pPr", rtl);
            }
            else pPr = new XElement(_a + "pPr");

            if (signType == BulletSignType.NUMBERED)
            {
               XAttribute type = new XAttribute("type", "arabicPeriod");
               XAttribute startAt = bulletStartAt == null ? null : new XAttribute("startAt", bulletStartAt);
               XElement buAutoNum = new XElement(_a + "buAutoNum", type, startAt);
               pPr.Add(buAutoNum);
            }

            sonTextLine.AddFirst(pPr);
         }
         _smartArtX.Elements(_dgm + "ptLst").First().Add(son);

         XElement presPt = _cxnLst.Where(c => (string)c.Attribute("srcId") == fatherModelId && (string)c.Attribute("type") == "presOf").First();
         string presModelId = (string)presPt.Attribute("destId");

         XElement prCxn = new XElement(presPt);
         prCxn.Attribute("srcId").Value = Convert.ToString(newId);
         prCxn.Attribute("modelId").Value = Convert.ToString(_modelIdCounter++);

         // The next destOrd on the pres point, and below the next srcOrd under the father, follow
         // the same rule as in the text overload.
         string presOrd = _cxnLst.Where(c => (string)c.Attribute("destId") == presModelId).Select(c => c.Attribute("destOrd").Value).OrderBy(v => Convert.ToUInt32(v)).LastOrDefault();
         prCxn.Attribute("destOrd").Value = Convert.ToString(Convert.ToUInt32(presOrd) + 1);

         _smartArtX.Elements(_dgm + "cxnLst").First().Add(prCxn);

         XAttribute cxModelId = new XAttribute("modelId", _modelIdCounter++);
         XAttribute srcId = new XAttribute("srcId", fatherModelId);
         XAttribute destId = new XAttribute("destId", newId);
         string maxOrd = _cxnLst.Where(c => (string)c.Attribute("srcId") == fatherModelId && c.Attribute("type") == null).Select(c => c.Attribute("srcOrd").Value).OrderBy(v => Convert.ToUInt32(v)).LastOrDefault();
         XAttribute srcOrd = new XAttribute("srcOrd", Convert.ToUInt32(maxOrd) + 1);
         XAttribute destOrd = new XAttribute("destOrd", "0");
         XAttribute parTransId = new XAttribute("parTransId", _modelIdCounter++);
         XAttribute sibTransId = new XAttribute("sibTransId", _modelIdCounter++);

         XElement cxn = new XElement(_dgm + "cxn", cxModelId, srcId, destId, srcOrd, destOrd, parTransId, sibTransId);
         _smartArtX.Elements(_dgm + "cxnLst").First().Add(cxn);

         XElement parPt = new XElement(_dgm + "pt",
            new XAttribute("modelId", parTransId.Value),
            new XAttribute("type", "parTrans"),
            new XAttribute("cxnId", cxModelId.Value),
            new XElement(_dgm + "prSet"),
            new XElement(_dgm + "spPr"));
         XElement sibPt = new XElement(_dgm + "pt",
             new XAttribute("modelId", sibTransId.Value),
            new XAttribute("type", "sibTrans"),
             new XAttribute("cxnId", cxModelId.Value),
            new XElement(_dgm + "prSet"),
            new XElement(_dgm + "spPr"));
         _smartArtX.Elements(_dgm + "ptLst").First().Add(parPt);
         _smartArtX.Elements(_dgm + "ptLst").First().Add(sibPt);


         // Zero when the requested level existed, otherwise the number of levels climbed.
         return nodesDown;
      }






      /// <summary>
      /// Puts plain text into a paragraph, one run per line. Lines are split on vertical tab
      /// (U+000B), and each extra line is a copy of the first run after a br, so every line keeps
      /// the first run's rPr. E.g. "A", VT, "B" gives r(A), br, r(B).
      /// </summary>
      private void replaceNodeText(XElement bulletNode, string text)
      {
         // Keeps only the first run and drops the breaks, so lines from the old text do not
         // remain.
         bulletNode.Elements(_a + "r").Skip(1).Remove();
         bulletNode.Elements(_a + "br").Remove();
         char[] delimiterChars = { '\u000B' };
         string[] lines = text.Split(delimiterChars);
         XElement runNode = bulletNode.Element(_a + "r");

         if (lines.Count() == 0)
         {
            runNode.Element(_a + "t").ReplaceNodes("");
            return;
         }
         // With no run, a new one holding the first line goes right after the first pPr; First
         // throws if the paragraph has no pPr.
         if (runNode == null)
         {
            XElement text1 = new XElement(_a + "t");
            text1.ReplaceNodes(lines[0]);
            XElement run = new XElement(_a + "r", text1);
            bulletNode.Elements(_a + "pPr").First().AddAfterSelf(run);
            runNode = bulletNode.Element(_a + "r");
         }
         else runNode.Element(_a + "t").ReplaceNodes(lines[0]);
         XElement lastNode = runNode;

         for (int i = 1; i < lines.Count(); i++)
         {
            // The copy includes the first run's rPr; only its text is swapped.
            XElement run = new XElement(runNode);
            run.Element(_a + "t").ReplaceNodes(lines[i]);
            XElement br = new XElement(_a + "br");
            lastNode.AddAfterSelf(br);
            br.AddAfterSelf(run);
            lastNode = run;
         }


      }

      /// <summary>
      /// Rebuilds a paragraph from formatted runs. Each run's text is split on vertical tab, and
      /// each line becomes an r with its own rPr from setRunAttributes. A br follows every line but
      /// the last of that run. The very first line overwrites the paragraph's existing first run,
      /// and later lines go just before the last endParaRPr.
      /// </summary>
      private void replaceNodeText(XElement bulletNode, List<Pr_Run> runs, Pr_Run formatChanges)
      {
         bulletNode.Elements(_a + "r").Skip(1).Remove();
         bulletNode.Elements(_a + "br").Remove();
         XElement runNode = bulletNode.Element(_a + "r");

         // An empty list blanks the first run's text and keeps that run.
         if (runs.Count() == 0)
         {
            runNode.Element(_a + "t").ReplaceNodes("");
            return;
         }
         // With no run present, each Pr_Run becomes one run without line splitting, inserted
         // before the last endParaRPr; Last throws if there is none.
         if (runNode == null)
         {
            foreach (Pr_Run pRun in runs)
            {
               XElement text1 = new XElement(_a + "t");
               text1.ReplaceNodes(pRun._text);
               XElement rPr = new XElement(_a + "rPr");
               setRunAttributes(pRun, rPr, formatChanges);
               XElement run = new XElement(_a + "r", rPr, text1);
               bulletNode.Elements(_a + "endParaRPr").Last().AddBeforeSelf(run);
            }
         }
         else
         {
            bool first = true;
            foreach (Pr_Run pRun in runs)
            {
               char[] delimiterChars = { '\u000B' };
               var lines = pRun._text.Split(delimiterChars);
               int i = 0;




               foreach (string line in lines)
               {
                  var text1 = new XElement(_a + "t");
                  // A trailing carriage return on a line is dropped.
                  text1.ReplaceNodes(line.Trim('\r'));
                  XElement rPr = new XElement(_a + "rPr");
                  setRunAttributes(pRun, rPr, formatChanges);
                  XElement run = new XElement(_a + "r", rPr, text1);
                  if (first)
                  {
                     // RemoveAll clears the existing first run's attributes and children, so the
                     // run keeps its place but takes the new rPr and text.
                     bulletNode.Elements(_a + "r").First().RemoveAll();
                     bulletNode.Elements(_a + "r").First().Add(rPr);
                     bulletNode.Elements(_a + "r").First().Add(text1);
                  }
                  else
                  {
                     // Elements never returns null. With no endParaRPr present, the line is not
                     // added.
                     var tmp = bulletNode.Elements(_a + "endParaRPr");
                     if (tmp != null && tmp.Count() > 0)
                     {
                        tmp.Last().AddBeforeSelf(run);
                     }
                  }
                  if (i < lines.Count() - 1)
                  {
                     // only add linebreak for all but the last line
                     XElement br = new XElement(_a + "br");
                     // The break goes after the last run in the paragraph, which is the line just
                     // placed.
                     bulletNode.Elements(_a + "r").Last().AddAfterSelf(br);
                  }
                  first = false;
                  i++;

               }
            }
         }
      }
      /// <summary>
      /// formatChanges acts as a mask: a flag is written only when it is set both there and on the
      /// run. E.g. with formatChanges._bold false, a bold run gets no b attribute. Shadow,
      /// underline and caps pass the same gate, while symbol font, hyperlink and language are
      /// always checked.
      /// </summary>
      private void setRunAttributes(Pr_Run run, XElement rPr, Pr_Run formatChanges)
      {
         if (formatChanges._italic) if (run._italic) rPr.Add(new XAttribute("i", "1"));
         if (formatChanges._bold) if (run._bold) rPr.Add(new XAttribute("b", "1"));
         if (formatChanges._strikeThrough) if (run._strikeThrough) rPr.Add(new XAttribute("strike", "sngStrike"));
         // At most one of the two strike flags, and at most one of superscript and subscript, may
         // pass, because XElement.Add throws on a second attribute with the same name.
         if (formatChanges._doubleStrikeThrough) if (run._doubleStrikeThrough) rPr.Add(new XAttribute("strike", "dblStrike"));

         if (formatChanges._superscript) if (run._superscript) rPr.Add(new XAttribute("baseline", "30000"));
         if (formatChanges._subscript) if (run._subscript) rPr.Add(new XAttribute("baseline", "-25000"));

         if (formatChanges._shadow) setRunShadow(run, rPr);
         if (formatChanges._underlineStyle != Microsoft.Office.Core.MsoTextUnderlineType.msoNoUnderline) setRunUnderline(run, rPr);
         if (formatChanges._caps != Microsoft.Office.Core.MsoTextCaps.msoNoCaps) setRunCaps(run, rPr);
         // Child elements are added in this order: effectLst from the shadow, then sym, then
         // hlinkClick.
         setRunSymbolFont(run, rPr);
         setRunHyperlink(run, rPr);
         setRunLanguage(run, rPr);
      }

      /// <summary>
      /// Only Hebrew sets lang; any other language leaves it unset.
      /// </summary>
      private void setRunLanguage(Pr_Run run, XElement rPr)
      {
         if (run._languageID == Microsoft.Office.Core.MsoLanguageID.msoLanguageIDHebrew)
            rPr.Add(new XAttribute("lang", "he-IL"));
      }

      /// <summary>
      /// Adds a sym element naming the symbol typeface, and pitchFamily and charset only when they
      /// are set.
      /// </summary>
      private void setRunSymbolFont(Pr_Run pRun, XElement rPr)
      {
         if (pRun._symbolFont == null) return;
         XElement sym = new XElement(_a + "sym", new XAttribute("typeface", pRun._symbolFont._typeFace));
         if (pRun._symbolFont._pitchFamily != null)
            sym.Add(new XAttribute("pitchFamily", pRun._symbolFont._pitchFamily));
         if (pRun._symbolFont._charset != null)
            sym.Add(new XAttribute("charset", pRun._symbolFont._charset));
         rPr.Add(sym);
      }

      /// <summary>
      /// Turns a click action into hlinkClick. Slide-jump actions use a ppaction show-jump action
      /// with an empty relationship id. A hyperlink action needs an external relationship: it
      /// builds an id from the clock ticks plus a random number, registers the address under that
      /// id, and retries up to 10 times if any step throws.
      /// </summary>
      private void setRunHyperlink(Pr_Run run, XElement rPr)
      {
         if (run._mouseClickAction == null || (run._mouseClickAction._actionType == Microsoft.Office.Interop.PowerPoint.PpActionType.ppActionNone)) return;

         if (run._mouseClickAction._actionType == Microsoft.Office.Interop.PowerPoint.PpActionType.ppActionFirstSlide)
         {
            XElement hyper = new XElement(_a + "hlinkClick", new XAttribute(_r + "id", ""), new XAttribute("action", "ppaction://hlinkshowjump?jump=firstslide"));
            rPr.Add(hyper);
         }
         if (run._mouseClickAction._actionType == Microsoft.Office.Interop.PowerPoint.PpActionType.ppActionLastSlide)
         {
            XElement hyper = new XElement(_a + "hlinkClick", new XAttribute(_r + "id", ""), new XAttribute("action", "ppaction://hlinkshowjump?jump=lastslide"));
            rPr.Add(hyper);
         }
         if (run._mouseClickAction._actionType == Microsoft.Office.Interop.PowerPoint.PpActionType.ppActionNextSlide)
         {
            XElement hyper = new XElement(_a + "hlinkClick", new XAttribute(_r + "id", ""), new XAttribute("action", "ppaction://hlinkshowjump?jump=nextslide"));
            rPr.Add(hyper);
         }
         if (run._mouseClickAction._actionType == Microsoft.Office.Interop.PowerPoint.PpActionType.ppActionPreviousSlide)
         {
            XElement hyper = new XElement(_a + "hlinkClick", new XAttribute(_r + "id", ""), new XAttribute("action", "ppaction://hlinkshowjump?jump=previousslide"));
            rPr.Add(hyper);
         }
         if (run._mouseClickAction._actionType == Microsoft.Office.Interop.PowerPoint.PpActionType.ppActionHyperlink)
         {
            if (run._mouseClickAction._hyperLink._address == null) return;
            // Spaces are percent-encoded so the address can be parsed as a Uri.
            string adress = run._mouseClickAction._hyperLink._address.Replace(" ", "%20");
            string action = "";
            int tryCount = 10;

            bool createAnotherOne;
            Random rnd = new Random();
            do
            {
               XElement hyper;
               string id = "";
               try
               {
                  createAnotherOne = false;
                  // The address is rebuilt from the source on each try, so a retry does not append
                  // the '#' part twice.
                  adress = run._mouseClickAction._hyperLink._address.Replace(" ", "%20");
                  // The 2 ms pause moves the tick count between attempts, so each try builds a
                  // different id.
                  System.Threading.Thread.Sleep(2);
                  id = "rId" + DateTime.Now.Ticks + rnd.Next(10000);
                  if (!String.IsNullOrEmpty(run._mouseClickAction._hyperLink._subAddress))
                  {
                     // A subaddress with at least three comma parts uses the second and third as
                     // slide index and title. E.g. "x,5,Intro" gives slideindex=5&slidetitle=Intro
                     // and appends "#5. Intro" to the address. Otherwise the whole subaddress is
                     // appended after '#'.
                     String[] parts = run._mouseClickAction._hyperLink._subAddress.Split(',');
                     if (parts.Length > 2)
                     {
                        action = "ppaction://hlinkpres?slideindex=" + parts[1] + "&slidetitle=" + parts[2];
                        adress += "#" + parts[1] + ". " + parts[2];
                     }
                     else adress += "#" + run._mouseClickAction._hyperLink._subAddress;

                     hyper = new XElement(_a + "hlinkClick", new XAttribute(_r + "id", id), new XAttribute("action", action));
                  }
                  else
                     hyper = new XElement(_a + "hlinkClick", new XAttribute(_r + "id", id));

                  // An address containing a colon is parsed as absolute, otherwise as relative.
                  UriKind unify = adress.Contains(':') ? UriKind.Absolute : UriKind.Relative;
                  Uri myURI = new Uri(adress, unify);
                  rPr.Add(hyper);
                  // Any exception here, such as a clashing id, is logged and drives another
                  // attempt.
                  _diagram.AddHyperlinkRelationship(myURI, true, id);
               }
               catch (Exception)
               {
                  Log.WriteLine(Log.MsgType.ERROR, id + " Exists!");
                  createAnotherOne = true;
                  tryCount--;
               }

            }
            while (createAnotherOne && tryCount > 0);

         }

      }

      /// <summary>
      /// When the run has a shadow, adds an effectLst holding a black outer shadow with fixed
      /// settings.
      /// </summary>
      private void setRunShadow(Pr_Run run, XElement rPr)
      {
         if (!run._shadow) return;
         XElement alpha = new XElement(_a + "alpha", new XAttribute("val", "43137"));
         XElement srgbClr = new XElement(_a + "srgbClr", new XAttribute("val", "000000"), alpha);
         XElement outerShdw = new XElement(_a + "outerShdw", new XAttribute("blurRad", 38100), new XAttribute("dist", 38100), new XAttribute("dir", 2700000), new XAttribute("algn", "tl"), srgbClr);
         XElement effectLst = new XElement(_a + "effectLst", outerShdw);

         rPr.Add(effectLst);
      }

      /// <summary>
      /// Any caps value other than all or small adds nothing.
      /// </summary>
      private void setRunCaps(Pr_Run run, XElement rPr)
      {
         switch (run._caps)
         {
            case Microsoft.Office.Core.MsoTextCaps.msoAllCaps:
               rPr.Add(new XAttribute("cap", "all"));
               break;
            case Microsoft.Office.Core.MsoTextCaps.msoSmallCaps:
               rPr.Add(new XAttribute("cap", "small"));
               break;
         }
      }
      /// <summary>
      /// Maps the underline style's numeric enum value to a DrawingML u token. -1, 0 and any value
      /// not listed add nothing, and -2 and 2 both give "sng".
      /// </summary>
      private void setRunUnderline(Pr_Run run, XElement rPr)
      {
         if (run._underlineStyle != Microsoft.Office.Core.MsoTextUnderlineType.msoNoUnderline)
         {
            switch ((int)run._underlineStyle)
            {
               case -1:
               case 0:
                  //no underline
                  break;
               case 8:
                  rPr.Add(new XAttribute("u", "dashHeavy"));
                  break;
               case 7:
                  rPr.Add(new XAttribute("u", "dash"));
                  break;
               case 10:
                  rPr.Add(new XAttribute("u", "dashLongHeavy"));
                  break;
               case 9:
                  rPr.Add(new XAttribute("u", "dashLong"));
                  break;
               case 12:
                  rPr.Add(new XAttribute("u", "dotDashHeavy"));
                  break;
               case 11:
                  rPr.Add(new XAttribute("u", "dotDash"));
                  break;
               case 14:
                  rPr.Add(new XAttribute("u", "dotDotDashHeavy"));
                  break;
               case 13:
                  rPr.Add(new XAttribute("u", "dotDotDash"));
                  break;
               case 6:
                  rPr.Add(new XAttribute("u", "dottedHeavy"));
                  break;
               case 5:
                  rPr.Add(new XAttribute("u", "dotted"));
                  break;
               case 3:
                  rPr.Add(new XAttribute("u", "dbl"));
                  break;
               case 4:
                  rPr.Add(new XAttribute("u", "heavy"));
                  break;
               case -2:
                  rPr.Add(new XAttribute("u", "sng"));
                  break;
               case 2:
                  rPr.Add(new XAttribute("u", "sng"));
                  break;
               case 17:
                  rPr.Add(new XAttribute("u", "wavyDbl"));
                  break;
               case 16:
                  rPr.Add(new XAttribute("u", "wavyHeavy"));
                  break;
               case 15:
                  rPr.Add(new XAttribute("u", "wavy"));
                  break;
               case 1:
                  rPr.Add(new XAttribute("u", "words"));
                  break;
            }

         }
      }

      /// <summary>
      /// Returns the point that a bullet of this level should hang under. The first call finds the
      /// top-level node whose srcOrd is nodeNum, so levels 0 and 1 both get that node. From level 2
      /// up, a second call with nodeNum -1, which matches no srcOrd, follows the last child
      /// bulletLevel-1 steps down. E.g. level 2 at bullet 0 gives the last child of top node 0.
      /// </summary>
      private string getLastSonId(string currentId, int bulletLevel, int nodeNum)
      {
         string nextId = getFatherId(currentId, bulletLevel, nodeNum);
         if (bulletLevel < 2) return nextId;
         return getFatherId(nextId, bulletLevel - 2, -1);
      }

      /// <summary>
      /// Descends through parent-child links. At each level it returns the child whose srcOrd
      /// equals nodeNum if there is one. Otherwise it takes the child with the highest srcOrd
      /// and recurses. It returns null when no such child exists at the final level.
      /// </summary>
      private string getFatherId(string currentId, int bulletLevel, int nodeNum)
      {
         IEnumerable<XElement> cxns = _cxnLst.Where(c => (string)c.Attribute("srcId") == currentId && c.Attribute("type") == null);
         int maxOrd = -1;
         string maxId = null;
         foreach (XElement cxn in cxns)
         {
            // Convert.ToInt32 of a missing srcOrd gives 0.
            int ord = Convert.ToInt32((string)cxn.Attribute("srcOrd"));
            // A match returns at once even with levels left, so a matching child is never
            // descended into.
            if (ord == nodeNum)
            {
               String destId = (string)cxn.Attribute("destId");
               return destId;
            }
            if (ord > maxOrd)
            {
               maxOrd = ord;
               maxId = (string)cxn.Attribute("destId");
            }
         }
         if (bulletLevel > 0) return getFatherId(maxId, bulletLevel - 1, nodeNum);
         return maxId;
      }

      /// <summary>
      /// -1 for both sizes means no cropping.
      /// </summary>
      public void replaceImages(List<De_Picture> images)
      {
         replaceImages(images, -1, -1);
      }

      /// <summary>
      /// The i-th image goes into the picture named by the i-th pres point whose spPr has a
      /// blipFill. The r:embed id is resolved to a part URI through the diagram's relationships,
      /// and the image part with that URI gets the new bytes. With a target size, the picture is
      /// first cropped along the axis whose ratio is larger, by the difference of the ratios capped
      /// at 0.28. E.g. 800x600 into 400x400 gives ratios 2 and 1.5, so width is cropped by 0.28.
      /// </summary>
      public void replaceImages(List<De_Picture> images, float SApicWidth, float SApicHeight)
      {

         IEnumerable<XElement> Prs = _ptLst.Where(p => (string)p.Attribute("type") == "pres").Select(p => p.Element(_dgm + "spPr"));
         IEnumerable<XElement> picPr2 = Prs.Where(p => p.Elements(_a + "blipFill").Count() > 0).Select(p => p.Element(_a + "blipFill"));
         IEnumerable<XAttribute> Atrs = picPr2.Select(p => p.Element(_a + "blip").Attribute(_r + "embed"));
         for (int i = 0; i < images.Count; i++)
         {
            bool inserted = false;
            De_Picture image = images[i];
            // Images must not outnumber the picture slots: ElementAt throws past the end.
            string att = Atrs.ElementAt(i).Value;
            Uri uri = null;
            // If no relationship matches, uri stays null, no image part matches, and the image is
            // logged as not inserted.
            foreach (IdPartPair part in _diagram.Parts)
            {
               if (part.RelationshipId == att)
               {
                  uri = part.OpenXmlPart.Uri;
                  break;
               }
            }
            foreach (ImagePart imagePart in _diagram.ImageParts)
            {
               if (imagePart.Uri == uri)
               {
                  try
                  {
                  // Only the height is tested against the -1 no-crop marker.
                  if (SApicHeight != -1)
                  {
                     float wRatio = image._width / SApicWidth;
                     float hRatio = image._height / SApicHeight;
                     bool cropWidth;
                     float perc;

                     if (wRatio > hRatio)
                     {
                        cropWidth = true;
                        perc = wRatio - hRatio < 0.28f ? wRatio - hRatio : 0.28f;
                     }
                     else
                     {
                        cropWidth = false;
                        perc = hRatio - wRatio < 0.28f ? hRatio - wRatio : 0.28f;
                     }
                     int nwidth, nheight;
                     InjectImage(imagePart, image._filename, cropWidth, perc, out nwidth, out nheight);
                     // The stored size is updated to what the crop reports.
                     image._width = nwidth;
                     image._height = nheight;
                  }
                  else InjectImage(imagePart, image._filename);
                  inserted = true;
                  }
                  catch (Exception) { }
                  break;
               }
            }
            if (inserted)
               Log.WriteLine("Inserted into SmartArt: #" + image._filename);
            else
               Log.WriteLine("NOT inserted into SmartArt: #" + image._filename);

         }



      }
      /// <summary>
      /// crop yields the path of the file to feed, along with its new width and height.
      /// </summary>
      private void InjectImage(ImagePart image, string newImage, bool cropWidth, float percent, out int width, out int height)
      {
         string tempImage = ImageManipulator.crop(newImage, cropWidth, percent, out width, out height);
         InjectImage(image, tempImage);
      }

      /// <summary>
      /// Replaces the image part's content with the file's bytes; a failure is logged and rethrown
      /// to replaceImages.
      /// </summary>
      private void InjectImage(ImagePart image, string newImage)
      {
         Log.WriteLine("Opening " + newImage);
         try
         {
            using (FileStream fileStream = new FileStream(newImage, FileMode.Open, FileAccess.Read))
            {
               image.FeedData(fileStream);
            }
         }
         catch (Exception)
         {
            Log.WriteLine(Log.MsgType.ERROR, "ERROR - not Fed into SA stream!!");
            throw;
         }
      }


      /// <summary>
      /// Detects picture layouts by searching each point's serialized XML for one of four presName
      /// values. This is a text match, so the attribute must appear exactly as written in these
      /// strings.
      /// </summary>
      public bool hasImages()
      {
         foreach (XElement pt in _ptLst)
         {
            if (pt.ToString().Contains("presName=\"imagNode\"")) return true;
            if (pt.ToString().Contains("presName=\"img\"")) return true;
            if (pt.ToString().Contains("presName=\"pictRect\"")) return true;
            if (pt.ToString().Contains("presName=\"imgShp\"")) return true;

         }
         return false;

      }

      /// <summary>
      /// Reads text settings from the second point in the list, using its first paragraph's
      /// endParaRPr or, if that is absent, the first run's rPr. sz is divided by 100, so sz="2400"
      /// gives 24. Most missing elements along the way give null.
      /// </summary>
      public TextParams getFirstTextParams()
      {
         TextParams prms = new TextParams();
         // Needs at least two points, since ElementAt throws when index 1 is past the end.
         XElement node = _ptLst.ElementAt(1);
         if (node == null) return null;
         XElement bullet = node.Element(_dgm + "t");
         if (bullet == null) return null;
         XElement line1 = bullet.Element(_a + "p");
         if (line1 == null) return null;
         XElement run = line1.Element(_a + "endParaRPr");
         XElement sample = null;
         if (run == null)
         {
            sample = line1.Element(_a + "r");
            if (sample == null) return null;
            run = sample.Element(_a + "rPr");
         }
         if (run == null) return null;
         foreach (XAttribute at in run.Attributes())
         {
            string name = at.Name.LocalName;
            if (name.Equals("lang"))
            {
               prms._language = at.Value;
            }
            if (name.Equals("sz"))
            {
               prms._size = Convert.ToSingle(at.Value) / 100.0f;
            }
            if (name.Equals("b"))
            {
               prms._bold = at.Value.Equals("1");
            }
            if (name.Equals("i"))
            {
               prms._italic = at.Value.Equals("1");
            }
            if (name.Equals("u"))
            {
               // Any u value starts as NONE. sng, dbl and thickthin are compared
               // case-insensitively; thinthick and tri are compared as written.
               prms._underline = Underline.NONE;
               string lower = at.Value.ToLower();
               if (lower.Equals("sng")) prms._underline = Underline.SNG;
               if (lower.Equals("dbl")) prms._underline = Underline.DBL;
               if (lower.Equals("thickthin")) prms._underline = Underline.THICK_THIN;
               if (at.Value.Equals("thinthick")) prms._underline = Underline.THIN_THICK;
               if (at.Value.Equals("tri")) prms._underline = Underline.TRI;
            }
         }

         return prms;

      }

      /// <summary>
      /// Refreshes the lists first. The result is a lazy query, so it reflects the tree at the time
      /// it is enumerated.
      /// </summary>
      public IEnumerable<string> getPointIDs()
      {
         getNodeLists();
         IEnumerable<string> ptIds = _ptLst.Select(pt => (string)pt.Attribute("modelId"));
         return ptIds;
      }
   }
}
