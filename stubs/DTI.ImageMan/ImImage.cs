// Stand-in for the DTI.ImageMan imaging library, written for FMIT from its callers.
// The image: pixels in a drawable 32bppArgb bitmap, the file's pixel format and dpi alongside.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using DTI.ImageMan.Core;
using GdiPixelFormat = System.Drawing.Imaging.PixelFormat;

namespace DTI.ImageMan
{
    /// <summary>
    /// Dots per inch; X and Y may be changed in place.
    /// </summary>
    public class Resolution
    {
        public Resolution()
            : this(96f, 96f)
        {
        }

        public Resolution(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }

        public float Y { get; set; }
    }

    public class ImImage : IDisposable
    {
        private Bitmap _bitmap;
        private PixelFormat _pixelFormat = PixelFormat.Undefined;
        private Resolution _resolution = new Resolution();
        private IntPtr _dibHeader = IntPtr.Zero;
        private IntPtr _dibBits = IntPtr.Zero;

        /// <summary>
        /// An empty image, 0 x 0.
        /// </summary>
        public ImImage()
        {
        }

        /// <summary>
        /// A copy of the bitmap, with its dpi.
        /// </summary>
        public ImImage(Bitmap bitmap)
            : this(ImageHelper.ToDrawable(bitmap), FromGdi(bitmap), new Resolution(ImageHelper.ValidDpi(bitmap.HorizontalResolution), ImageHelper.ValidDpi(bitmap.VerticalResolution)))
        {
        }

        /// <summary>
        /// A black image of the given size, at 96 dpi.
        /// </summary>
        public ImImage(int width, int height, PixelFormat pixelFormat)
            : this(ImageHelper.CreateDrawable(width, height, Color.Black, 96f, 96f), pixelFormat, new Resolution())
        {
        }

        /// <summary>
        /// Takes ownership of a 32bppArgb bitmap (null gives an empty image).
        /// </summary>
        internal ImImage(Bitmap drawable, PixelFormat pixelFormat, Resolution resolution)
        {
            _bitmap = drawable;
            _pixelFormat = pixelFormat;
            Resolution = resolution;
        }

        ~ImImage()
        {
            FreeDib();
        }

        public int Width
        {
            get { return _bitmap == null ? 0 : _bitmap.Width; }
        }

        public int Height
        {
            get { return _bitmap == null ? 0 : _bitmap.Height; }
        }

        /// <summary>
        /// Setting copies the values; the returned object may be changed in place.
        /// </summary>
        public Resolution Resolution
        {
            get { return _resolution; }
            set
            {
                if (value != null)
                    _resolution = new Resolution(value.X, value.Y);
            }
        }

        public PixelFormat PixelFormat
        {
            get { return _pixelFormat; }
        }

        public object Tag { get; set; }

        internal Bitmap Bitmap
        {
            get { return _bitmap; }
        }

        public ImImage Clone()
        {
            ImImage copy = new ImImage(_bitmap == null ? null : ImageHelper.ToDrawable(_bitmap), _pixelFormat, _resolution);
            copy.Tag = Tag;
            return copy;
        }

        public void Print(Graphics g, Rectangle dest)
        {
            if (_bitmap != null)
                ImageHelper.DrawScaled(g, _bitmap, dest, new Rectangle(0, 0, Width, Height), true);
        }

        /// <summary>
        /// A 32bppArgb copy whose dpi is the image's Resolution; null for an empty image.
        /// </summary>
        public Bitmap GetBitmapImage()
        {
            if (_bitmap == null)
                return null;
            Bitmap copy = ImageHelper.ToDrawable(_bitmap);
            copy.SetResolution(ImageHelper.ValidDpi(_resolution.X), ImageHelper.ValidDpi(_resolution.Y));
            return copy;
        }

        /// <summary>
        /// A BITMAPINFOHEADER for BitmapData (32 bits per pixel, BI_RGB, bottom-up).
        /// </summary>
        public IntPtr BitmapInfoHeaderPtr
        {
            get
            {
                MakeDib();
                return _dibHeader;
            }
        }

        /// <summary>
        /// The pixels as device-independent bitmap bits, bottom row first.
        /// </summary>
        public IntPtr BitmapData
        {
            get
            {
                MakeDib();
                return _dibBits;
            }
        }

        public void Dispose()
        {
            FreeDib();
            if (_bitmap != null)
                _bitmap.Dispose();
            _bitmap = null;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Called after the pixels change, so the DIB is made again when next asked for.
        /// </summary>
        internal void PixelsChanged()
        {
            FreeDib();
            Version++;
        }

        /// <summary>
        /// Counts changes to the pixels, so the viewer knows when its cache is stale.
        /// </summary>
        internal int Version { get; private set; }

        private void MakeDib()
        {
            if (_dibHeader != IntPtr.Zero || _bitmap == null)
                return;
            int w = Width, h = Height, stride = w * 4;
            _dibHeader = Marshal.AllocHGlobal(40);
            int[] header = { 40, w, h, 1 | (32 << 16), 0, stride * h, (int)(_resolution.X / 0.0254f), (int)(_resolution.Y / 0.0254f), 0, 0 };
            Marshal.Copy(header, 0, _dibHeader, header.Length);
            _dibBits = Marshal.AllocHGlobal(stride * h);
            int y = h;
            ImageHelper.ForEachRow(_bitmap, row =>
            {
                Marshal.Copy(row, 0, _dibBits + --y * stride, stride);
                return false;
            });
        }

        private void FreeDib()
        {
            if (_dibHeader != IntPtr.Zero)
                Marshal.FreeHGlobal(_dibHeader);
            if (_dibBits != IntPtr.Zero)
                Marshal.FreeHGlobal(_dibBits);
            _dibHeader = IntPtr.Zero;
            _dibBits = IntPtr.Zero;
        }

        /// <summary>
        /// The library's name for a GDI+ image's pixel format.
        /// </summary>
        internal static PixelFormat FromGdi(Image image)
        {
            switch (image.PixelFormat)
            {
                case GdiPixelFormat.Format1bppIndexed: return PixelFormat.Format1bppIndexed;
                case GdiPixelFormat.Format4bppIndexed: return PixelFormat.Format4bppIndexed;
                case GdiPixelFormat.Format8bppIndexed:
                    foreach (Color c in image.Palette.Entries)
                    {
                        if (c.R != c.G || c.G != c.B)
                            return PixelFormat.Format8bppIndexed;
                    }
                    return PixelFormat.Format8bppGrayScale;
                case GdiPixelFormat.Format16bppGrayScale: return PixelFormat.Format16bppGrayScale;
                case GdiPixelFormat.Format16bppRgb555:
                case GdiPixelFormat.Format16bppRgb565:
                case GdiPixelFormat.Format16bppArgb1555: return PixelFormat.Format16bppRgb;
                case GdiPixelFormat.Format24bppRgb: return PixelFormat.Format24bppRgb;
                case GdiPixelFormat.Format32bppRgb: return PixelFormat.Format32bppRgb;
                case GdiPixelFormat.Format32bppArgb:
                case GdiPixelFormat.Format32bppPArgb: return PixelFormat.Format32bppArgb;
                case GdiPixelFormat.Format48bppRgb: return PixelFormat.Format48bppRgb;
                case GdiPixelFormat.Format64bppArgb:
                case GdiPixelFormat.Format64bppPArgb: return PixelFormat.Format64bppArgb;
                default: return PixelFormat.Undefined;
            }
        }
    }
}
