// Stands in for the FreeImage .NET wrapper over Debian's libfreeimage3
// (libfreeimage.so.3). Only the members GalvaVik calls are provided.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace FreeImageAPI
{
    /// <summary>
    /// Handle of a native FreeImage bitmap. The default value is the null handle.
    /// </summary>
    public struct FIBITMAP
    {
        private IntPtr data;

        internal FIBITMAP(IntPtr data)
        {
            this.data = data;
        }

        public bool IsNull
        {
            get { return data == IntPtr.Zero; }
        }

        internal IntPtr Handle
        {
            get { return data; }
        }
    }

    /// <summary>
    /// Image file formats, numbered as in FreeImage.h.
    /// </summary>
    public enum FREE_IMAGE_FORMAT
    {
        FIF_UNKNOWN = -1,
        FIF_BMP = 0,
        FIF_ICO = 1,
        FIF_JPEG = 2,
        FIF_PCX = 10,
        FIF_PNG = 13,
        FIF_TARGA = 17,
        FIF_TIFF = 18,
        FIF_PSD = 20,
        FIF_GIF = 25,
        FIF_JP2 = 31
    }

    /// <summary>
    /// Resampling filters of FreeImage_Rescale, numbered as in FreeImage.h.
    /// </summary>
    public enum FREE_IMAGE_FILTER
    {
        FILTER_BICUBIC = 1,
        FILTER_BSPLINE = 3,
        FILTER_CATMULLROM = 4,
        FILTER_LANCZOS3 = 5
    }

    public enum FREE_IMAGE_LOAD_FLAGS
    {
        DEFAULT = 0
    }

    public enum FREE_IMAGE_SAVE_FLAGS
    {
        DEFAULT = 0
    }

    /// <summary>
    /// FreeImage calls used by GalvaVik. Native bitmaps are not garbage collected, so every
    /// handle returned here has to be released with Unload.
    /// </summary>
    public static class FreeImage
    {
        private const string Library = "libfreeimage.so.3";

        // Channel masks of a little-endian FreeImage build (B,G,R,A byte order, as in GDI+).
        private const uint RedMask = 0x00FF0000;
        private const uint GreenMask = 0x0000FF00;
        private const uint BlueMask = 0x000000FF;

        [DllImport(Library, EntryPoint = "FreeImage_GetFileType")]
        private static extern FREE_IMAGE_FORMAT GetFileType(string filename, int size);

        [DllImport(Library, EntryPoint = "FreeImage_GetFIFFromFilename")]
        private static extern FREE_IMAGE_FORMAT GetFIFFromFilename(string filename);

        [DllImport(Library, EntryPoint = "FreeImage_Load")]
        private static extern IntPtr NativeLoad(FREE_IMAGE_FORMAT fif, string filename, int flags);

        [DllImport(Library, EntryPoint = "FreeImage_Save")]
        private static extern int NativeSave(FREE_IMAGE_FORMAT fif, IntPtr dib, string filename, int flags);

        [DllImport(Library, EntryPoint = "FreeImage_Unload")]
        private static extern void NativeUnload(IntPtr dib);

        [DllImport(Library, EntryPoint = "FreeImage_Allocate")]
        private static extern IntPtr Allocate(int width, int height, int bpp, uint redMask, uint greenMask, uint blueMask);

        [DllImport(Library, EntryPoint = "FreeImage_GetBPP")]
        private static extern uint NativeGetBPP(IntPtr dib);

        [DllImport(Library, EntryPoint = "FreeImage_GetWidth")]
        private static extern uint GetWidth(IntPtr dib);

        [DllImport(Library, EntryPoint = "FreeImage_GetHeight")]
        private static extern uint GetHeight(IntPtr dib);

        [DllImport(Library, EntryPoint = "FreeImage_GetDotsPerMeterX")]
        private static extern uint GetDotsPerMeterX(IntPtr dib);

        [DllImport(Library, EntryPoint = "FreeImage_GetDotsPerMeterY")]
        private static extern uint GetDotsPerMeterY(IntPtr dib);

        [DllImport(Library, EntryPoint = "FreeImage_GetPitch")]
        private static extern uint GetPitch(IntPtr dib);

        [DllImport(Library, EntryPoint = "FreeImage_GetBits")]
        private static extern IntPtr GetBits(IntPtr dib);

        [DllImport(Library, EntryPoint = "FreeImage_ConvertTo24Bits")]
        private static extern IntPtr NativeConvertTo24Bits(IntPtr dib);

        [DllImport(Library, EntryPoint = "FreeImage_ConvertTo32Bits")]
        private static extern IntPtr NativeConvertTo32Bits(IntPtr dib);

        [DllImport(Library, EntryPoint = "FreeImage_Rescale")]
        private static extern IntPtr NativeRescale(IntPtr dib, int width, int height, FREE_IMAGE_FILTER filter);

        /// <summary>
        /// Loads an image file. With FIF_UNKNOWN the format is read from the file's contents,
        /// or failing that guessed from its name. Returns the null handle if loading fails.
        /// </summary>
        public static FIBITMAP Load(FREE_IMAGE_FORMAT fif, string filename, FREE_IMAGE_LOAD_FLAGS flags)
        {
            if (fif == FREE_IMAGE_FORMAT.FIF_UNKNOWN)
            {
                fif = GetFileType(filename, 0);
                if (fif == FREE_IMAGE_FORMAT.FIF_UNKNOWN)
                {
                    fif = GetFIFFromFilename(filename);
                }
                if (fif == FREE_IMAGE_FORMAT.FIF_UNKNOWN)
                {
                    return new FIBITMAP();
                }
            }
            return new FIBITMAP(NativeLoad(fif, filename, (int)flags));
        }

        /// <summary>
        /// Saves the image; returns false if FreeImage could not write it.
        /// </summary>
        public static bool Save(FREE_IMAGE_FORMAT fif, FIBITMAP dib, string filename, FREE_IMAGE_SAVE_FLAGS flags)
        {
            return NativeSave(fif, dib.Handle, filename, (int)flags) != 0;
        }

        /// <summary>
        /// Releases a native bitmap. The null handle is ignored.
        /// </summary>
        public static void Unload(FIBITMAP dib)
        {
            if (!dib.IsNull)
            {
                NativeUnload(dib.Handle);
            }
        }

        /// <summary>
        /// Bits per pixel, 0 for the null handle.
        /// </summary>
        public static uint GetBPP(FIBITMAP dib)
        {
            return dib.IsNull ? 0 : NativeGetBPP(dib.Handle);
        }

        /// <summary>
        /// Returns a new 24-bit copy of the image, or the null handle on failure.
        /// </summary>
        public static FIBITMAP ConvertTo24Bits(FIBITMAP dib)
        {
            return dib.IsNull ? dib : new FIBITMAP(NativeConvertTo24Bits(dib.Handle));
        }

        /// <summary>
        /// Returns a new 32-bit copy of the image, or the null handle on failure.
        /// </summary>
        public static FIBITMAP ConvertTo32Bits(FIBITMAP dib)
        {
            return dib.IsNull ? dib : new FIBITMAP(NativeConvertTo32Bits(dib.Handle));
        }

        /// <summary>
        /// Returns a new resampled copy of the image, or the null handle on failure.
        /// </summary>
        public static FIBITMAP Rescale(FIBITMAP dib, int dst_width, int dst_height, FREE_IMAGE_FILTER filter)
        {
            return dib.IsNull ? dib : new FIBITMAP(NativeRescale(dib.Handle, dst_width, dst_height, filter));
        }

        /// <summary>
        /// Copies the image into a System.Drawing bitmap at its resolution: 32-bit images become
        /// Format32bppArgb with their alpha, all other depths are converted to Format24bppRgb.
        /// </summary>
        public static Bitmap GetBitmap(FIBITMAP dib)
        {
            if (dib.IsNull)
            {
                throw new ArgumentNullException("dib");
            }

            uint bpp = NativeGetBPP(dib.Handle);
            if (bpp != 24 && bpp != 32)
            {
                FIBITMAP converted = ConvertTo24Bits(dib);
                if (converted.IsNull)
                {
                    throw new ArgumentException("The image cannot be converted to 24 bits.", "dib");
                }
                try
                {
                    return GetBitmap(converted);
                }
                finally
                {
                    NativeUnload(converted.Handle);
                }
            }

            int width = (int)GetWidth(dib.Handle);
            int height = (int)GetHeight(dib.Handle);
            PixelFormat format = bpp == 32 ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb;
            Bitmap bitmap = new Bitmap(width, height, format);
            bitmap.SetResolution(Dpi(GetDotsPerMeterX(dib.Handle)), Dpi(GetDotsPerMeterY(dib.Handle)));
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, format);
            try
            {
                CopyRows(GetBits(dib.Handle), (int)GetPitch(dib.Handle), data.Scan0, data.Stride,
                    width * (int)bpp / 8, height);
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
            return bitmap;
        }

        /// <summary>
        /// The image's resolution in dots per inch; where it gives none, 96, as a new bitmap has
        /// on Windows.
        /// </summary>
        private static float Dpi(uint dotsPerMeter)
        {
            return dotsPerMeter == 0 ? 96 : dotsPerMeter * 0.0254f;
        }

        /// <summary>
        /// Copies a System.Drawing bitmap into a new native image: 32-bit formats give a 32-bit
        /// image with alpha, everything else a 24-bit one.
        /// </summary>
        public static FIBITMAP CreateFromBitmap(Bitmap bitmap)
        {
            if (bitmap == null)
            {
                throw new ArgumentNullException("bitmap");
            }

            bool alpha = bitmap.PixelFormat == PixelFormat.Format32bppRgb
                || bitmap.PixelFormat == PixelFormat.Format32bppArgb
                || bitmap.PixelFormat == PixelFormat.Format32bppPArgb;
            PixelFormat format = alpha ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb;
            int bpp = alpha ? 32 : 24;
            int width = bitmap.Width;
            int height = bitmap.Height;

            IntPtr dib = Allocate(width, height, bpp, RedMask, GreenMask, BlueMask);
            if (dib == IntPtr.Zero)
            {
                throw new OutOfMemoryException("FreeImage could not allocate the image.");
            }

            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, format);
            try
            {
                CopyRows(data.Scan0, data.Stride, GetBits(dib), (int)GetPitch(dib), width * bpp / 8, height);
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
            return new FIBITMAP(dib);
        }

        /// <summary>
        /// Copies rows between a bottom-up FreeImage buffer and a top-down GDI+ buffer (either
        /// way round, the flip is the same).
        /// </summary>
        private static void CopyRows(IntPtr source, int sourcePitch, IntPtr target, int targetPitch, int rowBytes, int height)
        {
            byte[] row = new byte[rowBytes];
            for (int y = 0; y < height; y++)
            {
                Marshal.Copy(new IntPtr(source.ToInt64() + (long)y * sourcePitch), row, 0, rowBytes);
                Marshal.Copy(row, 0, new IntPtr(target.ToInt64() + (long)(height - 1 - y) * targetPitch), rowBytes);
            }
        }
    }
}
