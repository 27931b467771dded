/*
 * Holds one library image's metadata in public fields and turns free text into its enum settings.
 * The static Get methods trim and lowercase their input, map known words to enum members, and send
 * null or any other text to a fallback member, so odd text never throws. A new instance starts
 * with an empty size and an empty keyword list. ShallowCopy and freeMemory both act on those
 * shared references.
 */
using System;
using System.Collections.Generic;
using N_WordNetHelper;

namespace N_Design
{
    public class DeC_ImageData
    {
        /// <summary>
        /// The aliases share values: CUT and YES equal Cutout (0), and BOTH equals DontCare (2).
        /// </summary>
        public enum EnumCutout { Cutout, NoCutout, DontCare, USE_SERVER_DECISION, CUT = Cutout, YES = Cutout, BOTH = DontCare };
        public enum EnumContrast { Natural, Dark, Light, BOTH = Natural, DARK = Dark, LIGHT = Light };
        /// <summary>
        /// REGULAR equals Image (0) and ICON equals Icon (1). GetImageType never returns TABLE (3).
        /// </summary>
        public enum EnumImageType {Image, Icon, Unknown, TABLE, ICON = Icon, REGULAR = Image};

        public int _imageID;
        public string _filename;
        public string _path;
        public ImageSize _size;
        public int _mood;
        public EnumCutout _cutout;
        public EnumContrast _contrast;
        public List<Keyword> _keywords;
        public int _domainID;
        public string _imageName;
        public string _source;
        public DateTime _dateAdded;
        public DateTime _dateModified;
        public int _userID;
        public EnumImageType _imageType;
        public PriceTypeEnum _priceType;
        public Boolean _imageFromDisk;

        public DeC_ImageData()
        {
            _size = new ImageSize();
            _keywords = new List<Keyword>();
        }

        /// <summary>
        /// Empties the keyword list but keeps the list object, so keywords can be added again
        /// afterwards. The null check matters because the field is public and can be set to null.
        /// </summary>
        public void freeMemory()
        {
            if (_keywords != null)
            {
                _keywords.Clear();
            }
        }

        public DeC_ImageData ShallowCopy()
        {
            // MemberwiseClone copies references, so the copy shares _size and _keywords with this
            // object, and freeMemory on either one empties the keyword list of both.
            return (DeC_ImageData)this.MemberwiseClone();
        }

        public static PriceTypeEnum GetPriceType(string priceType)
        {
            if (priceType == null)
            {
                return PriceTypeEnum.None;
            }
            // For example, " Premium " trims and lowercases to "premium" and gives Premium, while
            // null and unknown text both give None.
            switch (priceType.Trim().ToLower())
            {
                case "free": return PriceTypeEnum.Free;
                case "premium": return PriceTypeEnum.Premium;
                default: return PriceTypeEnum.None;
            }
        }

        public static EnumContrast GetContrast(string contrast)
        {
            if (contrast == null)
            {
                return EnumContrast.Natural;
            }
            switch (contrast.Trim().ToLower())
            {
                case "natural": return EnumContrast.Natural;
                case "dark": return EnumContrast.Dark;
                case "light": return EnumContrast.Light;
                default: return EnumContrast.Natural;
            }
        }

        public static EnumImageType GetImageType(string imageType)
        {
            if(imageType == null){
                return EnumImageType.Unknown;
            }
            switch(imageType.Trim().ToLower()){
                case "image": return EnumImageType.Image;
                case "icon": return EnumImageType.Icon;
                default: return EnumImageType.Unknown;
            }
        }
    }
}
