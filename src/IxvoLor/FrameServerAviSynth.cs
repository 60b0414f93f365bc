/*
 * Opens any file AviSynth can read by writing a two-line script that loads it through
 * DirectShowSource and converts it to RGB, then reading that script as an AVI stream. OpenFile
 * writes the script and sets TotalFrames and FrameRate, LoadFrame fetches 1-based frames from the
 * stream, and CloseFile releases the stream and deletes the script.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using AviFile;

namespace IxvoLor
{
    public class FrameServerAviSynth : FrameServer
    {
        private AviManager aviManager; 
        private VideoStream aviStream; 

        private string AviSynthFileName()
        {
            // The script sits in the per-user application data folder; FileNamesAffix is placed
            // before ".avs", so instances with different affixes write separate scripts.
            return Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DordaNex", "DordaNex Keyer", "GalvaVik"+FileNamesAffix+".avs");
        }

        public FrameServerAviSynth(string fileName) 
			: base(fileName)
		{ 

		}

        public FrameServerAviSynth(string fileName, bool matteBitmapCreation, bool ignoreAlpha, bool guessScreen, string affix) 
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
					// Frame numbers are 1-based and the stream's are 0-based; on an error, the
					// previously loaded ImageBitmap is returned again.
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
                CreateAviSynthScript(fileName);

				// FileNamesAffix must already be set at this point; the five-argument base
				// constructor stores it before calling InitializeVideo.
				aviManager = new AviManager(AviSynthFileName(), true); 
				aviStream = aviManager.GetVideoStream();
				
              
				TotalFrames = aviStream.CountFrames;
				FrameRate = aviStream.FrameRate;
				aviStream.GetFrameOpen();
	
                return true;
            }
            catch
            {
                MessageBox.Show("The video file could not be opened.\n\rMake sure AviSynth is installed properly.", "Open error");
                return false;
            }
        }

        protected override void CloseFile()
        {
            try
            {
				aviStream.GetFrameClose(); // Close GetFrame 
				aviManager.Close(); 
                // Errors are swallowed, so Close can also be called after a failed open.
                File.Delete(AviSynthFileName());
            }
            catch
            {
            }
        }

        private void CreateAviSynthScript(string fileName)
        {
            // Encoding.Default writes the path in the system code page; the folder must already
            // exist, or StreamWriter throws and OpenFile shows its error.
            StreamWriter sw = new StreamWriter(AviSynthFileName(), false, Encoding.Default);
            sw.WriteLine("DirectShowSource(\"" + fileName + "\")");
            sw.WriteLine("ConvertToRGB()");
            sw.Close();
        }
    }
}
