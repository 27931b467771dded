/*
 * Plain holder that bundles one theme picture's three images, name, price tier, description and
 * style number.
 */
using System.Drawing;
using N_Design;

namespace JalviRo
{
    public class ThemeImage
    {
        /// <summary>
        /// No constructor sets these fields, so they stay null or zero until a caller assigns them.
        /// </summary>
        public Image _thumbImage;
        public Image _smartImage;
        public Image _textImage;
        public string _pictureName;
        public PriceTypeEnum _priceType;
        public string _description;
        public int _styleNum;
    }
}
