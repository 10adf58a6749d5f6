// Stand-in for the DTI.ImageMan imaging library, written for FMIT from its callers.
// Decoders for GIF, JPEG, PNG and TIFF, reading through System.Drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DTI.ImageMan.Core;

namespace DTI.ImageMan.Codecs
{
    /// <summary>
    /// What a decoder read about the page it loaded last.
    /// </summary>
    public class PageAttributes
    {
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        // Dots per inch, 96 when the file gives none.
        public float DpiX { get; internal set; }
        public float DpiY { get; internal set; }
        public PixelFormat PixelFormat { get; internal set; }
        // The page loaded, counted from 0, and the file's number of pages.
        public int Page { get; internal set; }
        public int PageCount { get; internal set; }
    }

    public static class RegisteredDecoders
    {
        /// <summary>
        /// The decoder for the file's signature, or null. The stream is left at position 0.
        /// </summary>
        public static ImDecoder GetDecoder(Stream stream)
        {
            byte[] b = new byte[8];
            stream.Position = 0;
            int n = ImDecoder.ReadFully(stream, b);
            stream.Position = 0;
            // GIF8, JPEG SOI, the PNG signature, then little- and big-endian TIFF.
            string hex = BitConverter.ToString(b, 0, n);
            if (hex.StartsWith("47-49-46-38"))
                return new GifDecoder();
            if (hex.StartsWith("FF-D8-FF"))
                return new JpgDecoder();
            if (hex.StartsWith("89-50-4E-47-0D-0A-1A-0A"))
                return new PngDecoder();
            if (hex.StartsWith("49-49-2A-00") || hex.StartsWith("4D-4D-00-2A"))
                return new TifDecoder();
            return null;
        }
    }

    /// <summary>
    /// Set Stream, then Page, then Load. The stream stays open until the decoder is disposed
    /// or given another stream, and is not closed by it.
    /// </summary>
    public abstract class ImDecoder : IDisposable
    {
        private Stream _stream;
        private Image _image;
        private PixelFormat[] _formats;

        public Stream Stream
        {
            get { return _stream; }
            set
            {
                CloseImage();
                _stream = value;
            }
        }

        public int Pages
        {
            get { return MultiPage ? OpenImage().GetFrameCount(FrameDimension.Page) : 1; }
        }

        /// <summary>
        /// The page Load decodes, counted from 0.
        /// </summary>
        public int Page { get; set; }

        /// <summary>
        /// The attributes of the page loaded last; null before the first Load.
        /// </summary>
        public PageAttributes Attributes { get; private set; }

        /// <summary>
        /// Only TIFF files hold pages; a GIF's frames are animation.
        /// </summary>
        protected virtual bool MultiPage
        {
            get { return false; }
        }

        /// <summary>
        /// Decodes page Page, telling progress (if given) how far it has got.
        /// </summary>
        public ImImage Load(ProcessEventHandler progress)
        {
            Report(progress, 0);
            Image image = OpenImage();
            int pages = Pages;
            if (Page < 0 || Page >= pages)
                throw new ArgumentOutOfRangeException("Page", Page, "The file has " + pages + " page(s).");
            if (MultiPage)
                image.SelectActiveFrame(FrameDimension.Page, Page);
            Report(progress, 30);
            // libgdiplus reads every TIFF as 24 or 32 bits, so the file's own format wins.
            PixelFormat format = _formats != null && Page < _formats.Length && _formats[Page] != PixelFormat.Undefined ? _formats[Page] : ImImage.FromGdi(image);
            Resolution resolution = new Resolution(ImageHelper.ValidDpi(image.HorizontalResolution), ImageHelper.ValidDpi(image.VerticalResolution));
            Bitmap drawable = ImageHelper.ToDrawable(image);
            Report(progress, 90);
            Attributes = new PageAttributes
            {
                Width = image.Width,
                Height = image.Height,
                DpiX = resolution.X,
                DpiY = resolution.Y,
                PixelFormat = format,
                Page = Page,
                PageCount = pages
            };
            ImImage result = new ImImage(drawable, format, resolution);
            Report(progress, 100);
            return result;
        }

        /// <summary>
        /// The pixel format of each page as the file states it, or null to use GDI+'s.
        /// </summary>
        protected virtual PixelFormat[] ReadPixelFormats(Stream stream)
        {
            return null;
        }

        public void Dispose()
        {
            CloseImage();
            _stream = null;
        }

        /// <summary>
        /// Reads until the buffer is full or the stream ends; gives the count read.
        /// </summary>
        internal static int ReadFully(Stream stream, byte[] buffer)
        {
            int done = 0, read;
            while (done < buffer.Length && (read = stream.Read(buffer, done, buffer.Length - done)) > 0)
                done += read;
            return done;
        }

        private Image OpenImage()
        {
            if (_image == null)
            {
                if (_stream == null)
                    throw new InvalidOperationException("Set Stream before reading pages.");
                try
                {
                    _formats = ReadPixelFormats(_stream);
                }
                catch (Exception)
                {
                    // A file this reader cannot follow still loads, with the format GDI+ gives.
                    _formats = null;
                }
                _stream.Position = 0;
                _image = Image.FromStream(_stream, false, false);
            }
            return _image;
        }

        private void CloseImage()
        {
            if (_image != null)
                _image.Dispose();
            _image = null;
        }

        private void Report(ProcessEventHandler progress, int percentDone)
        {
            if (progress != null)
                progress(this, percentDone);
        }
    }

    public class GifDecoder : ImDecoder
    {
    }

    public class JpgDecoder : ImDecoder
    {
    }

    public class PngDecoder : ImDecoder
    {
    }

    public class TifDecoder : ImDecoder
    {
        protected override bool MultiPage
        {
            get { return true; }
        }

        /// <summary>
        /// Follows the chain of image file directories, reading BitsPerSample (258),
        /// PhotometricInterpretation (262) and SamplesPerPixel (277) of each page.
        /// </summary>
        protected override PixelFormat[] ReadPixelFormats(Stream stream)
        {
            List<PixelFormat> formats = new List<PixelFormat>();
            byte[] header = ReadAt(stream, 0, 8);
            bool big = header[0] == 'M';
            long ifd = UInt32(header, 4, big);
            while (ifd != 0 && formats.Count < 65536)
            {
                int count = UInt16(ReadAt(stream, ifd, 2), 0, big);
                byte[] entries = ReadAt(stream, ifd + 2, count * 12 + 4);
                int bits = 1, samples = 1, photometric = 0;
                for (int i = 0; i < count; i++)
                {
                    int o = i * 12, tag = UInt16(entries, o, big);
                    if (tag == 258)
                        bits = UInt32(entries, o + 4, big) <= 2 ? UInt16(entries, o + 8, big) : UInt16(ReadAt(stream, UInt32(entries, o + 8, big), 2), 0, big);
                    else if (tag == 262)
                        photometric = UInt16(entries, o + 8, big);
                    else if (tag == 277)
                        samples = UInt16(entries, o + 8, big);
                }
                formats.Add(ToPixelFormat(bits, samples, photometric));
                ifd = UInt32(entries, count * 12, big);
            }
            return formats.ToArray();
        }

        private static PixelFormat ToPixelFormat(int bits, int samples, int photometric)
        {
            switch (samples * 100 + bits)
            {
                case 101: return PixelFormat.Format1bppIndexed;
                case 104: return PixelFormat.Format4bppIndexed;
                case 108: return photometric == 3 ? PixelFormat.Format8bppIndexed : PixelFormat.Format8bppGrayScale;
                case 116: return PixelFormat.Format16bppGrayScale;
                case 308: return PixelFormat.Format24bppRgb;
                case 316: return PixelFormat.Format48bppRgb;
                case 408: return photometric == 5 ? PixelFormat.Format32bppRgb : PixelFormat.Format32bppArgb;
                case 416: return PixelFormat.Format64bppArgb;
                default: return PixelFormat.Undefined;
            }
        }

        private static byte[] ReadAt(Stream stream, long position, int length)
        {
            byte[] buffer = new byte[length];
            stream.Position = position;
            if (ReadFully(stream, buffer) < length)
                throw new EndOfStreamException();
            return buffer;
        }

        private static int UInt16(byte[] b, int offset, bool bigEndian)
        {
            return bigEndian ? (b[offset] << 8) | b[offset + 1] : b[offset] | (b[offset + 1] << 8);
        }

        private static long UInt32(byte[] b, int offset, bool bigEndian)
        {
            return bigEndian
                ? ((long)UInt16(b, offset, true) << 16) | (long)UInt16(b, offset + 2, true)
                : ((long)UInt16(b, offset + 2, false) << 16) | (long)UInt16(b, offset, false);
        }
    }
}
