/*
 * Lets the user pick an orientation and a paper size for one flood map image, shows a thumbnail
 * shaped like the chosen page, and prints or previews it through printDocument1. On load the
 * image's size in inches is worked out from its pixels and resolution, and the thumbnail is built.
 * Every change of an orientation or paper size button rebuilds the thumbnail from the same checked
 * buttons. Printing reads those buttons twice: QueryPageSettings sets paper size and orientation,
 * and PrintPage asks ReduceImageService for an image sized in pixels to the selected page and
 * draws it with a margin.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DTI.ImageMan;
using DTI.ImageMan.Commands;
using DTI.ImageMan.Winforms;
using F_MIT;
using F_MIT.Services;

namespace FMIT
{
	/// <summary>
	/// Summary description for PreviewFloodMapSelectionDialog.
	/// </summary>
	public class PreviewFloodMapSelectionDialog : Form
	{
		/// <summary>
		/// MM_LOENGLISH makes one logical unit 0.01 inch with y growing upward, so the margins
		/// below are in hundredths of an inch (15 is 0.15 in), matching the destination rectangles
		/// built in PrintPage.
		/// </summary>
		const int MM_LOENGLISH = 4;
		const int SRCCOPY = 0x00CC0020;
		const int COLORONCOLOR = 3;
		const int MARGIN_VALUE_LEFT = 15;
		const int MARGIN_VALUE_TOP = 15;
		private ColorDepth _colorDepth;
		private DTI.ImageMan.Winforms.ThumbNailViewer thumbNailViewerFloodmap;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rbLandscape;
		private System.Windows.Forms.RadioButton rbPortrait;
		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.Button btnCancel;
		private ImImage _image = null;
		private string _panelName = "";
		private System.Windows.Forms.GroupBox grpSize;
		private System.Drawing.Printing.PrintDocument printDocument1;
		/// <summary>
		/// Both thumbnails are rebuilt by ExtractPortraitAndLandscapeThumbnail: the portrait one is
		/// scaled to the viewer's ThumbSize, and the landscape one is that image turned 90 degrees.
		/// </summary>
		private ImImage _thumbPortrait = null;
		private ImImage _thumbLandscape = null;
		private System.Drawing.SizeF _defaultPaperSize = new SizeF(0, 0);
		/// <summary>
		/// Image width and height in inches (pixels divided by dots per inch), kept as X and Y of a
		/// PointF.
		/// </summary>
		private System.Drawing.PointF _imageDimensions = new System.Drawing.PointF(0, 0);
		private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
		private System.Windows.Forms.Label lblImageSize;
		private System.Windows.Forms.PrintDialog printDialog1;
		private System.Windows.Forms.Button btnPreview;
		private System.Windows.Forms.RadioButton rbElevenBySeventeen;
		private System.Windows.Forms.RadioButton rbEightByEleven;
		private System.Windows.Forms.RadioButton rbDSize;
		private System.Windows.Forms.RadioButton rbCSize;

		public PreviewFloodMapSelectionDialog(ImImage image, ColorDepth colorDepth, string panelName)
		{
			_image = image;
			_colorDepth = colorDepth;
			_panelName = panelName;
			InitializeComponent();
			// Mono makes the printer's page from DefaultPageSettings before any QueryPageSettings.
			printDocument1.BeginPrint += (sender, e) => printDocument1_QueryPageSettings(sender, new QueryPageSettingsEventArgs(printDocument1.DefaultPageSettings));
		}

		/// <summary>
		/// Uses only the first thumbnail the viewer holds. The blank page image serves just to turn
		/// the current ThumbSize into a rectangle for scaling.
		/// </summary>
		private void ExtractPortraitAndLandscapeThumbnail()
		{
			//The thumbnail image is unique per page
			//get thumnail image
			foreach (DTI.ImageMan.Winforms.ThumbNail thumb in thumbNailViewerFloodmap.Thumbs)
			{
				_thumbPortrait = thumb.Image.Clone();
				break;
			}

			ImImage blankImage = CreateBlankPageImage();

			Rectangle originalRect = new Rectangle(0, 0, blankImage.Width, blankImage.Height);
			blankImage.Dispose();

			// ThumbSize can truncate to zero in CalculateThumbSizeBasedOnAspectRatio, and then
			// empty images stand in for both thumbnails instead of scaling to nothing.
			if (originalRect.Width == 0 || originalRect.Height == 0)
			{
				_thumbPortrait = new ImImage();
				_thumbLandscape = new ImImage();
				return;
			}

			_thumbPortrait = Utilities.ScaleImage(originalRect, _thumbPortrait, false);

			_thumbLandscape = RotateImageToLandscape(_thumbPortrait);
		}

		/// <summary>
		/// Builds a white bitmap at the viewer's ThumbSize and wraps it in an ImImage; the Graphics
		/// and Bitmap are disposed once the wrapper is made.
		/// </summary>
		private ImImage CreateBlankPageImage()
		{
			//create default image for page
			Bitmap empty = new Bitmap(thumbNailViewerFloodmap.ThumbSize.Width, thumbNailViewerFloodmap.ThumbSize.Height);
			Graphics g = Graphics.FromImage(empty);
			g.Clear(Color.White);
			g.Dispose();

			ImImage image = new ImImage(empty);
			empty.Dispose();

			return image;
		}

		/// <summary>
		/// Loads a clone, so clearing the viewer later leaves the stored thumbnail fields
		/// untouched.
		/// </summary>
		private void SwitchThumbnail(ImImage thumbImage)
		{
			thumbNailViewerFloodmap.ClearThumbs();
			ImageCollection images = new ImageCollection();
			images.Add(thumbImage.Clone());
			thumbNailViewerFloodmap.LoadFromCollection(images);
		}

		private void txtWidth_TextChanged(object sender, System.EventArgs e)
		{

		}

		#region HandleControlEvents

		/// <summary>
		/// Without an image the dialog reports it and closes. Any other exception is shown in a
		/// message box and the dialog stays open.
		/// </summary>
		private void PreviewFloodMapSelectionDialog_Load(object sender, System.EventArgs e)
		{
			try
			{
				if (_image == null)
				{
					MessageBox.Show("Problem Loading Image");
					Close();
					return;
				}

				// Must run before DisplayImageSize, which formats the _imageDimensions this fills
				// in.
				PrefillPrinterSettings();

				HandleThumbnailDisplay();

				DisplayImageSize();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}

		}

		/// <summary>
		/// ThumbSize has to be set before the full image is loaded, because the viewer builds its
		/// thumbnail at that size and ExtractPortraitAndLandscapeThumbnail reads it back. The full
		/// image's thumbnail is then replaced by the scaled one.
		/// </summary>
		private void HandleThumbnailDisplay()
		{
			CalculateThumbSizeBasedOnAspectRatio();

			ImageCollection images = new ImageCollection();
			images.Add(_image);
			thumbNailViewerFloodmap.ClearThumbs();
			thumbNailViewerFloodmap.LoadFromCollection(images);

			ExtractPortraitAndLandscapeThumbnail();
			SwitchThumbnail(_thumbPortrait);
		}

		/// <summary>
		/// Fits the page shape into the viewer. Example: portrait 8.5 x 11 at 200 dpi is 1700 x
		/// 2200, ratio 0.7727, and a viewer height of 237 gives 183 x 237. In landscape (2200 x
		/// 1700) a viewer width of 297 gives 297 x 229. Equal sides take the else branch.
		/// </summary>
		private void CalculateThumbSizeBasedOnAspectRatio()
		{
			Size printSize = GetSelectedPrintSize();

			float aspectRatio;

			if (printSize.Width < printSize.Height)
			{
				aspectRatio = (float)printSize.Width / (float)printSize.Height;
				thumbNailViewerFloodmap.ThumbSize = new Size((int)(thumbNailViewerFloodmap.Height * aspectRatio), thumbNailViewerFloodmap.Height);
			}
			else
			{
				aspectRatio = (float)printSize.Height / (float)printSize.Width;
				thumbNailViewerFloodmap.ThumbSize = new Size(thumbNailViewerFloodmap.Width, (int)(thumbNailViewerFloodmap.Width * aspectRatio));
			}
		}

		private void DisplayImageSize()
		{
			// "#.0" drops a leading zero, so 0.5 in shows as ".5" while 8.5 shows as "8.5".
			lblImageSize.Text = string.Format("Image Size: {0:#.0}\"  x  {1:#.0}\"", _imageDimensions.X, _imageDimensions.Y);
		}

		private void PrefillPrinterSettings()
		{
			CalculateImageDimensions();
			_defaultPaperSize = GetDefaultPaperSize();
		}

		/// <summary>
		/// Returns the portrait width and height in inches. When none of the four buttons is
		/// checked, 36 x 25.875 is returned.
		/// </summary>
		private SizeF GetSelectedSize()
		{
			if (rbEightByEleven.Checked) { return new SizeF(8.5f, 11.0f); }
			else if (rbElevenBySeventeen.Checked) { return new SizeF(11, 17); }
			else if (rbCSize.Checked) { return new SizeF(17, 22); }
			else if (rbDSize.Checked) { return new SizeF(22, 34); }

			//rbFirmPanelSize.Checked
			return new SizeF(36f, 25.875f);
		}

		private SizeF GetDefaultPaperSize()
		{
			return GetSelectedSize();
		}

		/// <summary>
		/// Example: 3400 px across at 200 dpi gives 17 in.
		/// </summary>
		private PointF CalculateImageDimensions()
		{
			_imageDimensions.X = _image.Width / _image.Resolution.X;
			_imageDimensions.Y = _image.Height / _image.Resolution.Y;

			return _imageDimensions;
		}
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		#endregion

		#region PrintImage

		private void rbPortrait_CheckedChanged(object sender, System.EventArgs e)
		{
			HandleThumbnailDisplay();
		}

		private void rbLandscape_CheckedChanged(object sender, System.EventArgs e)
		{
			HandleThumbnailDisplay();
		}

		private ImImage RotateImageToLandscape(ImImage portraitImage)
		{
			RotateCommand command = new DTI.ImageMan.Commands.RotateCommand();
			command.Angle = 90;
			return command.Process(portraitImage);
		}

		private ImImage RotateImageToPortrait(ImImage portraitImage)
		{
			RotateCommand command = new DTI.ImageMan.Commands.RotateCommand();
			command.Angle = -90;
			return command.Process(portraitImage);
		}


		/// <summary>
		/// Prints only after the user confirms the printer dialog; the form closes once Print
		/// returns.
		/// </summary>
		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			if (printDialog1.ShowDialog() == DialogResult.OK)
			{
				this.printDocument1.Print();
				Close();
			}
		}

		/// <summary>
		/// Cuts both rectangles into an n by n grid and picks cell "page" in row-major order:
		/// column = page % n, row = page / n. Example: n = 2, page 3, a 1000 x 800 source gives X
		/// 500, Y 400, size 500 x 400. Integer division drops any leftover pixels, and n = 0
		/// throws.
		/// </summary>
		private void GetProcessedImage(int page, int numberOfPagesPerSide, Rectangle destRectPrinting, Rectangle srcRectBitmap, out Rectangle destRectPrintingPartial, out Rectangle srcRectBitmapPartial)
		{
			srcRectBitmapPartial = new Rectangle();
			destRectPrintingPartial = new Rectangle();

			srcRectBitmapPartial.X = srcRectBitmap.X + srcRectBitmap.Width / numberOfPagesPerSide * (page % numberOfPagesPerSide);
			srcRectBitmapPartial.Y = srcRectBitmap.Y + srcRectBitmap.Height / numberOfPagesPerSide * (page / numberOfPagesPerSide);
			srcRectBitmapPartial.Width = srcRectBitmap.Width / numberOfPagesPerSide;
			srcRectBitmapPartial.Height = srcRectBitmap.Height / numberOfPagesPerSide;

			destRectPrintingPartial.X = destRectPrinting.X + destRectPrinting.Width / numberOfPagesPerSide * (page % numberOfPagesPerSide);
			destRectPrintingPartial.Y = destRectPrinting.Y + destRectPrinting.Height / numberOfPagesPerSide * (page / numberOfPagesPerSide);
			destRectPrintingPartial.Width = destRectPrinting.Width / numberOfPagesPerSide;
			destRectPrintingPartial.Height = destRectPrinting.Height / numberOfPagesPerSide;

			// What's happening here is when you call SetMapMode, it purposely converts the output to the bottom-left corner
			// from the top-left corner. So, any calculations you do assuming the top left corner gives you inverted values.
			// By modifying y, and height, we are first assuming a bottom-left corner, then converting back to the
			// upperleft corner.
			destRectPrintingPartial.Y = destRectPrintingPartial.Height - destRectPrintingPartial.Y;
		}

		/// <summary>
		/// Uses the whole image as the source rectangle.
		/// </summary>
		public void Print(Graphics g, Rectangle dstRect)
		{
			Print(g, dstRect, new Rectangle(0, 0, _image.Width, _image.Height));
		}

		/// <summary>
		/// With MM_LOENGLISH in effect, dstRect is in hundredths of an inch. Y and height are
		/// negated so values measured downward from the top fit the upward y axis. The HDC is
		/// released in finally, because the Graphics can't be used again while it is held.
		/// </summary>
		public void Print(Graphics g, Rectangle dstRect, Rectangle srcRect)
		{
			//obtain image info and pointers
			IntPtr hdc = g.GetHdc();
			IntPtr bitmapInfo = _image.BitmapInfoHeaderPtr;
			IntPtr bits = _image.BitmapData;

			int result = 0;

			try
			{
				uint rop = SRCCOPY;
				SetStretchBltMode(hdc, COLORONCOLOR);
				SetMapMode(hdc, MM_LOENGLISH);

				// A usage of 0 means DIB_RGB_COLORS: the colour table holds RGB values.
				result = StretchDIBits(hdc, dstRect.X, -dstRect.Y, dstRect.Width, -dstRect.Height,
									   srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, bits,
									   bitmapInfo, 0, rop);
				// StretchDIBits gives the number of scan lines copied, 0 when it fails.
				if (result == 0)
				{
					MessageBox.Show(result.ToString());
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				g.ReleaseHdc(hdc);
			}
		}

		/// <summary>
		/// Page size in image pixels at the image's resolution; landscape swaps width and height.
		/// Example: 11 x 17 landscape at 300 dpi gives 5100 x 3300, with casts truncating
		/// fractions.
		/// </summary>
		private Size GetSelectedPrintSize()
		{
			if (rbLandscape.Checked)
			{
				return new Size((int)(GetSelectedSize().Height * _image.Resolution.X), (int)(GetSelectedSize().Width * _image.Resolution.Y));
			}

			//rbPortrait.Checked
			return new Size((int)(GetSelectedSize().Width * _image.Resolution.X), (int)(GetSelectedSize().Height * _image.Resolution.Y));
		}

		/// <summary>
		/// Win32 GDI calls used only by Print(Graphics, Rectangle, Rectangle).
		/// </summary>
		[DllImport("gdi32.dll")]
		static extern int SetStretchBltMode(IntPtr hdc, int iStretchMode);

		[DllImport("gdi32.dll")]
		static extern int SetMapMode(IntPtr hdc, int fnMapMode);

		[DllImport("gdi32.dll")]
		static extern int StretchDIBits(IntPtr hdc, int XDest, int YDest, int nDestWidth, int nDestHeight, int XSrc, int YSrc, int nSrcWidth, int nSrcHeight, IntPtr lpBits, IntPtr lpBitsInfo, uint iUsage, uint dwRop);

		/// <summary>
		/// Builds one page per print job, since HasMorePages is never set. The reduced image is
		/// disposed after drawing, so each page makes a fresh one.
		/// </summary>
		private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			ReduceImageService service = new ReduceImageService();
			service.PrintSize = GetSelectedPrintSize();
			service.FullImage = _image;
			service.PanelName = _panelName;
			service.BestFit = false;

			ImImage reducedSizedImage = service.CreateReducedSizeNonRegulatoryImage();

			// Sizes are inches times 100, cut to an integer after scaling: 1700 px at 200 dpi
			// gives 8.5 in, 850 units, plus the margin.
			Rectangle destRectPrinting = new Rectangle(MARGIN_VALUE_LEFT, MARGIN_VALUE_TOP, (int)(reducedSizedImage.Width / reducedSizedImage.Resolution.X * 100) + MARGIN_VALUE_LEFT, (int)(reducedSizedImage.Height / reducedSizedImage.Resolution.Y * 100) + MARGIN_VALUE_TOP);
			reducedSizedImage.Print(e.Graphics, destRectPrinting);

			reducedSizedImage.Dispose();
		}

		/// <summary>
		/// PaperSize takes hundredths of an inch and is always given in portrait shape; the
		/// Landscape flag turns it. For the fallback size, 25.875 in becomes 2587.5, which the int
		/// cast makes 2587. If setting fails, a message is shown and printing goes on with whatever
		/// settings were left.
		/// </summary>
		private void printDocument1_QueryPageSettings(object sender, System.Drawing.Printing.QueryPageSettingsEventArgs e)
		{
			e.PageSettings.Landscape = rbLandscape.Checked;
			try
			{
				if (rbEightByEleven.Checked)
				{
					e.PageSettings.PaperSize = new System.Drawing.Printing.PaperSize("Letter", 850, 1100);
				}
				else if (rbElevenBySeventeen.Checked)
				{
					e.PageSettings.PaperSize = new System.Drawing.Printing.PaperSize("Ledger", 1100, 1700);
				}
				else if (rbCSize.Checked)
				{
					e.PageSettings.PaperSize = new System.Drawing.Printing.PaperSize("Custom", 1700, 2200);
				}
				else if (rbDSize.Checked)
				{
					e.PageSettings.PaperSize = new System.Drawing.Printing.PaperSize("Custom", 2200, 3400);
				}
				else
				{
					int width = (int)((decimal)GetSelectedSize().Width * 100.0m);
					int height = (int)((decimal)GetSelectedSize().Height * 100.0m);
					e.PageSettings.PaperSize = new System.Drawing.Printing.PaperSize("Custom", width, height);
				}
			}
			catch (System.Exception ex)
			{
				MessageBox.Show("Unable to set printer settings.\n" + ex.Message);
			}
		}


		#endregion

		private void btnPreview_Click(object sender, EventArgs e)
		{
			// Assigned each time so the preview always renders this dialog's document.
			printPreviewDialog1.Document = printDocument1;
			// Mono's preview leaves its own controller on the document, so the next Print would
			// render into a preview again.
			PrintController printController = printDocument1.PrintController;
			printPreviewDialog1.ShowDialog();
			printDocument1.PrintController = printController;
		}


		/// <summary>
		/// Radio buttons in one group raise CheckedChanged on both the button turned off and the
		/// one turned on, so a single size change runs this twice.
		/// </summary>
		private void HandlePaperSizeChange()
		{
			_defaultPaperSize = GetDefaultPaperSize();
			HandleThumbnailDisplay();
		}
		#region HandlePaperSizeChanges

		private void rbEightByEleven_CheckedChanged(object sender, EventArgs e)
		{
			HandlePaperSizeChange();
		}

		private void rbElevenBySeventeen_CheckedChanged(object sender, EventArgs e)
		{
			HandlePaperSizeChange();
		}

		private void rbFirmPanelSize_CheckedChanged(object sender, EventArgs e)
		{
			HandlePaperSizeChange();
		}

		private void rbCSize_CheckedChanged(object sender, EventArgs e)
		{
			HandlePaperSizeChange();
		}

		private void rbDSize_CheckedChanged(object sender, EventArgs e)
		{
			HandlePaperSizeChange();
		}
		#endregion

		#region WindowsFormCode
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Disposes the components container only on an explicit dispose; base.Dispose then
		/// releases the form and its child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreviewFloodMapSelectionDialog));
			this.thumbNailViewerFloodmap = new DTI.ImageMan.Winforms.ThumbNailViewer();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rbLandscape = new System.Windows.Forms.RadioButton();
			this.rbPortrait = new System.Windows.Forms.RadioButton();
			this.btnPrint = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpSize = new System.Windows.Forms.GroupBox();
			this.rbDSize = new System.Windows.Forms.RadioButton();
			this.rbCSize = new System.Windows.Forms.RadioButton();
			this.rbElevenBySeventeen = new System.Windows.Forms.RadioButton();
			this.rbEightByEleven = new System.Windows.Forms.RadioButton();
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
			this.lblImageSize = new System.Windows.Forms.Label();
			this.printDialog1 = new System.Windows.Forms.PrintDialog();
			this.btnPreview = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.grpSize.SuspendLayout();
			this.SuspendLayout();
			this.thumbNailViewerFloodmap.AllowMultipleSelect = false;
			this.thumbNailViewerFloodmap.Caption = "";
			this.thumbNailViewerFloodmap.CaptionColor = System.Drawing.Color.Black;
			this.thumbNailViewerFloodmap.CaptionFont = new System.Drawing.Font("Arial", 7F);
			this.thumbNailViewerFloodmap.ErrorImage = ((System.Drawing.Bitmap)(resources.GetObject("thumbNailViewerFloodmap.ErrorImage")));
			this.thumbNailViewerFloodmap.FileMask = "*.bmp;*.dib;*.rle;*.gif;*.tif;*.tiff;*.fmf;*.fmp;*.JP2;*.JPC;*.J2K;*.jpg;*.jpeg;*" +
				".pcx;*.dcx;*.png;*.tga;*.wmf;*.emf;";
			this.thumbNailViewerFloodmap.LoadOnDemand = true;
			this.thumbNailViewerFloodmap.Location = new System.Drawing.Point(73, 34);
			this.thumbNailViewerFloodmap.Margin = new System.Windows.Forms.Padding(4);
			this.thumbNailViewerFloodmap.Name = "thumbNailViewerFloodmap";
			this.thumbNailViewerFloodmap.ScrollBar = DTI.ImageMan.Winforms.ThumbNailViewer.ScrollBarMode.Horizontal;
			this.thumbNailViewerFloodmap.SelectedThumbColor = System.Drawing.Color.Empty;
			this.thumbNailViewerFloodmap.ShowFailedImages = true;
			this.thumbNailViewerFloodmap.Size = new System.Drawing.Size(297, 237);
			this.thumbNailViewerFloodmap.TabIndex = 0;
			this.thumbNailViewerFloodmap.Text = "thumbNailViewer1";
			this.thumbNailViewerFloodmap.ThumbBackColor = System.Drawing.Color.Silver;
			this.thumbNailViewerFloodmap.ThumbSize = new System.Drawing.Size(75, 75);
			this.thumbNailViewerFloodmap.ThumbStyle = DTI.ImageMan.Winforms.ThumbNailViewer.ThumbStyles.TruncatedText;
			this.groupBox1.Controls.Add(this.rbLandscape);
			this.groupBox1.Controls.Add(this.rbPortrait);
			this.groupBox1.Location = new System.Drawing.Point(423, 9);
			this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
			this.groupBox1.Size = new System.Drawing.Size(176, 111);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Orientation";
			this.rbLandscape.AutoSize = true;
			this.rbLandscape.Location = new System.Drawing.Point(8, 68);
			this.rbLandscape.Margin = new System.Windows.Forms.Padding(4);
			this.rbLandscape.Name = "rbLandscape";
			this.rbLandscape.Size = new System.Drawing.Size(99, 21);
			this.rbLandscape.TabIndex = 1;
			this.rbLandscape.Text = "Landscape";
			this.rbLandscape.UseVisualStyleBackColor = true;
			this.rbLandscape.CheckedChanged += new System.EventHandler(this.rbLandscape_CheckedChanged);
			this.rbPortrait.AutoSize = true;
			this.rbPortrait.Checked = true;
			this.rbPortrait.Location = new System.Drawing.Point(8, 38);
			this.rbPortrait.Margin = new System.Windows.Forms.Padding(4);
			this.rbPortrait.Name = "rbPortrait";
			this.rbPortrait.Size = new System.Drawing.Size(75, 21);
			this.rbPortrait.TabIndex = 0;
			this.rbPortrait.TabStop = true;
			this.rbPortrait.Text = "Portrait";
			this.rbPortrait.UseVisualStyleBackColor = true;
			this.rbPortrait.CheckedChanged += new System.EventHandler(this.rbPortrait_CheckedChanged);
			this.btnPrint.Location = new System.Drawing.Point(176, 310);
			this.btnPrint.Margin = new System.Windows.Forms.Padding(4);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(100, 28);
			this.btnPrint.TabIndex = 2;
			this.btnPrint.Text = "Print";
			this.btnPrint.UseVisualStyleBackColor = true;
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			this.btnCancel.Location = new System.Drawing.Point(349, 310);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 28);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.grpSize.Controls.Add(this.rbDSize);
			this.grpSize.Controls.Add(this.rbCSize);
			this.grpSize.Controls.Add(this.rbElevenBySeventeen);
			this.grpSize.Controls.Add(this.rbEightByEleven);
			this.grpSize.Location = new System.Drawing.Point(423, 127);
			this.grpSize.Margin = new System.Windows.Forms.Padding(4);
			this.grpSize.Name = "grpSize";
			this.grpSize.Padding = new System.Windows.Forms.Padding(4);
			this.grpSize.Size = new System.Drawing.Size(176, 155);
			this.grpSize.TabIndex = 4;
			this.grpSize.TabStop = false;
			this.grpSize.Text = "Paper Size";
			this.rbDSize.AutoSize = true;
			this.rbDSize.Location = new System.Drawing.Point(8, 127);
			this.rbDSize.Margin = new System.Windows.Forms.Padding(4);
			this.rbDSize.Name = "rbDSize";
			this.rbDSize.Size = new System.Drawing.Size(70, 21);
			this.rbDSize.TabIndex = 5;
			this.rbDSize.Text = "D Size";
			this.rbDSize.UseVisualStyleBackColor = true;
			this.rbDSize.Visible = false;
			this.rbDSize.CheckedChanged += new System.EventHandler(this.rbDSize_CheckedChanged);
			this.rbCSize.AutoSize = true;
			this.rbCSize.Location = new System.Drawing.Point(8, 95);
			this.rbCSize.Margin = new System.Windows.Forms.Padding(4);
			this.rbCSize.Name = "rbCSize";
			this.rbCSize.Size = new System.Drawing.Size(69, 21);
			this.rbCSize.TabIndex = 4;
			this.rbCSize.Text = "C Size";
			this.rbCSize.UseVisualStyleBackColor = true;
			this.rbCSize.Visible = false;
			this.rbCSize.CheckedChanged += new System.EventHandler(this.rbCSize_CheckedChanged);
			this.rbElevenBySeventeen.AutoSize = true;
			this.rbElevenBySeventeen.Location = new System.Drawing.Point(8, 63);
			this.rbElevenBySeventeen.Margin = new System.Windows.Forms.Padding(4);
			this.rbElevenBySeventeen.Name = "rbElevenBySeventeen";
			this.rbElevenBySeventeen.Size = new System.Drawing.Size(75, 21);
			this.rbElevenBySeventeen.TabIndex = 1;
			this.rbElevenBySeventeen.Text = "11 x 17";
			this.rbElevenBySeventeen.UseVisualStyleBackColor = true;
			this.rbElevenBySeventeen.CheckedChanged += new System.EventHandler(this.rbElevenBySeventeen_CheckedChanged);
			this.rbEightByEleven.AutoSize = true;
			this.rbEightByEleven.Checked = true;
			this.rbEightByEleven.Location = new System.Drawing.Point(8, 31);
			this.rbEightByEleven.Margin = new System.Windows.Forms.Padding(4);
			this.rbEightByEleven.Name = "rbEightByEleven";
			this.rbEightByEleven.Size = new System.Drawing.Size(79, 21);
			this.rbEightByEleven.TabIndex = 0;
			this.rbEightByEleven.TabStop = true;
			this.rbEightByEleven.Text = "8.5 x 11";
			this.rbEightByEleven.UseVisualStyleBackColor = true;
			this.rbEightByEleven.CheckedChanged += new System.EventHandler(this.rbEightByEleven_CheckedChanged);
			this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
			this.printDocument1.QueryPageSettings += new System.Drawing.Printing.QueryPageSettingsEventHandler(this.printDocument1_QueryPageSettings);
			this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
			this.printPreviewDialog1.Document = this.printDocument1;
			this.printPreviewDialog1.Enabled = true;
			this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
			this.printPreviewDialog1.Name = "printPreviewDialog1";
			this.printPreviewDialog1.Visible = false;
			this.lblImageSize.AutoSize = true;
			this.lblImageSize.Location = new System.Drawing.Point(73, 9);
			this.lblImageSize.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblImageSize.Name = "lblImageSize";
			this.lblImageSize.Size = new System.Drawing.Size(81, 17);
			this.lblImageSize.TabIndex = 6;
			this.lblImageSize.Text = "Image Size:";
			this.printDialog1.Document = this.printDocument1;
			this.printDialog1.UseEXDialog = true;
			this.btnPreview.Location = new System.Drawing.Point(489, 310);
			this.btnPreview.Margin = new System.Windows.Forms.Padding(4);
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Size = new System.Drawing.Size(100, 28);
			this.btnPreview.TabIndex = 7;
			this.btnPreview.Text = "Preview";
			this.btnPreview.UseVisualStyleBackColor = true;
			this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(627, 353);
			this.Controls.Add(this.btnPreview);
			this.Controls.Add(this.lblImageSize);
			this.Controls.Add(this.grpSize);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnPrint);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.thumbNailViewerFloodmap);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PreviewFloodMapSelectionDialog";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Print Selected Flood Map";
			this.Load += new System.EventHandler(this.PreviewFloodMapSelectionDialog_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.grpSize.ResumeLayout(false);
			this.grpSize.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion WindowsFormCode
	}
}
