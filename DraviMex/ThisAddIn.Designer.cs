// What VSTO generates around the add-in (ThisAddIn.Designer.cs): the add-in object on the host's application,
// Globals naming it, and the ribbon collection it offers the host.
namespace DraviMex
{
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddIn
    {
        internal Microsoft.Office.Interop.PowerPoint.Application Application;

        protected override void Initialize(Microsoft.Office.Interop.PowerPoint.Application application)
        {
            this.Application = application;
            Globals.DraviMex = this;
            this.InternalStartup();
        }

        protected override Microsoft.Office.Tools.Ribbon.OfficeRibbon[] CreateRibbonObjects()
        {
            Globals.Ribbons = new ThisRibbonCollection(new Microsoft.Office.Tools.Ribbon.OfficeRibbon[] { new VBeeRibbon() });
            return System.Linq.Enumerable.ToArray(Globals.Ribbons);
        }
    }

    internal sealed partial class Globals
    {
        private Globals()
        {
        }

        internal static ThisAddIn DraviMex { get; set; }

        internal static ThisRibbonCollection Ribbons { get; set; }
    }

    internal sealed partial class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonReadOnlyCollection
    {
        internal ThisRibbonCollection(Microsoft.Office.Tools.Ribbon.OfficeRibbon[] ribbons)
        {
            foreach (Microsoft.Office.Tools.Ribbon.OfficeRibbon ribbon in ribbons)
                this.Add(ribbon);
        }
    }
}
