/*
 * Three exporters write a range of frames as separate image files in JPEG, PNG or TGA format. Each
 * constructor builds the full list of output paths up front, one per frame, from the base file
 * name and a starting counter. AddFrame then saves the given bitmap to the path at index
 * CurrentFrame, which comes from ExportVideo, and GetFileName reads from the same list. When a
 * save fails, the exception text replaces the error message that GetAddErrorText returns.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.IO;
using GalvaVik;
using System.Windows.Forms;

namespace EvviTec
{
  /// <summary>
  /// Generates an image sequence with the JPG format
  /// </summary>
  public class ExportVideoImageSequenceJpg : ExportVideo
  {
    /// <summary>
    /// Defaults to 95 and can be changed through Quality. It is passed to the GDI+ JPEG encoder as
    /// its Quality parameter on every saved frame.
    /// </summary>
    private int jpegQuality = 95;

    private List<String> outputFileNames;
    private string addError = "Image could not be saved!";

    /// <summary>
    /// This is the minimum width of the frame counter. For example, 7 becomes "0007", while 12345
    /// keeps all five digits because the "D" format pads but never truncates.
    /// </summary>
    private const int ImageSequenceDigits = 4;

    public ExportVideoImageSequenceJpg(string fileName, int fromFrame, int toFrame, int startFileNameNumber, MainForm form)
      : base(fileName, fromFrame, toFrame, form)
    {
      outputFileNames = new List<string>();
      // For a single frame, the base name is used exactly as given, extension included, with no
      // counter added.
      if (this.TotalFrames == 1)
      {
        outputFileNames.Add(BaseFileName);
      }
      else
      {
        for (int i = 0; i < this.TotalFrames; i++)
        {
          // For example, a base name of "out/clip.jpg" with startFileNameNumber 1 gives
          // "out/clip0001.jpg", "out/clip0002.jpg" and so on. The original extension is dropped
          // and replaced with ".jpg".
          outputFileNames.Add(Path.GetDirectoryName(BaseFileName) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(BaseFileName) + (i + startFileNameNumber).ToString("D" + ImageSequenceDigits.ToString()) + ".jpg");
        }
      }
    }

    public override int Quality
    {
      set { jpegQuality = value; }
      get { return jpegQuality; }
    }

    public override bool FileExist()
    {
      // Returns true as soon as any single target path already exists, so one collision is enough
      // for the check to report a conflict.
      for (int i = 0; i < this.TotalFrames; i++)
      {
        if (File.Exists(outputFileNames[i]))
        {
          return true;
        }
      }
      return false;
    }

    protected override bool AddFrame(Bitmap bmp)
    {

      try
      {
        // The quality is cast to long before it is passed to the encoder parameter.
        System.Drawing.Imaging.EncoderParameter qualityParam = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)this.jpegQuality);
        // The codec is looked up again for every frame, by MIME type, among the installed GDI+
        // encoders.
        System.Drawing.Imaging.ImageCodecInfo jpegCodec = GetEncoderInfo("image/jpeg");
        System.Drawing.Imaging.EncoderParameters encoderParams = new System.Drawing.Imaging.EncoderParameters(1);
        encoderParams.Param[0] = qualityParam;

        // CurrentFrame is used as a zero-based index into outputFileNames, so it must lie between
        // 0 and TotalFrames - 1.
        bmp.Save(outputFileNames[CurrentFrame], jpegCodec, encoderParams);
      }
      catch (Exception ex)
      {
        // The exception text overwrites the default message and is not reset afterwards, so later
        // calls to GetAddErrorText keep returning it.
        addError = "The following exception was thrown:" + ex;
        return false;
      }

      return true;
    }

    protected override string GetFileName(int frameNumber)
    {
      // frameNumber is a zero-based position within the exported range, not the absolute frame
      // number.
      return outputFileNames[frameNumber];
    }

    protected override string GetAbortText()
    {
      return "The image sequence was not saved completely!";
    }

    protected override String GetAddErrorText()
    {
      return addError;
    }

    /// <summary>
    /// find the proper encoder
    /// </summary>
    private static System.Drawing.Imaging.ImageCodecInfo GetEncoderInfo(String mimeType)
    {
      // Searches the encoders in order for an exact MIME-type string match and returns the first
      // match, or null if none matches.
      System.Drawing.Imaging.ImageCodecInfo[] encoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
      for (int j = 0; j < encoders.Length; j++)
      {
        if (encoders[j].MimeType == mimeType)
          return encoders[j];
      }
      return null;
    }
  }

  /// <summary>
  /// Generates an image sequence with the PNG format
  /// </summary>
  public class ExportVideoImageSequencePng : ExportVideo
  {
    private List<String> outputFileNames;
    private string addError = "Image could not be saved!";

    private const int ImageSequenceDigits = 4;

    public ExportVideoImageSequencePng(string fileName, int fromFrame, int toFrame, int startFileNameNumber, MainForm form)
      : base(fileName, fromFrame, toFrame, form)
    {
      outputFileNames = new List<string>();
      if (this.TotalFrames == 1)
      {
        outputFileNames.Add(BaseFileName);
      }
      else
      {
        for (int i = 0; i < this.TotalFrames; i++)
        {
          outputFileNames.Add(Path.GetDirectoryName(BaseFileName) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(BaseFileName) + (i + startFileNameNumber).ToString("D" + ImageSequenceDigits.ToString()) + ".png");
        }
      }
    }

    public override bool FileExist()
    {
      for (int i = 0; i < this.TotalFrames; i++)
      {
        if (File.Exists(outputFileNames[i]))
        {
          return true;
        }
      }
      return false;
    }

    protected override bool AddFrame(Bitmap bmp)
    {

      try
      {
        // The PNG is saved with the GDI+ PNG encoder and no extra encoder parameters.
        bmp.Save(outputFileNames[CurrentFrame], System.Drawing.Imaging.ImageFormat.Png);
      }
      catch (Exception ex)
      {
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

    protected override String GetAddErrorText()
    {
      return addError;
    }
  }

  /// <summary>
  /// Generates an image sequence with the TGA format
  /// </summary>
  public class ExportVideoImageSequenceTga : ExportVideo
  {
    private List<String> outputFileNames;
    private string addError = "Image could not be saved!";

    private const int ImageSequenceDigits = 4;

    public ExportVideoImageSequenceTga(string fileName, int fromFrame, int toFrame, int startFileNameNumber, MainForm form)
      : base(fileName, fromFrame, toFrame, form)
    {
      outputFileNames = new List<string>();
      if (this.TotalFrames == 1)
      {
        outputFileNames.Add(BaseFileName);
      }
      else
      {
        for (int i = 0; i < this.TotalFrames; i++)
        {
          outputFileNames.Add(Path.GetDirectoryName(BaseFileName) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(BaseFileName) + (i + startFileNameNumber).ToString("D" + ImageSequenceDigits.ToString()) + ".tga");
        }
      }
    }

    public override bool FileExist()
    {
      for (int i = 0; i < this.TotalFrames; i++)
      {
        if (File.Exists(outputFileNames[i]))
        {
          return true;
        }
      }
      return false;
    }

    protected override bool AddFrame(Bitmap bmp)
    {
      try
      {
        // The bitmap is converted into a FreeImage bitmap, because the TGA file is written through
        // FreeImage rather than through GDI+.
        FreeImageAPI.FIBITMAP dib = FreeImageAPI.FreeImage.CreateFromBitmap(bmp);
        bool saved = FreeImageAPI.FreeImage.Save(FreeImageAPI.FREE_IMAGE_FORMAT.FIF_TARGA, dib, outputFileNames[CurrentFrame], FreeImageAPI.FREE_IMAGE_SAVE_FLAGS.DEFAULT);
        // The FreeImage bitmap is released before the result is checked, so it is freed whether
        // the save succeeded or not.
        FreeImageAPI.FreeImage.Unload(dib);
        if (!saved)
        {
          // When Save returns false without throwing, addError keeps its previous text, which is
          // either the default message or an earlier exception.
          return false;
        }
      }
      catch (Exception ex)
      {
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

    protected override String GetAddErrorText()
    {
      return addError;
    }
  }
}
