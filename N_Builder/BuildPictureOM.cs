/*
 * Replaces a placeholder shape on a PowerPoint slide with a picture through the Office interop
 * object model, and carries the placeholder's animation over to the new picture. insertPictureOM
 * picks one of three insertion paths: a cropped picture at original proportions, a picture taken
 * straight from a disk path, or a picture found in the engine's temp directory. Each path reads
 * the placeholder's animation into an AnimationParams before adding the picture, adds it, writes
 * the animation back onto it, and sends it to the back. AnimationParams stores every setting it
 * manages to read together with a flag, so that only those settings are written back. HSL holds
 * three components that are each clamped to [0,1].
 */
using System;
using System.IO;
using Microsoft.Office.Interop.PowerPoint;
using N_ImageManipulator;
using ClientUtilities;
using N_Design;
using N_Presentation;
using N_SmartArtLib;
using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;
using Microsoft.Office.Core;
using N_EngineGlobals;
using System.Diagnostics;

namespace N_Builder
{
    /// <summary>
    /// Holds hue, saturation and lightness as doubles. Every setter clamps its input, so 1.3 is
    /// stored as 1 and -0.2 as 0.
    /// </summary>
    public class HSL
    {
        double _h;
        double _s;
        double _l;

        /// <summary>
        /// Starts all three components at 0, which lies inside the clamped range.
        /// </summary>
        public HSL()
        {
            this._h = 0;
            this._s = 0;
            this._l = 0;
        }

        public double H
        {
            get
            {
                return this._h ;
            }
            set
            {
                this._h = value; //truncate to [0,1] range
                // The nested conditional maps values above 1 to 1 and values below 0 to 0. Any
                // other value is kept as it is.
                this._h = this._h > 1 ? 1 : this._h <0 ? 0 : this._h;
            }
        }

        public double S
        {
            get
            {
                return this._s ;
            }
            set
            {
                this._s = value; //truncate to [0,1] range
                this._s = this._s > 1 ? 1 : this._s < 0 ? 0 : this._s;
            }
        }

        public double L
        {
            get
            {
                return this._l;
            }
            set
            {
                this._l = value; //truncate to [0,1] range
                this._l = this._l > 1 ? 1 : this._l < 0 ? 0 : this._l;
            }
        }
    }

    //============= Office Manipulation ============ 

    public static class BuildPictureOM
    {

        /// <summary>
        /// Inserts the picture at a size from computeOrigImageSize, which is given stretchAllowed,
        /// and at a position from computeImageLocation inside the placeholder's rectangle. It then
        /// applies the crop values from prPicture. It returns true whenever it returns, and
        /// exceptions thrown by AddPicture reach the caller.
        /// </summary>
        public static bool insertOrigPictureOM(Shape picPlaceholder, DeTa_Picture lPicture, Slide sliderPPT, Pr_Picture prPicture, bool stretchAllowed)
		{
            float w, h;
            ImageManipulator.computeOrigImageSize(picPlaceholder.Width, picPlaceholder.Height, (float)lPicture._picture._width, (float)lPicture._picture._height, stretchAllowed, out w, out h);
            float x, y;
            ImageManipulator.computeImageLocation(picPlaceholder.Left, picPlaceholder.Top, picPlaceholder.Width, picPlaceholder.Height, w, h, out x, out y);
            // The picture is first created over the placeholder's own rectangle. The computed x,
            // y, w and h are applied only after cropping.
            float pw = picPlaceholder.Width;    // keep old values
            float ph = picPlaceholder.Height;   //
            float px = picPlaceholder.Left;     // 
            float py = picPlaceholder.Top;      //

            //get animation settings
            AnimationParams animParams = new AnimationParams();
            // isAnimated reads the placeholder's settings directly, so getParams is called only
            // for placeholders that pass that test.
            bool isAnimated = animParams.isAnimated(picPlaceholder.AnimationSettings);
            if (isAnimated) { animParams.getParams(picPlaceholder.AnimationSettings); }

            // When TempDirectory is null, the stored filename is used as it is, because
            // concatenating null with a string gives the string. Otherwise the name is rebuilt
            // from getImageNameNoSize plus the original extension.
            string filename = (EngineSettings.TempDirectory == null ? lPicture._picture._filename :
                ImageManipulator.getImageNameNoSize(lPicture._picture._filename)
                + Path.GetExtension(lPicture._picture._filename));

            // Plain concatenation adds no separator, so TempDirectory has to end with one for the
            // path to resolve. LinkToFile false with SaveWithDocument true embeds the image
            // instead of linking it.
            Shape pic = sliderPPT._Slide.Shapes.AddPicture(EngineSettings.TempDirectory +
                filename, MsoTriState.msoFalse, MsoTriState.msoTrue, px, py, pw, ph);

            if (prPicture != null)
            {
                // A failed crop is logged as a Change and then swallowed, so the picture is still
                // repositioned and animated.
                try // protect in case of not working Crop
                {
                    pic.PictureFormat.CropLeft = prPicture._cropLeft;
                    pic.PictureFormat.CropRight = prPicture._cropRight;
                    pic.PictureFormat.CropTop = prPicture._cropTop;
                    pic.PictureFormat.CropBottom = prPicture._cropBottom;
                }
                catch (Exception)
                {
                    Log.WriteLine(Log.MsgType.Change, "Cannot Crop picture. Note that in PowerPoint itself this sometimes cannot be done with some pictures.");
                }
            }
            // The final geometry overrides the placeholder-sized rectangle the picture was created
            // with.
            pic.Left = x;
            pic.Top = y;
            pic.Width = w;
            pic.Height = h;

            // Only settings that getParams could read are written here.
            if (isAnimated) { animParams.setParams(pic.AnimationSettings);}

            // Sending the picture to the back keeps the other shapes on the slide above it.
            pic.ZOrder(MsoZOrderCmd.msoSendToBack);

            return true;
        }

        /// <summary>
        /// Uses the stored filename as a full path and ignores TempDirectory. Stretching is always
        /// allowed. Crops are reset to zero instead of being taken from a Pr_Picture, and the
        /// method returns true whenever it returns.
        /// </summary>
        public static bool insertPictureFromDiskOM(Shape picPlaceholder, DeTa_Picture lPicture, Slide sliderPPT)
        {
            //original size
            float w, h;
            ImageManipulator.computeOrigImageSize(picPlaceholder.Width, picPlaceholder.Height, (float)lPicture._picture._width, (float)lPicture._picture._height, true, out w, out h);
            //original location
            float x, y;
            ImageManipulator.computeImageLocation(picPlaceholder.Left, picPlaceholder.Top, picPlaceholder.Width, picPlaceholder.Height, w, h, out x, out y);
            float pw = picPlaceholder.Width;    // keep old values
            float ph = picPlaceholder.Height;   //
            float px = picPlaceholder.Left;     // 
            float py = picPlaceholder.Top;      //

            //get animation settigs
            AnimationParams animParams = new AnimationParams();
            bool isAnimated = animParams.isAnimated(picPlaceholder.AnimationSettings);
            if (isAnimated) { animParams.getParams(picPlaceholder.AnimationSettings); }

            string filename = lPicture._picture._filename;
            Shape pic = sliderPPT._Slide.Shapes.AddPicture(
                filename, MsoTriState.msoFalse, MsoTriState.msoTrue, px, py, pw, ph);

            try // protect in case of not working Crop
            {
                // All four crop edges are cleared. A failure is logged together with the exception
                // text, and the method continues.
                pic.PictureFormat.CropLeft = 0;
                pic.PictureFormat.CropRight = 0;
                pic.PictureFormat.CropTop = 0;
                pic.PictureFormat.CropBottom = 0;
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.Change, "Cannot Crop picture. Error:" + e);
            }
            pic.Left = x;
            pic.Top = y;
            pic.Width = w;
            pic.Height = h;

            if (isAnimated) { animParams.setParams(pic.AnimationSettings);}

            pic.ZOrder(MsoZOrderCmd.msoSendToBack);

            return true;
        }

        /// <summary>
        /// Picks an image file and inserts it into the placeholder's rectangle, after shrinking
        /// that rectangle when the reduced picture would be much smaller than it. It returns false
        /// when neither the chosen file nor the original filename can be added.
        /// </summary>
        private static bool insertNewPictureOM(Shape picPlaceholder, DeTa_Picture lPicture, Slide sliderPPT)
        {
			string imageFilename = "";
			// With a null TempDirectory the concatenation yields the original filename, so
			// File.Exists checks the original path.
			var filename = EngineSettings.TempDirectory +(EngineSettings.TempDirectory == null ? lPicture._picture._filename :
                ImageManipulator.getImageNameNoSize(lPicture._picture._filename)
                + Path.GetExtension(lPicture._picture._filename));

			if (File.Exists(filename))
			{
				// An exact match in the expected location is used without searching.
				imageFilename = filename;
			}
			else if (EngineSettings.TempDirectory != null)
			{
				//Search for sized copies in the temp directory
				var existingImages = System.IO.Directory.GetFiles(EngineSettings.TempDirectory, ImageManipulator.getImageNameNoSize(lPicture._picture._filename) + "_*");
				// Takes the first sized copy that qualifies, in the order GetFiles returns them.
				// The framework does not guarantee that this order is sorted.
				foreach (string filePath in existingImages)
				{
					// A copy qualifies when getImageSize reports it at least as large as the
					// original file's size, so smaller copies are skipped.
					if (ImageManipulator.getImageSize(filePath) >= ImageManipulator.getImageSize(lPicture._picture._filename))
					{
						imageFilename = filePath;
						break;
					}
				}
			}

			//get animation settings
			AnimationParams animParams = new AnimationParams();
			bool isAnimated = animParams.isAnimated(picPlaceholder.AnimationSettings);
			if (isAnimated) { animParams.getParams(picPlaceholder.AnimationSettings); }

			//computation of reduction
			float reducedWidth;
			float reducedHeight;
			// Computes the reduced picture size from the placeholder size and the picture's pixel
			// size. computeImageLocation then places that reduced rectangle within the
			// placeholder's rectangle.
			ImageManipulator.computeImageSizeReduce(
				picPlaceholder.Width, picPlaceholder.Height, (float)lPicture._picture._width, (float)lPicture._picture._height,
				out reducedWidth, out reducedHeight);
			float reducedX;
			float reducedY;
			ImageManipulator.computeImageLocation(
				picPlaceholder.Left, picPlaceholder.Top, picPlaceholder.Width, picPlaceholder.Height,
				reducedWidth, reducedHeight,
				out reducedX, out reducedY);
            // shrink the placeholder when the reduced picture is much smaller or has no cutout
            if (((reducedHeight / picPlaceholder.Height) < 0.67f || (reducedWidth / picPlaceholder.Width) < 0.67f) || lPicture._picture._cutout == default(DeC_ImageData.EnumCutout))
            {
                // The placeholder shape itself is resized here. For example, with a placeholder
                // 300 wide and a reduced width of 180, the ratio is 0.6, below 0.67, so the
                // placeholder shrinks. With a reduced width of 240 the ratio is 0.8, and it
                // shrinks only if the cutout equals the enum default.
                picPlaceholder.Height = reducedHeight;
                picPlaceholder.Width = reducedWidth;
                picPlaceholder.Left = reducedX;
                picPlaceholder.Top = reducedY;
            }


			//keep placeholder bounds
			float pHeight = picPlaceholder.Height; // keep old values
			// These bounds are read after any shrinking. The picture is never resized after it is
			// added, so this rectangle is its final geometry.
			float pWidth = (float)picPlaceholder.Width; // keep old values
			float pLeft = (float)picPlaceholder.Left; // keep old values
			float pTop = (float)picPlaceholder.Top; // keep old values

			Shape pic = null;
			try
			{
				// The first attempt uses the file chosen above.
				pic = sliderPPT._Slide.Shapes.AddPicture(imageFilename, MsoTriState.msoFalse, MsoTriState.msoTrue, pLeft, pTop, pWidth, pHeight);
			}
			catch (Exception)
			{
				try
				{
					// When the first attempt throws, the original filename is tried. If that also
					// throws, the method returns false without touching animation or z-order.
					pic = sliderPPT._Slide.Shapes.AddPicture(lPicture._picture._filename, MsoTriState.msoFalse, MsoTriState.msoTrue, pLeft, pTop, pWidth, pHeight);
				}
				catch (Exception)
				{
					return false;
				}
			}

			// This guards against AddPicture returning no shape without throwing.
			if (pic == null)
			{
				return false;
			}

			if (isAnimated) { animParams.setParams(pic.AnimationSettings); }

			// Like the other two paths, it sends the picture behind the slide's other shapes.
			pic.ZOrder(MsoZOrderCmd.msoSendToBack);
			return true;
        }


        //================ decide how to process the picture ========
        public static bool insertPictureOM(Shape picPlaceholder, DeTa_Picture lPicture, Slide sliderPPT, Pr_Picture prPicture, bool imageFromDisk)
        {
            // A missing placeholder ends the call without changing the slide.
            if (picPlaceholder == null)
            {
                return false;
            }

            // Crop settings take precedence. When prPicture is non-null and imageFromDisk is true,
            // the cropped path runs and the disk path does not.
            if (prPicture != null)
            {
                return insertOrigPictureOM(picPlaceholder, lPicture, sliderPPT, prPicture, true);
            }

            if (imageFromDisk)
            {
                return insertPictureFromDiskOM(picPlaceholder, lPicture, sliderPPT);
            }

            // With no crop settings and no disk flag, the temp-directory search path is used.
            return insertNewPictureOM(picPlaceholder, lPicture, sliderPPT);
        }

    }

    //=============== Animation Manipulation ============
    public class AnimationParams
    {
        /// <summary>
        /// The initial values below are never written to a target unless their flag is set, which
        /// happens only after a successful read.
        /// </summary>
        PpAdvanceMode AdvanceMode = PpAdvanceMode.ppAdvanceModeMixed;
        float AdvanceTime;
        PpAfterEffect AfterEffect = PpAfterEffect.ppAfterEffectDim;
        MsoTriState Animate;
        MsoTriState AnimateBackground;
        MsoTriState AnimateTextInReverse;
        int AnimationOrder = Int32.MaxValue; // Large value
        PpChartUnitEffect ChartUnitEffect = PpChartUnitEffect.ppAnimateByCategory;
        int DimColor_RGB;
        float DimColor_TintAndShade;
        PpEntryEffect EntryEffect = PpEntryEffect.ppEffectAppear;
        MsoTriState PlaySettings_HideWhileNotPlaying;
        MsoTriState PlaySettings_LoopUntilStopped;
        MsoTriState PlaySettings_PauseAnimation;
        MsoTriState PlaySettings_PlayOnEntry;
        MsoTriState PlaySettings_RewindMovie;
        int PlaySettings_StopAfterSlides;
        string PlaySettings_ActionVerb="stam";
        PpTextLevelEffect TextLevelEffect = PpTextLevelEffect.ppAnimateByAllLevels;
        PpTextUnitEffect TextUnitEffect = PpTextUnitEffect.ppAnimateByCharacter;

        /// <summary>
        /// Each flag records whether getParams read the matching value. setParams writes only the
        /// flagged values.
        /// </summary>
        bool bAdvanceMode = false;
        bool bAdvanceTime = false;
        bool bAfterEffect = false;
        bool bAnimate = false;
        bool bAnimateBackground = false;
        bool bAnimateTextInReverse = false;
        bool bAnimationOrder = false;
        bool bChartUnitEffect = false;
        bool bDimColor_RGB = false;
        bool bDimColor_TintAndShade = false;
        bool bEntryEffect = false;
        bool bPlaySettings_HideWhileNotPlaying = false;
        bool bPlaySettings_LoopUntilStopped = false;
        bool bPlaySettings_PauseAnimation = false;
        bool bPlaySettings_PlayOnEntry = false;
        bool bPlaySettings_RewindMovie = false;
        bool bPlaySettings_StopAfterSlides = false;
        bool bPlaySettings_ActionVerb = false;
        bool bTextLevelEffect = false;
        bool bTextUnitEffect = false;

        //Get settings params
        [DebuggerNonUserCode()]
        public void getParams(AnimationSettings animationSettings)
        {
            // Every property is read in its own try block, so a property that throws leaves its
            // flag false and does not stop the remaining reads. DebuggerNonUserCode marks the
            // method as non-user code for the debugger.
            try { AdvanceMode = animationSettings.AdvanceMode; bAdvanceMode = true; } catch { }

            try { AdvanceTime = animationSettings.AdvanceTime; bAdvanceTime = true; } catch { }

            try { AfterEffect = animationSettings.AfterEffect; bAfterEffect = true; } catch { }

            try { Animate = animationSettings.Animate; bAnimate = true; } catch { }

            try { AnimateBackground = animationSettings.AnimateBackground; bAnimateBackground = true; } catch { }

            try { AnimateTextInReverse = animationSettings.AnimateTextInReverse; bAnimateTextInReverse = true; } catch { }

            try { AnimationOrder = animationSettings.AnimationOrder; bAnimationOrder = true; } catch { }

            try { ChartUnitEffect = animationSettings.ChartUnitEffect; bChartUnitEffect = true; } catch { }

            try
            {
                // DimColor is read only when a text-level effect is set and the after effect is
                // Dim. If TintAndShade throws after RGB was read, the RGB flag stays true while
                // the tint flag stays false.
                if (animationSettings.TextLevelEffect != PpTextLevelEffect.ppAnimateLevelNone &&
                    animationSettings.AfterEffect == PpAfterEffect.ppAfterEffectDim)
                {
                    DimColor_RGB = animationSettings.DimColor.RGB; bDimColor_RGB = true; DimColor_TintAndShade = animationSettings.DimColor.TintAndShade; bDimColor_TintAndShade = true;
                }
            }
            catch { }

            try { EntryEffect = animationSettings.EntryEffect; bEntryEffect = true; } catch { }

            // The ActionVerb default is replaced only when this read succeeds. Otherwise its flag
            // stays false and it is never written.
            try { PlaySettings_ActionVerb = animationSettings.PlaySettings.ActionVerb; bPlaySettings_ActionVerb = true; } catch { }

            try { PlaySettings_HideWhileNotPlaying = animationSettings.PlaySettings.HideWhileNotPlaying; bPlaySettings_HideWhileNotPlaying = true; } catch { }

            try { PlaySettings_LoopUntilStopped = animationSettings.PlaySettings.LoopUntilStopped; bPlaySettings_LoopUntilStopped = true; } catch { }

            try { PlaySettings_PauseAnimation = animationSettings.PlaySettings.PauseAnimation; bPlaySettings_PauseAnimation = true; } catch { }

            try { PlaySettings_PlayOnEntry = animationSettings.PlaySettings.PlayOnEntry; bPlaySettings_PlayOnEntry = true; } catch { }

            try { PlaySettings_RewindMovie = animationSettings.PlaySettings.RewindMovie; bPlaySettings_RewindMovie = true; } catch { }

            try { PlaySettings_StopAfterSlides = animationSettings.PlaySettings.StopAfterSlides; bPlaySettings_StopAfterSlides = true; } catch { }

            try { TextLevelEffect = animationSettings.TextLevelEffect; bTextLevelEffect = true; } catch { }

            try { TextUnitEffect = animationSettings.TextUnitEffect; bTextUnitEffect = true; } catch { }
        }

        //Set settings params
        public void setParams(AnimationSettings targetSettings)
        {
            // This write has no try block. An exception here leaves setParams before any other
            // setting is written, whereas each later write swallows its own failure.
            if (bAdvanceMode) { targetSettings.AdvanceMode = AdvanceMode; }

            try { if (bAdvanceTime) { targetSettings.AdvanceTime = AdvanceTime; } }
            catch { };

            try { if (bAfterEffect) { targetSettings.AfterEffect = AfterEffect; } }
            catch { };

            try { if (bAnimate) { targetSettings.Animate = Animate; } }
            catch { };

            try { if (bAnimateBackground) { targetSettings.AnimateBackground = AnimateBackground; } }
            catch { };

            try { if (bAnimateTextInReverse) { targetSettings.AnimateTextInReverse = AnimateTextInReverse; } }
            catch { };

            try { if (bAnimationOrder) { targetSettings.AnimationOrder = AnimationOrder; } }
            catch { };

            try { if (bChartUnitEffect) { targetSettings.ChartUnitEffect = ChartUnitEffect; } }
            catch { };

            // RGB and TintAndShade are written separately, so either one can succeed on its own.
            try { if (bDimColor_RGB) { targetSettings.DimColor.RGB = DimColor_RGB; } }
            catch { };

            try { if (bDimColor_TintAndShade) { targetSettings.DimColor.TintAndShade = DimColor_TintAndShade; } }
            catch { };

            try { if (bEntryEffect) { targetSettings.EntryEffect = EntryEffect; } }
            catch { };

            // The PlaySettings values are written one at a time, each guarded by the flag set when
            // it was read.
            try { if (bPlaySettings_ActionVerb) { targetSettings.PlaySettings.ActionVerb = PlaySettings_ActionVerb; } }
            catch { };

            try { if (bPlaySettings_HideWhileNotPlaying) { targetSettings.PlaySettings.HideWhileNotPlaying = PlaySettings_HideWhileNotPlaying; } }
            catch { };

            try { if (bPlaySettings_LoopUntilStopped) { targetSettings.PlaySettings.LoopUntilStopped = PlaySettings_LoopUntilStopped; } }
            catch { };

            try { if (bPlaySettings_PauseAnimation) { targetSettings.PlaySettings.PauseAnimation = PlaySettings_PauseAnimation; } }
            catch { };

            try { if (bPlaySettings_PlayOnEntry) { targetSettings.PlaySettings.PlayOnEntry = PlaySettings_PlayOnEntry; } }
            catch { };

            try { if (bPlaySettings_RewindMovie) { targetSettings.PlaySettings.RewindMovie = PlaySettings_RewindMovie; } }
            catch { };

            try { if (bPlaySettings_StopAfterSlides) { targetSettings.PlaySettings.StopAfterSlides = PlaySettings_StopAfterSlides; } }
            catch { };

            try { if (bTextLevelEffect) { targetSettings.TextLevelEffect = TextLevelEffect; } }
            catch { };

            try { if (bTextUnitEffect) { targetSettings.TextUnitEffect = TextUnitEffect; } }
            catch { };
        }

        //Animated Y/N
        public bool isAnimated(AnimationSettings animationSettings)
        {
            // Returns false whenever the text-level effect is none, whatever Animate or
            // EntryEffect hold. Otherwise it returns true if Animate is true or an entry effect is
            // set. These reads are unguarded, so their exceptions reach the caller.
            return animationSettings.TextLevelEffect != PpTextLevelEffect.ppAnimateLevelNone &&
                (animationSettings.Animate == MsoTriState.msoTrue || animationSettings.EntryEffect != PpEntryEffect.ppEffectNone);
        }
    }
}
