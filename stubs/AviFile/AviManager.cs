// Stands in for the AviFile library, a .NET wrapper of Windows' Video for Windows (avifil32),
// which is not available here. It reads and writes RIFF AVI files with one uncompressed video
// stream (BI_RGB, 24 or 32 bits per pixel) and has only the members GalvaVik calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace AviFile
{
    /// <summary>
    /// Video for Windows types used by the callers.
    /// </summary>
    public static class Avi
    {
        /// <summary>
        /// Compression choice of a video stream. There are no codecs here, so the only handler is
        /// uncompressed: 0 or 'DIB '.
        /// </summary>
        public struct AVICOMPRESSOPTIONS
        {
            public uint fccType;
            public uint fccHandler;
        }

        internal static uint FourCC(string code)
        {
            return (uint)(code[0] | code[1] << 8 | code[2] << 16 | code[3] << 24);
        }
    }

    /// <summary>
    /// An AVI file opened for reading its first video stream, or created for writing one video
    /// stream.
    /// </summary>
    public class AviManager
    {
        private readonly FileStream file;
        private readonly bool writing;
        private VideoStream stream;

        /// <summary>
        /// Opens fileName when open is true, also an AviSynth script naming an AVI file (see
        /// AviSynthScript); creates or overwrites it when open is false.
        /// </summary>
        public AviManager(string fileName, bool open)
        {
            writing = !open;
            if (writing)
            {
                file = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read);
                return;
            }
            bool convertToRgb = false;
            if (string.Equals(Path.GetExtension(fileName), ".avs", StringComparison.OrdinalIgnoreCase))
                fileName = AviSynthScript.SourceFile(fileName, out convertToRgb);
            file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            try
            {
                stream = new VideoStream(file, convertToRgb);
            }
            catch
            {
                file.Dispose();
                throw;
            }
        }

        public VideoStream GetVideoStream()
        {
            if (stream == null) throw new InvalidOperationException("The file has no video stream.");
            return stream;
        }

        /// <summary>
        /// With isCompressed, Video for Windows would ask for a codec. There is no codec dialog
        /// here, so both choices write uncompressed frames and CompressOptions reports that.
        /// </summary>
        public VideoStream AddVideoStream(bool isCompressed, double frameRate, Bitmap firstFrame)
        {
            return AddVideoStream(new Avi.AVICOMPRESSOPTIONS(), frameRate, firstFrame);
        }

        /// <summary>
        /// Creates the stream with the format of firstFrame (32-bit if it has alpha, else 24-bit)
        /// and writes that frame. Throws for any handler other than uncompressed.
        /// </summary>
        public VideoStream AddVideoStream(Avi.AVICOMPRESSOPTIONS options, double frameRate, Bitmap firstFrame)
        {
            if (!writing || stream != null) throw new InvalidOperationException("Only one video stream can be added to a new file.");
            if (options.fccHandler != 0 && options.fccHandler != Avi.FourCC("DIB "))
                throw new NotSupportedException("No codec is available for the chosen compression.");
            stream = new VideoStream(file, frameRate, firstFrame);
            return stream;
        }

        /// <summary>
        /// A written file gets its index and final sizes here.
        /// </summary>
        public void Close()
        {
            if (writing && stream != null && file.CanWrite) stream.Finish();
            file.Dispose();
        }
    }

    /// <summary>
    /// The video stream of an AviManager. Frames are bottom-up DIBs in '##db' chunks, rows padded
    /// to 4 bytes.
    /// </summary>
    public class VideoStream
    {
        /// <summary>
        /// A written file has a fixed 224-byte header; idx1 offsets count from the 'movi' type at
        /// 220.
        /// </summary>
        private const long HeaderSize = 224;
        private const long MoviPosition = 220;

        private readonly FileStream file;
        private readonly BinaryReader reader;
        private BinaryWriter writer;
        private readonly bool convertToRgb;
        private int width, height, bitCount, stride;
        private uint compression, rate, scale;
        private bool topDown;
        private Avi.AVICOMPRESSOPTIONS compressOptions;
        private byte[] buffer;
        /// <summary>
        /// File position of each frame's data.
        /// </summary>
        private readonly List<long> framePositions = new List<long>();
        private readonly List<long> frameSizes = new List<long>();

        // Parse state: strl lists seen, number of the first video stream, movi list, idx1 chunk.
        private int streamNumber = -1, videoStream = -1;
        private long moviStart = -1, moviEnd, indexStart = -1, indexSize;

        /// <summary>
        /// Reads the RIFF tree and the frame positions of the first video stream.
        /// </summary>
        internal VideoStream(FileStream file, bool convertToRgb)
        {
            this.file = file;
            this.convertToRgb = convertToRgb;
            reader = new BinaryReader(file);
            if (ReadFourCC() != "RIFF") throw new InvalidDataException("Not a RIFF file.");
            long end = Math.Min(file.Length, 8 + (long)reader.ReadUInt32());
            if (ReadFourCC() != "AVI ") throw new InvalidDataException("Not an AVI file.");
            ReadChunks(12, end, false);
            if (videoStream < 0 || width <= 0 || height == 0 || moviStart < 0)
                throw new InvalidDataException("The file has no video stream.");
            topDown = height < 0;
            height = Math.Abs(height);
            stride = (width * bitCount / 8 + 3) & ~3;
            if (indexStart >= 0) ReadIndex();
            if (framePositions.Count == 0) ReadChunks(moviStart + 4, moviEnd, true);
        }

        /// <summary>
        /// Creates the stream in a new file and writes its first frame.
        /// </summary>
        internal VideoStream(FileStream file, double frameRate, Bitmap firstFrame)
        {
            if (!(frameRate > 0)) throw new ArgumentOutOfRangeException("frameRate");
            this.file = file;
            writer = new BinaryWriter(file);
            width = firstFrame.Width;
            height = firstFrame.Height;
            bitCount = Image.IsAlphaPixelFormat(firstFrame.PixelFormat) ? 32 : 24;
            stride = (width * bitCount / 8 + 3) & ~3;
            buffer = new byte[stride * height];
            compressOptions.fccType = Avi.FourCC("vids");
            compressOptions.fccHandler = Avi.FourCC("DIB ");
            // 30000/1001 and the like keep their exact rate; other rates are rounded to 1/1000000.
            foreach (uint s in new uint[] { 1, 1001, 1000, 1000000 })
            {
                scale = s;
                rate = (uint)Math.Round(frameRate * s);
                if (Math.Abs((double)rate / s - frameRate) < frameRate * 1e-9) break;
            }
            WriteHeaders(HeaderSize, HeaderSize);
            AddFrame(firstFrame);
        }

        public int CountFrames
        {
            get { return framePositions.Count; }
        }

        public double FrameRate
        {
            get { return (double)rate / scale; }
        }

        public Avi.AVICOMPRESSOPTIONS CompressOptions
        {
            get { return compressOptions; }
        }

        /// <summary>
        /// Prepares reading frames. Throws if no decompressor exists, which is every format except
        /// uncompressed 24- and 32-bit RGB.
        /// </summary>
        public void GetFrameOpen()
        {
            if (compression != 0 || (bitCount != 24 && bitCount != 32))
                throw new NotSupportedException("No decompressor is available for this video format.");
            buffer = new byte[stride * height];
        }

        public void GetFrameClose()
        {
            buffer = null;
        }

        /// <summary>
        /// Returns frame position (0-based) as a new Format24bppRgb or Format32bppArgb bitmap by the
        /// stream's bit count; an AviSynth script with ConvertToRGB always gives 24 bits.
        /// </summary>
        public Bitmap GetBitmapFast(int position)
        {
            if (buffer == null || writer != null) throw new InvalidOperationException("GetFrameOpen has not been called.");
            if (position < 0 || position >= framePositions.Count) throw new ArgumentOutOfRangeException("position");
            if (frameSizes[position] < buffer.Length) throw new InvalidDataException("The frame is too short.");
            file.Position = framePositions[position];
            for (int read = 0, n; read < buffer.Length; read += n)
                if ((n = file.Read(buffer, read, buffer.Length - read)) == 0) throw new EndOfStreamException();

            int outBitCount = convertToRgb ? 24 : bitCount;
            Bitmap bitmap = new Bitmap(width, height, outBitCount == 32 ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb);
            // AVI files carry no DPI: 96, as a new bitmap has on Windows.
            bitmap.SetResolution(96, 96);
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, bitmap.PixelFormat);
            try
            {
                byte[] row = new byte[width * 3];
                for (int y = 0; y < height; y++)
                {
                    int source = (topDown ? y : height - 1 - y) * stride;
                    IntPtr target = data.Scan0 + y * data.Stride;
                    if (outBitCount == bitCount)
                    {
                        Marshal.Copy(buffer, source, target, width * bitCount / 8);
                        continue;
                    }
                    // 32 to 24 bits: alpha is dropped.
                    for (int x = 0; x < width; x++)
                    {
                        row[x * 3] = buffer[source + x * 4];
                        row[x * 3 + 1] = buffer[source + x * 4 + 1];
                        row[x * 3 + 2] = buffer[source + x * 4 + 2];
                    }
                    Marshal.Copy(row, 0, target, row.Length);
                }
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
            return bitmap;
        }

        /// <summary>
        /// Appends a frame of the first frame's size, converted to the stream's bit count.
        /// </summary>
        public void AddFrame(Bitmap bmp)
        {
            if (writer == null) throw new InvalidOperationException("The stream is not open for writing.");
            if (bmp.Width != width || bmp.Height != height) throw new ArgumentException("Every frame must have the size of the first frame.");
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly,
                bitCount == 32 ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb);
            try
            {
                for (int y = 0; y < height; y++)
                    Marshal.Copy(data.Scan0 + (height - 1 - y) * data.Stride, buffer, y * stride, width * bitCount / 8);
            }
            finally
            {
                bmp.UnlockBits(data);
            }
            framePositions.Add(file.Position + 8);
            frameSizes.Add(buffer.Length);
            writer.Write(Avi.FourCC("00db"));
            writer.Write(buffer.Length);
            writer.Write(buffer);
        }

        /// <summary>
        /// Appends idx1 after the movi list and rewrites the header with the final sizes and frame
        /// count.
        /// </summary>
        internal void Finish()
        {
            if (writer == null) return;
            long indexPosition = file.Position;
            writer.Write(Avi.FourCC("idx1"));
            writer.Write(framePositions.Count * 16);
            foreach (long position in framePositions)
            {
                writer.Write(Avi.FourCC("00db"));
                writer.Write(0x10); // AVIIF_KEYFRAME
                writer.Write((uint)(position - 8 - MoviPosition));
                writer.Write(buffer.Length);
            }
            WriteHeaders(indexPosition, file.Position);
            writer.Flush();
            writer = null;
        }

        /// <summary>
        /// Writes RIFF 'AVI ', LIST 'hdrl' (avih, LIST 'strl' with strh and strf) and the start of
        /// LIST 'movi', which ends at moviEnd.
        /// </summary>
        private void WriteHeaders(long moviEnd, long fileEnd)
        {
            int frames = framePositions.Count;
            file.Position = 0;
            WriteChunkHeader("RIFF", fileEnd - 8);
            WriteFourCC("AVI ");
            WriteChunkHeader("LIST", 192);
            WriteFourCC("hdrl");

            WriteChunkHeader("avih", 56);
            writer.Write((uint)Math.Round(1000000.0 * scale / rate)); // dwMicroSecPerFrame
            writer.Write((uint)Math.Min(uint.MaxValue, Math.Ceiling((double)buffer.Length * rate / scale))); // dwMaxBytesPerSec
            writer.Write(0); // dwPaddingGranularity
            writer.Write(0x10); // dwFlags: AVIF_HASINDEX
            writer.Write(frames); // dwTotalFrames
            writer.Write(0); // dwInitialFrames
            writer.Write(1); // dwStreams
            writer.Write(buffer.Length + 8); // dwSuggestedBufferSize
            writer.Write(width);
            writer.Write(height);
            writer.Write(new byte[16]); // dwReserved

            WriteChunkHeader("LIST", 116);
            WriteFourCC("strl");
            WriteChunkHeader("strh", 56);
            WriteFourCC("vids");
            WriteFourCC("DIB ");
            writer.Write(0); // dwFlags
            writer.Write(0); // wPriority, wLanguage
            writer.Write(0); // dwInitialFrames
            writer.Write(scale);
            writer.Write(rate);
            writer.Write(0); // dwStart
            writer.Write(frames); // dwLength
            writer.Write(buffer.Length); // dwSuggestedBufferSize
            writer.Write(-1); // dwQuality: default
            writer.Write(0); // dwSampleSize: varies
            writer.Write((short)0); // rcFrame
            writer.Write((short)0);
            writer.Write((short)width);
            writer.Write((short)height);

            WriteChunkHeader("strf", 40); // BITMAPINFOHEADER
            writer.Write(40);
            writer.Write(width);
            writer.Write(height); // positive: bottom-up
            writer.Write((short)1); // biPlanes
            writer.Write((short)bitCount);
            writer.Write(0); // biCompression: BI_RGB
            writer.Write(buffer.Length); // biSizeImage
            writer.Write(new byte[16]); // biXPelsPerMeter, biYPelsPerMeter, biClrUsed, biClrImportant

            WriteChunkHeader("LIST", moviEnd - MoviPosition);
            WriteFourCC("movi");
            file.Position = fileEnd;
        }

        private void WriteFourCC(string code)
        {
            writer.Write(Avi.FourCC(code));
        }

        private void WriteChunkHeader(string code, long size)
        {
            WriteFourCC(code);
            writer.Write((uint)size);
        }

        private string ReadFourCC()
        {
            return Encoding.ASCII.GetString(reader.ReadBytes(4));
        }

        /// <summary>
        /// Walks the chunks from start to end (sizes padded to even), descending into LIST chunks.
        /// Outside movi it reads the headers and remembers movi and idx1; inside movi it collects
        /// the video stream's frames.
        /// </summary>
        private void ReadChunks(long start, long end, bool inMovi)
        {
            for (long position = start; position + 8 <= end; )
            {
                file.Position = position;
                string id = ReadFourCC();
                long data = position + 8;
                long size = Math.Min(reader.ReadUInt32(), end - data);
                position = data + size + (size & 1);
                if (id == "LIST" && size >= 4)
                {
                    string type = ReadFourCC();
                    if (type == "movi" && !inMovi)
                    {
                        moviStart = data;
                        moviEnd = data + size;
                        continue;
                    }
                    if (type == "strl") streamNumber++;
                    ReadChunks(data + 4, data + size, inMovi);
                }
                else if (inMovi)
                {
                    if (IsFrameChunk(id)) AddFramePosition(data, size);
                }
                else if (id == "strh" && videoStream < 0 && size >= 36)
                {
                    if (ReadFourCC() != "vids") continue;
                    videoStream = streamNumber;
                    compressOptions.fccType = Avi.FourCC("vids");
                    compressOptions.fccHandler = reader.ReadUInt32();
                    file.Position += 12; // dwFlags, wPriority, wLanguage, dwInitialFrames
                    scale = reader.ReadUInt32();
                    rate = reader.ReadUInt32();
                }
                else if (id == "strf" && streamNumber == videoStream && bitCount == 0 && size >= 20)
                {
                    file.Position += 4; // biSize
                    width = reader.ReadInt32();
                    height = reader.ReadInt32();
                    file.Position += 2; // biPlanes
                    bitCount = reader.ReadUInt16();
                    compression = reader.ReadUInt32();
                }
                else if (id == "idx1")
                {
                    indexStart = data;
                    indexSize = size;
                }
            }
        }

        /// <summary>
        /// Reads the video frames from idx1. Offsets are relative to the 'movi' type, or in some
        /// files absolute; the first entry shows which.
        /// </summary>
        private void ReadIndex()
        {
            file.Position = indexStart;
            byte[] index = reader.ReadBytes((int)indexSize);
            long offsetBase = -1;
            for (int i = 0; i + 16 <= index.Length; i += 16)
            {
                string id = Encoding.ASCII.GetString(index, i, 4);
                if (!IsFrameChunk(id)) continue;
                long offset = BitConverter.ToUInt32(index, i + 8);
                if (offsetBase < 0)
                {
                    file.Position = moviStart + offset;
                    offsetBase = ReadFourCC() == id ? moviStart : 0;
                }
                AddFramePosition(offsetBase + offset + 8, BitConverter.ToUInt32(index, i + 12));
            }
        }

        private bool IsFrameChunk(string id)
        {
            return id.Length == 4 && id.StartsWith(videoStream.ToString("00")) && (id.EndsWith("db") || id.EndsWith("dc"));
        }

        /// <summary>
        /// An empty chunk is a dropped frame and repeats the frame before it.
        /// </summary>
        private void AddFramePosition(long position, long size)
        {
            int last = framePositions.Count - 1;
            bool repeat = size == 0 && last >= 0;
            framePositions.Add(repeat ? framePositions[last] : position);
            frameSizes.Add(repeat ? frameSizes[last] : size);
        }
    }
}
