/*
 * Shows the three parts of a FIRMette map (map area, north arrow, title block) in ImageMan viewers
 * and outputs them either to a printer or as a one-page PDF. The caller fills the viewers through
 * the three view properties and passes in the layout data: inch sizes for printing, pixel
 * dimensions and resolution for the PDF, the paper size and a page count that picks one of two
 * layouts. Printing goes through a single PrintDocument: QueryPageSettings fixes the paper and
 * landscape mode, then PrintPage draws each viewer into rectangles measured in hundredths of an
 * inch. The PDF path runs OnCreatePDF on a worker thread through a delegate's BeginInvoke.
 * OnCreatePDF leaves any failure in _pdfError, and OnFinishedPDF moves back to the UI thread to
 * report the result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DTI.ImageMan;
using DTI.ImageMan.Commands;
using DTI.ImageMan.Core;
using DTI.ImageMan.Winforms;
using System.Drawing.Imaging;
using FMIT.ImageBlocks;
using sharpPDF;
using sharpPDF.Enumerators;
using sharpPDF.Fonts;
using System.Drawing.Drawing2D;

namespace FMIT
{
    /// <summary>
    /// Modal dialog that holds the preview viewers and the print, preview and PDF buttons.
    /// </summary>
    public class PreviewFirmetteDialog : Form
    {
        /// <summary>
        /// Margins are in printer page units (hundredths of an inch), the same units PrintPage gets
        /// by multiplying the _sizeMap sizes by 100.
        /// </summary>
        private const int MARGIN_VALUE_LEFT = 15;
        private const int MARGIN_VALUE_TOP = 15;
        
        /// <summary>
        /// Full page size in pixels at _vres; OnCreatePDF converts it to points for the PDF page.
        /// </summary>
        private Size _dimensions = new Size(0, 0);
        
        /// <summary>
        /// Sizes keyed "firmettearea" and "northarrow", multiplied by 100 in PrintPage; a map
        /// without either key makes PrintPage throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<string, SizeF> _sizeMap;
        
        /// <summary>
        /// Selects the paper in QueryPageSettings and the 11x17 branch of the PDF layout.
        /// </summary>
        private readonly PaperSize _currentPaperSize = PaperSize.EightAndAHalfByEleven;

        /// <summary>
        /// Pixels per inch of the viewer bitmaps, used to turn pixels into PDF points (72 per
        /// inch); it must be positive.
        /// </summary>
        private float _vres = 400;
        /// <summary>
        /// One page or fewer selects the standard layout in both output paths; more than one
        /// selects the layout with a fixed-size, centred title block.
        /// </summary>
        private int _tiff_pages = 0;
        /// <summary>
        /// The message of the last PDF that could not be made, null when it was made.
        /// </summary>
        private string _pdfError = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnPrintPDF;
        private System.Windows.Forms.Button btnExit;
        /// <summary>
        /// Replaced in InitializePrinting by a document that this dialog wires up itself.
        /// </summary>
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        private DTI.ImageMan.Winforms.Viewer viewerFirmetteArea;
        private DTI.ImageMan.Winforms.Viewer viewerNorthArrow;
        private DTI.ImageMan.Winforms.Viewer viewerTitleBlock;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button btnPrintPreview;

        /// <summary>
        /// OnCreatePDF reads Images[0] from each of the three viewers without a count check, while
        /// PrintPage skips any viewer that is empty.
        /// </summary>
        public Viewer FirmetteView
        {
            get { return viewerFirmetteArea; }
        }
        public Viewer NorthArrowView
        {
            get { return viewerNorthArrow; }
        }
        public Viewer TitleBlockView
        {
            get { return viewerTitleBlock; }
        }
        
        /// <summary>
        /// InitializeComponent must run before InitializePrinting, because it creates the print and
        /// preview dialogs that InitializePrinting gives the document to.
        /// </summary>
        public PreviewFirmetteDialog(PrintDocument printDocument, Dictionary<string, SizeF> sizeMap, Size dimensions, PaperSize currentPaperSize, float vres, int tiff_pages)
        {
            _vres = vres;
            InitializeComponent();
            InitializePrinting(printDocument);
            _sizeMap = sizeMap;
            _dimensions = dimensions;
            _currentPaperSize = currentPaperSize;
            _tiff_pages = tiff_pages;
        }

        /// <summary>
        /// InitalizePrinting: this function handles how the application will print using the some what
        /// poor interface that the .NET platform provides the user.
        /// </summary>
        /// <param name="printDocument"></param>
        private void InitializePrinting(PrintDocument printDocument)
        {
            // A single document shared by the preview dialog and the print dialog, so the printer
            // chosen in the print dialog is the one Print uses.
            printDocument1 = new PrintDocument();

            printPreviewDialog1.Document = printDocument1;
            printDialog1.Document = printDocument1;

            printDocument1.PrintPage += printDocument1_PrintPage;
            printDocument1.QueryPageSettings += printDocument1_QueryPageSettings;
            // Mono makes the printer's page from DefaultPageSettings before any QueryPageSettings.
            printDocument1.BeginPrint += (sender, e) => printDocument1_QueryPageSettings(sender, new QueryPageSettingsEventArgs(printDocument1.DefaultPageSettings));
        }

        /// <summary>
        /// printDocument1_QueryPageSettings:
        ///     This function is how we define the Paper size.  The first attempt we tried
        ///     setting the paper size in the UI.  As it turns out, the UI handles the paper 
        ///     size setting very unpredictably.  This function attempts to always satisfy
        ///     the requested print paper size.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void printDocument1_QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
        {
            // Sizes are in hundredths of an inch, so Legal becomes 850 x 1400, i.e. 8.5 x 14
            // inches; any value not listed falls back to Letter.
            switch (_currentPaperSize)
            {
                case PaperSize.EightAndAHalfByEleven:
                    e.PageSettings.PaperSize = new System.Drawing.Printing.PaperSize("Letter", 850, 1100);
                    break;

                case PaperSize.EightAndAHalfByFourteen:
                    e.PageSettings.PaperSize = new System.Drawing.Printing.PaperSize("Legal", 850, 1400);
                    break;

                case PaperSize.ElevenBySeventeen:
                    e.PageSettings.PaperSize = new System.Drawing.Printing.PaperSize("Ledger", 1100, 1700);
                    break;

                default:
                    e.PageSettings.PaperSize = new System.Drawing.Printing.PaperSize("Letter", 850, 1100);
                    break;
            }

            //Content is always printed in Landsape mode, so lets set that in the querypagesettings method.
            e.PageSettings.Landscape = true;
        }

        /// <summary>
        /// Runs ImageMan's RotateCommand at 90 degrees and returns the image that Process produces.
        /// </summary>
        private ImImage RotateImageToLandscape(ImImage portraitImage)
        {
            RotateCommand rotateCommand = new RotateCommand();
            rotateCommand.Angle = 90;

            return rotateCommand.Process(portraitImage);
        }

        /// <summary>
        /// Asks for a target file and starts the PDF on a worker thread; the dialog stays
        /// responsive while the wait cursor is shown.
        /// </summary>
        private void btnPrintPDF_Click(object sender, EventArgs e)
        {
            saveFileDialog1.FileName = "floodmap.pdf";
            saveFileDialog1.DefaultExt = "pdf";

            DialogResult result = saveFileDialog1.ShowDialog();

            if (result == DialogResult.OK)
            {
                //Invoke OnCreatePDF.
                var filenameToSave = saveFileDialog1.FileName;

                var dlg = new CreatePDFDelegate(OnCreatePDF);

                //Done to provide the resize cursor.  If this is changed to an image processing cursor make sure
                //To set the cursor properly in OnCreatePDF.
                Cursor = Cursors.WaitCursor;

                // The null image and zero sizes fill the delegate's signature, since OnCreatePDF
                // does not read them. The file name passed as state comes back as AsyncState in
                // OnFinishedPDF, which is the completion callback.
                dlg.BeginInvoke(filenameToSave, null, 0, 0, OnFinishedPDF, filenameToSave);
            }
        }

        /// <summary>
        /// Runs as the completion callback of the PDF worker, so it first re-enters itself on the
        /// UI thread before it touches the cursor or shows a message box.
        /// </summary>
        private void OnFinishedPDF(IAsyncResult result)
        {
            //We need to make sure that we are running on the UI thread.
            if (InvokeRequired)
            {
                // Invoke blocks the worker until the UI thread has handled the result.
                Invoke(new ShowMessageDelegate(OnFinishedPDF), result);
                return;
            }

            Cursor = Cursors.Default;
            // A failed PDF is reported here, on the UI thread, and the dialog stays open.
            if (_pdfError != null)
            {
                MessageBox.Show(_pdfError);
                return;
            }
            // Closes the dialog only on success.
            MessageBox.Show(string.Format("PDF File Created in {0}.", result.AsyncState));

            Close();
        }

        /// <summary>
        /// OnCreatePDF:
        ///     this function creates a pdf version of the firmette using the sharPDF library.
        /// </summary>
        /// <param name="filename">The filename for the pdf to be created</param>
        /// <param name="combinedImagesBitmap">A bitmap image to be combined (optional)</param>
        /// <param name="combinedWidth">The width of the combined image</param>
        /// <param name="combinedHeight">The height of the combined image</param>
        private void OnCreatePDF(string filename, Image combinedImagesBitmap, int combinedWidth, int combinedHeight)
        {
            // Every size on the page is pixels times this factor; at the default 400 pixels per
            // inch it is 72/400 = 0.18.
            float pointsPerPixel = 72/_vres; 
            // Cleared first so a failure from an earlier attempt is not reported again.
            _pdfError = null;
            
            try
            {     
                //PDF Instance creator
                pdfDocument doc = new pdfDocument("FIRMette - Desktop", "BRAROTRA");

                //PDF page creator
                pdfPage page = doc.addPage((int)(_dimensions.Height * pointsPerPixel), (int)(_dimensions.Width * pointsPerPixel));  

                //We need the bitmaps to get the width and height.

                //Firmette Bitmap
                var firmetteBitmap = viewerFirmetteArea.Images[0].GetBitmapImage();
                // Example: a bitmap 3000 pixels wide at 400 gives 3000 * 0.18 = 540 points.
                int firmetteWidth = (int)(firmetteBitmap.Width * pointsPerPixel);
                int firmetteHeight = (int)(firmetteBitmap.Height * pointsPerPixel);


                //North Arrow Bitmap
                var northArrowBitmap = viewerNorthArrow.Images[0].GetBitmapImage();
                int northArrowWidth = (int)(northArrowBitmap.Width * pointsPerPixel);
                int northArrowHeight = (int)(northArrowBitmap.Height * pointsPerPixel);


                //Title Block Bitmap
                var titleBlockBitmap = viewerTitleBlock.Images[0].GetBitmapImage();
                int titleBlockWidth = (int)(titleBlockBitmap.Width * pointsPerPixel);
                int titleBlockHeight = (int)(titleBlockBitmap.Height * pointsPerPixel);


                // Top of the north arrow, leaving half an inch for the legal text. _vres * 0.5 *
                // pointsPerPixel is 36 units at any _vres. Example: firmetteHeight 540 and
                // northArrowHeight 90 give 540 - (90 + 36) = 414.
                int northArrowStartPixelY = (int)(firmetteHeight - (northArrowHeight + _vres * 0.5 * pointsPerPixel));
                // Width-to-height ratio of the title block, used to scale it to the space left
                // above the north arrow.
                var tbAspectRatio = (float)titleBlockWidth / titleBlockHeight;


                // A strip as wide as the north arrow and half an inch (36 points) tall. Its sizes,
                // counted in points, are used directly as bitmap pixels.
                var bitmapForLegalText = new Bitmap(northArrowWidth, (int)(_vres * pointsPerPixel * 0.5));
                var graphicsForLegalText = Graphics.FromImage(bitmapForLegalText);

                graphicsForLegalText.SmoothingMode = SmoothingMode.AntiAlias;

                var legal = new LegalBlurb(6);
                // The white fill keeps the strip opaque before the blurb text is drawn over it.
                graphicsForLegalText.FillRectangle(Brushes.White, 0, 0, bitmapForLegalText.Width, bitmapForLegalText.Height);
                legal.Draw(graphicsForLegalText, 0, 0, bitmapForLegalText.Width, bitmapForLegalText.Height);
                
                // Drawing is finished before the bitmap is handed to the PDF document.
                graphicsForLegalText.Dispose();

                //Add images references to the PDF document.
                doc.addImageReference(firmetteBitmap, "FirmetteArea"); // firmette area
                // These names are the keys that getImageReference uses below, so each pair must
                // match exactly.
                doc.addImageReference(northArrowBitmap, "NorthArrow"); // north arrow
                doc.addImageReference(titleBlockBitmap, "TitleBlock"); // title block
                doc.addImageReference(bitmapForLegalText, "LegalBlurb"); // legal blurb

                //We want to make sure the aspect can be preserved.
                var tbScaledWidth = (int)( northArrowStartPixelY * tbAspectRatio );
                
                // tbWHRect holds the title block's own point size. tbScaledRect holds the same
                // block scaled to the space above the north arrow.
                var tbWHRect = new Rectangle(firmetteWidth, northArrowHeight, titleBlockWidth, titleBlockHeight);
                var tbScaledRect = new Rectangle(firmetteWidth, northArrowHeight, tbScaledWidth, northArrowStartPixelY);

                //Make sure the leagal width, is at least the width of the image
                //Or is the entire width of the firmette if the width is smaller
                //The added 15 pixels provide a seperator to make sure the photoshop filters
                //Properly detect the images.
                var legalWidth = tbScaledRect.Width > northArrowWidth ? tbScaledRect.Width : northArrowWidth;

                var frame = 3;
                var pad = 5;
                // Half an inch in points, 36 at any resolution; the side boxes are raised by it to
                // leave room for the legal lines.
                var inchHalf = (int)((.5) * _vres * pointsPerPixel);

                //PDF Code for rendering the new PDF elements.
                page.drawRectangle(frame, frame, firmetteWidth + 7, firmetteHeight + 7, pdfColor.Black, pdfColor.White, 1);
                // Image sizes are passed height first, then width, in every addImage call here,
                // matching the height-before-width order of addPage.
                page.addImage(doc.getImageReference("FirmetteArea"), pad, pad, firmetteHeight - pad, firmetteWidth - pad);

                //Draw title block and north arrow separatley on the left hand side.
                //.5 inches needed to account for the legal.
                //Since we are drawing more mappage onto the images, additional pages need to be
                //Shifted to the right, always with an extra .5 inches.
                if (_currentPaperSize == PaperSize.ElevenBySeventeen)
                {
                    // On 11x17 the side column is only as wide as the north arrow, and the title
                    // block image is drawn at that width.
                    legalWidth = northArrowWidth;

                    if (_tiff_pages <= 1)
                    {
                        page.drawRectangle(firmetteWidth + 7, northArrowStartPixelY - 3 + inchHalf, firmetteWidth + legalWidth + 15, northArrowStartPixelY + northArrowHeight + 8 + inchHalf, pdfColor.Black, pdfColor.White, 1);
                        page.addImage(doc.getImageReference("NorthArrow"), firmetteWidth + 9, northArrowStartPixelY + pad + inchHalf, northArrowHeight, northArrowWidth);

                        page.drawRectangle(firmetteWidth + 7, frame + inchHalf, firmetteWidth + legalWidth + 15, tbScaledRect.Height + inchHalf, pdfColor.Black, pdfColor.White, 1);

                        page.addImage(doc.getImageReference("TitleBlock"), firmetteWidth + 9, 4 + inchHalf, tbScaledRect.Height - pad, northArrowWidth);
                    }
                    
                    if (_tiff_pages > 1)
                    {
                        // Top of the fixed layout's title area: 540 - (90 + 36) = 414 for a
                        // 540-point map and a 90-point arrow.
                        var startTBStyle = firmetteHeight - (northArrowHeight + inchHalf);
                        
                        page.drawRectangle(firmetteWidth + 7, titleBlockHeight - 3 + inchHalf, firmetteWidth + legalWidth + 15, startTBStyle + northArrowHeight + 8 + inchHalf, pdfColor.Black, pdfColor.White, 1);
                        page.addImage(doc.getImageReference("NorthArrow"), firmetteWidth + 9, startTBStyle + pad + inchHalf, northArrowHeight, northArrowWidth);


                        page.drawRectangle(firmetteWidth + 7, frame + inchHalf, firmetteWidth + legalWidth + 15, startTBStyle + inchHalf, pdfColor.Black, pdfColor.White, 1);

                        // Centres the title block in its area: with startTBStyle 414 and a
                        // 200-point block it moves up by (414 - 200) / 2 = 107.
                        page.drawRectangle(firmetteWidth + 7, frame + inchHalf + (startTBStyle - tbWHRect.Height) / 2, firmetteWidth + legalWidth + 15, tbWHRect.Height + inchHalf + (startTBStyle - tbWHRect.Height) / 2 + 6, pdfColor.Black, pdfColor.White, 1);

                        page.addImage(doc.getImageReference("TitleBlock"), firmetteWidth + 9, 4 + inchHalf + (startTBStyle - tbWHRect.Height) / 2, tbWHRect.Height - pad, northArrowWidth);
                    }
                
                } //end 11x17
                else 
                {

                    // Unlike 11x17, this branch keeps the legal width and draws the title block at
                    // its scaled width less the padding.
                    if (_tiff_pages <= 1)
                    {
                        //.5 inches needed to account for the legal.
                        //Draw north arrow on the title block on the right hand side
                        page.drawRectangle(firmetteWidth + 7, northArrowStartPixelY - 3 + inchHalf, firmetteWidth + legalWidth + 15, northArrowStartPixelY + northArrowHeight + 8 + inchHalf, pdfColor.Black, pdfColor.White, 1);
                        page.addImage(doc.getImageReference("NorthArrow"), firmetteWidth + 9, northArrowStartPixelY + pad + inchHalf, northArrowHeight, northArrowWidth);

                        //Draw title block normally.
                        //.5 inches needed to account for the legal.
                        page.drawRectangle(firmetteWidth + 7, frame + inchHalf, firmetteWidth + legalWidth + 15, tbScaledRect.Height + inchHalf, pdfColor.Black, pdfColor.White, 1);
                        page.addImage(doc.getImageReference("TitleBlock"), firmetteWidth + 9, 4 + inchHalf, tbScaledRect.Height - pad, tbScaledRect.Width - pad);
                    }

                    //Reusing the above code for 8.5x14
                    //For some reason title block will layout as expected, but North Arrow won't Ugh!
                    if (_tiff_pages > 1)
                    {
                        // The same area start as in the 11x17 branch; here the north arrow is
                        // placed from titleBlockHeight instead.
                        var startTBStyle = firmetteHeight - (northArrowHeight + inchHalf) ;

                        page.drawRectangle(firmetteWidth + 7, titleBlockHeight - 3 + inchHalf, firmetteWidth + legalWidth + 15, startTBStyle + northArrowHeight + 8 + inchHalf, pdfColor.Black, pdfColor.White, 1);
                        page.addImage(doc.getImageReference("NorthArrow"), firmetteWidth + 9, titleBlockHeight + pad + inchHalf, northArrowHeight, northArrowWidth);

                        page.drawRectangle(firmetteWidth + 7, frame + inchHalf, firmetteWidth + legalWidth + 15, startTBStyle + inchHalf, pdfColor.Black, pdfColor.White, 1);
                        page.addImage(doc.getImageReference("TitleBlock"), firmetteWidth + 9, 4 + inchHalf, tbWHRect.Height - pad, tbWHRect.Width - pad);
                    }

                }              
                //Add legal blury.
                pdfAbstractFont courier = doc.getFontReference(predefinedFont.csCourier);

                // With PDF's bottom-up y axis, the five lines fall from 0.45 inch to 0.05 inch
                // (32, 25, 18, 10 and 3 points) inside the half inch kept below the side boxes.
                page.addText(legal.Lines[0], firmetteWidth + 8, (int)(.45 * _vres * pointsPerPixel), courier, 6, pdfColor.Black);
                page.addText(legal.Lines[1], firmetteWidth + 8, (int)(.35 * _vres * pointsPerPixel), courier, 6, pdfColor.Black);
                page.addText(legal.Lines[2], firmetteWidth + 8, (int)(.25 * _vres * pointsPerPixel), courier, 6, pdfColor.Black);
                page.addText(legal.Lines[3], firmetteWidth + 8, (int)(.15 * _vres * pointsPerPixel), courier, 6, pdfColor.Black);
                page.addText(legal.Lines[4], firmetteWidth + 8, (int)(.05 * _vres * pointsPerPixel), courier, 6, pdfColor.Black);

                //Write PDF to the chosen file.
                doc.createPDF(filename);

                // Released only after createPDF, because the document still refers to the bitmaps
                // until it is written.
                firmetteBitmap.Dispose();
                northArrowBitmap.Dispose();
                titleBlockBitmap.Dispose();
                bitmapForLegalText.Dispose();
            }
            catch (Exception ex)
            {
                // OnCreatePDF runs on a worker thread; OnFinishedPDF shows the message.
                _pdfError = ex.Message;
            }
        }

        private void PreviewFirmetteDialog_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// The dialog closes only when the print dialog is confirmed; cancelling leaves the preview
        /// open.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (printDialog1.ShowDialog() == DialogResult.OK)
            {
                printDocument1.Print();
                Close();
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
           
        }

        
        /// <summary>
        /// printDocument1_PrintPage:
        ///     This was the main print handler function.  This function handles defining where
        ///     on the print documentthat the image contents will be placed.  In addition, this
        ///     function is responsible for taking our abstracted image from the viewer and 
        ///     establishing the drawing size and resoultion for each image/viewer of the 
        ///     individual components.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            // _sizeMap sizes times 100 give hundredths of an inch; a 7.5 x 9 inch map becomes a
            // 750 x 900 rectangle at (15, 15).
            var firmetteRectangle = new Rectangle(MARGIN_VALUE_LEFT, MARGIN_VALUE_TOP, (int)(_sizeMap["firmettearea"].Width * 100), (int)(_sizeMap["firmettearea"].Height * 100));
            // Height left under the north arrow, less half an inch for the legal text: 9 - (1.5 +
            // 0.5) = 7 inches becomes 700.
            var titleBlockHeight = (int)(((_sizeMap["firmettearea"].Height - (_sizeMap["northarrow"].Height + 0.5)) * 100));
            // Placed to the right of the map and under the north arrow, e.g. at (765, 165) for a
            // 7.5-inch map and a 1.5-inch arrow.
            var titleBlockRectangle = new Rectangle((int)(_sizeMap["firmettearea"].Width * 100 + MARGIN_VALUE_LEFT), (int)(_sizeMap["northarrow"].Height * 100 + MARGIN_VALUE_TOP), (int)(_sizeMap["northarrow"].Width * 100), titleBlockHeight);
            // An empty ImImage stands in so the size arithmetic below still runs when the viewer
            // holds no image.
            var northArrowImage = viewerNorthArrow.Images.Count != 0 ? viewerNorthArrow.Images[0] : new ImImage();
            var northArrowRectagle = new Rectangle((int)(_sizeMap["firmettearea"].Width * 100 + MARGIN_VALUE_LEFT), MARGIN_VALUE_TOP, (int)(_sizeMap["northarrow"].Width * 100), (int)(_sizeMap["northarrow"].Height * 100));
            // Sized from the image's own pixels and resolution (600 pixels at 300 dpi gives 200),
            // so the arrow prints at its natural size while its frame uses the _sizeMap size.
            var northArrowResRectagle = new Rectangle((int)(_sizeMap["firmettearea"].Width * 100 + MARGIN_VALUE_LEFT), MARGIN_VALUE_TOP, (int)(northArrowImage.Width / northArrowImage.Resolution.X * 100), (int)(northArrowImage.Height / northArrowImage.Resolution.Y * 100));

            //Firmette
            if (viewerFirmetteArea.Images.Count != 0)
            {
                viewerFirmetteArea.Images[0].Print(e.Graphics, firmetteRectangle);
                e.Graphics.DrawRectangle(Pens.Black, firmetteRectangle);
            }

            if (_tiff_pages <= 1)
            {
                //North Arrow
                if (viewerNorthArrow.Images.Count != 0)
                {
                    viewerNorthArrow.Images[0].Print(e.Graphics, northArrowResRectagle);
                    e.Graphics.DrawRectangle(Pens.Black, northArrowRectagle);
                }

                //Title Block
                if (viewerTitleBlock.Images.Count != 0)
                {
                    // The title block goes through the viewer's Print, which fits it into the
                    // rectangle, not through the image's Print.
                    viewerTitleBlock.Print(e.Graphics, titleBlockRectangle);
                    e.Graphics.DrawRectangle(Pens.Black, titleBlockRectangle);
                }

                // Legend and Text Panel
                var legal = new LegalBlurb();
                // The legal text takes a 50-unit (half-inch) band directly under the title block.
                legal.Draw(e.Graphics, titleBlockRectangle.Left, titleBlockRectangle.Bottom, titleBlockRectangle.Width, 50); 
            }

            //Handle printing for multi-tiff
            if (_tiff_pages > 1)
            {
                // The fixed title block box, 2 x 4.5 inches in page units.
                var titleBlockWidthReverse = 200;
                var titleBlockHeightReverse = 450;
                var flippedCalculatedNorthArrowHeight = (int)(_sizeMap["northarrow"].Height * 100);
                // This rectangle frames the whole area below the north arrow, not the arrow
                // itself.
                var flippedNorthArrowRectagle = new Rectangle((int)(_sizeMap["firmettearea"].Width * 100 + MARGIN_VALUE_LEFT), flippedCalculatedNorthArrowHeight + MARGIN_VALUE_TOP, titleBlockWidthReverse, (int)(((_sizeMap["firmettearea"].Height - (_sizeMap["northarrow"].Height + 0.5f)) * 100)));
                
                //We are going to use a fixed height which is less the height calculated above.

                if (flippedNorthArrowRectagle.Height < titleBlockHeightReverse)
                {
                    flippedCalculatedNorthArrowHeight = flippedCalculatedNorthArrowHeight - (titleBlockHeightReverse - flippedNorthArrowRectagle.Height);
                    flippedNorthArrowRectagle.Height = titleBlockHeightReverse;
                    flippedNorthArrowRectagle.Y = flippedCalculatedNorthArrowHeight + MARGIN_VALUE_TOP;
                }

                // Centres the 450-high box in the area; for a 700-high area it starts (700 - 450)
                // / 2 = 125 below the arrow, plus the margin.
                var actualTitleBlockHeight = ((flippedNorthArrowRectagle.Height - titleBlockHeightReverse) / 2) + flippedCalculatedNorthArrowHeight + MARGIN_VALUE_TOP;                                          
                var actualFlippedTitleBlockRectagle = new Rectangle((int)(_sizeMap["firmettearea"].Width * 100 + MARGIN_VALUE_LEFT), actualTitleBlockHeight, titleBlockWidthReverse, titleBlockHeightReverse);
                var actualFlippedNorthArrowRectagle = new Rectangle((int)(_sizeMap["firmettearea"].Width * 100 + MARGIN_VALUE_LEFT), MARGIN_VALUE_TOP, titleBlockWidthReverse, flippedCalculatedNorthArrowHeight);

                //North Arrow
                if (viewerNorthArrow.Images.Count != 0)
                {
                    // The source rectangle covers the whole image, so the full arrow is scaled
                    // into the box.
                    viewerNorthArrow.Print(e.Graphics, actualFlippedNorthArrowRectagle, new Rectangle(0, 0, viewerNorthArrow.Images[0].Width, viewerNorthArrow.Images[0].Height));
                    e.Graphics.DrawRectangle(Pens.Black, actualFlippedNorthArrowRectagle);
                }

                //Title Block
                if (viewerTitleBlock.Images.Count != 0)
                {
                    viewerTitleBlock.Print(e.Graphics, actualFlippedTitleBlockRectagle);
                    e.Graphics.DrawRectangle(Pens.Black, flippedNorthArrowRectagle);

                    //This will print a border around the image when it is
                    //clearly smaller than the surrounding area.
                    if (actualFlippedTitleBlockRectagle.Height < flippedNorthArrowRectagle.Height - 50)
                        e.Graphics.DrawRectangle(Pens.Black, actualFlippedTitleBlockRectagle);       
                }

                // Legend and Text Panel
                var legal = new LegalBlurb();
                // The legal band is 100 units wider than the title block box.
                legal.Draw(e.Graphics, actualFlippedTitleBlockRectagle.Left, flippedNorthArrowRectagle.Bottom, actualFlippedTitleBlockRectagle.Width + 100, 50);    
            }

        }

        private void btnPrintPreview_Click(object sender, EventArgs e)
        {
            // Mono's preview leaves its own controller on the document, so the next Print would
            // render into a preview again.
            PrintController printController = printDocument1.PrintController;
            // ShowDialog runs the same PrintPage handler to render the preview.
            printPreviewDialog1.ShowDialog();
            printDocument1.PrintController = printController;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the map viewer fills the left split, and the arrow and title block
        /// viewers stack on the right.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreviewFirmetteDialog));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.viewerFirmetteArea = new DTI.ImageMan.Winforms.Viewer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.viewerNorthArrow = new DTI.ImageMan.Winforms.Viewer();
            this.viewerTitleBlock = new DTI.ImageMan.Winforms.Viewer();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnPrintPDF = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.btnPrintPreview = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Location = new System.Drawing.Point(17, 16);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(4);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.viewerFirmetteArea);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(683, 444);
            this.splitContainer1.SplitterDistance = 334;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 1;
            // 
            // viewerFirmetteArea
            // 
            this.viewerFirmetteArea.AdjustVerticalResolution = false;
            this.viewerFirmetteArea.AntialiasDisplay = true;
            this.viewerFirmetteArea.AsyncLoad = false;
            this.viewerFirmetteArea.AutoCenter = true;
            this.viewerFirmetteArea.AutoRefresh = true;
            this.viewerFirmetteArea.AutoScaleMode = DTI.ImageMan.Winforms.ScaleMode.ScaleToFit;
            this.viewerFirmetteArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewerFirmetteArea.LeftButtonBehavior = DTI.ImageMan.Winforms.MouseFunctions.None;
            this.viewerFirmetteArea.Location = new System.Drawing.Point(0, 0);
            this.viewerFirmetteArea.Margin = new System.Windows.Forms.Padding(4);
            this.viewerFirmetteArea.MouseWheelBehavior = DTI.ImageMan.Winforms.MouseWheelBehaviors.Zoom;
            this.viewerFirmetteArea.MouseZoomPercentage = 10;
            this.viewerFirmetteArea.Name = "viewerFirmetteArea";
            this.viewerFirmetteArea.ProcessCallback = null;
            this.viewerFirmetteArea.RightButtonBehavior = DTI.ImageMan.Winforms.MouseFunctions.None;
            this.viewerFirmetteArea.ScaleMouseEventCoordinates = true;
            this.viewerFirmetteArea.ScrollableOrigin = new System.Drawing.Point(0, 0);
            this.viewerFirmetteArea.ScrollableRegion = new System.Drawing.Size(0, 0);
            this.viewerFirmetteArea.ScrollOnMouseWheel = true;
            this.viewerFirmetteArea.Size = new System.Drawing.Size(334, 444);
            this.viewerFirmetteArea.TabIndex = 0;
            this.viewerFirmetteArea.Text = "viewerFirmette";
            this.viewerFirmetteArea.ZoomLevel = 100F;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Margin = new System.Windows.Forms.Padding(4);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.viewerNorthArrow);
            this.splitContainer2.Panel2.Controls.Add(this.viewerTitleBlock);
            this.splitContainer2.Size = new System.Drawing.Size(344, 444);
            this.splitContainer2.SplitterDistance = 119;
            this.splitContainer2.SplitterWidth = 5;
            this.splitContainer2.TabIndex = 0;
            // 
            // viewerNorthArrow
            // 
            this.viewerNorthArrow.AdjustVerticalResolution = false;
            this.viewerNorthArrow.AntialiasDisplay = true;
            this.viewerNorthArrow.AsyncLoad = false;
            this.viewerNorthArrow.AutoCenter = true;
            this.viewerNorthArrow.AutoRefresh = true;
            this.viewerNorthArrow.AutoScaleMode = DTI.ImageMan.Winforms.ScaleMode.ScaleToFit;
            this.viewerNorthArrow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewerNorthArrow.LeftButtonBehavior = DTI.ImageMan.Winforms.MouseFunctions.None;
            this.viewerNorthArrow.Location = new System.Drawing.Point(0, 0);
            this.viewerNorthArrow.Margin = new System.Windows.Forms.Padding(4);
            this.viewerNorthArrow.MouseWheelBehavior = DTI.ImageMan.Winforms.MouseWheelBehaviors.Zoom;
            this.viewerNorthArrow.MouseZoomPercentage = 10;
            this.viewerNorthArrow.Name = "viewerNorthArrow";
            this.viewerNorthArrow.ProcessCallback = null;
            this.viewerNorthArrow.RightButtonBehavior = DTI.ImageMan.Winforms.MouseFunctions.None;
            this.viewerNorthArrow.ScaleMouseEventCoordinates = true;
            this.viewerNorthArrow.ScrollableOrigin = new System.Drawing.Point(0, 0);
            this.viewerNorthArrow.ScrollableRegion = new System.Drawing.Size(0, 0);
            this.viewerNorthArrow.ScrollOnMouseWheel = true;
            this.viewerNorthArrow.Size = new System.Drawing.Size(344, 119);
            this.viewerNorthArrow.TabIndex = 0;
            this.viewerNorthArrow.Text = "viewer1";
            this.viewerNorthArrow.ZoomLevel = 100F;
            // 
            // viewerTitleBlock
            // 
            this.viewerTitleBlock.AdjustVerticalResolution = false;
            this.viewerTitleBlock.AntialiasDisplay = true;
            this.viewerTitleBlock.AsyncLoad = false;
            this.viewerTitleBlock.AutoCenter = true;
            this.viewerTitleBlock.AutoRefresh = true;
            this.viewerTitleBlock.AutoScaleMode = DTI.ImageMan.Winforms.ScaleMode.ScaleToFit;
            this.viewerTitleBlock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewerTitleBlock.LeftButtonBehavior = DTI.ImageMan.Winforms.MouseFunctions.None;
            this.viewerTitleBlock.Location = new System.Drawing.Point(0, 0);
            this.viewerTitleBlock.Margin = new System.Windows.Forms.Padding(4);
            this.viewerTitleBlock.MouseWheelBehavior = DTI.ImageMan.Winforms.MouseWheelBehaviors.Zoom;
            this.viewerTitleBlock.MouseZoomPercentage = 10;
            this.viewerTitleBlock.Name = "viewerTitleBlock";
            this.viewerTitleBlock.ProcessCallback = null;
            this.viewerTitleBlock.RightButtonBehavior = DTI.ImageMan.Winforms.MouseFunctions.None;
            this.viewerTitleBlock.ScaleMouseEventCoordinates = true;
            this.viewerTitleBlock.ScrollableOrigin = new System.Drawing.Point(0, 0);
            this.viewerTitleBlock.ScrollableRegion = new System.Drawing.Size(0, 0);
            this.viewerTitleBlock.ScrollOnMouseWheel = true;
            this.viewerTitleBlock.Size = new System.Drawing.Size(344, 320);
            this.viewerTitleBlock.TabIndex = 0;
            this.viewerTitleBlock.Text = "viewer1";
            this.viewerTitleBlock.ZoomLevel = 100F;
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(217, 466);
            this.btnPrint.Margin = new System.Windows.Forms.Padding(4);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(100, 28);
            this.btnPrint.TabIndex = 2;
            this.btnPrint.Text = "Print";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnPrintPDF
            // 
            this.btnPrintPDF.Location = new System.Drawing.Point(376, 468);
            this.btnPrintPDF.Margin = new System.Windows.Forms.Padding(4);
            this.btnPrintPDF.Name = "btnPrintPDF";
            this.btnPrintPDF.Size = new System.Drawing.Size(131, 28);
            this.btnPrintPDF.TabIndex = 3;
            this.btnPrintPDF.Text = "Print To PDF";
            this.btnPrintPDF.UseVisualStyleBackColor = true;
            this.btnPrintPDF.Click += new System.EventHandler(this.btnPrintPDF_Click);
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Location = new System.Drawing.Point(600, 468);
            this.btnExit.Margin = new System.Windows.Forms.Padding(4);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(100, 28);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "Exit Preview";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.ShowIcon = false;
            this.printPreviewDialog1.Visible = false;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "PDF files|*.pdf||";
            this.saveFileDialog1.Title = "Save File...";
            // 
            // btnPrintPreview
            // 
            this.btnPrintPreview.Location = new System.Drawing.Point(16, 466);
            this.btnPrintPreview.Margin = new System.Windows.Forms.Padding(4);
            this.btnPrintPreview.Name = "btnPrintPreview";
            this.btnPrintPreview.Size = new System.Drawing.Size(124, 28);
            this.btnPrintPreview.TabIndex = 5;
            this.btnPrintPreview.Text = "Print &Preview";
            this.btnPrintPreview.UseVisualStyleBackColor = false;
            this.btnPrintPreview.Click += new System.EventHandler(this.btnPrintPreview_Click);
            // 
            // PreviewFirmetteDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(727, 510);
            this.Controls.Add(this.btnPrintPreview);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnPrintPDF);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PreviewFirmetteDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Preview FIRMette 3.2.6";
            this.Load += new System.EventHandler(this.PreviewFirmetteDialog_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        //Delegates for the Async PDF Method used by OnFinishedPDF and OnCreatePDF.
        public delegate void CreatePDFDelegate(string filename, Image image, int combinedWidth, int combinedHeight);
        /// <summary>
        /// Has the AsyncCallback signature so OnFinishedPDF can pass itself to Invoke.
        /// </summary>
        public delegate void ShowMessageDelegate(IAsyncResult result);
    }
}
