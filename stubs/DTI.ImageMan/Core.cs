// Stand-in for the DTI.ImageMan imaging library, written for FMIT from its callers.
// Helpers the image, the commands and the viewers share.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using GdiPixelFormat = System.Drawing.Imaging.PixelFormat;

namespace DTI.ImageMan.Core
{
    /// <summary>
    /// GDI+ cannot draw onto indexed bitmaps, so every image is kept as a 32bppArgb copy.
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// A new opaque 32bppArgb bitmap filled with the colour, at the given dpi.
        /// </summary>
        public static Bitmap CreateDrawable(int width, int height, Color fill, float dpiX, float dpiY)
        {
            Bitmap bitmap = new Bitmap(width, height, GdiPixelFormat.Format32bppArgb);
            bitmap.SetResolution(ValidDpi(dpiX), ValidDpi(dpiY));
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(fill);
            }
            return bitmap;
        }

        /// <summary>
        /// A drawable 32bppArgb copy of any image (indexed ones included), keeping its dpi.
        /// </summary>
        public static Bitmap ToDrawable(Image source)
        {
            Bitmap bitmap = new Bitmap(source.Width, source.Height, GdiPixelFormat.Format32bppArgb);
            bitmap.SetResolution(ValidDpi(source.HorizontalResolution), ValidDpi(source.VerticalResolution));
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.CompositingMode = CompositingMode.SourceCopy;
                g.InterpolationMode = InterpolationMode.NearestNeighbor;
                g.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel);
            }
            return bitmap;
        }

        /// <summary>
        /// Draws the src part of the image into dest, smoothed when highQuality is set. (libgdiplus
        /// fades the edges of an enlarged image into transparency over half a source pixel.)
        /// </summary>
        public static void DrawScaled(Graphics g, Image image, Rectangle dest, Rectangle src, bool highQuality)
        {
            GraphicsState state = g.Save();
            RectangleF to = dest;
            // On a printer's surface (page unit Display, empty visible clip bounds) libgdiplus
            // draws images 96/72 too large and shifted; given in points (hundredths of an inch
            // times 0.72) they land in place.
            if (g.PageUnit == GraphicsUnit.Display && g.VisibleClipBounds.IsEmpty)
            {
                g.PageUnit = GraphicsUnit.Point;
                to = new RectangleF(dest.X * 0.72f, dest.Y * 0.72f, dest.Width * 0.72f, dest.Height * 0.72f);
            }
            // Clipped to dest: a printer's surface would otherwise spread the image's edge pixels.
            g.SetClip(to, CombineMode.Intersect);
            g.InterpolationMode = highQuality ? InterpolationMode.HighQualityBicubic : InterpolationMode.NearestNeighbor;
            // Given as corners: to a rectangle as wide (or as high) as src, libgdiplus copies the
            // pixels unscaled in the other direction too.
            g.DrawImage(image, new[] { to.Location, new PointF(to.Right, to.Top), new PointF(to.Left, to.Bottom) }, src, GraphicsUnit.Pixel);
            g.Restore(state);
        }

        /// <summary>
        /// The largest rectangle of the size's aspect ratio inside bounds, centred or at its
        /// top-left corner.
        /// </summary>
        public static Rectangle Fit(Size size, Rectangle bounds, bool center)
        {
            if (size.Width <= 0 || size.Height <= 0)
                return new Rectangle(bounds.Location, Size.Empty);
            double scale = Math.Min((double)bounds.Width / size.Width, (double)bounds.Height / size.Height);
            int w = Math.Max(1, (int)Math.Round(size.Width * scale));
            int h = Math.Max(1, (int)Math.Round(size.Height * scale));
            if (!center)
                return new Rectangle(bounds.X, bounds.Y, w, h);
            return new Rectangle(bounds.X + (bounds.Width - w) / 2, bounds.Y + (bounds.Height - h) / 2, w, h);
        }

        /// <summary>
        /// Replaces the pixels of dest (both 32bppArgb) with those of source at x, y, clipped.
        /// </summary>
        public static void CopyPixels(Bitmap source, Bitmap dest, int x, int y)
        {
            Rectangle area = Rectangle.Intersect(new Rectangle(x, y, source.Width, source.Height), new Rectangle(0, 0, dest.Width, dest.Height));
            if (area.Width <= 0 || area.Height <= 0)
                return;
            // Whole bitmaps are locked: libgdiplus writes a locked part back to the wrong place.
            BitmapData from = source.LockBits(new Rectangle(0, 0, source.Width, source.Height), ImageLockMode.ReadOnly, GdiPixelFormat.Format32bppArgb);
            BitmapData to = dest.LockBits(new Rectangle(0, 0, dest.Width, dest.Height), ImageLockMode.ReadWrite, GdiPixelFormat.Format32bppArgb);
            try
            {
                byte[] row = new byte[area.Width * 4];
                for (int i = area.Top; i < area.Bottom; i++)
                {
                    Marshal.Copy(from.Scan0 + (i - y) * from.Stride + (area.X - x) * 4, row, 0, row.Length);
                    Marshal.Copy(row, 0, to.Scan0 + i * to.Stride + area.X * 4, row.Length);
                }
            }
            finally
            {
                source.UnlockBits(from);
                dest.UnlockBits(to);
            }
        }

        /// <summary>
        /// Calls action with each row of a 32bppArgb bitmap (bytes B, G, R, A per pixel); a row
        /// is written back when action returns true.
        /// </summary>
        public static void ForEachRow(Bitmap bitmap, Func<byte[], bool> action)
        {
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, GdiPixelFormat.Format32bppArgb);
            try
            {
                byte[] row = new byte[bitmap.Width * 4];
                for (int y = 0; y < bitmap.Height; y++)
                {
                    IntPtr line = data.Scan0 + y * data.Stride;
                    Marshal.Copy(line, row, 0, row.Length);
                    if (action(row))
                        Marshal.Copy(row, 0, line, row.Length);
                }
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
        }

        public static bool IsOpaque(Bitmap bitmap)
        {
            bool opaque = true;
            ForEachRow(bitmap, row =>
            {
                for (int i = 3; i < row.Length && opaque; i += 4)
                    opaque = row[i] == 255;
                return false;
            });
            return opaque;
        }

        /// <summary>
        /// Sets every pixel's alpha to 255, undoing the faded edges of an enlarged opaque image.
        /// </summary>
        public static void MakeOpaque(Bitmap bitmap)
        {
            ForEachRow(bitmap, row =>
            {
                for (int i = 3; i < row.Length; i += 4)
                    row[i] = 255;
                return true;
            });
        }

        /// <summary>
        /// Files that give no dpi are taken as 96 dpi.
        /// </summary>
        public static float ValidDpi(float dpi)
        {
            return dpi > 0 && dpi < 1000000 ? dpi : 96f;
        }
    }
}
