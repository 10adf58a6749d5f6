// Stands in for the sharpPDF library: the few members FMIT calls, drawn through PDFsharp.
// Callers measure in PDF points from the bottom-left corner; PDFsharp draws from the top-left.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using sharpPDF.Enumerators;
using sharpPDF.Fonts;

namespace sharpPDF
{
    public class pdfDocument
    {
        private readonly PdfDocument _doc = new PdfDocument();
        private readonly List<pdfPage> _pages = new List<pdfPage>();
        private readonly Dictionary<string, pdfImageReference> _images = new Dictionary<string, pdfImageReference>();

        public pdfDocument(string title, string author)
        {
            MonoFontResolver.Install();
            _doc.Info.Title = title;
            _doc.Info.Author = author;
        }

        /// <summary>Adds a page; height comes before width, both in points.</summary>
        public pdfPage addPage(int height, int width)
        {
            var page = _doc.AddPage();
            page.Width = XUnit.FromPoint(width);
            page.Height = XUnit.FromPoint(height);
            var result = new pdfPage(XGraphics.FromPdfPage(page), height);
            _pages.Add(result);
            return result;
        }

        public void addImageReference(Image image, string name)
        {
            // PDFsharp's netstandard build imports PNG, JPEG and BMP streams; PNG keeps the image lossless.
            var stream = new MemoryStream();
            image.Save(stream, ImageFormat.Png);
            stream.Position = 0;
            _images[name] = new pdfImageReference(XImage.FromStream(stream));
        }

        public pdfImageReference getImageReference(string name)
        {
            return _images[name];
        }

        public pdfAbstractFont getFontReference(predefinedFont font)
        {
            return new pdfAbstractFont(font);
        }

        public void createPDF(string fileName)
        {
            foreach (var page in _pages)
                page.Graphics.Dispose();
            _doc.Save(fileName);
        }
    }

    public class pdfPage
    {
        internal readonly XGraphics Graphics;
        private readonly double _height;

        internal pdfPage(XGraphics graphics, double height)
        {
            Graphics = graphics;
            _height = height;
        }

        /// <summary>Draws the rectangle with corners (x, y) and (x1, y1), filled and then stroked.</summary>
        public void drawRectangle(double x, double y, double x1, double y1, pdfColor strokeColor, pdfColor fillColor, double lineWidth)
        {
            var pen = new XPen(strokeColor.ToXColor(), lineWidth);
            var brush = new XSolidBrush(fillColor.ToXColor());
            Graphics.DrawRectangle(pen, brush, Math.Min(x, x1), _height - Math.Max(y, y1), Math.Abs(x1 - x), Math.Abs(y1 - y));
        }

        /// <summary>Draws the image with its bottom-left corner at (x, y); height comes before width.</summary>
        public void addImage(pdfImageReference image, double x, double y, double height, double width)
        {
            Graphics.DrawImage(image.Image, x, _height - y - height, width, height);
        }

        /// <summary>Writes text with its baseline starting at (x, y).</summary>
        public void addText(string text, double x, double y, pdfAbstractFont font, double fontSize, pdfColor textColor)
        {
            Graphics.DrawString(text, font.ToXFont(fontSize), new XSolidBrush(textColor.ToXColor()), x, _height - y);
        }
    }

    public class pdfImageReference
    {
        internal readonly XImage Image;

        internal pdfImageReference(XImage image)
        {
            Image = image;
        }
    }

    public class pdfColor
    {
        public static readonly pdfColor Black = new pdfColor(0, 0, 0);
        public static readonly pdfColor White = new pdfColor(255, 255, 255);

        private readonly int _r, _g, _b;

        public pdfColor(int red, int green, int blue)
        {
            _r = red;
            _g = green;
            _b = blue;
        }

        internal XColor ToXColor()
        {
            return XColor.FromArgb(_r, _g, _b);
        }
    }

    /// <summary>Serves DejaVu Sans Mono for every face PDFsharp asks for; Linux has no Courier of its own.</summary>
    internal class MonoFontResolver : IFontResolver
    {
        private const string FaceName = "DejaVuSansMono";
        private const string FontFile = "/usr/share/fonts/truetype/dejavu/DejaVuSansMono.ttf";
        private static readonly object Sync = new object();

        internal static void Install()
        {
            lock (Sync)
            {
                if (GlobalFontSettings.FontResolver == null)
                    GlobalFontSettings.FontResolver = new MonoFontResolver();
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            return new FontResolverInfo(FaceName);
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(FontFile);
        }
    }
}

namespace sharpPDF.Enumerators
{
    public enum predefinedFont
    {
        csCourier
    }
}

namespace sharpPDF.Fonts
{
    public class pdfAbstractFont
    {
        internal pdfAbstractFont(predefinedFont font)
        {
        }

        internal XFont ToXFont(double size)
        {
            return new XFont("Courier", size);
        }
    }
}
