/*
 * Serializable records describing one image and the weighted keywords attached to it, passed to
 * the IDBService library methods.
 */
using System;

namespace LanbeTor
{
    [Serializable]
    public class ImageInfo
    {
        public int ID;
        public string Name;
        public string Filename;
        public string Path;
        public bool Active;
        public int Width;
        public int Height;
        public int DomainID;
        public bool Cutout;
        public int Mood;
        public string Source;
        public string Contrast;
        public ImageInfoKeyword[] Keywords;
        public int UserID;
    }

    [Serializable]
    public class ImageInfoKeyword
    {
        /// <summary>
        /// Being const, this value is copied into each assembly that references it, so changing it
        /// requires rebuilding those assemblies.
        /// </summary>
        public const string MY_DEFUALT_LOGO_KEYWORD = "[logo]";
        public string Word;
        public int Weight;
        public string Pos;
    }
}
