/*
 * Serves video frames one at a time as 24-bit bitmaps, with an optional alpha matte, an optionally
 * deinterlaced picture and a chroma-blurred copy for keying. Subclasses supply OpenFile, LoadFrame
 * and CloseFile. InitializeVideo calls OpenFile, which must set TotalFrames, then loads frame 1
 * and records its size as Width and Height. Every load runs the same chain: LoadFrame, then
 * DeInterlace, which may replace imageBitmap and fill alphaMatte, then PreKey on the result into
 * matteBitmap. This holds whether the load comes from InitializeVideo, the CurrentFrame setter or
 * LoadWithoutSettingAsCurrentFrame. The deinterlace and blur setters mark the frame dirty, so the
 * next CurrentFrame assignment reloads even an unchanged number.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using GalvaVik;

namespace IxvoLor
{
    public class FrameServer
	{
        /// <summary>
        /// -1 until InitializeVideo loads frame 1; after that, the CurrentFrame setter keeps it
        /// within 1 to totalFrames.
        /// </summary>
        private int currentFrame = -1;
        /// <summary>
        /// Stays -1 until a subclass's OpenFile assigns FrameRate; the image sequence servers never
        /// assign it.
        /// </summary>
        private double frameRate = -1;
        private Bitmap imageBitmap;
        private Bitmap matteBitmap;
        /// <summary>
        /// Per-pixel alpha from 0 to 1, rebuilt only for 32-bit frames while ignoreAlphaChannel is
        /// false; other frames leave the previous matte in place.
        /// </summary>
        private Matte alphaMatte;
        private bool videoLoaded = false;
        /// <summary>
        /// Set by the deinterlace and chroma blur setters so that the CurrentFrame setter reloads
        /// even when the number has not changed.
        /// </summary>
        private bool frameDirty = false;
        /// <summary>
        /// Reset at the start of every DeInterlace call and set true for any 32-bit source, even
        /// when ignoreAlphaChannel is true.
        /// </summary>
        private bool alphaChannel = false;
        private int totalFrames;
        /// <summary>
        /// Taken from frame 1 in InitializeVideo; PreKey sizes its mattes from these, so every
        /// later frame is assumed to have the same size.
        /// </summary>
        private int bitmapWidth;
        private int bitmapHeight;
        /// <summary>
        /// Result of GuessedScreenColor; stays 0 on a new instance when guessing is off.
        /// </summary>
        private int screenColor;
        private string videoFileName;
        private bool ignoreAlphaChannel;
        /// <summary>
        /// 0 keeps frames at full height; 1 averages the two fields, 2 keeps the rows with even
        /// zero-based index, 3 keeps the odd ones.
        /// </summary>
        private int currentDeinterlaceAlgorithm;
        private bool guessScreenColor = true;
        private bool matteBitmapCreationEnabled = true;
        /// <summary>
        /// PreKey only blurs above 0.29, so this default makes it return an unblurred copy.
        /// </summary>
        private float chromaBlurAmount = 0.2f;

        /// <summary>
        /// Appended to generated file names; the AviSynth server puts it into its script name.
        /// </summary>
        private string fileNamesAffix = "";
        public string FileNamesAffix
        {
            get { return fileNamesAffix; }
            set { fileNamesAffix = value; }
        }

        public Bitmap ImageBitmap { get { return imageBitmap; } }
        public Bitmap MatteBitmap { get { return matteBitmap; } }
        public Matte AlphaMatte { get { return alphaMatte; } }
        public int Width { get { return bitmapWidth; } }
        public int Height { get { return bitmapHeight; } }
        public double FrameRate { get { return frameRate; } set { frameRate = value; } }
        public bool VideoLoaded { get { return videoLoaded; } }
        public bool AlphaChannel { get { return alphaChannel; } }

        public int CurrentFrame
        {
            get
            {
                return currentFrame;
            }
            set
            {
                // An unchanged number with a clean frame does nothing, so the current bitmaps stay
                // as they are.
                if (value != currentFrame || frameDirty)
                {
                    // The number is stored before clamping: with totalFrames 120, assigning 0
                    // yields 1 and 500 yields 120; with totalFrames 0 the two checks give 1, then
                    // 0.
                    currentFrame = value;
                    frameDirty = false;

                    if (currentFrame < 1)
                        currentFrame = 1;

                    if (currentFrame > totalFrames)
                        currentFrame = totalFrames;

                    // Order matters: DeInterlace may replace the imageBitmap field with a 24-bit
                    // copy, and PreKey reads the field afterwards, so it keys the replaced frame.
                    imageBitmap = LoadFrame(currentFrame);
                    DeInterlace(imageBitmap);

                    if (matteBitmapCreationEnabled)
                        matteBitmap = PreKey(imageBitmap);
                }
            }
        }

        public int TotalFrames
        {
            get
            {
                return totalFrames;
            }
            set
            {
                // Set by OpenFile in subclasses; the clamps in CurrentFrame and
                // LoadWithoutSettingAsCurrentFrame treat it as the last valid frame.
                totalFrames = value;
            }
        }

        public string FileName
        {
            get
            {
                return videoFileName;
            }
        }

        public int CurrentDeinterlaceAlgorithm
        {
            get
            {
                return currentDeinterlaceAlgorithm;
            }
            set
            {
                currentDeinterlaceAlgorithm = value;
                // Takes effect on the next CurrentFrame assignment, not immediately.
                frameDirty = true;
            }
        }

        public float ChromaBlurAmount
        {
            get
            {
                return chromaBlurAmount;
            }
            set
            {
                chromaBlurAmount = value;
                // Only marks the frame; PreKey uses the new amount on the next reload.
                frameDirty = true;
            }
        }

        public int ScreenColor
        {
            get
            {
                return screenColor;
            }
        }

        public bool IgnoreAlphaChannel
        {
            get
            {
                return ignoreAlphaChannel;
            }
            set
            {
                // Read by DeInterlace and ExtractAlphaChannel at load time, so a change applies
                // from the next loaded frame.
                ignoreAlphaChannel = value;
            }
        }

        public bool MatteBitmapCreationEnabled
        {
            get
            {
                return matteBitmapCreationEnabled;
            }
            set
            {
                // When false, loads skip PreKey and MatteBitmap keeps its last bitmap.
                matteBitmapCreationEnabled = value;
            }
        }

        public bool GuessScreenColor
        {
            get
            {
                return guessScreenColor;
            }
            set
            {
                // Only read in InitializeVideo, so a change here has no effect until the next
                // InitializeVideo.
                guessScreenColor = value;
            }
        }

        public FrameServer()
        {
        }

        public FrameServer(string fileName)
        {
            // OpenFile and LoadFrame called from here dispatch to the subclass overrides, which
            // run before the subclass constructor body.
            InitializeVideo(fileName);
        }

        // this method is used to get certain frames without using a lot of resources
        public void LoadWithoutSettingAsCurrentFrame(int frame)
        {
            // Same clamping and load chain as the CurrentFrame setter, but currentFrame and
            // frameDirty are left untouched. CurrentFrame can then name a different frame than the
            // one ImageBitmap holds, and assigning that same number again does not reload unless
            // the frame is dirty.
            if (frame < 1)
                frame = 1;

            if (frame > totalFrames)
                frame = totalFrames;

            imageBitmap = LoadFrame(frame);
            DeInterlace(imageBitmap);

            if (matteBitmapCreationEnabled)
                matteBitmap = PreKey(imageBitmap);
        }

        public FrameServer(string fileName, bool matteBitmapCreation, bool ignoreAlpha, bool guessScreen, string affix)
        {
            // Options are stored before InitializeVideo, so frame 1 is loaded, keyed and guessed
            // with them.
            matteBitmapCreationEnabled = matteBitmapCreation;
            ignoreAlphaChannel = ignoreAlpha;
            guessScreenColor = guessScreen;
            fileNamesAffix = affix;
            InitializeVideo(fileName);
        }

        public void InitializeVideo(string fileName)
        {
            videoLoaded = false;
            // Opening can fail; in that case videoLoaded stays false, frame 1 is not loaded, and
            // the previous bitmaps, size and frame number remain.
            videoLoaded = OpenFile(fileName);
            // The name is recorded even when opening failed.
            videoFileName = fileName;

            if (videoLoaded)
            {
                // Set directly, bypassing the setter's check that skips a number it already holds.
                currentFrame = 1;
                imageBitmap = LoadFrame(currentFrame);
                // Width and Height must be set here, before PreKey runs below, since PreKey
                // allocates its mattes from them.
                bitmapWidth = imageBitmap.Width;
                bitmapHeight = imageBitmap.Height;
                DeInterlace(imageBitmap);

                if (matteBitmapCreationEnabled)
                    matteBitmap = PreKey(imageBitmap);

                // The guess is made from the deinterlaced frame 1 only.
                if (guessScreenColor)
                    screenColor = GuessedScreenColor();
            }
        }

        public void Close()
        {
            // Only releases the subclass's source; the loaded bitmaps and properties stay
            // readable.
            CloseFile();
        }

        /// <summary>
        /// Subclasses return the frame for a 1-based number; the base has no source and returns
        /// null.
        /// </summary>
        protected virtual Bitmap LoadFrame(int frameNumber)
        {
            return null;
        }

        /// <summary>
        /// Subclasses open the source, set TotalFrames and report whether frames can be read; the
        /// base always reports failure.
        /// </summary>
        protected virtual bool OpenFile(string fileName)
        {
            return false;
        }

        protected virtual void CloseFile()
        {
            
        }

        // If the source is interlaced, deinterlace it using the current algorithm
        private unsafe void DeInterlace(Bitmap bmp)
        {
            // Each call site passes the imageBitmap field, so bmp and imageBitmap are the same
            // bitmap here, and the code below unlocks and draws through either name.
            alphaChannel = false;

            // Algorithm 0 only normalizes the format. 32-bit frames are split into a 24-bit image
            // plus alpha matte, other non-24-bit formats are redrawn as 24-bit, and 24-bit frames
            // pass through untouched.
            if (currentDeinterlaceAlgorithm == 0)
            {
                if (bmp.PixelFormat == PixelFormat.Format32bppRgb
                    || bmp.PixelFormat == PixelFormat.Format32bppArgb
                    || bmp.PixelFormat == PixelFormat.Format32bppPArgb)
                {
                    ExtractAlphaChannel(bmp);
                    alphaChannel = true;
                }
                else if (bmp.PixelFormat != PixelFormat.Format24bppRgb)
                {
                    // Other formats, such as palette frames, get a 24-bit copy: the keyer locks
                    // ImageBitmap as 24-bit, which libgdiplus refuses for them.
                    Bitmap bmp24 = new Bitmap(bmp.Width, bmp.Height, PixelFormat.Format24bppRgb);
                    if (bmp.HorizontalResolution > 0 && bmp.VerticalResolution > 0)
                        bmp24.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);
                    using (Graphics g = Graphics.FromImage(bmp24))
                        g.DrawImage(bmp, 0, 0, bmp.Width, bmp.Height);
                    imageBitmap = bmp24;
                }

                return;
            }

            // The field split reads 4 bytes per pixel from 32-bit sources so alpha can be kept,
            // and 3 otherwise.
            int pixelSize = 3;
            PixelFormat pixelFormat = PixelFormat.Format24bppRgb;
            if (bmp.PixelFormat == PixelFormat.Format32bppRgb
                || bmp.PixelFormat == PixelFormat.Format32bppArgb
                || bmp.PixelFormat == PixelFormat.Format32bppPArgb) 
            {
                pixelSize = 4;
                pixelFormat = PixelFormat.Format32bppArgb;
                alphaChannel = true;
            }

            // Get image bits
            BitmapData bmpData = bmp.LockBits(
                new Rectangle(0, 0, bmp.Width, bmp.Height),
                ImageLockMode.ReadOnly, pixelFormat);
            byte* scan0 = (byte*)bmpData.Scan0;
            // A stride can exceed a row's pixel bytes, and the difference is skipped after each
            // row: 101 pixels at 3 bytes is 303 bytes, padded to a stride of 304, so 1 byte is
            // skipped.
            int rowPadding = bmpData.Stride - imageBitmap.Width * pixelSize;

            // Separate odds and evens frames
            int height = bmp.Height;
            int width = bmp.Width;
            int d = 0;
            // Rows 0, 2, 4 (zero-based) go to the even arrays and rows 1, 3, 5 to the odd ones.
            // For height 5 the evens get 3 rows and the odds 2; extraRow adds one row so both
            // sets, sized alike, can hold 3.
            int extraRow = height % 2 * width;
            byte[] evenRed = new byte[height / 2 * width + extraRow];
            byte[] evenGreen = new byte[height / 2 * width + extraRow];
            byte[] evenBlue = new byte[height / 2 * width + extraRow];
            byte[] evenAlpha = new byte[height / 2 * width + extraRow];
            byte[] oddRed = new byte[height / 2 * width + extraRow];
            byte[] oddGreen = new byte[height / 2 * width + extraRow];
            byte[] oddBlue = new byte[height / 2 * width + extraRow];
            byte[] oddAlpha = new byte[height / 2 * width + extraRow];
            int evensIndex = 0;
            int oddsIndex = 0;
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    if ((i + 1) % 2 == 0)
                    {
                        // Odd number
                        oddRed[j + oddsIndex] = *(scan0 + 2);
                        oddGreen[j + oddsIndex] = *(scan0 + 1);
                        oddBlue[j + oddsIndex] = *(scan0 + 0);
                        if (pixelSize == 4)
                        {
                            oddAlpha[j + oddsIndex] = *(scan0 + 3);
                        }
                    }
                    else
                    {
                        // Even number
                        evenRed[j + evensIndex] = *(scan0 + 2);
                        evenGreen[j + evensIndex] = *(scan0 + 1);
                        evenBlue[j + evensIndex] = *(scan0 + 0);
                        if (pixelSize == 4)
                        {
                            evenAlpha[j + evensIndex] = *(scan0 + 3);
                        }
                    }
                    scan0 += pixelSize;
                }
                scan0 += rowPadding;

                // Advances only the field whose row was just filled, so each field's rows are
                // packed one after another.
                if ((i + 1) % 2 == 0)
                {
                    oddsIndex += width;
                }
                else
                {
                    evensIndex += width;
                }
            }

            imageBitmap.UnlockBits(bmpData);

            // Create new Bitmap
            Bitmap bmpNew = new Bitmap(width, height / 2, PixelFormat.Format24bppRgb);
            bmpData = bmpNew.LockBits(new Rectangle(0, 0, bmpNew.Width, bmpNew.Height),
                                                 ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            scan0 = (byte*)bmpData.Scan0;
            rowPadding = bmpData.Stride - bmpNew.Width * 3;
            height = bmpNew.Height;
            width = bmpNew.Width;

            // Join odds and evens
            d = 0;
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    // Values other than 1, 2 and 3 match no case and write nothing into the joined
                    // field.
                    switch (currentDeinterlaceAlgorithm)
                    {
                        // The sum is taken in int before dividing, so 200 and 100 give 150 without
                        // byte overflow.
                        case 1:
                            // 50% opacity
                            *(scan0 + 2) = (byte)((evenRed[j + d] + oddRed[j + d]) / 2);
                            *(scan0 + 1) = (byte)((evenGreen[j + d] + oddGreen[j + d]) / 2);
                            *(scan0 + 0) = (byte)((evenBlue[j + d] + oddBlue[j + d]) / 2);
                            break;
                        case 2:
                            // Evens on top
                            *(scan0 + 2) = evenRed[j + d];
                            *(scan0 + 1) = evenGreen[j + d];
                            *(scan0 + 0) = evenBlue[j + d];
                            break;
                        case 3: 
                            // Odds on top
                            *(scan0 + 2) = oddRed[j + d];
                            *(scan0 + 1) = oddGreen[j + d];
                            *(scan0 + 0) = oddBlue[j + d];
                            break;
                    }
                    scan0 += 3;
                }
                scan0 += rowPadding;
                d += width;
            }
            bmpNew.UnlockBits(bmpData);

            // Double the height
            Graphics bmpGraphics = Graphics.FromImage(imageBitmap);
            try
            {
                // The half-height field is stretched back over the full frame with bicubic
                // interpolation, which fills the rows between the kept ones.
                bmpGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                bmpGraphics.DrawImage(bmpNew, 0, 0, width, height * 2);
            }
            finally
            {
                if (bmpGraphics != null)
                {
                    bmpGraphics.Dispose();
                }
            }
            bmpNew.Dispose();

            // Create alpha matte
            if (pixelSize == 4 && !ignoreAlphaChannel)
            {
                // Alpha goes through the same join and bicubic stretch as the colour, stored in
                // the first byte of each 24-bit pixel, so the matte lines up with the deinterlaced
                // picture.
                alphaMatte = new Matte(bmp.Width, bmp.Height);
                bmpNew = new Bitmap(bmp.Width, bmp.Height / 2, PixelFormat.Format24bppRgb);
                using (RawBitmapRgb24 raw = new RawBitmapRgb24(bmpNew))
                {
                    height = raw.Height;
                    width = raw.Width;
                    d = 0;
                    byte* pixel = raw.Begin;
                    for (int y = 0; y < height; y++)
                    {
                        for (int x = 0; x < width; x++)
                        {
                            switch (currentDeinterlaceAlgorithm)
                            {
                                case 1:
                                    *pixel = (byte)((evenAlpha[x + d] + oddAlpha[x + d]) / 2);
                                    break;
                                case 2:
                                    *pixel = evenAlpha[x + d];
                                    break;
                                case 3:
                                    *pixel = oddAlpha[x + d];
                                    break;
                            }

                            pixel += 3;
                        }
                        pixel += raw.Offset;
                        d += width;
                    }
                }

                // Double the height
                Bitmap extendedBmpNew = new Bitmap(bmp.Width, bmp.Height, PixelFormat.Format24bppRgb);
                Graphics extendedBmpGraphics = Graphics.FromImage(extendedBmpNew);
                try
                {
                    extendedBmpGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    extendedBmpGraphics.DrawImage(bmpNew, 0, 0, bmp.Width, bmp.Height);
                }
                finally
                {
                    if (extendedBmpGraphics != null)
                    {
                        extendedBmpGraphics.Dispose();
                    }
                }
                bmpNew.Dispose();

                // Grayscale from the first (blue) byte
                using (RawBitmapRgb24 raw = new RawBitmapRgb24(extendedBmpNew))
                {
                    height = raw.Height;
                    width = raw.Width;
                    byte* pixel = raw.Begin;
                    for (int y = 0; y < height; y++)
                    {
                        for (int x = 0; x < width; x++)
                        {
                            // Bytes 0 to 255 become 0.0 to 1.0; for example, 128 gives about
                            // 0.502.
                            alphaMatte.SetElement(x, y, *pixel / 255.0f);
                            pixel += 3;
                        }
                        pixel += raw.Offset;
                    }
                }
                extendedBmpNew.Dispose();
            }
        }

        // Try to guess the screen color from the blank spots in the image
        private unsafe int GuessedScreenColor()
        {
            // LockBits with Format24bppRgb presents any source format as 3 bytes per pixel, blue
            // first.
            BitmapData bmpData = imageBitmap.LockBits(
                new Rectangle(0, 0, imageBitmap.Width, imageBitmap.Height),
                ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            byte* scan0 = (byte*)bmpData.Scan0;
            int rowPadding = bmpData.Stride - imageBitmap.Width * 3;
            int height = imageBitmap.Height;
            int width = imageBitmap.Width;
            int r = 0, b = 0, g = 0, black = 0, white = 0;

            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int red = *(scan0 + 2);
                    int green = *(scan0 + 1);
                    int blue = *(scan0 + 0);
                    // A channel counts when it beats both others by more than 30; a pixel can also
                    // count as black or white, and grey or mixed pixels count nowhere.
                    if (red > green + 30 && red > blue + 30) r++;
                    if (green > red + 30 && green > blue + 30) g++;
                    if (blue > red + 30 && blue > green + 30) b++;
                    if (red < 50 && green < 50 && blue < 50) black++;
                    if (red > 205 && green > 205 && blue > 205) white++;
                    scan0 += 3;
                }
                scan0 += rowPadding;
            }
            
            imageBitmap.UnlockBits(bmpData);
            // The winner must strictly exceed every other count, white included, checked in the
            // order green, blue, red, black. With g 600, black 200, white 100 and b 50 the result
            // is Green. A tie at the top, such as g equal to b, ends in 4, and white is never
            // returned.
            if (g > r && g > b && g > black && g > white)
            {
                return (int)ScreenTypes.Green;
            }
            else if (b > r && b > g && b > black && b > white)
            {
                return (int)ScreenTypes.Blue;
            }
            else if (r > g && r > b && r > black && r > white)
            {
                return (int)ScreenTypes.Red;
            }
            else if (black > r && black > g && black > b && black > white)
            {
                return (int)ScreenTypes.Black;
            }

            return 4; // other
        }

        // Applies Chroma blur and returns the new image
        private unsafe Bitmap PreKey(Bitmap source)
        {
            // Amounts of 0.29 or less skip the conversion and return a copy, so MatteBitmap is a
            // separate bitmap from ImageBitmap in both paths.
            if (chromaBlurAmount <= 0.29f)
            {
                return (Bitmap)source.Clone();
            }

            Bitmap newBitmap = (Bitmap)source.Clone();
            // Sized from Width and Height, not from source; each Matte holds one float per pixel,
            // indexed as y * Width + x through rowStart.
            Matte luma = new Matte(Width, Height);
            Matte crominanceBlue = new Matte(Width, Height);
            Matte crominanceRed = new Matte(Width, Height);

            // Convert to YCbCr
            int rowStart = 0;
            using (RawBitmapRgb24 raw = new RawBitmapRgb24(newBitmap))
            {
                byte* pixel = raw.Begin;
                for (int y = 0; y < Height; y++)
                {
                    for (int x = 0; x < Width; x++)
                    {
                        // Convert to floating point component values
                        float r = *(pixel + 2) * 0.003921569f;
                        float g = *(pixel + 1) * 0.003921569f;
                        float b = *(pixel + 0) * 0.003921569f;

                        // Calculate YUV
                        luma.matte[rowStart + x] = 0.299f * r + 0.587f * g + 0.114f * b;
                        crominanceBlue.matte[rowStart + x] = -0.14713f * r - 0.28886f * g + 0.436f * b;
                        crominanceRed.matte[rowStart + x] = 0.615f * r - 0.51499f * g - 0.10001f * b;
                        pixel += 3;
                    }
                    rowStart += Width;
                    pixel += raw.Offset;
                }

                // Blur chroma components
                crominanceBlue.Gaussian1DBlur(chromaBlurAmount);
                crominanceRed.Gaussian1DBlur(chromaBlurAmount);

                // Convert back to RGB
                pixel = raw.Begin;
                rowStart = 0;
                for (int y = 0; y < Height; y++)
                {
                    for (int x = 0; x < Width; x++)
                    {
                        // Calculate RGB (from w3.org)
                        int r = (int)((luma.matte[rowStart + x] + 1.1398374f * crominanceRed.matte[rowStart + x]) * 255.0f);
                        int g = (int)((luma.matte[rowStart + x] - 0.3946517f * crominanceBlue.matte[rowStart + x] - 0.5805986f * crominanceRed.matte[rowStart + x]) * 255.0f);
                        int b = (int)((luma.matte[rowStart + x] + 2.03211f * crominanceBlue.matte[rowStart + x]) * 255.0f);

                        // Normalize
                        if (r < 0) r = 0;
                        if (g < 0) g = 0;
                        if (b < 0) b = 0;
                        if (r > 255) r = 255;
                        if (g > 255) g = 255;
                        if (b > 255) b = 255;

                        // Apply to image
                        *(pixel + 2) = (byte)r;
                        *(pixel + 1) = (byte)g;
                        *(pixel + 0) = (byte)b;

                        pixel += 3;
                    }
                    rowStart += Width;
                    pixel += raw.Offset;
                }
            }

            return newBitmap;
        }

        private unsafe void ExtractAlphaChannel(Bitmap bmp)
        {
            // Replaces imageBitmap with a 24-bit copy of bmp's blue, green and red bytes and,
            // unless alpha is ignored, fills a new alphaMatte from the fourth byte.
            int width = bmp.Width;
            int height = bmp.Height;

            int pixelSize = 4;
            if (!ignoreAlphaChannel)
            {
                // When ignoreAlphaChannel is true, alphaMatte is not replaced and keeps any
                // earlier matte.
                alphaMatte = new Matte(width, height);
            }

            Bitmap bmpNew = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            // The source resolution is copied only when both values are positive.
            if (bmp.HorizontalResolution > 0 && bmp.VerticalResolution > 0)
                bmpNew.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);
            // The source is locked as 32bppArgb whatever its 32-bit variant, so each pixel reads
            // as blue, green, red, alpha.
            BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            BitmapData bmpNewData = bmpNew.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);

            byte* scan0 = (byte*)bmpData.Scan0;
            // Source and target use 4 and 3 bytes per pixel, so each has its own row padding.
            int rowPadding = bmpData.Stride - width * pixelSize;

            byte* newScan0 = (byte*)bmpNewData.Scan0;
            int newRowPadding = bmpNewData.Stride - width * 3;

            if (ignoreAlphaChannel)
            {
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        *(newScan0 + 0) = *(scan0 + 0);
                        *(newScan0 + 1) = *(scan0 + 1);
                        *(newScan0 + 2) = *(scan0 + 2);

                        scan0 += pixelSize;
                        newScan0 += 3;
                    }

                    scan0 += rowPadding;
                    newScan0 += newRowPadding;
                }
            }
            else
            {
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        *(newScan0 + 0) = *(scan0 + 0);
                        *(newScan0 + 1) = *(scan0 + 1);
                        *(newScan0 + 2) = *(scan0 + 2);
                        alphaMatte.SetElement(x, y, *(scan0 + 3) / 255.0f);

                        scan0 += pixelSize;
                        newScan0 += 3;
                    }

                    scan0 += rowPadding;
                    newScan0 += newRowPadding;
                }
            }

            bmp.UnlockBits(bmpData);
            bmpNew.UnlockBits(bmpNewData);

            // The field now refers to the new 24-bit bitmap; bmp is not disposed here.
            imageBitmap = bmpNew;            
        }
    }
}
