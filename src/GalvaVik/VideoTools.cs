/*
 * Picks and opens a frame server for a video or image file, replacing the server passed by
 * reference. Any previous server is closed first, and an empty or null name leaves a plain empty
 * server and returns false. Otherwise the aviSynth flag, or failing that the file extension,
 * chooses the server type, and the result is whether the new server reports a loaded video.
 */
namespace GalvaVik
{
    using System;
    using System.IO;
    using System.Windows.Forms;

    public static class VideoTools
    {
        public static bool OpenFrameServerVideo(string fileName, bool aviSynth, bool matteBitmapCreation, bool ignoreAlpha, bool guessScreen, bool freeImageJpeg, string affix, ref IxvoLor.FrameServer frames)
        {
            if (frames!=null)
                frames.Close();

            // An empty name yields an empty server.
            if (fileName == null || fileName == string.Empty)
            {
                frames = new IxvoLor.FrameServer();
                return false;
            }

            if (aviSynth)
            {
                frames = new IxvoLor.FrameServerAviSynth(fileName, matteBitmapCreation, ignoreAlpha, guessScreen, affix);
            }
            else
            {
                // Uppercasing makes the match case-insensitive; a name without an extension gives
                // an empty string and falls through to the image sequence branch.
                string extension = Path.GetExtension(fileName).ToUpper();

                if (extension == ".AVI" || extension == ".AVS")
                {
                    frames = new IxvoLor.FrameServerAviVideo(fileName, matteBitmapCreation, ignoreAlpha, guessScreen, affix);
                }
                else if ((freeImageJpeg && (extension == ".JPG" || extension == ".JPEG")) || extension == ".GIF" || extension == ".ICO" || extension == ".JP2"
                || extension == ".PCX" || extension == ".PSD" || extension == ".TGA" || extension == ".TARGA" || extension == ".TIF" || extension == ".TIFF")
                {
                    // JPG and JPEG reach this server only when freeImageJpeg is set; otherwise
                    // they go to FrameServerImageSequence along with every extension not listed.
                    frames = new IxvoLor.FrameServerFreeImageSequence(fileName, matteBitmapCreation, ignoreAlpha, guessScreen, affix);
                }
                else
                {
                    frames = new IxvoLor.FrameServerImageSequence(fileName, matteBitmapCreation, ignoreAlpha, guessScreen, affix);
                }
            }

            return frames.VideoLoaded;
        }
    }
}
