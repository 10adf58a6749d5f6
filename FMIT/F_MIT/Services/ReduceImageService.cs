using System.Drawing;
using DTI.ImageMan;
using DTI.ImageMan.Commands;


namespace F_MIT.Services
{
	using FMIT.ImageBlocks;
	using FMIT;
    
    /// <summary>
    /// Builds the printable page: a non-regulatory message strip at the top, the reduced map below
    /// it, and the panel number near the bottom. PrintSize and FullImage must be set first. All
    /// sizes are in pixels.
    /// </summary>
    public class ReduceImageService
    {
        #region Constants
        /// <summary>
        /// Pixel heights and offsets used by the page layout.
        /// </summary>
        private const int RegulatoryMessageHeight = 100;
        private const int PanelNumberHeight = 50;
        private const int PanelNumberOffset = 400;
        private const int MarginPadding = 300;
        #endregion

        #region Fields
        private bool _bestFit;
        private Size _printSize;
        private string _panelName;
        private ImImage _fullImage;
        private ImImage _imgPrintable = null;
        #endregion

        #region Constructor
        public ReduceImageService() { }
        #endregion
        
        #region Properties
        /// <summary>
        /// Gets or sets a value indicating whether the image is scaled
        /// to the largest size that fits into the newSize speciified by 
        /// the client.
        /// </summary>
        public bool BestFit 
        {
            get { return _bestFit; }
            set { _bestFit = value; }
        }

        /// <summary>
        /// Gets or sets the size the image should be reduced
        /// to fit onto the printable area.
        /// </summary>
        public Size PrintSize 
        {
            get { return _printSize; }
            set { _printSize = value; }
        }

        /// <summary>
        /// Gets or sets the Panel name to be placed on the
        /// reduced image.
        /// </summary>
        public string PanelName 
        {
            get { return _panelName; }
            set { _panelName = value; }
        }

        /// <summary>
        /// Gets or sets the full size image that will be
        /// reduced to one fitting the printable size.
        /// </summary>
        public ImImage FullImage 
        {
            get { return _fullImage; }
            set { _fullImage = value; }
        }
        #endregion

        #region Private Members
        private DTI.ImageMan.ImImage CreateFullBlankImage()
        {
            Size printableSize = this.PrintSize;
            // Uses the map's pixel format, so every merged layer shares it.
            ImImage imgPrintable = new ImImage(printableSize.Width, printableSize.Height, FullImage.PixelFormat);
            InvertColorsCommand invert = new InvertColorsCommand();
            // The invert turns the newly allocated image into the white page.
            invert.Process(imgPrintable);
            return imgPrintable;
        }
        #endregion

        #region Public Members
        /// <summary>
        /// Each call disposes the image returned by the previous call, so callers must not keep
        /// using an earlier result.
        /// </summary>
        public ImImage CreateReducedSizeNonRegulatoryImage()
        {
            // Dispose any allocated resources of the previously created 
            // printable image.
            if (null != _imgPrintable)
                _imgPrintable.Dispose();

            // Since merging of regulatory images need to maintain alignment,
            // we start with a blank full size image that is the same size as the 
            // final printable image. Images such as the regulatory message can
            // be applied anywhere on this blank image.
            ImImage imgBlank = CreateFullBlankImage();

            // Create non regulatory message...
            ImImage imgNonRegulatory = CreateNonRegulatoryImage("This print is non-regulatory");

            // Create the panel number text image...
            ImImage imgPanelNumber = CreatePanelNumber(PanelName, FullImage.Resolution);

            // Merge the non-regulatory message with a blank (white page) image.
            _imgPrintable = FMIT.Utilities.MergeCommand(imgNonRegulatory, imgBlank, new Size(0, 0));
            
            // Calculate the dimensions of the printable image.  This resized image will fit onto
            // the available room on the page reserved for the image.
            Size newSize;
            // The map is scaled to PrintSize less 300 pixels in width and 465 in height. For a
            // 2550 x 3300 page, that gives 2250 x 2835.
            ImImage imgToPrint = GetReducedImageStretchedToPage(out newSize);

            // Merge the reduced image below the non-regulatory message.
            _imgPrintable = FMIT.Utilities.MergeCommand(imgToPrint, _imgPrintable, new Size(0, RegulatoryMessageHeight));

            // Merge the panel number near the bottom of the page.
            _imgPrintable = FMIT.Utilities.MergeCommand(imgPanelNumber, _imgPrintable, new Size(RegulatoryMessageHeight, _imgPrintable.Height - 450));

            // The panel number was placed 100 pixels from the left and 450 above the page bottom.
            // The finished page then takes the map's resolution.
            _imgPrintable.Resolution = FullImage.Resolution;

            // Dispose resources
            imgPanelNumber.Dispose();
            imgNonRegulatory.Dispose();
            imgToPrint.Dispose();

            // Return the printable image.
            return _imgPrintable;
        }

        private ImImage GetReducedImageStretchedToPage(out Size scaledImageSize)
        {
            scaledImageSize = new Size(_printSize.Width, _printSize.Height);
            
            // Get an image resized to fit exactly inside the printable area.
            return FMIT.Utilities.ScaleImage(new Rectangle(0, 0, scaledImageSize.Width - MarginPadding, scaledImageSize.Height - 465), this._fullImage, this._bestFit);
        }
        /// <summary>
        /// Scales by aspect ratio. Portrait pages keep width minus 100, landscape pages keep height
        /// minus 550, and square pages keep PrintSize. For a 2000 x 3000 page and a 4000 x 5000
        /// map, width 1900 gives height 2375.
        /// </summary>
        private ImImage GetReducedImage(out Size scaledImageSize)
        {
            scaledImageSize = new Size(PrintSize.Width, PrintSize.Height);

            Size printSize_temp = new Size(PrintSize.Width, PrintSize.Height);
            
            #region Local variables
            int newWidth;
            int newHeight;
            #endregion

            #region Reposition the printSize Height and Width
            if (printSize_temp.Height > printSize_temp.Width)
            {
                newWidth = printSize_temp.Width - RegulatoryMessageHeight;
                scaledImageSize.Width = newWidth;
                scaledImageSize.Height = (int)((float)newWidth * this.FullImage.Height / this.FullImage.Width);
            }
            if (printSize_temp.Width > printSize_temp.Height)
            {
                newHeight = printSize_temp.Height - 550;
                scaledImageSize.Height = newHeight;
                scaledImageSize.Width = (int)((float)newHeight * this.FullImage.Width / this.FullImage.Height);
            }
            #endregion

            // Get an image resized to fit exactly inside the printable area.
            // A further 150 pixels come off the height. Images that already fit are left at their
            // size.
            return FMIT.Utilities.ScaleImageWithBestFit(new Rectangle(0, 0, scaledImageSize.Width,scaledImageSize.Height-150), this.FullImage, false);
        }

        private ImImage CreateNonRegulatoryImage(string message)
        {
            Font textFont = new Font("Arial", 25);
            // The strip spans the full print width and is 100 pixels tall, with the message
            // centred both ways.
            Bitmap bitmapForTextMessage = new Bitmap(this._printSize.Width, RegulatoryMessageHeight);
            
            Graphics g = Graphics.FromImage(bitmapForTextMessage);
            float x = (this._printSize.Width - g.MeasureString(message, textFont).Width) / 2;
            float y = (RegulatoryMessageHeight - g.MeasureString(message, textFont).Height) / 2;
            g.Clear(Color.White);
            g.DrawString(message, textFont, Brushes.Black, new PointF(x, y));
            g.Dispose();

            ImImage im = new ImImage(bitmapForTextMessage);
            // Resolution follows the map, so the strip merges at the same scale.
            im.Resolution.X = this.FullImage.Resolution.X;
            im.Resolution.Y = this.FullImage.Resolution.Y;

            bitmapForTextMessage.Dispose();
            textFont.Dispose();
            return im;
        }

        private ImImage CreatePanelNumber(string panelName, Resolution resolution)
        {
            Font textFont = new Font("Arial", 25);
            // The width is 1.25 inches at the map's resolution, for example 375 pixels at 300 dpi.
            // Longer names are cut off at the right edge.
            Bitmap bitmapForTextMessage = new Bitmap((int)(resolution.X * 1.25), PanelNumberHeight);
            
            Graphics g = Graphics.FromImage(bitmapForTextMessage);
            float x = 10;
            // The text starts 10 pixels from the left and is centred vertically in the 50-pixel
            // strip.
            float y = (PanelNumberHeight - g.MeasureString(panelName, textFont).Height) / 2;
            g.Clear(Color.White);
            g.DrawString(panelName, textFont, Brushes.Black, new PointF(x, y));
            g.Dispose();

            ImImage im = new ImImage(bitmapForTextMessage);
            im.Resolution.X = this.FullImage.Resolution.X;
            im.Resolution.Y = this.FullImage.Resolution.Y;

            bitmapForTextMessage.Dispose();

            textFont.Dispose();
            return im;
        }
        #endregion
    }
}
