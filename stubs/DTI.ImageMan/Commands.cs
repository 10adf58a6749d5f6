// Stand-in for the DTI.ImageMan imaging library, written for FMIT from its callers.
// Image commands: scale, merge, rotate and invert.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using DTI.ImageMan.Core;

namespace DTI.ImageMan.Commands
{
    public enum ScaleOptions
    {
        Centered
    }

    public enum MergeOperations
    {
        Replace
    }

    /// <summary>
    /// Scales to Width x Height, or with BestFit to the largest size of the image's aspect
    /// ratio within it. The result keeps the source's resolution and pixel format.
    /// </summary>
    public class ScaleCommand
    {
        public int Width { get; set; }

        public int Height { get; set; }

        public ScaleOptions ScaleOption { get; set; }

        public bool BestFit { get; set; }

        public ImImage Process(ImImage image)
        {
            if (image.Bitmap == null || Width <= 0 || Height <= 0)
                return image.Clone();
            Size size = new Size(Width, Height);
            if (BestFit)
                size = ImageHelper.Fit(new Size(image.Width, image.Height), new Rectangle(0, 0, Width, Height), false).Size;
            Bitmap result = ImageHelper.CreateDrawable(size.Width, size.Height, Color.Transparent, image.Resolution.X, image.Resolution.Y);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.CompositingMode = CompositingMode.SourceCopy;
                ImageHelper.DrawScaled(g, image.Bitmap, new Rectangle(Point.Empty, size), new Rectangle(0, 0, image.Width, image.Height), true);
            }
            if (ImageHelper.IsOpaque(image.Bitmap))
                ImageHelper.MakeOpaque(result);
            return new ImImage(result, image.PixelFormat, image.Resolution);
        }
    }

    /// <summary>
    /// Puts OverlayImage's pixels in place of the processed image's at xOffset, yOffset,
    /// clipped to the processed image, in a new image.
    /// </summary>
    public class MergeCommand
    {
        public MergeOperations MergeOperation { get; set; }

        public ImImage OverlayImage { get; set; }

        public int xOffset { get; set; }

        public int yOffset { get; set; }

        public ImImage Process(ImImage image)
        {
            ImImage result = image.Clone();
            if (OverlayImage != null && OverlayImage.Bitmap != null && result.Bitmap != null)
                ImageHelper.CopyPixels(OverlayImage.Bitmap, result.Bitmap, xOffset, yOffset);
            return result;
        }
    }

    /// <summary>
    /// Turns the image by Angle degrees, clockwise for positive angles, on a canvas grown to
    /// hold it; the uncovered corners take the fill colour.
    /// </summary>
    public class RotateCommand
    {
        private readonly Color _fill;

        public RotateCommand()
            : this(0f, Color.White)
        {
        }

        public RotateCommand(float angle, Color fill)
        {
            Angle = angle;
            _fill = fill;
        }

        public double Angle { get; set; }

        public ImImage Process(ImImage image)
        {
            double angle = ((Angle % 360) + 360) % 360;
            ImImage result = image.Clone();
            if (result.Bitmap == null || angle == 0)
                return result;
            if (angle == 90 || angle == 180 || angle == 270)
            {
                result.Bitmap.RotateFlip(angle == 90 ? RotateFlipType.Rotate90FlipNone : angle == 180 ? RotateFlipType.Rotate180FlipNone : RotateFlipType.Rotate270FlipNone);
                if (angle != 180)
                    result.Resolution = new Resolution(image.Resolution.Y, image.Resolution.X);
                return result;
            }
            result.Dispose();
            double radians = angle * Math.PI / 180;
            double cos = Math.Abs(Math.Cos(radians)), sin = Math.Abs(Math.Sin(radians));
            int w = (int)Math.Ceiling(image.Width * cos + image.Height * sin - 0.001);
            int h = (int)Math.Ceiling(image.Width * sin + image.Height * cos - 0.001);
            Bitmap turned = ImageHelper.CreateDrawable(w, h, _fill, image.Resolution.X, image.Resolution.Y);
            using (Graphics g = Graphics.FromImage(turned))
            {
                g.TranslateTransform(w / 2f, h / 2f);
                g.RotateTransform((float)angle);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(image.Bitmap, new RectangleF(-image.Width / 2f, -image.Height / 2f, image.Width, image.Height));
            }
            return new ImImage(turned, image.PixelFormat, image.Resolution);
        }
    }

    /// <summary>
    /// Inverts the colours of the image itself (alpha is kept) and returns it.
    /// </summary>
    public class InvertColorsCommand
    {
        public ImImage Process(ImImage image)
        {
            if (image.Bitmap == null)
                return image;
            ImageHelper.ForEachRow(image.Bitmap, row =>
            {
                for (int i = 0; i < row.Length; i += 4)
                {
                    row[i] = (byte)~row[i];
                    row[i + 1] = (byte)~row[i + 1];
                    row[i + 2] = (byte)~row[i + 2];
                }
                return true;
            });
            image.PixelsChanged();
            return image;
        }
    }
}
