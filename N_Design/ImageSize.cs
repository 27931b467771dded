/*
 * Holds an image's width and height. Ratio divides width by height, so 1920 by 1080 gives about
 * 1.78.
 */
namespace N_Design
{
    public class ImageSize
    {
        public float _width;
        public float _height;

        public float Ratio
        {
            get
            {
                // A height of zero returns 0 instead of infinity or NaN. A new ImageSize has both
                // fields at 0, so its Ratio is 0.
                if (_height == 0)
                {
                    return 0;
                }
                else
                {
                    return _width / _height;
                }
            }
        }

        public ImageSize()
        {
        }
    }
}
