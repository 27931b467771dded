/*
 * Checks that ImageManipulator.createThumbnail produces a bitmap of exactly the requested width
 * and height, and that a source smaller than that box ends up centred in it. Each test saves a
 * source PNG into its own uniquely named temp folder, then reads the result through the Image of
 * the returned box.
 */
using System;
using System.Drawing;
using System.IO;
using N_ImageManipulator;
using Xunit;

namespace DraviMex.Tests
{
    public class ImageManipulatorTests
    {
        [Fact]
        public void ThumbnailHasTheAskedSize()
        {
            // The trailing separator lets file names be appended by plain concatenation, and the
            // Guid gives every run its own folder.
            string dir = Path.Combine(Path.GetTempPath(), "thumb_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            string src = dir + "photo.png";
            using (var b = new Bitmap(400, 200)) b.Save(src, System.Drawing.Imaging.ImageFormat.Png);

            var box = ImageManipulator.createThumbnail(src, dir + "thumb.png", 120, 90, false, dir);

            Assert.Equal(new Size(120, 90), box.Image.Size);
        }

        [Fact]
        public void SmallPictureIsCentredInTheThumbnail()
        {
            string dir = Path.Combine(Path.GetTempPath(), "thumb_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            string src = dir + "small.png";
            using (var b = new Bitmap(60, 30))
            {
                using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.Black);
                b.Save(src, System.Drawing.Imaging.ImageFormat.Png);
            }

            var box = ImageManipulator.createThumbnail(src, dir + "thumb.png", 100, 100, false, dir);

            Bitmap thumb = (Bitmap)box.Image;
            // A 60x30 picture centred in 100x100 without scaling covers x 20 to 80 and y 35 to 65.
            // Any scale that keeps its width within 100 still leaves y 20 outside it. So the
            // centre pixel is black and (50, 20) is not.
            Assert.Equal(Color.Black.ToArgb(), thumb.GetPixel(50, 50).ToArgb());
            Assert.NotEqual(Color.Black.ToArgb(), thumb.GetPixel(50, 20).ToArgb());
        }
    }
}
