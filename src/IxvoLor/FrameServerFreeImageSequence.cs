/*
 * Serves a numbered image sequence, or a single image, decoded through FreeImage. OpenFile builds
 * the ordered list of frame paths and sets TotalFrames. LoadFrame picks a FreeImage format from
 * the extension of the requested path, decodes the file, and brings it to 24 or 32 bits per pixel
 * before passing a Bitmap on to the base class chain. FrameRate is never set and stays -1.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using FreeImageAPI;
using System.Text.RegularExpressions;
using GalvaVik;

namespace IxvoLor
{
    public class FrameServerFreeImageSequence : FrameServer
    {
        private List<string> framesFileNames;
        /// <summary>
        /// The sequence's first number, parsed from the chosen file's trailing digits; frame n is
        /// at framesFileNames[n - 1].
        /// </summary>
        private int imageSequenceFirstNumber;

        public FrameServerFreeImageSequence(string fileName)
            : base(fileName)
        {

        }

        public FrameServerFreeImageSequence(string fileName, bool matteBitmapCreation, bool ignoreAlpha, bool guessScreen, string affix) 
            :base(fileName, matteBitmapCreation, ignoreAlpha, guessScreen, affix)
        {

        }

        protected override Bitmap LoadFrame(int frameNumber)
        {
            if (VideoLoaded)
            {
                Bitmap bitmap;
                try
                {
                    // choose format
                    FREE_IMAGE_FORMAT format = FREE_IMAGE_FORMAT.FIF_UNKNOWN;
                    // Frame numbers are 1-based; an index outside the list throws, and the catch
                    // returns the previous ImageBitmap.
                    string extension = Path.GetExtension(framesFileNames[frameNumber - 1]).ToUpper();

                    // The extension is compared upper-cased, so ".Png" and ".png" both match;
                    // other extensions leave FIF_UNKNOWN.
                    switch (extension)
                    {
                        case ".JPG":
                        case ".JPEG":
                            format = FREE_IMAGE_FORMAT.FIF_JPEG;
                            break;
                        case ".PNG":
                            format = FREE_IMAGE_FORMAT.FIF_PNG;
                            break;
                        case ".BMP":
                            format = FREE_IMAGE_FORMAT.FIF_BMP;
                            break;
                        case ".GIF":
                            format = FREE_IMAGE_FORMAT.FIF_GIF;
                            break;
                        case ".ICO":
                            format = FREE_IMAGE_FORMAT.FIF_ICO;
                            break;
                        case ".JP2":
                            format = FREE_IMAGE_FORMAT.FIF_JP2;
                            break;
                        case ".PCX":
                            format = FREE_IMAGE_FORMAT.FIF_PCX;
                            break;
                        case ".PSD":
                            format = FREE_IMAGE_FORMAT.FIF_PSD;
                            break;
                        case ".TGA":
                        case ".TARGA":
                            format = FREE_IMAGE_FORMAT.FIF_TARGA;
                            break;
                        case ".TIF":
                        case ".TIFF":
                            format = FREE_IMAGE_FORMAT.FIF_TIFF;
                            break;
                    }

                    // load image
                    FIBITMAP dib = FreeImage.Load(format, framesFileNames[frameNumber - 1], FREE_IMAGE_LOAD_FLAGS.DEFAULT);
                    uint depth = FreeImage.GetBPP(dib);

                    // convert image to 24 bit or 32 bit if necessary
                    FIBITMAP temp = new FIBITMAP();
                    // Only 32-bit images keep four channels, and DeInterlace then reads their
                    // alpha; every other depth, such as an 8-bit palette PNG or a 48-bit TIFF,
                    // becomes 24-bit RGB.
                    switch (depth)
                    {
                        case 32:
                            temp = FreeImage.ConvertTo32Bits(dib);
                            break;
                        default:
                            temp = FreeImage.ConvertTo24Bits(dib);
                            break;
                    }

                    // unload old image
                    FreeImage.Unload(dib);
                    dib = temp;
                    bitmap = FreeImage.GetBitmap(dib);
                    FreeImage.Unload(dib);
                }
                catch
                {
                    return ImageBitmap;
                }

                return bitmap;
            }

            return null;
        }

        /// <summary>
        /// Builds the frame list from the chosen file. If its name ends in digits (the last nine
        /// at most), e.g. "shot0007.png", files are collected from number 7 upward with the same
        /// zero padding ("shot0008.png", ...) until the first gap. A name without trailing digits
        /// becomes a one-frame sequence.
        /// </summary>
        protected override bool OpenFile(string fileName)
        {
            if (!File.Exists(fileName))
            {
                MessageBox.Show("The image file(s) could not be read.\n\r", "Open error");
                return false;
            }

            try
            {
                framesFileNames = new List<string>();

                string baseName = Path.GetFileNameWithoutExtension(fileName);
                // Nine digits always fit Int32, since 999999999 is below 2147483647. With more
                // digits only the last nine match, so "a1234567890" gives base "a1" and first
                // number 234567890.
                Match digitsAtTheEnd = Regex.Match(baseName, "\\d{1,9}$");
                if (digitsAtTheEnd.Success)
                {
                    baseName = baseName.Substring(0, baseName.Length - digitsAtTheEnd.Length);
                    imageSequenceFirstNumber = Convert.ToInt32(digitsAtTheEnd.ToString());

                    bool found;
                    do
                    {
                        found = false;

                        // Counting starts at the chosen file, which exists and so always becomes
                        // the first entry; lower numbers, such as 6 when 7 was chosen, are not
                        // included.
                        int currentNumber = imageSequenceFirstNumber + framesFileNames.Count;
                        // "D" + length pads to at least the original width; once the number overflows
                        // the width, e.g. 99 to 100, the longer name is used as is.
                        string currentFrameFileName = Path.Combine(Path.GetDirectoryName(fileName), baseName
                            + currentNumber.ToString("D" + digitsAtTheEnd.Length.ToString()) + Path.GetExtension(fileName));

                        if (File.Exists(currentFrameFileName))
                        {
                            framesFileNames.Add(currentFrameFileName);
                            found = true;
                        }
                    } while (found);

                    // The loop ends at the first number whose file is missing, so frames after a
                    // gap are not found.
                    TotalFrames = framesFileNames.Count;
                }
                else
                {
                    framesFileNames.Add(fileName);
                    TotalFrames = 1;
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("The image file(s) could not be read.\n\r" + ex, "Error");
                return false;
            }
        }

        protected override void CloseFile()
        {
            // LoadFrame unloads every FreeImage bitmap it creates, so nothing is held open between
            // frames.
            base.CloseFile();
        }
    }
}
