/*
 * Prints one large raster image either at full physical size on a custom page or shrunk to a
 * standard sheet, with a thumbnail showing where it falls on the page. Load works out the image
 * size in inches and presets the page size from the colour depth, and the up-down handlers this
 * triggers rebuild the preview. Every size, orientation or fit-to-page change goes through
 * HandleThumbnailDisplay, which shapes the thumb like the page and scales the image onto a white
 * page. On printing, QueryPageSettings sets paper and orientation from the controls, and PrintPage
 * draws the full image or a reduced copy with margins.
 */
using System;
using F_MIT.Services;
using DTI.ImageMan;
using DTI.ImageMan.Commands;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using System.Drawing.Text;
using System.Drawing.Printing;
using DTI.ImageMan.Winforms;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace FMIT
{
    public class PreviewFloodMapDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Margins are in hundredths of an inch, so 15 is 0.15".
        /// </summary>
        public const int MARGIN_VALUE_LEFT = 15;
        public const int MARGIN_VALUE_TOP = 15;
        /// <summary>
        /// Set by the caller. Only GetDefaultPaperSize reads it, to pick the starting custom page
        /// size.
        /// </summary>
        private ColorDepth _colorDepth;
        private ThumbNailViewer thumbNailViewerFloodmap;
        private System.Windows.Forms.GroupBox grpOrientation;
        private System.Windows.Forms.RadioButton rbLandscape;
        private System.Windows.Forms.RadioButton rbPortrait;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnPreview;
        private System.Windows.Forms.GroupBox grpSize;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        private System.Windows.Forms.Label lblImageSize;
        private NumericUpDown udHeight;
        private NumericUpDown udWidth;
        private PrintDialog printDialog1;
        private GroupBox grpReducedSize;
        private RadioButton rbElevenBySeventeen;
        private RadioButton rbEightByEleven;
        /// <summary>
        /// Source image given by the caller. Its pixel size and resolution drive every size in the
        /// dialog, and this form does not dispose it.
        /// </summary>
        private ImImage _image = null;
        private string _panelName = "";
        private CheckBox chkFitToPage;
        /// <summary>
        /// The image thumb placed on a white page of the chosen shape. _thumbLandscape holds the
        /// same picture turned 90°.
        /// </summary>
        private ImImage _thumbPortrait = null;
        private ImImage _thumbLandscape = null;
        private RadioButton rbDSize;
        private RadioButton rbCSize;
        /// <summary>
        /// Custom page size in inches. It stays 0 x 0 until PrefillPrinterSettings runs, and after
        /// that the up-down handlers keep it equal to udWidth and udHeight.
        /// </summary>
        private SizeF _defaultPaperSize = new SizeF(0, 0);
        /// <summary>
        /// Image size in inches, with X as width and Y as height, filled by
        /// CalculateImageDimensions.
        /// </summary>
        private PointF _imageDimensions = new PointF(0, 0);
        private System.ComponentModel.IContainer components = null;


        #region Pinvoke

        private const int MM_LOENGLISH = 4;
        private const int SRCCOPY = 0x00CC0020;
        /// <summary>
        /// With COLORONCOLOR, StretchDIBits drops pixels when it shrinks an image instead of
        /// blending them, so printed colours are all taken from the source.
        /// </summary>
        private const int COLORONCOLOR = 3;

        [DllImport("gdi32.dll")]
        private static extern int SetStretchBltMode(IntPtr hdc, int iStretchMode);

        [DllImport("gdi32.dll")]
        private static extern int SetMapMode(IntPtr hdc, int fnMapMode);

        [DllImport("gdi32.dll")]
        private static extern int StretchDIBits(
            IntPtr hdc,					// handle of device context
            int XDest,					// x-coordinate of upper-left corner of dest. rect.
            int YDest,					// y-coordinate of upper-left corner of dest. rect.
            int nDestWidth,				// width of destination rectangle
            int nDestHeight,			// height of destination rectangle
            int XSrc,					// x-coordinate of lower-left corner of source rect.
            int YSrc,					// y-coordinate of lower-left corner of source rect.
            int nSrcWidth,				// width of source rectangle
            int nSrcHeight,				// height of source rectangle
            IntPtr lpBits,				// address of bitmap bits
            IntPtr lpBitsInfo,			// address of bitmap data
            uint /*UINT*/ iUsage,		// usage
            uint /*DWORD*/ dwRop		// raster operation code
            );
        #endregion

        /// <summary>
        /// The image is only stored here. Sizes and thumbnails are worked out on Load.
        /// </summary>
        public PreviewFloodMapDialog(ImImage image, ColorDepth colorDepth, string panelName)
        {
            this._image = image;
            this._colorDepth = colorDepth;
            this._panelName = panelName;
            InitializeComponent();
            // Mono makes the printer's page from DefaultPageSettings before any QueryPageSettings.
            printDocument1.BeginPrint += (sender, e) => printDocument1_QueryPageSettings(sender, new QueryPageSettingsEventArgs(printDocument1.DefaultPageSettings));
        }

        /// <summary>
        /// Reads the thumb the viewer made of _image, so HandleThumbnailDisplay must load the
        /// viewer first. Any exception is swallowed, and _thumbPortrait then holds either its
        /// earlier value or the unscaled clone, depending on where the failure came.
        /// </summary>
        private void ExtractPortraitAndLandscapeThumbnail()
        {
            try
            {
                // Only the first thumb is used. It is cloned so that scaling and merging leave the
                // viewer's image alone.
                foreach (ThumbNail thumb in thumbNailViewerFloodmap.Thumbs)
                {
                    //Clone it so that in case we modify the image, we have the original in case we need to revert back to it.
                    _thumbPortrait = thumb.Image.Clone();
                    break;
                }
                // The blank page takes its proportions from the selected size. The share computed
                // below uses _defaultPaperSize, which follows the custom up-down values even in
                // fit-to-page mode.
                ImImage blankImage = CreateBlankPageImage();

                // The thumbnail takes the image's share of the page. For example, a 36" wide image
                // on a 72" wide page gets half the blank page width.
                Rectangle imageSize = new Rectangle(0, 0, (int)((_imageDimensions.X / _defaultPaperSize.Width) * blankImage.Width), (int)((_imageDimensions.Y / _defaultPaperSize.Height) * blankImage.Height));

                _thumbPortrait = Utilities.ScaleImage(imageSize, _thumbPortrait);
                _thumbPortrait = Utilities.MergeCommand(_thumbPortrait, blankImage.Clone());
                // The landscape thumb is the merged portrait thumb turned 90°, with white fill.
                _thumbLandscape = RotateImageToLandscape(_thumbPortrait);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Makes a white bitmap the size of the current thumb and wraps it in an ImImage. The
        /// Bitmap and Graphics are disposed here, after the ImImage has been built.
        /// </summary>
        private ImImage CreateBlankPageImage()
        {
            // The blank page matches ThumbSize, which CalculateThumbSizeBasedOnAspectRatio has
            // just set.
            Bitmap i = new Bitmap(thumbNailViewerFloodmap.ThumbSize.Width, thumbNailViewerFloodmap.ThumbSize.Height);
            Graphics g = Graphics.FromImage(i);
            g.Clear(Color.White);
            g.Dispose();
            ImImage img = new ImImage(i);
            i.Dispose();
            return img;
        }

        /// <summary>
        /// Replaces whatever the viewer shows with the given image. A failure is swallowed and the
        /// dialog carries on.
        /// </summary>
        private void SwitchThumbnail(ImImage thumbImage)
        {
            try
            {
                //Show the map image
                thumbNailViewerFloodmap.ClearThumbs();
                ImageCollection ic = new ImageCollection();
                // Loads a copy, keeping the stored thumb separate from the viewer's image.
                ic.Add(thumbImage.Clone());
                thumbNailViewerFloodmap.LoadFromCollection(ic);
            }
            catch (Exception)
            {

            }
        }

        private void txtWidth_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Order matters: DisplayImageSize needs _imageDimensions from PrefillPrinterSettings, and
        /// ShowOrientation(false) comes last to leave the dialog in portrait custom-size mode. Any
        /// exception is swallowed and the form still opens.
        /// </summary>
        private void PreviewFloodMapDialog_Load(object sender, System.EventArgs e)
        {
            try
            {
                // At this point _imageDimensions and _defaultPaperSize are still zero. The
                // thumbnail is rebuilt when PrefillPrinterSettings sets the up-down values and
                // their ValueChanged handlers run.
                HandleThumbnailDisplay();
                PrefillPrinterSettings();
                DisplayImageSize();
                SetReducedSizeCheckBoxLocation();
                ShowOrientation(false);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rebuilds the preview from scratch. The viewer first gets the full image so that its
        /// thumb can be taken, and that thumb is then replaced by the page composite. Every size
        /// and orientation handler comes through here.
        /// </summary>
        private void HandleThumbnailDisplay()
        {
            // ThumbSize must be set before the viewer loads, because both the viewer's thumb and
            // the blank page take their size from it.
            CalculateThumbSizeBasedOnAspectRatio();

            //Generate the thumbnail image.
            ImageCollection ic = new ImageCollection();
            ic.Add(_image);
            thumbNailViewerFloodmap.ClearThumbs();
            thumbNailViewerFloodmap.LoadFromCollection(ic);
            ExtractPortraitAndLandscapeThumbnail();
            // The portrait thumb is always shown here. Orientation changes the thumb shape through
            // GetSelectedPrintSize instead.
            SwitchThumbnail(_thumbPortrait);
        }

        private void CalculateThumbSizeBasedOnAspectRatio()
        {
            //Determine the aspect ratio of the large image. Then create the thumbnail based on the aspect ratio.
            Size sizetoprint = GetSelectedPrintSize();
            float aspectRatio;
            // Tall pages fill the viewer height, and wide ones fill its width. For example, 8.5 x
            // 11 in a viewer 202 high gives a thumb 156 wide.
            if (sizetoprint.Width < sizetoprint.Height)
            {
                aspectRatio = (float)sizetoprint.Width / (float)sizetoprint.Height;
                thumbNailViewerFloodmap.ThumbSize = new Size((int)(this.thumbNailViewerFloodmap.Height * aspectRatio), this.thumbNailViewerFloodmap.Height);
            }
            else
            {
                aspectRatio = (float)sizetoprint.Height / (float)sizetoprint.Width;
                thumbNailViewerFloodmap.ThumbSize = new Size(this.thumbNailViewerFloodmap.Width, (int)(this.thumbNailViewerFloodmap.Width * aspectRatio));
            }
        }

        /// <summary>
        /// The # before .0 drops a leading zero, so 36 shows as 36.0 and 0.5 shows as .5.
        /// </summary>
        private void DisplayImageSize()
        {
            lblImageSize.Text = string.Format("Image Size: {0:#.0}\"  x  {1:#.0}\"", _imageDimensions.X, _imageDimensions.Y);
        }

        private void PrefillPrinterSettings()
        {
            //Get size
            CalculateImageDimensions();

            // Set this before the up-down values. Each ValueChanged handler rebuilds the thumbnail
            // from both dimensions of _defaultPaperSize, so the other dimension must already hold
            // the default.
            _defaultPaperSize = GetDefaultPaperSize();
            // Both defaults differ from the designer values of 8.5 and 11, so each assignment
            // raises ValueChanged. When udWidth changes, udHeight still reads 11, so the first
            // rebuild uses a 36 x 11 or 30 x 11 page until the height is set.
            udWidth.Value = (decimal)_defaultPaperSize.Width;
            udHeight.Value = (decimal)_defaultPaperSize.Height;
        }

        private SizeF GetDefaultPaperSize()
        {
            SizeF size;

            // The default paper size depends on the colour depth passed in. Both defaults sit
            // above the up-down minimums of 8.5 and 11, so setting Value does not throw.
            if (_colorDepth == ColorDepth.Color)
            {
                size = new SizeF(36f, 25.875f);
            }
            else
            {
                size = new SizeF(30, 27f);
            }
            return size;
        }

        /// <summary>
        /// Writes the field in place. PrefillPrinterSettings relies on that and ignores the
        /// returned copy of the struct.
        /// </summary>
        private PointF CalculateImageDimensions()
        {
            // Inches are pixels divided by dots per inch, so 10800 px at 300 dpi gives 36".
            _imageDimensions.X = _image.Width / _image.Resolution.X;
            _imageDimensions.Y = _image.Height / _image.Resolution.Y;
            return _imageDimensions;
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Switching orientation raises CheckedChanged on both radio buttons, so this handler and
        /// the landscape one each rebuild the thumbnail once per switch.
        /// </summary>
        private void rbPortrait_CheckedChanged(object sender, EventArgs e)
        {
            HandleThumbnailDisplay();
        }

        private void rbLandscape_CheckedChanged(object sender, EventArgs e)
        {
            HandleThumbnailDisplay();
        }

        /// <summary>
        /// If the rotation throws, the portrait image itself is returned, so _thumbLandscape then
        /// refers to the same object as _thumbPortrait.
        /// </summary>
        private ImImage RotateImageToLandscape(ImImage portraitImage)
        {
            try
            {
                RotateCommand rc = new RotateCommand(90.0f, Color.White);
                return rc.Process(portraitImage); //Give the portrait image to rotate it to landscape.
            }
            catch (Exception)
            {
                return portraitImage;
            }
        }

        /// <summary>
        /// Turns an image by −90°. Unlike RotateImageToLandscape, it lets exceptions reach the
        /// caller.
        /// </summary>
        private ImImage RotateImageToPortrait(ImImage portraitImage)
        {
            RotateCommand rc = new RotateCommand();
            rc.Angle = -90.0;
            return rc.Process(portraitImage);
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // The designer ties printDialog1 to printDocument1, so the printer chosen in the
            // dialog is the one Print uses.
            if (printDialog1.ShowDialog() == DialogResult.OK)
            {
                printDocument1.Print();
                // The dialog closes only after Print returns. Cancelling the printer dialog leaves
                // it open.
                Close();
            }
        }

        /// <summary>
        /// Splits a source rectangle and a destination rectangle into an n x n grid and gives the
        /// matching cell of each for tile number page, counted left to right and then top to
        /// bottom. n must be nonzero, and page should run from 0 to n·n−1. Integer division drops
        /// remainders, so a width of 1001 split by 2 gives 500-pixel cells and the last column
        /// falls in no cell.
        /// </summary>
        private void GetProcessedImage(int page, int numberOfPagesPerSide, Rectangle destRectPrinting, Rectangle srcRectBitmap, out Rectangle destRectPrintingPartial, out Rectangle srcRectBitmapPartial)
        {
            srcRectBitmapPartial = new Rectangle();
            destRectPrintingPartial = new Rectangle();

            // The tiles form an n x n grid. Column is page % n and row is page / n. For example,
            // with n = 2, page 3 is column 1, row 1.
            srcRectBitmapPartial.X = srcRectBitmap.X + ((srcRectBitmap.Width / numberOfPagesPerSide) * (page % numberOfPagesPerSide));
            srcRectBitmapPartial.Y = srcRectBitmap.Y + ((srcRectBitmap.Height / numberOfPagesPerSide) * (page / numberOfPagesPerSide));
            srcRectBitmapPartial.Width = srcRectBitmap.Width / numberOfPagesPerSide;
            srcRectBitmapPartial.Height = srcRectBitmap.Height / numberOfPagesPerSide;

            destRectPrintingPartial.X = destRectPrinting.X + ((destRectPrinting.Width / numberOfPagesPerSide) * (page % numberOfPagesPerSide));
            destRectPrintingPartial.Y = destRectPrinting.Y + ((destRectPrinting.Height / numberOfPagesPerSide) * (page / numberOfPagesPerSide));
            destRectPrintingPartial.Width = destRectPrinting.Width / numberOfPagesPerSide;
            destRectPrintingPartial.Height = destRectPrinting.Height / numberOfPagesPerSide;
            // The offset is measured from the tile height rather than the top, to suit a y axis
            // that grows upward.
            destRectPrintingPartial.Y = destRectPrintingPartial.Height - destRectPrintingPartial.Y;
        }

        /// <summary>
        /// Draws the whole image. dstRect is in hundredths of an inch because of the mapping mode
        /// the overload below sets.
        /// </summary>
        public void Print(Graphics g, System.Drawing.Rectangle dstRect)
        {
            this.Print(g, dstRect, new Rectangle(0, 0, _image.Width, _image.Height));
        }

        /// <summary>
        /// Copies srcRect of the image's DIB straight onto the device behind g and stretches it to
        /// dstRect.
        /// </summary>
        public void Print(Graphics g, System.Drawing.Rectangle dstRect, Rectangle srcRect)
        {
            // The Graphics cannot be used between GetHdc and ReleaseHdc. The finally block
            // releases the handle even when StretchDIBits throws.
            IntPtr hDC = g.GetHdc();
            IntPtr bi = _image.BitmapInfoHeaderPtr;
            IntPtr bits = _image.BitmapData;

            int retVal = 0;
            try
            {
                uint rop = SRCCOPY;
                SetStretchBltMode(hDC, COLORONCOLOR);
                // MM_LOENGLISH makes one logical unit 0.01 inch with y growing upward. That is why
                // the call below negates the destination Y and height, so the image runs down the
                // page from dstRect.Y.
                SetMapMode(hDC, MM_LOENGLISH);
                // iUsage 0 is DIB_RGB_COLORS, so the header's colour table is read as RGB values.
                retVal = StretchDIBits(hDC, dstRect.X, -dstRect.Y, dstRect.Width, -dstRect.Height,	// Destination Rectangle
                       srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height,							// Source Rectangle
                        bits, bi, 0, rop
                );
                // StretchDIBits gives the number of scan lines copied, 0 when it fails.
                if (retVal == 0)
                {
                    MessageBox.Show(retVal.ToString());
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                g.ReleaseHdc(hDC);
            }
        }

        /// <summary>
        /// Each job prints a single page, since HasMorePages is left false. In fit-to-page mode a
        /// reduced copy is built on every PrintPage call, including each preview render, and
        /// disposed once drawn.
        /// </summary>
        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (chkFitToPage.Checked)
            {
                ReduceImageService ris = new ReduceImageService
                {
                    PrintSize = GetSelectedPrintSize(),
                    FullImage = _image,
                    PanelName = _panelName,
                    BestFit = true
                };
                ImImage reducedImage = ris.CreateReducedSizeNonRegulatoryImage();
                // Sizes are in hundredths of an inch, so at 300 dpi 2610 px gives 8.7", which
                // becomes 870.
                Rectangle dest = new Rectangle(MARGIN_VALUE_LEFT, MARGIN_VALUE_TOP, ((int)(reducedImage.Width / reducedImage.Resolution.X * 100)) + MARGIN_VALUE_LEFT, ((int)(reducedImage.Height / reducedImage.Resolution.Y * 100)) + MARGIN_VALUE_TOP);
                // Rectangle takes width and height, so the margins added to them widen the box as
                // well as offsetting it. The 870 example ends as a box at 15 with a width of 885.
                reducedImage.Print(e.Graphics, dest);
                reducedImage.Dispose();
            }
            else
            {
                // Printer Graphics works in hundredths of an inch by default, so a 36" image
                // becomes 3600.
                Rectangle dest = new Rectangle(0, 0, (int)(_imageDimensions.X * 100), (int)(_imageDimensions.Y * 100));
                // The origin here is the corner of the printable area, because PrintDocument
                // leaves OriginAtMargins false unless it is set.
                _image.Print(e.Graphics, dest);                
            }
        }

        /// <summary>
        /// Runs before each page and, through the BeginPrint hook, once at the start of a job.
        /// Landscape is set outside the try, so it still applies when setting the paper size fails.
        /// </summary>
        private void printDocument1_QueryPageSettings(object sender, System.Drawing.Printing.QueryPageSettingsEventArgs e)
        {
            // PaperSize values below are given portrait-wise. The Landscape flag rotates the page.
            e.PageSettings.Landscape = rbLandscape.Checked;

            try
            {
                if (chkFitToPage.Checked)
                {
                    if (rbEightByEleven.Checked)
                    {
                        // PaperSize takes hundredths of an inch, so 850 x 1100 is 8.5" x 11".
                        e.PageSettings.PaperSize = new System.Drawing.Printing.PaperSize("Letter", 850, 1100);
                    }
                    else if (rbElevenBySeventeen.Checked)
                    {
                        e.PageSettings.PaperSize = new System.Drawing.Printing.PaperSize("Ledger", 1100, 1700);
                    }
                    else if (rbCSize.Checked)
                    {
                        e.PageSettings.PaperSize = new System.Drawing.Printing.PaperSize("Custom", 1700, 2200); //(17 x 22")
                    }
                    else if (rbDSize.Checked)
                    {
                        e.PageSettings.PaperSize = new System.Drawing.Printing.PaperSize("Custom", 2200, 3400); //(22 x 34")
                    }
                    else
                    {
                        //Custom size
                        int width = (int)((decimal)GetSelectedSize().Width * 100M);
                        // When no size radio is checked, GetSelectedSize returns 36 x 25.875,
                        // which gives 3600 x 2587 because the cast to int drops the fraction.
                        int height = (int)((decimal)GetSelectedSize().Height * 100M);
                        e.PageSettings.PaperSize = new System.Drawing.Printing.PaperSize("Custom", width, height);
                    }
                }
                else
                {
                    //Custom size
                    int width = (int)(udWidth.Value * 100M);
                    // The cast from decimal to int truncates, so 25.875 inches becomes 2587 rather
                    // than 2588.
                    int height = (int)(udHeight.Value * 100M);
                    e.PageSettings.PaperSize = new System.Drawing.Printing.PaperSize("Custom", width, height);
                }
            }
            catch (Exception ex)
            {
                // The handler returns after the message, and printing goes on with whatever paper
                // size the page already had.
                MessageBox.Show("Unable to set printer settings.\n" + ex.Message);
            }
        }

        /// <summary>
        /// Showing the preview runs a full print pass through QueryPageSettings and PrintPage, so
        /// fit-to-page mode builds a reduced image for it too.
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            printPreviewDialog1.Document = printDocument1;
            // Mono's preview leaves its own controller on the document, so the next Print would
            // render into a preview again.
            PrintController printController = printDocument1.PrintController;
            printPreviewDialog1.ShowDialog();
            printDocument1.PrintController = printController;
        }

        /// <summary>
        /// Keeps _defaultPaperSize.Width in step with the control, because the thumbnail share
        /// reads it. The height handler does the same for Height.
        /// </summary>
        private void udWidth_ValueChanged(object sender, EventArgs e)
        {
            _defaultPaperSize.Width = (float)udWidth.Value;

            HandleThumbnailDisplay();
        }

        /// <summary>
        /// Setting Value to the value it already holds raises no event, so no rebuild runs in that
        /// case.
        /// </summary>
        private void udHeight_ValueChanged(object sender, EventArgs e)
        {
            _defaultPaperSize.Height = (float)udHeight.Value;

            HandleThumbnailDisplay();
        }

        /// <summary>
        /// Arranges the controls on the form to make room for the reduced size checkbox
        /// </summary>
        private void chkFitToPage_CheckedChanged(object sender, EventArgs e)
        {
            if (chkFitToPage.Checked)
            {
                grpSize.Hide();
                // The reduced-size group takes the place of the hidden custom-size group.
                grpReducedSize.Location = grpSize.Location;
                grpReducedSize.Show();
                ShowOrientation(true);
            }
            else
            {
                grpReducedSize.Hide();
                grpSize.Show();
                ShowOrientation(false);
            }
            // Runs last. ShowOrientation may already have rebuilt the thumbnail through the radio
            // handlers if landscape was selected.
            HandleThumbnailDisplay();
        }

        private void ShowOrientation(bool showIt)
        {
            this.grpOrientation.Visible = showIt;
            this.rbPortrait.Visible = showIt;
            this.rbLandscape.Visible = showIt;
            // Hiding the orientation controls forces portrait, because QueryPageSettings reads
            // rbLandscape whatever is shown.
            if (!showIt)
            {
                rbPortrait.Checked = true;
                rbLandscape.Checked = false;
            }
        }

        /// <summary>
        /// Sets the location of the reduced size checkbox so it will not overlap with the screen buttons
        /// </summary>
        private void SetReducedSizeCheckBoxLocation()
        {
            // The checkbox sits on the row of the Cancel button, aligned with the paper size
            // group.
            chkFitToPage.Location = new Point(grpSize.Location.X, this.btnCancel.Location.Y + 5);
        }

        /// <summary>
        /// Retrieves the print size selected by the user, scaled by the image resolution
        /// </summary>
        /// <returns>Size object with the selected print size</returns>
        private Size GetSelectedPrintSize()
        {

            if (rbLandscape.Checked)
            {
                // In landscape, width and height swap. The result is in image pixels, so 8.5" x
                // 11" at 300 dpi gives 3300 x 2550.
                return new Size((int)(GetSelectedSize().Height * _image.Resolution.X), (int)(GetSelectedSize().Width * _image.Resolution.Y));
            }
            else
                return new Size((int)(GetSelectedSize().Width * _image.Resolution.X), (int)(GetSelectedSize().Height * this._image.Resolution.Y));
        }

        /// <summary>
        /// Calculates the paper size in inches selected by the user using the custom size and the standard size
        /// </summary>
        /// <returns></returns>
        private SizeF GetSelectedSize()
        {
            // Fit-to-page sizes are always given portrait-wise. GetSelectedPrintSize swaps them
            // for landscape.
            if (chkFitToPage.Checked)
            {
                if (rbEightByEleven.Checked)
                {
                    return new SizeF(8.5f, 11f);
                }
                else if (rbElevenBySeventeen.Checked)
                {
                    return new SizeF(11f, 17f);
                }
                else if (rbCSize.Checked)
                {
                    return new SizeF(17.0f, 22.0f);
                }
                else if (rbDSize.Checked)
                {
                    return new SizeF(22.0f, 34.0f);
                }
            }
            else
            {
                // Custom mode reads the up-down controls directly, so once their handlers have run
                // it agrees with _defaultPaperSize.
                return new SizeF((float)udWidth.Value, (float)udHeight.Value);
            }
            // This is reached only when fit-to-page is checked and no size radio is checked.
            return new SizeF(36f, 25.875f);
        }

        /// <summary>
        /// Moving between the two visible size radios raises CheckedChanged on both, so this
        /// handler and the 11 x 17 one each rebuild the thumbnail.
        /// </summary>
        private void rbEightByEleven_CheckedChanged(object sender, EventArgs e)
        {
            HandleThumbnailDisplay();
        }

        private void rbElevenBySeventeen_CheckedChanged(object sender, EventArgs e)
        {
            HandleThumbnailDisplay();
        }

        /// <summary>
        /// InitializeComponent never assigns components, so it stays null and only base.Dispose
        /// does any work.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The up-down ValueChanged handlers are attached only after each starting Value is set,
        /// and the radios are set Checked before their handlers are attached, so building the form
        /// triggers no thumbnail rebuild.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreviewFloodMapDialog));
            this.thumbNailViewerFloodmap = new DTI.ImageMan.Winforms.ThumbNailViewer();
            this.grpOrientation = new System.Windows.Forms.GroupBox();
            this.rbLandscape = new System.Windows.Forms.RadioButton();
            this.rbPortrait = new System.Windows.Forms.RadioButton();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnPreview = new System.Windows.Forms.Button();
            this.grpSize = new System.Windows.Forms.GroupBox();
            this.udHeight = new System.Windows.Forms.NumericUpDown();
            this.udWidth = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.lblImageSize = new System.Windows.Forms.Label();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.grpReducedSize = new System.Windows.Forms.GroupBox();
            this.rbDSize = new System.Windows.Forms.RadioButton();
            this.rbCSize = new System.Windows.Forms.RadioButton();
            this.rbElevenBySeventeen = new System.Windows.Forms.RadioButton();
            this.rbEightByEleven = new System.Windows.Forms.RadioButton();
            this.chkFitToPage = new System.Windows.Forms.CheckBox();
            this.grpOrientation.SuspendLayout();
            this.grpSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udWidth)).BeginInit();
            this.grpReducedSize.SuspendLayout();
            this.SuspendLayout();
            // 
            // thumbNailViewerFloodmap
            // 
            this.thumbNailViewerFloodmap.AllowMultipleSelect = false;
            this.thumbNailViewerFloodmap.Caption = "";
            this.thumbNailViewerFloodmap.CaptionColor = System.Drawing.Color.Black;
            this.thumbNailViewerFloodmap.CaptionFont = new System.Drawing.Font("Arial", 7F);
            this.thumbNailViewerFloodmap.ErrorImage = ((System.Drawing.Bitmap)(resources.GetObject("thumbNailViewerFloodmap.ErrorImage")));
            this.thumbNailViewerFloodmap.FileMask = "*.bmp;*.dib;*.rle;*.gif;*.tif;*.tiff;*.fmf;*.fmp;*.JP2;*.JPC;*.J2K;*.jpg;*.jpeg;*.pcx;*.dcx;*.png;*.tga;*.wmf;*.emf;";
            this.thumbNailViewerFloodmap.LoadOnDemand = true;
            this.thumbNailViewerFloodmap.Location = new System.Drawing.Point(73, 34);
            this.thumbNailViewerFloodmap.Margin = new System.Windows.Forms.Padding(4);
            this.thumbNailViewerFloodmap.Name = "thumbNailViewerFloodmap";
            this.thumbNailViewerFloodmap.ScrollBar = DTI.ImageMan.Winforms.ThumbNailViewer.ScrollBarMode.Vertical;
            this.thumbNailViewerFloodmap.SelectedThumbColor = System.Drawing.Color.Empty;
            this.thumbNailViewerFloodmap.ShowFailedImages = true;
            this.thumbNailViewerFloodmap.Size = new System.Drawing.Size(297, 202);
            this.thumbNailViewerFloodmap.TabIndex = 0;
            this.thumbNailViewerFloodmap.Text = "thumbNailViewer1";
            this.thumbNailViewerFloodmap.ThumbBackColor = System.Drawing.Color.Silver;
            this.thumbNailViewerFloodmap.ThumbSize = new System.Drawing.Size(75, 75);
            this.thumbNailViewerFloodmap.ThumbStyle = DTI.ImageMan.Winforms.ThumbNailViewer.ThumbStyles.Frame;
            // 
            // grpOrientation
            // 
            this.grpOrientation.Controls.Add(this.rbLandscape);
            this.grpOrientation.Controls.Add(this.rbPortrait);
            this.grpOrientation.Location = new System.Drawing.Point(423, 9);
            this.grpOrientation.Margin = new System.Windows.Forms.Padding(4);
            this.grpOrientation.Name = "grpOrientation";
            this.grpOrientation.Padding = new System.Windows.Forms.Padding(4);
            this.grpOrientation.Size = new System.Drawing.Size(176, 95);
            this.grpOrientation.TabIndex = 1;
            this.grpOrientation.TabStop = false;
            this.grpOrientation.Text = "Orientation";
            // 
            // rbLandscape
            // 
            this.rbLandscape.AutoSize = true;
            this.rbLandscape.Location = new System.Drawing.Point(9, 58);
            this.rbLandscape.Margin = new System.Windows.Forms.Padding(4);
            this.rbLandscape.Name = "rbLandscape";
            this.rbLandscape.Size = new System.Drawing.Size(78, 17);
            this.rbLandscape.TabIndex = 1;
            this.rbLandscape.Text = "Landscape";
            this.rbLandscape.UseVisualStyleBackColor = true;
            this.rbLandscape.CheckedChanged += new System.EventHandler(this.rbLandscape_CheckedChanged);
            // 
            // rbPortrait
            // 
            this.rbPortrait.AutoSize = true;
            this.rbPortrait.Checked = true;
            this.rbPortrait.Location = new System.Drawing.Point(9, 28);
            this.rbPortrait.Margin = new System.Windows.Forms.Padding(4);
            this.rbPortrait.Name = "rbPortrait";
            this.rbPortrait.Size = new System.Drawing.Size(58, 17);
            this.rbPortrait.TabIndex = 0;
            this.rbPortrait.TabStop = true;
            this.rbPortrait.Text = "Portrait";
            this.rbPortrait.UseVisualStyleBackColor = true;
            this.rbPortrait.CheckedChanged += new System.EventHandler(this.rbPortrait_CheckedChanged);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(89, 258);
            this.btnPrint.Margin = new System.Windows.Forms.Padding(4);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(100, 28);
            this.btnPrint.TabIndex = 2;
            this.btnPrint.Text = "Print";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(263, 258);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 28);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnPreview
            // 
            this.btnPreview.Location = new System.Drawing.Point(193, 258);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(66, 28);
            this.btnPreview.TabIndex = 8;
            this.btnPreview.Text = "Preview";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // grpSize
            // 
            this.grpSize.Controls.Add(this.udHeight);
            this.grpSize.Controls.Add(this.udWidth);
            this.grpSize.Controls.Add(this.label2);
            this.grpSize.Controls.Add(this.label1);
            this.grpSize.Location = new System.Drawing.Point(423, 117);
            this.grpSize.Margin = new System.Windows.Forms.Padding(4);
            this.grpSize.Name = "grpSize";
            this.grpSize.Padding = new System.Windows.Forms.Padding(4);
            this.grpSize.Size = new System.Drawing.Size(176, 96);
            this.grpSize.TabIndex = 4;
            this.grpSize.TabStop = false;
            this.grpSize.Text = "Paper Size";
            // 
            // udHeight
            // 
            this.udHeight.DecimalPlaces = 2;
            this.udHeight.Location = new System.Drawing.Point(68, 54);
            this.udHeight.Margin = new System.Windows.Forms.Padding(4);
            this.udHeight.Minimum = new decimal(new int[] {
            11,
            0,
            0,
            0});
            this.udHeight.Name = "udHeight";
            this.udHeight.Size = new System.Drawing.Size(79, 20);
            this.udHeight.TabIndex = 5;
            this.udHeight.Value = new decimal(new int[] {
            11,
            0,
            0,
            0});
            this.udHeight.ValueChanged += new System.EventHandler(this.udHeight_ValueChanged);
            // 
            // udWidth
            // 
            this.udWidth.DecimalPlaces = 2;
            this.udWidth.Location = new System.Drawing.Point(68, 22);
            this.udWidth.Margin = new System.Windows.Forms.Padding(4);
            this.udWidth.Minimum = new decimal(new int[] {
            85,
            0,
            0,
            65536});
            this.udWidth.Name = "udWidth";
            this.udWidth.Size = new System.Drawing.Size(79, 20);
            this.udWidth.TabIndex = 4;
            this.udWidth.Value = new decimal(new int[] {
            85,
            0,
            0,
            65536});
            this.udWidth.ValueChanged += new System.EventHandler(this.udWidth_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 59);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Height:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 27);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Width:";
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            this.printDocument1.QueryPageSettings += new System.Drawing.Printing.QueryPageSettingsEventHandler(this.printDocument1_QueryPageSettings);
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.Visible = false;
            // 
            // lblImageSize
            // 
            this.lblImageSize.AutoSize = true;
            this.lblImageSize.Location = new System.Drawing.Point(73, 9);
            this.lblImageSize.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblImageSize.Name = "lblImageSize";
            this.lblImageSize.Size = new System.Drawing.Size(62, 13);
            this.lblImageSize.TabIndex = 6;
            this.lblImageSize.Text = "Image Size:";
            // 
            // printDialog1
            // 
            this.printDialog1.Document = this.printDocument1;
            this.printDialog1.UseEXDialog = true;
            // 
            // grpReducedSize
            // 
            this.grpReducedSize.Controls.Add(this.rbDSize);
            this.grpReducedSize.Controls.Add(this.rbCSize);
            this.grpReducedSize.Controls.Add(this.rbElevenBySeventeen);
            this.grpReducedSize.Controls.Add(this.rbEightByEleven);
            this.grpReducedSize.Location = new System.Drawing.Point(419, 250);
            this.grpReducedSize.Margin = new System.Windows.Forms.Padding(4);
            this.grpReducedSize.Name = "grpReducedSize";
            this.grpReducedSize.Padding = new System.Windows.Forms.Padding(4);
            this.grpReducedSize.Size = new System.Drawing.Size(153, 79);
            this.grpReducedSize.TabIndex = 2;
            this.grpReducedSize.TabStop = false;
            this.grpReducedSize.Text = "Paper Size";
            this.grpReducedSize.Visible = false;
            // 
            // rbDSize
            // 
            this.rbDSize.AutoSize = true;
            this.rbDSize.Location = new System.Drawing.Point(11, 108);
            this.rbDSize.Margin = new System.Windows.Forms.Padding(4);
            this.rbDSize.Name = "rbDSize";
            this.rbDSize.Size = new System.Drawing.Size(56, 17);
            this.rbDSize.TabIndex = 3;
            this.rbDSize.Text = "D Size";
            this.rbDSize.UseVisualStyleBackColor = true;
            this.rbDSize.Visible = false;
            // 
            // rbCSize
            // 
            this.rbCSize.AutoSize = true;
            this.rbCSize.Location = new System.Drawing.Point(11, 80);
            this.rbCSize.Margin = new System.Windows.Forms.Padding(4);
            this.rbCSize.Name = "rbCSize";
            this.rbCSize.Size = new System.Drawing.Size(55, 17);
            this.rbCSize.TabIndex = 2;
            this.rbCSize.Text = "C Size";
            this.rbCSize.UseVisualStyleBackColor = true;
            this.rbCSize.Visible = false;
            // 
            // rbElevenBySeventeen
            // 
            this.rbElevenBySeventeen.AutoSize = true;
            this.rbElevenBySeventeen.Location = new System.Drawing.Point(11, 52);
            this.rbElevenBySeventeen.Margin = new System.Windows.Forms.Padding(4);
            this.rbElevenBySeventeen.Name = "rbElevenBySeventeen";
            this.rbElevenBySeventeen.Size = new System.Drawing.Size(60, 17);
            this.rbElevenBySeventeen.TabIndex = 1;
            this.rbElevenBySeventeen.Text = "11 x 17";
            this.rbElevenBySeventeen.UseVisualStyleBackColor = true;
            this.rbElevenBySeventeen.CheckedChanged += new System.EventHandler(this.rbElevenBySeventeen_CheckedChanged);
            // 
            // rbEightByEleven
            // 
            this.rbEightByEleven.AutoSize = true;
            this.rbEightByEleven.Checked = true;
            this.rbEightByEleven.Location = new System.Drawing.Point(11, 22);
            this.rbEightByEleven.Margin = new System.Windows.Forms.Padding(4);
            this.rbEightByEleven.Name = "rbEightByEleven";
            this.rbEightByEleven.Size = new System.Drawing.Size(63, 17);
            this.rbEightByEleven.TabIndex = 0;
            this.rbEightByEleven.TabStop = true;
            this.rbEightByEleven.Text = "8.5 x 11";
            this.rbEightByEleven.UseVisualStyleBackColor = true;
            this.rbEightByEleven.CheckedChanged += new System.EventHandler(this.rbEightByEleven_CheckedChanged);
            // 
            // chkFitToPage
            // 
            this.chkFitToPage.AutoSize = true;
            this.chkFitToPage.Location = new System.Drawing.Point(419, 404);
            this.chkFitToPage.Margin = new System.Windows.Forms.Padding(4);
            this.chkFitToPage.Name = "chkFitToPage";
            this.chkFitToPage.Size = new System.Drawing.Size(156, 17);
            this.chkFitToPage.TabIndex = 7;
            this.chkFitToPage.Text = "Print to Standard Page Size";
            this.chkFitToPage.UseVisualStyleBackColor = true;
            this.chkFitToPage.CheckedChanged += new System.EventHandler(this.chkFitToPage_CheckedChanged);
            // 
            // PreviewFloodMapDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(625, 293);
            this.Controls.Add(this.grpReducedSize);
            this.Controls.Add(this.lblImageSize);
            this.Controls.Add(this.grpSize);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnPreview);
            this.Controls.Add(this.chkFitToPage);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.grpOrientation);
            this.Controls.Add(this.thumbNailViewerFloodmap);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PreviewFloodMapDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Print Entire Flood Map";
            this.Load += new System.EventHandler(this.PreviewFloodMapDialog_Load);
            this.grpOrientation.ResumeLayout(false);
            this.grpOrientation.PerformLayout();
            this.grpSize.ResumeLayout(false);
            this.grpSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udWidth)).EndInit();
            this.grpReducedSize.ResumeLayout(false);
            this.grpReducedSize.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
