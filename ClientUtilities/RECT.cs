/*
 * Holds a rectangle as four integer edges: left, top, right, bottom.
 */
namespace ClientUtilities
{
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
} 
