/*
 * Holds one gallery slide's metadata in public fields and defines the price type that the image
 * data also uses. GetPriceType parses text exactly as the image class does.
 */
using System;
using System.Collections.Generic;
using N_WordNetHelper;

namespace N_Design
{
    public class DeC_SlideGalleryData
    {
        public int _slideID;
        public string _filename;
        public string _path;
        public List<Keyword> _keywords;
        public int _domainID;
        public string _slideName;
        public string _source;
        public DateTime _dateAdded;
        public DateTime _dateModified;
        public PriceTypeEnum _priceType;

        public DeC_SlideGalleryData()
        {
            _keywords = new List<Keyword>();
        }

        public static PriceTypeEnum GetPriceType(string priceType)
        {
            if (priceType == null)
            {
                return PriceTypeEnum.None;
            }
            // Null and unrecognised strings both give None, so a result of None cannot tell
            // missing text from misspelled text.
            switch (priceType.Trim().ToLower())
            {
                case "free": return PriceTypeEnum.Free;
                case "premium": return PriceTypeEnum.Premium;
                default: return PriceTypeEnum.None;
            }
        }
    }

    /// <summary>
    /// Free is 0 and Premium is 1. PREMIUM and CASH alias Premium, and None follows PREMIUM, so it
    /// takes 2.
    /// </summary>
    public enum PriceTypeEnum
    {
        Free,
        Premium,
        PREMIUM = Premium,
        None,
        CASH = Premium,
    };
}
