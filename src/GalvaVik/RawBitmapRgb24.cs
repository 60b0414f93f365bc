/*
 * Locks a Bitmap's pixels as 24-bit RGB for the object's lifetime and exposes raw pointers into
 * them, with Dispose unlocking the bitmap.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing;

namespace GalvaVik
{
  public class RawBitmapRgb24 : IDisposable
  {
    private Bitmap _originBitmap;
    private BitmapData _bitmapData;
    private unsafe byte* _begin;

    public unsafe RawBitmapRgb24( Bitmap originBitmap )
    {
      _originBitmap = originBitmap;
      // The lock lasts until Dispose, so every pointer from this object is valid only before then.
      _bitmapData = _originBitmap.LockBits( new Rectangle( 0, 0, _originBitmap.Width, _originBitmap.Height ),
        ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb );
      _begin = (byte*)_bitmapData.Scan0;
    }

    public void Dispose()
    {
      _originBitmap.UnlockBits( _bitmapData );
    }

    public unsafe byte* Begin
    {
      get
      {
        return _begin;
      }
    }

    public unsafe byte* this[int x, int y]
    {
      get
      {
        // Three bytes per pixel, rows Stride apart: with Stride 12, pixel (2,1) is Begin + 12 + 6.
        return _begin + y * _bitmapData.Stride + x * 3;
      }
    }

    public unsafe byte* this[int x, int y, int offset]
    {
      get
      {
        return _begin + y * _bitmapData.Stride + x * 3 + offset;
      }
    }

    public int Stride
    {
      get
      {
        return _bitmapData.Stride;
      }
    }

    public int Width
    {
      get
      {
        return _bitmapData.Width;
      }
    }

    public int Height
    {
      get
      {
        return _bitmapData.Height;
      }
    }

    public int Offset
    {
      get
      {
        // Padding bytes at each row's end: width 3 with Stride 12 gives 12 - 9 = 3.
        return _bitmapData.Stride - _bitmapData.Width * 3;
      }
    }

    public Bitmap OriginBitmap
    {
      get
      {
        return _originBitmap;
      }
    }

  }
}
