/*
 * Resizes, saves, names, scores, crops and places pictures for placeholders. createThumbnail and
 * createIcon both call createResizedImage. That method loads the input and either letterboxes it
 * into a grey thumbnail or shrinks it to fit the box. It then writes the output and, for
 * non-thumbnails, keeps the original file instead when the original has fewer bytes.
 * computeImageSizeReduce holds the shared fit arithmetic used by resizing, size-suffixed file
 * naming, scoring and computeOrigImageSize. The score methods rate image lists against placeholder
 * lists paired by index, while crop and computeImageLocation trim a file and position a picture
 * inside a placeholder.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Diagnostics;
using System.IO;

using N_Design;
using ClientUtilities;

namespace N_ImageManipulator
{
	public static class ImageManipulator
	{
        /// <summary>
        /// Multiplies both placeholder sides in picSizeToFilename before the picture is fitted to
        /// them.
        /// </summary>
        public const float DPI_MULTIPLIER = 1.6666666f;   

        /// <summary>
        /// Used by scoreSizeDiv for new images: after fitting, each side must fill at least 1 -
        /// 0.33 = 0.67 of the placeholder side, otherwise the score is -1.
        /// </summary>
        public const float NEW_CROP_THRESHOLD = 0.33f;
        /// <summary>
        /// scoreNewImagesSize rejects an image when both placeholder/image ratios exceed this
        /// value.
        /// </summary>
        public const float NEW_ENLARGE_THRESHOLD = 1.5f;
               
        /// <summary>
        /// scoreOrigImagesSize rejects a picture when 70% of either of its sides is still larger
        /// than the placeholder side, which means it would need more than 30% shrinking.
        /// </summary>
        public const float ORIG_REDUCE_THRESHOLD = 0.3f;
        /// <summary>
        /// scoreOrigImagesSize rejects a picture when both placeholder/picture ratios exceed this
        /// value.
        /// </summary>
        public const float ORIG_ENLARGE_THRESHOLD = 1.8f;

        /// <summary>
        /// computeOrigImageSize grows each side that falls short of the placeholder by this factor,
        /// capped at the placeholder side; pictures with both sides at or below SMALL_PIC_THRESHOLD
        /// use the 1.3 factor instead.
        /// </summary>
        public const float ORIG_STRETCH_THRESHOLD = 1.15f;
        public const float SMALL_PIC_THRESHOLD = 200;
        public const float ORIG_STRETCH_THRESHOLD_SMALL_PIC = 1.3f;

        /// <summary>
        /// picSizeToFilename walks these in order and takes the first one at or above the fitted
        /// longer side, so the list must stay ascending; a fit above 900 leaves the name unchanged.
        /// </summary>
        public static readonly int[] PICTURE_FILE_SIZES = new int[] { 200, 400, 600, 750, 900};
	
        /// <summary>
        /// Takes the thumbnail path, so the picture is always re-rendered into a width×height
        /// letterbox; any optimiser process started for a .png output is discarded here rather than
        /// returned.
        /// </summary>
        public static System.Windows.Forms.PictureBox createThumbnail(string inFilename, string outFilename, int width, int height,
            bool compressFlag, string tempDirectory)
        {
            Process process2;
            return createResizedImage(inFilename, outFilename, width, height, compressFlag, true, out process2, tempDirectory);
        }

        /// <summary>
        /// Takes the non-thumbnail path: the picture is copied if it already fits, otherwise
        /// shrunk. A returned optimiser process has already been waited for by the size check.
        /// </summary>
        public static System.Windows.Forms.PictureBox createIcon(string inFilename, string outFilename, int width, int height,
            bool compressFlag, out Process process, string tempDirectory)
        {
            return createResizedImage(inFilename, outFilename, width, height,  compressFlag, false, out process, tempDirectory);
        }

        /// <summary>
        /// Returns a PictureBox sized width×height whose Image is the result, and also writes that
        /// result to outFilename. Save failures are logged and rethrown. process is null unless a
        /// .png output was written with compressFlag set.
        /// </summary>
        public static System.Windows.Forms.PictureBox createResizedImage(string inFilename, string outFilename, int width, int height, 
            bool compressFlag, bool isThumbnail, out Process process, string tempDirectory)
        {
            // Lower-cased, so ".JPG" and ".jpg" take the same branches below.
            string ext = Path.GetExtension(outFilename).ToLower();
            bool copyPic = false;
            System.Windows.Forms.PictureBox resultImage = new System.Windows.Forms.PictureBox();
            resultImage.Size = new Size(width, height);

            Image image = Image.FromFile(inFilename);

            if (isThumbnail)
            {
                if (ext == ".wmf")
                {
                    // tempDirectory is joined by plain concatenation, so it needs a trailing
                    // separator; for example, a directory ending in a separator plus "a.wmf" gives
                    // "a.wmf.Png" inside it. An existing file of that name is reused rather than
                    // rendered again.
                    string tempPicPng = tempDirectory + Path.GetFileName(outFilename) + ".Png";
                    if (!File.Exists(tempPicPng))
                    {
                        try { image.Save(tempPicPng, System.Drawing.Imaging.ImageFormat.Png); }
                        catch (Exception ex)
                        {
                            Log.WriteLine(Log.MsgType.Error, "Failed to save wmf to:" + tempPicPng + ". Error:" + ex);
                            throw;
                        }                        
                    }
                    // The vector image is released and replaced by the rasterised PNG before the
                    // thumbnail is drawn from it.
                    image.Dispose();
                    image = Image.FromFile(tempPicPng);
                }

                // The thumbnail is a new bitmap, so the source can be disposed right after.
                resultImage.Image = createThumbnail(image, resultImage.Width, resultImage.Height);
                image.Dispose();
            }
            else
            {
                // A picture that already fits is copied byte for byte with no re-encoding. The
                // loaded image goes into the PictureBox undisposed, and copyPic skips the save
                // step.
                if (image.Width <= width && image.Height <= height)
                {
                    File.Copy(inFilename, outFilename, true);
                    copyPic = true;
                    resultImage.Image = image;
                }
                else
                {
                    // resizePicture fits a square, so it gets the longer side of the fit into the box.
                    float fitW, fitH;
                    computeImageSizeReduce(width, height, image.Width, image.Height, out fitW, out fitH);
                    // Example: a 300×200 box and a 1200×600 picture fit to 300×150, so
                    // resizePicture gets 300 and returns 300×150.
                    resultImage.Image = resizePicture(image, (int)Math.Round(Math.Max(fitW, fitH)));
                    image.Dispose();
                }
            }

            process = null;
            if (!copyPic)
            {
                if (ext == ".jpeg" || ext == ".jpg")
                {
                    if (compressFlag)
                    {
                        // Compressed JPEGs are saved at quality 85 and return at once, so they
                        // skip both the PNG branch and the file-size check below.
                        saveJpeg(outFilename, resultImage.Image, 85);
                        return resultImage;
                    }
                }

                try
                {
                    // Uncompressed JPEGs use the encoder's default quality; other extensions go
                    // through Image.Save(string).
                    if (ext == ".jpeg" || ext == ".jpg") { resultImage.Image.Save(outFilename, ImageFormat.Jpeg); }
                    else { resultImage.Image.Save(outFilename); }
                }
                catch (Exception ex)
                {
                    Log.WriteLine(Log.MsgType.Error, "Failed to save jpeg/jpg image into:" + outFilename + ". Error:" + ex);
                    throw;
                }

                if (ext == ".png")
                {
                    // The optimiser runs as a separate process; the size check below waits for it,
                    // and the caller also receives it through the out parameter. Quotes are stripped
                    // from the path so the argument stays one quoted token.
                    if (compressFlag) { process = Process.Start(@"C:\VelleTec\3rd_party\optipng\optipng.exe", " -o7 \"" + outFilename.Replace("\"", "") + "\""); }
                }
            }
                    
            //verify if the new image is smaller in file size
            if (!isThumbnail)
            {
                // The optimiser rewrites the file: its size counts only once it has finished.
                if (process != null) process.WaitForExit();
                // After a copy both files have equal length, so nothing changes; otherwise an
                // output with more bytes than the input is replaced by the input file.
                FileInfo origFI = new FileInfo(inFilename);
                FileInfo newFI = new FileInfo(outFilename);
                if (origFI.Length < newFI.Length)
                {
                    File.Copy(inFilename, outFilename, true);
                }
                
            }
            
            return resultImage;
        }

        /// <summary>
        /// Fits the image inside a size×size square, keeping the aspect ratio and never enlarging.
        /// Example: 1200×600 with size 300 gives 300×150, while 600×1200 first gives a height of
        /// 600, which is over 300, so it switches to 150×300. The caller owns the returned bitmap,
        /// and the source image is left open.
        /// </summary>
        public static Image resizePicture(Image image, int size)
        {
            double newWdouble = size;
            double newHdouble = size;

            double newWdoubleTemp;
            double newHdoubleTemp;            
            if (image.Size.Width > newWdouble || image.Size.Height > newHdouble)
            {
                newWdoubleTemp = newWdouble;
                newHdoubleTemp = (newWdouble / image.Size.Width) * image.Size.Height;
                if (newHdoubleTemp > newHdouble)
                {
                    newHdoubleTemp = newHdouble;
                    newWdoubleTemp = (newHdouble / image.Size.Height) * image.Size.Width;
                }
            }
            else
            {
                newWdoubleTemp = image.Size.Width;
                newHdoubleTemp = image.Size.Height;
            }

            // Convert.ToInt16 rounds to the nearest whole value and throws OverflowException above
            // 32767.
            Int16 newWidth = Convert.ToInt16(newWdoubleTemp);
            Int16 newHeight = Convert.ToInt16(newHdoubleTemp);

            Bitmap imageOutput = new Bitmap(newWidth, newHeight);

            Graphics myGraphics = Graphics.FromImage(imageOutput);
            myGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            myGraphics.DrawImage(image, 0, 0, newWidth, newHeight);
            myGraphics.Dispose();

            return imageOutput;
        }

        /// <summary>
        /// Letterboxes the picture into an exact width×height 24-bit bitmap on a light grey
        /// background. It scales by the smaller of the two ratios and centres along the other axis.
        /// Despite their names, sourceX and sourceY are offsets in the destination.
        /// </summary>
        public static System.Drawing.Image createThumbnail(System.Drawing.Image imgPhoto, int width, int height)
        {
            int sourceWidth = imgPhoto.Width;
            int sourceHeight = imgPhoto.Height;
            int sourceX = 0;
            int sourceY = 0;

            float nPercent = 0;
            float nPercentW = (float)width / (float)sourceWidth;
            float nPercentH = (float)height / (float)sourceHeight;

            // Example: a 400×200 source in a 100×100 box gives nPercentW 0.25 and nPercentH 0.5,
            // so the scale is 0.25 and sourceY = (100 - 50) / 2 = 25; the destination rectangle is
            // 100×50 at (0, 25).
            if (nPercentH < nPercentW)
            {
                nPercent = nPercentH;
                sourceX = Convert.ToInt16((width - sourceWidth * nPercent) / 2);
            }
            else
            {
                nPercent = nPercentW;
                sourceY = Convert.ToInt16((height - sourceHeight * nPercent) / 2);
            }

            int destWidth = (int)Math.Round(sourceWidth * nPercent);
            int destHeight = (int)Math.Round(sourceHeight * nPercent);

            Bitmap bmPhoto = new Bitmap(width, height,
                    PixelFormat.Format24bppRgb);

            // Copies the source DPI so the thumbnail carries the same resolution metadata.
            bmPhoto.SetResolution(imgPhoto.HorizontalResolution,
                    imgPhoto.VerticalResolution);

            Graphics grPhoto = Graphics.FromImage(bmPhoto);
            grPhoto.Clear(Color.FromArgb(245, 245, 245));
            grPhoto.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            // A picture smaller on both sides is not enlarged; it is centred at its own size. For
            // example, 60×40 in 100×100 is drawn at (20, 30).
            if (sourceWidth < width && sourceHeight < height)
            {
                sourceX = (width - sourceWidth) / 2;
                sourceY = (height - sourceHeight) / 2;
                destWidth = sourceWidth;
                destHeight = sourceHeight;
            }
            grPhoto.DrawImage(imgPhoto,
                new Rectangle(sourceX, sourceY, destWidth, destHeight),
                new Rectangle(0, 0, sourceWidth, sourceHeight),
                GraphicsUnit.Pixel);

            grPhoto.Dispose();
            return bmPhoto;
        }

        /// <summary>
        /// Encodes with the JPEG codec at the given quality (0 to 100; anything else throws before
        /// encoding). Save failures are logged and rethrown.
        /// </summary>
        public static void saveJpeg(string path, Image img, long quality)
        {
            if (quality < 0 || quality > 100)
                throw new ArgumentOutOfRangeException("quality must be between 0 and 100.");

            // Encoder parameter for image quality 
            EncoderParameter qualityParam =
                new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);

            // Jpeg image codec 
            ImageCodecInfo codec = getEncoderInfo("image/jpeg");

            EncoderParameters encoderParams = new EncoderParameters(1);
            encoderParams.Param[0] = qualityParam;

            try { img.Save(path, codec, encoderParams); }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.Error, "Failed to save (saveJpeg) image to:" + path + ". Error:" + ex);
                throw;
            }
        }

        /// <summary>
        /// Linear search over the installed GDI+ encoders; returns the first whose MIME type
        /// matches exactly, or null if none does.
        /// </summary>
        private static ImageCodecInfo getEncoderInfo(String mimeType)
        {
            int j;
            ImageCodecInfo[] encoders;
            encoders = ImageCodecInfo.GetImageEncoders();
            for (j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            }
            return null;
        }
        /* -------------------------------------   FILE NAMES --------------------------------- */
        public static string picSizeToFilename(string filename, float placeW, float placeH, float picW, float picH, bool localFilename)
        {
            // Only names starting with a backslash are rewritten; others come back unchanged.
            // Example: a 300×180 placeholder becomes about 500×300, and a 2000×1000 picture fits
            // to about 500×250. The first size at or above 500 is 600, so "\d\p.jpg" becomes
            // "\d\Images_600\p_600.jpg", or "\d\p_600.jpg" when localFilename is set.
            placeH = placeH * DPI_MULTIPLIER;
            placeW = placeW * DPI_MULTIPLIER;
            if (!filename.StartsWith(@"\"))
            {
                return filename;
            }
            float reduceW, reduceH;
            computeImageSizeReduce(placeW, placeH, picW, picH, out reduceW, out reduceH);
            string newFilename = filename;
            float size = System.Math.Max(reduceW, reduceH);
            foreach (int currentSize in PICTURE_FILE_SIZES)
            {
                if (currentSize >= size)
                {
                    newFilename = Path.GetDirectoryName(filename);
                    if (!localFilename)
                    {
                        newFilename = newFilename + @"\Images_" + currentSize;
                    }
                    newFilename = newFilename + @"\" + Path.GetFileNameWithoutExtension(filename) + "_" + currentSize
                        + Path.GetExtension(filename);
                    break;
                }

            }
            return newFilename;
        }

        public static void computeOrigImageSize(float placeW, float placeH, float picW, float picH, bool stretchAllowed, out float newW, out float newH)
        {
            // Multiplying by 10000 makes the picture larger than any ordinary placeholder, so the
            // reduce step below scales it to fit in either direction. Example: placeholder 400×300
            // and picture 200×100 fit to 400×200. The picture counts as small, so the short height
            // grows to 200×1.3 = 260, giving 400×260. Each side is stretched on its own, so the
            // aspect ratio can change.
            newW = picW * 10000;
            newH = picH * 10000;

            computeImageSizeReduce(placeW, placeH, newW, newH, out newW, out newH);
            if (stretchAllowed)
            {
                float origStretch = ORIG_STRETCH_THRESHOLD;
                if (picW <= SMALL_PIC_THRESHOLD && picH <= SMALL_PIC_THRESHOLD)
                {
                    origStretch = ORIG_STRETCH_THRESHOLD_SMALL_PIC;
                }
                if (placeW > newW)
                {
                    if (newW * origStretch > placeW)
                    {
                        newW = placeW;
                    }
                    else
                    {
                        newW = newW * origStretch;
                    }                    
                }
                if (placeH > newH)
                {
                    if (newH * origStretch > placeH)
                    {
                        newH = placeH;
                    }
                    else
                    {
                        newH = newH * origStretch;
                    }
                }
            }           
        }

        /// <summary>
        /// Scales the picture to the largest size that fits the placeholder, up or down, keeping
        /// the aspect ratio. Example: 100×50 in 400×300 gives a height of 200 at width 400, which
        /// fits, so the result is 400×200.
        /// </summary>
        public static void computeImageSizeBothWays(float placeW, float placeH, float picW, float picH, out float newW, out float newH)
        {

            float newWdouble = placeW;
            float newHdouble = placeH;

            float newWdoubleTemp = newWdouble;
            float newHdoubleTemp = (newWdouble / picW) * picH;
            if (newHdoubleTemp > newHdouble)
            {
                newHdoubleTemp = newHdouble;
                newWdoubleTemp = (newHdouble / picH) * picW;
            }

            newW = newWdoubleTemp;
            newH = newHdoubleTemp;
        }

        /// <summary>
        /// Like computeImageSizeBothWays, but it only shrinks: a picture that fits on both sides is
        /// returned at its own size. Example: 800×400 in 400×300 gives 400×200, while 200×100 stays
        /// 200×100.
        /// </summary>
        public static void computeImageSizeReduce(float placeW, float placeH, float picW, float picH, out float newW, out float newH)
        {
            float newWdouble = placeW;
            float newHdouble = placeH;

            float newWdoubleTemp = 0;
            float newHdoubleTemp = 0;
            if (picW > newWdouble || picH > newHdouble)
            {
                newWdoubleTemp = newWdouble;
                newHdoubleTemp = (newWdouble / picW) * picH;
                if (newHdoubleTemp > newHdouble)
                {
                    newHdoubleTemp = newHdouble;
                    newWdoubleTemp = (newHdouble / picH) * picW;
                }
            }
            else
            {
                newWdoubleTemp = picW;
                newHdoubleTemp = picH;
            }

            newW = newWdoubleTemp;
            newH = newHdoubleTemp;
        }

        public static string getImageNameNoSize(string filename)
        {
            // Returns the text before the first underscore, so "p_600.jpg" gives "p" but
            // "my_p_600.jpg" gives only "my".
            string filenameNoExt = Path.GetFileNameWithoutExtension(filename);
            string[] split = filenameNoExt.Split('_');
            return split[0];
        }

        public static int getImageSize(string filename)
        {
            // Reads the second underscore-separated part of the name without its extension. With
            // no underscore it returns 1000000; a non-numeric part is caught and gives 0. For
            // example, "p_600" gives 600 and "my_p_600" gives 0.
            string filenameNoExt = Path.GetFileNameWithoutExtension(filename);
            string[] split = filenameNoExt.Split('_');
            if (split.Length < 2)
            {
                return 1000000;
            }
            int imageSize;
            try
            {
                imageSize = Convert.ToInt32(split[1]);
            }
            catch { imageSize = 0;}

            return imageSize;
        }
        /* -------------------------------------   SCORING --------------------------------- */
        public static float scoreNewImagesSize(List<ImageSize> images, List<ImageSize> placeholders)
        {
            // placeholders is indexed alongside images and needs at least as many entries. One
            // rejected image (-1) rejects the whole set; otherwise the per-image scores are
            // averaged, and an empty list yields NaN from 0/0.
            float score = 0;
            for (int i = 0; i < images.Count; i++)
            {
                float currentScore = scoreSizeDiv(images[i]._width, images[i]._height,
                               placeholders[i]._width, placeholders[i]._height, false);

                if (currentScore == -1)
                {
                    return -1;
                }

                float reduceW = placeholders[i]._width / images[i]._width;
                float reduceH = placeholders[i]._height / images[i]._height;
                if (reduceW > NEW_ENLARGE_THRESHOLD && reduceH > NEW_ENLARGE_THRESHOLD)
                {
                    return -1;
                }

                score = score + currentScore;
            }

            return score / images.Count;
        }

        public static float scoreOrigImagesSize(List<ImageSize> images, List<ImageSize> placeholders)
        {
            // Same pairing, early -1 and averaging as scoreNewImagesSize, but the gates are the
            // ORIG thresholds and the per-image score is the aspect match from origScoreRatio.
            float score = 0;
            for (int i = 0; i < images.Count; i++)
            {
                float picW = images[i]._width;
                float picH = images[i]._height;

                float placeW = placeholders[i]._width;
                float placeH = placeholders[i]._height;

                // Example: a 1000-wide picture in a 600-wide placeholder gives 1000 × 0.7 = 700,
                // which is more than 600, so it is rejected.
                if (((picW * (1 - ORIG_REDUCE_THRESHOLD)) > placeW) ||
                    ((picH * (1 - ORIG_REDUCE_THRESHOLD)) > placeH))
                {
                    return -1;
                }

                float reduceW = placeW / picW;
                float reduceH = placeH / picH;
                if (reduceW > ORIG_ENLARGE_THRESHOLD && reduceH > ORIG_ENLARGE_THRESHOLD)
                {
                    return -1;
                }

                float imageSizeScore = origScoreRatio(picW, picH, placeW, placeH);
                if (imageSizeScore == -1)
                {
                    return -1;
                }
                score = score + imageSizeScore;
            }

            return score / images.Count;
        }

        public static float scoreDiskImagesSize(List<ImageSize> images, List<ImageSize> placeholders)
        {
            // Averages origScoreRatio over the pairs with no rejection gates, so this method never
            // returns -1 on its own; an empty list yields NaN.
            float score = 0;
            for (int i = 0; i < images.Count; i++)
            {
                float picW = images[i]._width;
                float picH = images[i]._height;

                float placeW = placeholders[i]._width;
                float placeH = placeholders[i]._height;

                float imageSizeScore = origScoreRatio(picW, picH, placeW, placeH);
                score = score + imageSizeScore;
            }

            return score / images.Count;
        }

        public static float origScoreRatio(float picW, float picH, float placeW, float placeH)
        {
            // Gives 10 for matching aspect ratios, falling as they diverge. Example: an 800×600
            // picture in a 400×400 placeholder gives ratios 2 and 1.5; 2 / 1.5 ≈ 1.333, so the
            // score is 7.5.
            float reduceWratio = picW / placeW;
            float reduceHratio = picH / placeH;
            float reduceRatio = (reduceWratio > reduceHratio) ? reduceWratio / reduceHratio : reduceHratio / reduceWratio;
            return (1 / reduceRatio) * 10; ;
        }

        static float scoreSizeDiv(float picW, float picH, float placeW, float placeH, bool originalImage)
        {
            float newW;
            float newH;
            // Fits without enlarging. The score is the smaller fill fraction plus a fifth of the
            // scale factor. Example: 600×300 in 300×200 fits to 300×150, so the fills are 1 and
            // 0.75, the scale is 0.5, and the score is 0.85. A 150×100 picture fills only 0.5 of
            // the width and returns -1 unless originalImage is set.
            computeImageSizeReduce(placeW, placeH, picW, picH, out newW, out newH);
            if (!originalImage)
            {
                if (((newW / placeW) < (1 - NEW_CROP_THRESHOLD))
                    || (newH / placeH) < (1 - NEW_CROP_THRESHOLD))
                {
                    return -1;
                }
            }

            float reduce = (newW / picW);

            return System.Math.Min(newW / placeW, newH / placeH) + (reduce / 5);
        }
        
        /*----------------------------  C R O P P I N G  ------------------------------*/
        
        public static string crop(string origFilename, bool directionWidth, float reduceFactor, out int width, out int height)
        {
            // Writes the cropped copy beside the original. The name appends the current tick count
            // and a random number below 10000, and the short sleep lets the tick count move on
            // between calls.
            Random random = new Random();
            
            System.Threading.Thread.Sleep(5);
            
            string newFilename = Path.GetDirectoryName(origFilename) +@"\" + Path.GetFileNameWithoutExtension(origFilename)
                             + System.DateTime.Now.Ticks + random.Next(10000) + Path.GetExtension(origFilename);
            
            Image image = Image.FromFile(origFilename);

            int offsetX = 0;
            int offsetY = 0;

            width = image.Size.Width;
            height = image.Size.Height;

            if (directionWidth)
            {
                // reduceFactor is the total fraction removed along one axis, split evenly between
                // both edges. Example: width 1000 with 0.2 gives an offset of 100 and a width of
                // 800; the out parameters return these cropped sizes.
                int cropOffsetX = (int)(width * (reduceFactor / 2));

                offsetX = cropOffsetX;
                width = width - (cropOffsetX * 2);
            }
            else
            {
                int cropOffsetY = (int)(height * (reduceFactor / 2));
                offsetY = cropOffsetY;
                height = height - (cropOffsetY * 2);
            }

            Image croppedImage = cropImage(image, new Rectangle(offsetX, offsetY, width, height));
            image.Dispose();
            // The cropped bitmap is disposed whether or not the save succeeds; a failure is logged
            // and rethrown.
            try { croppedImage.Save(newFilename); }
            catch (Exception ex)
            {
                Log.WriteLine(Log.MsgType.Error, "Failed to save cropped image to:" + newFilename + ". Error:" + ex);
                throw;
            }
            finally { croppedImage.Dispose(); }

            return newFilename;
        }

        private static Image cropImage(Image img, Rectangle cropArea)
        {
            // Copies the image into a Bitmap and clones just the rectangle, keeping the pixel
            // format; cropArea has to lie inside the image.
            Bitmap bmpImage = new Bitmap(img);
            Bitmap bmpCrop = bmpImage.Clone(cropArea, bmpImage.PixelFormat);
            bmpImage.Dispose();
            return bmpCrop;
        }

        /*-------------------------------------------------------------*/

        public static void computeImageLocation(float pLeft, float pTop, float pWidth, float pHeight, float width, float height, 
            out float newLeft, out float newTop)
        {
            // -1 marks a coordinate as still undecided, and the vertical rules run before the
            // horizontal ones, each first match winning. A bottom past 530 aligns to the bottom,
            // then a top under 10 aligns to the top, and otherwise the picture is centred
            // vertically. Example: pTop 100, pHeight 200 and height 150 give 100 + 25 = 125.
            float pRight = pLeft + pWidth;
            float pBottom = pTop + pHeight;

            newLeft = -1;
            newTop = -1;

            if (pBottom > 530)
            {
                newTop = pBottom - height;
            }
            
            if (pTop < 10 && newTop == -1)
            {
                newTop = pTop;
            }

            // Horizontal order: a placeholder spanning both limits is centred in 720, then a left
            // edge under 10 aligns left, then a right edge past 710 aligns right, and otherwise
            // the picture is centred in the placeholder. Example: pLeft 5 and pWidth 300 give
            // newLeft 5.
            if (pLeft < 10 && pRight > 710)
            {
                newLeft = ( 720 - width) / 2;
            }

            if (newLeft == -1 && pLeft < 10)
            {
                newLeft = pLeft;
            }

            if (newLeft == -1 && pRight > 710)
            {
                newLeft = pRight - width;
            }

            if (newLeft == -1)
            {
                newLeft = pLeft + ((pWidth - width) / 2);
            }

            if (newTop == -1)
            {
                newTop = pTop + ((pHeight - height) / 2);
            }
        }

	}
}
