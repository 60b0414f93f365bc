/*
 * Exports a range of rendered frames either into one AVI file or as a numbered series of BMP
 * files, showing a progress window and disabling the main form while it runs. The base class
 * drives the sequence: Create opens the output through CreateFile and shows progress, each Add
 * call rescales the bitmap to the output size if needed, stamps its DPI and hands it to AddFrame,
 * and Close releases the output and re-enables the form. Subclasses supply file handling and
 * messages through the protected virtual hooks. Add calls Close itself on error or cancel, so
 * after Add returns false the export is already finished.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace EvviTec
{
    public class ExportVideo
    {
        /// <summary>
        /// When true, the first AVI frame opens the codec choice interactively and the chosen
        /// options are stored back; when false, the stored AviCompressionOptions are reused.
        /// </summary>
        protected bool askForAviCompression = true; 
        /// <summary>
        /// Frames per second passed to the AVI stream; the BMP sequence ignores it.
        /// </summary>
        protected double frameRate = 2; 
        protected float dpi = 72;
        /// <summary>
        /// Bitmaps whose size differs from outputWidth by outputHeight are rescaled in Add before
        /// being written.
        /// </summary>
        protected int outputWidth = 8;
        protected int outputHeight = 8;
        protected string baseFileName; 
        /// <summary>
        /// Zero-based index of the next frame to write, counted from fromFrame; it advances only
        /// after a successful, uncancelled Add. The AVI export creates its stream when it is 0, and
        /// the BMP export uses it to index the file name list.
        /// </summary>
        protected int currentFrame;
        protected int fromFrame;
        protected int toFrame;
        protected GalvaVik.MainForm parentForm;
        /// <summary>
        /// 0 selects Catmull-Rom, 1 bicubic, 2 B-spline and 3 Lanczos3; any other value keeps the
        /// Catmull-Rom default.
        /// </summary>
        protected int resizeFilter;
        protected AviFile.Avi.AVICOMPRESSOPTIONS aviCompressionOptions;
        protected GalvaVik.RenderStatusForm renderStatusForm = new GalvaVik.RenderStatusForm();

        public ExportVideo(string fileName, int fromFrame, int toFrame, GalvaVik.MainForm form)
        {
            baseFileName = fileName;
            this.fromFrame = fromFrame;
            this.toFrame = toFrame;
            parentForm = form;
        }

        public string BaseFileName
        {
            get { return baseFileName; }
        }

        /// <summary>
        /// The range is inclusive at both ends, so fromFrame 10 and toFrame 14 give 5 frames.
        /// </summary>
        public int TotalFrames
        {
            get { return toFrame - fromFrame + 1; }
        }

        public int CurrentFrame
        {
            get { return currentFrame; }
        }

        /// <summary>
        /// The base export has no quality setting, so the getter reports 0 and the setter discards
        /// the value.
        /// </summary>
        public virtual int Quality
        {
            get { return 0; }
            set { }
        }

        public float DPI
        {
            get { return dpi; }
            set { dpi = value; }
        }

        public int OutputWidth
        {
            get { return outputWidth; }
            set { outputWidth = value; }
        }

        public int OutputHeight
        {
            get { return outputHeight; }
            set { outputHeight = value; }
        }

        public int ResizeFilter
        {
            get { return resizeFilter; }
            set { resizeFilter = value; }
        }

        public double FrameRate
        {
            get { return frameRate; }
            set { frameRate = value; }
        }

        public virtual AviFile.Avi.AVICOMPRESSOPTIONS AviCompressionOptions
        {
            get { return aviCompressionOptions; }
            set { aviCompressionOptions = value; }
        }

        public bool AskForAviCompression
        {
            get { return askForAviCompression; }
            set { askForAviCompression = value; }
        }

        public virtual bool FileExist()
        {
            return false;
        }

        /// <summary>
        /// If CreateFile fails nothing is shown and the form stays enabled. Otherwise the status
        /// window is shown owned by the main form and painted through Update and DoEvents before
        /// the main form is disabled.
        /// </summary>
        public bool Create()
        {
            if (CreateFile())
            {
                renderStatusForm.ProgressBarMax = TotalFrames;
                renderStatusForm.ProgressBarValue = 1;
                renderStatusForm.Show(parentForm);
                renderStatusForm.Update();
                Application.DoEvents();
                parentForm.Enabled = false;
                return true;
            }
            return false;
        }

        public bool Add(Bitmap bmp)
        {
            if ((bmp.Width != outputWidth) || (bmp.Height != outputHeight))
            {
                try
                {
                    // FreeImage images live in native memory, so both the source and the rescaled
                    // copy are unloaded explicitly once converted.
                    FreeImageAPI.FIBITMAP freeImageImageBmp = FreeImageAPI.FreeImage.CreateFromBitmap(bmp);
                    FreeImageAPI.FREE_IMAGE_FILTER freeImageFilter = FreeImageAPI.FREE_IMAGE_FILTER.FILTER_CATMULLROM;
                    switch (this.resizeFilter)
                    {
                        case 0: freeImageFilter = FreeImageAPI.FREE_IMAGE_FILTER.FILTER_CATMULLROM; break;
                        case 1: freeImageFilter = FreeImageAPI.FREE_IMAGE_FILTER.FILTER_BICUBIC; break;
                        case 2: freeImageFilter = FreeImageAPI.FREE_IMAGE_FILTER.FILTER_BSPLINE; break;
                        case 3: freeImageFilter = FreeImageAPI.FREE_IMAGE_FILTER.FILTER_LANCZOS3; break;
                    }
                    FreeImageAPI.FIBITMAP freeImageResizedBmp = FreeImageAPI.FreeImage.Rescale(freeImageImageBmp, outputWidth, outputHeight, freeImageFilter);
                    FreeImageAPI.FreeImage.Unload(freeImageImageBmp);
                    // The caller's bitmap is replaced by the resized one, which Add disposes
                    // instead.
                    bmp.Dispose();
                    bmp = FreeImageAPI.FreeImage.GetBitmap(freeImageResizedBmp);
                    FreeImageAPI.FreeImage.Unload(freeImageResizedBmp);
                }
                catch
                {
                    bmp.Dispose();
                    MessageBox.Show(GetAddErrorText(), "Error while resizing!");
                    Close();
                    return false;
                }
            }
            // SetResolution changes only the DPI metadata, not the pixels.
            bmp.SetResolution(dpi, dpi);
            if (AddFrame(bmp))
            {
                bmp.Dispose();
                // currentFrame has not been incremented yet, so the bar shows frames written so
                // far, e.g. 1 after frame 0.
                renderStatusForm.ProgressBarValue = currentFrame + 1;
                renderStatusForm.FileName = GetFileName(currentFrame);
                // DoEvents lets the status window handle a Cancel click; cancellation is checked
                // only between frames, and the frame just written is kept.
                Application.DoEvents();
                if (renderStatusForm.CancelPressed)
                {
                    MessageBox.Show(GetAbortText(), "Canceled by user");
                    Close();
                    return false;
                }
                currentFrame++;
                return true;
            }
            else
            {
                bmp.Dispose();
                MessageBox.Show(GetAddErrorText(), "Error while saving");
                Close();
                return false;
            }
        }

        /// <summary>
        /// CloseFile runs first so the output is released before the user can work in the main form
        /// again.
        /// </summary>
        public void Close()
        {
            CloseFile();
            parentForm.Enabled = true;
            renderStatusForm.Close();
        }

        protected virtual bool CreateFile()
        {
            return true;
        }

        protected virtual void CloseFile()
        {
        }

        /// <summary>
        /// The base export writes nothing and reports failure, so Add shows the error text and
        /// closes.
        /// </summary>
        protected virtual bool AddFrame(Bitmap bmp)
        {
            return false;
        }

        protected virtual string GetFileName(int frameNumber)
        {
            return "";
        }

        protected virtual string GetAbortText()
        {
            return "";
        }

        protected virtual string GetAddErrorText()
        {
            return "";
        }
    }

    /// <summary>
    /// Writes every frame into the single AVI file at BaseFileName; the video stream is created
    /// from the first frame.
    /// </summary>
    public class ExportVideoAvi : ExportVideo
    {
        private AviFile.AviManager aviManager;
        private AviFile.VideoStream aviStream;
        private string addError = "Frame could not be saved!";

        public ExportVideoAvi(string fileName, int fromFrame, int toFrame, GalvaVik.MainForm form) : base(fileName, fromFrame, toFrame, form) { }

        public override bool FileExist()
        {
            return File.Exists(BaseFileName);
        }

        protected override bool CreateFile()
        {
            aviManager = new AviFile.AviManager(BaseFileName, false);
            if (aviManager == null) return false;
            return true;
        }

        protected override void CloseFile()
        {
            // Any exception while closing is discarded so Close can still re-enable the main form
            // and close the status window.
            try { aviManager.Close(); }
            catch { }
        }

        protected override bool AddFrame(Bitmap bmp)
        {
            try
            {
                // Creating the stream takes the first bitmap as its first frame, so it is not
                // added a second time; later frames are appended.
                if (CurrentFrame == 0)
                {
                    if (AskForAviCompression)
                    {
                        aviStream = aviManager.AddVideoStream(true, FrameRate, bmp);
                        // The options picked in the codec choice are kept so the caller can reuse
                        // them with AskForAviCompression set to false.
                        AviCompressionOptions = aviStream.CompressOptions;
                    }
                    else
                    {
                        aviStream = aviManager.AddVideoStream(AviCompressionOptions, FrameRate, bmp);
                    }
                }
                else
                    aviStream.AddFrame(bmp);
            }
            catch
            {
                // Replaces the default message that Add shows through GetAddErrorText.
                addError = "Could not save the frame with the selected codec.\r\nMake sure the codec are able to handle the selected ourput channels.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// All frames go to one file, so the status window always shows the same name.
        /// </summary>
        protected override string GetFileName(int frameNumber)
        {
            return BaseFileName;
        }

        protected override string GetAbortText()
        {
            return "The AVI file was not saved completely!";
        }

        protected override string GetAddErrorText()
        {
            return addError;
        }
    }

    /// <summary>
    /// Saves each frame as its own BMP file, with all target names built up front in the
    /// constructor.
    /// </summary>
    public class ExportVideoImageSequenceBmp : ExportVideo
    {
        /// <summary>
        /// Frame numbers are zero-padded to at least four digits; values above 9999 simply grow
        /// longer.
        /// </summary>
        const int ImageSequenceDigits = 4;
        private List<string> outputFileNames;

        private string addError = "Image could not be saved!"; 

        public ExportVideoImageSequenceBmp(string fileName, int fromFrame, int toFrame, int startFileNameNumber, GalvaVik.MainForm form)
            : base(fileName, fromFrame, toFrame, form) 
        {
            outputFileNames = new List<string>();
            // A single frame is saved under BaseFileName unchanged, without a number and with its
            // own extension.
            if (TotalFrames == 1)
            {
                outputFileNames.Add(BaseFileName);
                return;
            }
            for (int i = 0; i < TotalFrames; i++)
            {
                // E.g. base name out\frame.png, startFileNameNumber 7 and three frames give
                // frame0007.bmp, frame0008.bmp and frame0009.bmp in the out directory; the base
                // extension is dropped.
                outputFileNames.Add(Path.GetDirectoryName(BaseFileName) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(BaseFileName) + (i + startFileNameNumber).ToString("D" + ImageSequenceDigits.ToString()) + ".bmp");
            }
        }

        /// <summary>
        /// Reports true if any one target file exists, so the caller can check before overwriting.
        /// </summary>
        public override bool FileExist()
        {
            for (int i = 0; i < TotalFrames; i++)
            {
                if (File.Exists(outputFileNames[i])) return true;
            }
            return false;
        }

        protected override bool AddFrame(Bitmap bmp)
        {
            try
            {
                // An index past the list, from more Add calls than TotalFrames, throws here and is
                // reported like any save error.
                bmp.Save(outputFileNames[CurrentFrame], ImageFormat.Bmp);
            }
            catch (Exception ex)
            {
                // The message carries the exception's full text, which Add then shows to the user.
                addError = "The following exception was thrown:" + ex;
                return false;
            }
            return true;
        }

        protected override string GetFileName(int frameNumber)
        {
            return outputFileNames[frameNumber];
        }

        protected override string GetAbortText()
        {
            return "The image sequence was not saved completely!";
        }

        protected override string GetAddErrorText()
        {
            return addError;
        }
    }
}
