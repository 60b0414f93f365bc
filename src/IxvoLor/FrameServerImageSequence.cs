/*
 * Serves a numbered image sequence, or a single image, decoded by GDI+ through the Bitmap
 * constructor. OpenFile lists consecutive numbered files starting at the chosen one and sets
 * TotalFrames. LoadFrame opens the listed file for a 1-based frame number and hands it to the base
 * class chain. FrameRate is never set here and stays -1.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using GalvaVik;

namespace IxvoLor
{
    public class FrameServerImageSequence : FrameServer
    {
        private List<string> framesFileNames;
        private int imageSequenceFirstNumber;

        public FrameServerImageSequence(string fileName)
            : base(fileName)
        {

        }

        public FrameServerImageSequence(string fileName, bool matteBitmapCreation, bool ignoreAlpha, bool guessScreen, string affix)
            : base(fileName, matteBitmapCreation, ignoreAlpha, guessScreen, affix)
        {

        }

        protected override Bitmap LoadFrame(int frameNumber)
        {
            if (VideoLoaded)
            {
                Bitmap bmp;
                try
                {
                    // GDI+ keeps the file open while this Bitmap is alive; a missing index or an
                    // unreadable file returns the previous ImageBitmap.
                    bmp = new Bitmap(framesFileNames[frameNumber - 1]);
                }
                catch
                {
                    return ImageBitmap;
                }

                return bmp;
            }

            return null;
        }

        /// <summary>
        /// Same sequence discovery as the FreeImage server: trailing digits in the file name (the
        /// last nine at most) give the first number and the padding width, and scanning stops at
        /// the first missing number.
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
                // At most nine trailing digits, so Convert.ToInt32 cannot overflow; for example,
                // "take_0100" gives base "take_", first number 100 and width 4.
                Match digitsAtTheEnd = Regex.Match(baseName, "\\d{1,9}$");
                if (digitsAtTheEnd.Success)
                {
                    baseName = baseName.Substring(0, baseName.Length - digitsAtTheEnd.Length);
                    imageSequenceFirstNumber = Convert.ToInt32(digitsAtTheEnd.ToString());

                    bool found;
                    do
                    {
                        found = false;

                        int currentNumber = imageSequenceFirstNumber + framesFileNames.Count;
                        // The padded name uses the original digit count, so 0100 is followed by
                        // 0101, 0102 and so on.
                        string currentFrameFileName = Path.Combine(Path.GetDirectoryName(fileName), baseName
                            + currentNumber.ToString("D" + digitsAtTheEnd.Length.ToString()) + Path.GetExtension(fileName));

                        if (File.Exists(currentFrameFileName))
                        {
                            framesFileNames.Add(currentFrameFileName);
                            found = true;
                        }
                    } while (found);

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
            // The list of paths is kept after closing.
            base.CloseFile();
        }
    }
}
