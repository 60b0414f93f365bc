/*
 * Reads AVI files directly through the AviFile library, so only frames that the installed codecs
 * can decode are available. LoadFrame, OpenFile and CloseFile follow the same pattern as the
 * AviSynth server, without any script.
 */
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using AviFile;
using GalvaVik;

namespace IxvoLor
{
    public class FrameServerAviVideo : FrameServer
    {
        private AviManager aviManager; 
        private VideoStream aviStream; 

        public FrameServerAviVideo(string fileName) 
			: base(fileName)
		{

		}

        public FrameServerAviVideo(string fileName, bool matteBitmapCreation, bool ignoreAlpha, bool guessScreen, string affix) 
            : base(fileName, matteBitmapCreation, ignoreAlpha, guessScreen, affix)
        { 

        }

        protected override Bitmap LoadFrame(int frameNumber)
        {
            if (VideoLoaded)
            {
                Bitmap bitmap;
                try
                {
					// The 1-based frame number becomes the stream's 0-based index; a failed decode
					// returns the previous ImageBitmap.
					bitmap = aviStream.GetBitmapFast(frameNumber-1);
                }
                catch
                {
                    return ImageBitmap;
                }
                
				return bitmap;
            }

            return null;
        }

        protected override bool OpenFile(string fileName)
        {
            if (!File.Exists(fileName))
            {
                MessageBox.Show("The video file could not be read.\n\r", "Open error");
                return false;
            }

            try
            {	
				aviManager = new AviManager(fileName, true); 
				aviStream = aviManager.GetVideoStream();
				
              
				TotalFrames = aviStream.CountFrames;
				FrameRate = aviStream.FrameRate;
				// Frame decoding is opened once here; LoadFrame depends on it and CloseFile ends
				// it.
				aviStream.GetFrameOpen();
	
                return true;
            }
            catch
            {
                MessageBox.Show("The video file could not be opened.\n\rYou are probably missing a codec.", "Open error");
                return false;
            }
        }

        protected override void CloseFile()
        {
            try
            {
				// Exceptions are ignored, so closing an instance whose OpenFile failed has no
				// visible effect.
				aviStream.GetFrameClose(); // Close GetFrame 
				aviManager.Close(); 
            }
            catch
            {
            }
        }
    }
}
