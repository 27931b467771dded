using System.Collections.Generic;

namespace N_Presentation
{
    /// <summary>
    /// The native PPT to HTML flow is able to process
    /// "Tag"s put in slides. The info class will keep the 
    /// name/value pairs of those tags. 
    /// </summary>
    public class Pr_Tags
    {
        private readonly Dictionary<string, string> _tags = new Dictionary<string, string>();

        public void add(string name, string value)
        {
            // Names are stored upper case, so lookups must use upper case keys.
            name = name.ToUpper();
            if (this._tags.ContainsKey(name))
            {
                this._tags.Remove(name);
            }

            // A repeated name replaces the earlier value.
            this._tags.Add(name, value);
        }

        public Dictionary<string, string> getTags()
        {
            return this._tags;
        }

        /// <summary>
        /// This function reads tag: VBPICTUREIDS.
        /// </summary>
        /// <returns>A dictionary keyed by picture ID in PPT, values are tag (width, desired width) pair</returns>
        public Dictionary<int, PicTags> getPictureInfos()
        {
            Dictionary<int, PicTags> mapIdToPicTags = new Dictionary<int, PicTags>();
            if (this._tags.ContainsKey("VBPICTUREIDS".ToUpper()) && this._tags["VBPICTUREIDS".ToUpper()] != "")
            {
                // The value is read as triples of ID, actual width and desired width, separated by
                // commas.
                string[] parts = this._tags["VBPICTUREIDS"].Split(',');
                for (int i = 0; i < parts.Length; i = i + 3)
                {
                    try
                    {
                        // A triple that fails to parse or repeats an ID is skipped, along with a
                        // short trailing triple.
                        int id = System.Convert.ToInt32(parts[i]);
                        int actualWidth = System.Convert.ToInt32(parts[i + 1]);
                        int desiredWidth = System.Convert.ToInt32(parts[i + 2]);

                        mapIdToPicTags.Add(id, new PicTags(actualWidth, desiredWidth));
                    }
                    catch
                    {
                    }
                }

                // More than 10 entries gives an empty result instead of a partial one.
                if (mapIdToPicTags.Count > 10)
                {
                    return new Dictionary<int, PicTags>();
                }
            }

            return mapIdToPicTags;
        }

        /// <summary>
        /// This function reads tag: VBANIMATE.
        /// </summary>
        /// <returns>true or false, true is the default</returns>
        public bool isAnimated()
        {
            // Only the exact value "0" turns animation off.
            if (this._tags.ContainsKey("VBANIMATE") && this._tags["VBANIMATE"] == "0")
                return false;

            return true;
        }

        /// <summary>
        /// This function reads tag: VBLAYOUTID. 
        /// </summary>
        /// <returns>the layout ID, 0 if the tag is missing or empty</returns>
        public int getLayoutID()
        {
            if (this._tags.ContainsKey("VBLAYOUTID".ToUpper()) && this._tags["VBLAYOUTID".ToUpper()] != "")
            {
                // Throws on a value that is not an integer.
                return System.Convert.ToInt32(this._tags["VBLAYOUTID"]);
            }

            return 0;
        }

        public void freeMemory()
        {
            this._tags.Clear();
        }
    }

    /// <summary>
    /// Smallish class that only stores original width and desired width.
    /// </summary>
    public class PicTags
    {
        public int _origWidth;
        public int _origHeight;

        public PicTags(int w, int h)
        {
            _origWidth = w;
            _origHeight = h;
        }
    }
}
