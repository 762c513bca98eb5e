// Stand-in for the WriteableBitmapEx package, which the package registry here does not serve: only
// the members that TreeMapChart calls, drawing on the WriteableBitmap's Pbgra32 back buffer.
using System;

namespace System.Windows.Media.Imaging
{
    /// <summary>
    /// Creates the bitmaps that the drawing methods below work on.
    /// </summary>
    public static class BitmapFactory
    {
        /// <summary>
        /// A Pbgra32 bitmap at 96 dpi; a width or height under 1 becomes 1.
        /// </summary>
        public static WriteableBitmap New(int pixelWidth, int pixelHeight)
        {
            return new WriteableBitmap(Math.Max(1, pixelWidth), Math.Max(1, pixelHeight), 96, 96, PixelFormats.Pbgra32, null);
        }
    }

    /// <summary>
    /// Keeps a bitmap locked while it is drawn on; disposing marks it dirty and unlocks it.
    /// WriteableBitmap counts its locks, so contexts nest.
    /// </summary>
    public sealed class BitmapContext : IDisposable
    {
        private readonly WriteableBitmap _Bitmap;

        public BitmapContext(WriteableBitmap bitmap)
        {
            this._Bitmap = bitmap;
            this._Bitmap.Lock();
        }

        public void Dispose()
        {
            this._Bitmap.AddDirtyRect(new Int32Rect(0, 0, this._Bitmap.PixelWidth, this._Bitmap.PixelHeight));
            this._Bitmap.Unlock();
        }
    }

    /// <summary>
    /// Drawing on a WriteableBitmap; everything is clipped to the bitmap.
    /// </summary>
    public static class WriteableBitmapExtensions
    {
        /// <summary>
        /// Locks the bitmap until the returned context is disposed.
        /// </summary>
        public static BitmapContext GetBitmapContext(this WriteableBitmap bmp)
        {
            return new BitmapContext(bmp);
        }

        /// <summary>
        /// Fills the whole bitmap with the color.
        /// </summary>
        public static void Clear(this WriteableBitmap bmp, Color color)
        {
            bmp.FillRectangle(0, 0, bmp.PixelWidth, bmp.PixelHeight, color);
        }

        /// <summary>
        /// Fills the pixels from (x1, y1) up to, but not including, (x2, y2).
        /// </summary>
        public static unsafe void FillRectangle(this WriteableBitmap bmp, int x1, int y1, int x2, int y2, Color color)
        {
            x1 = Math.Max(0, x1);
            y1 = Math.Max(0, y1);
            x2 = Math.Min(bmp.PixelWidth, x2);
            y2 = Math.Min(bmp.PixelHeight, y2);

            // Pbgra32 holds each channel premultiplied by alpha.
            int pixel = (color.A << 24) | (color.R * color.A / 255 << 16) | (color.G * color.A / 255 << 8) | (color.B * color.A / 255);
            using (bmp.GetBitmapContext())
            {
                int* pixels = (int*)bmp.BackBuffer;
                int stride = bmp.BackBufferStride / 4;
                for (int y = y1; y < y2; y++)
                {
                    for (int x = x1; x < x2; x++)
                    {
                        pixels[y * stride + x] = pixel;
                    }
                }
            }
        }

        /// <summary>
        /// Draws the 1 px outline of the rectangle with the corners (x1, y1) and (x2, y2).
        /// </summary>
        public static void DrawRectangle(this WriteableBitmap bmp, int x1, int y1, int x2, int y2, Color color)
        {
            bmp.FillRectangle(x1, y1, x2 + 1, y1 + 1, color);
            bmp.FillRectangle(x1, y2, x2 + 1, y2 + 1, color);
            bmp.FillRectangle(x1, y1, x1 + 1, y2 + 1, color);
            bmp.FillRectangle(x2, y1, x2 + 1, y2 + 1, color);
        }

        /// <summary>
        /// Draws a line from (x1, y1) to (x2, y2), thickness pixels wide; this stand-in does not
        /// anti-alias.
        /// </summary>
        public static void DrawLineAa(this WriteableBitmap bmp, int x1, int y1, int x2, int y2, Color color, int thickness)
        {
            int steps = Math.Max(1, Math.Max(Math.Abs(x2 - x1), Math.Abs(y2 - y1)));
            using (bmp.GetBitmapContext())
            {
                for (int i = 0; i <= steps; i++)
                {
                    int x = x1 + (int)Math.Round((double)(x2 - x1) * i / steps) - thickness / 2;
                    int y = y1 + (int)Math.Round((double)(y2 - y1) * i / steps) - thickness / 2;
                    bmp.FillRectangle(x, y, x + thickness, y + thickness, color);
                }
            }
        }
    }
}
