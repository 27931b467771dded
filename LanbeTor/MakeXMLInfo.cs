/*
 * Serializable argument for IDBService.MakeXMLFiles; its four ID arrays match GetChecksum's
 * parameters, followed by five boolean flags.
 */
using System;

namespace LanbeTor
{
    [Serializable]
    public class MakeXMLInfo
    {
        public int[] ImagesDomainsID;
        public int[] LayoutsDomainsID;
        public int[] SchemesDomainsID;
        public int[] UserID;
        public bool PublicImages;
        public bool PublicImagesKeywords;
        public bool UsersImages;
        public bool Layouts;
        public bool Schemes;
    }
}
