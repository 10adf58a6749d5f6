/*
 * Opens a panel image as a set of pages, shows one page in the viewer and keeps four rectangles in
 * that page's pixel coordinates: the FIRMette area, north arrow, title block and a free print
 * area. toolState is shared by the mouse handlers and Paint: MouseDown picks what the press hits,
 * MouseMove shifts that box from where the drag began, MouseUp settles it back to a selected
 * state, and Paint draws each box thicker when it is selected. The print commands crop the current
 * page with these rectangles and hand the pieces to preview dialogs. Nothing can be selected or
 * printed until OpenPanel has loaded at least one page, and handlers test _image for that.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using DTI.ImageMan;
using DTI.ImageMan.Winforms;
using F_MIT.Views;

namespace FMIT
{
    /// <summary>
    /// The main window: opens a flood map panel, shows one page of it with the three default
    /// selections (FIRMette area, north arrow, title block) and hands them on to the print dialogs.
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// Every page of the open file; replaced only after a load returns at least one page, so a
        /// failed open keeps the previous panel.
        /// </summary>
        private ImageCollection _pages = null;
        /// <summary>
        /// The page on screen; a null value means no panel is open, and all selection rectangles
        /// are in its pixels.
        /// </summary>
        private ImImage _image = null;
        private int _pageIndex = 0;
        private string _panelName = "";
        /// <summary>
        /// Set from the file extension when a panel opens and passed on to selection sizing and the
        /// preview dialogs.
        /// </summary>
        private ColorDepth _colorDepth = ColorDepth.Color;
        /// <summary>
        /// Kept across page changes and opens, so each reset of the selections sizes the FIRMette
        /// area for this paper.
        /// </summary>
        private PaperSize _paperSize = PaperSize.EightAndAHalfByEleven;
        /// <summary>
        /// Drives which box a mouse press moves and which box Paint draws thick; Idle after every
        /// reset.
        /// </summary>
        internal ToolState toolState = ToolState.Idle;
        internal FirmetteArea firmetteArea = null;
        internal TitleBlock titleBlock = null;
        internal ImageBlock northArrow = null;
        /// <summary>
        /// Rectangle.Empty means no print area, and Paint then skips it.
        /// </summary>
        internal Rectangle printArea = Rectangle.Empty;
        /// <summary>
        /// Mouse position and box bounds captured on MouseDown; each move places the box relative
        /// to these rather than adding up small per-event steps.
        /// </summary>
        private Point _dragStart;
        private Rectangle _dragStartBounds;
        /// <summary>
        /// Kept so the tutorial window is reused while it is still open.
        /// </summary>
        private walkthrough _walkthrough = null;

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The folder Panels beside the program, where opened panels and their LOMCs are kept.
        /// </summary>
        public static string GetPanelDirectory()
        {
            string directory = Path.Combine(Application.StartupPath, "Panels");
            // The folder is created on first use so callers can write into it straight away.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            return directory;
        }

        internal ImImage CurrentImage
        {
            get { return _image; }
        }

        /// <summary>
        /// Loads every page of the panel image; map pages start at page 2, so a file with several
        /// pages opens on its second page.
        /// </summary>
        internal void OpenPanel(string fileName)
        {
            // The finally block restores the cursor and clears the progress bar on success, early
            // return or exception alike.
            Cursor = Cursors.WaitCursor;
            try
            {
                // Load progress arrives through Utilities_Progress, which can be called off the UI
                // thread.
                ImageCollection pages = Utilities.LoadPagesWithAttributes(fileName, new ProcessEventHandler(Utilities_Progress));
                if (pages == null || pages.Count == 0)
                {
                    MessageBox.Show(string.Format("Unable to open {0}.", Path.GetFileName(fileName)));
                    return;
                }

                _pages = pages;
                _panelName = Path.GetFileNameWithoutExtension(fileName);
                // The extension is lowercased first, so ".PNG" also counts as color; every other
                // extension is black and white.
                _colorDepth = Path.GetExtension(fileName).ToLower() == ".png" ? ColorDepth.Color : ColorDepth.BlackandWhite;
                Text = "FMIT - " + _panelName;

                // The combo lists "Page 1" to "Page n", so combo index i matches _pages[i].
                cboPage.Items.Clear();
                for (int i = 0; i < pages.Count; i++)
                {
                    cboPage.Items.Add(string.Format("Page {0}", i + 1));
                }
                // A single-page file hides the page picker and its label.
                cboPage.Visible = pages.Count > 1;
                lblPage.Visible = pages.Count > 1;
                ShowPage(pages.Count > 1 ? 1 : 0);

                // The side panel is refreshed with the panel name and its first two characters.
                lomcUserControl1.Update(_panelName, _panelName.Substring(0, 2));
            }
            finally
            {
                SetProgressValue(0);
                Cursor = Cursors.Default;
            }
        }

        private void ShowPage(int page)
        {
            // _pageIndex is set before SelectedIndex changes, so the SelectedIndexChanged event
            // this raises sees the page as current and does not call ShowPage again.
            _pageIndex = page;
            _image = _pages[page];
            if (cboPage.SelectedIndex != page)
            {
                cboPage.SelectedIndex = page;
            }
            // The viewer is given a one-image collection so only this page is shown.
            ImageCollection shown = new ImageCollection();
            shown.Add(_image);
            viewer1.Images = shown;
            // Each page change refits the page to the window, dropping any manual zoom.
            viewer1.AutoScaleMode = ScaleMode.ScaleToFit;
            // Switching pages discards any moved selections and the print area.
            SetDefaultSelections();
        }

        /// <summary>
        /// Places the three selections where they start on the shown page.
        /// </summary>
        private void SetDefaultSelections()
        {
            // Resolution is pixels per inch, used by the selections to turn inch sizes into pixel
            // bounds.
            float hres = _image.Resolution.X;
            float vres = _image.Resolution.Y;

            firmetteArea = new FirmetteArea(hres, vres);
            // The FIRMette area is sized for the paper before its default position on the page is
            // computed.
            firmetteArea.UpdateDimensions(_paperSize);
            firmetteArea.ComputeDefaultBounds(_image.Width, _image.Height, 0, _colorDepth);

            titleBlock = new TitleBlock(0, 0, hres, vres);
            // The title block size depends on color depth rather than paper size.
            titleBlock.UpdateDimensions(_colorDepth);
            titleBlock.ComputeDefaultBounds(_image.Width, _image.Height, 0, _colorDepth);

            // The north arrow keeps its own default size and sits just above the title block.
            northArrow = new ImageBlock(hres, vres);
            Size arrowSize = northArrow.GetPixelDimensions();
            // The arrow's left edge lines up with the title block's and its bottom touches the
            // block's top: block at (5000, 3000) with a 300 x 400 arrow puts the arrow at (5000,
            // 2600).
            northArrow.Bounds = new Rectangle(titleBlock.Bounds.X, titleBlock.Bounds.Y - arrowSize.Height, arrowSize.Width, arrowSize.Height);

            printArea = Rectangle.Empty;
            toolState = ToolState.Idle;
            viewer1.Invalidate();
        }

        private void Utilities_Progress(object sender, int percentDone)
        {
            // Invoke runs the update on the UI thread and waits for it when the call comes from
            // another thread.
            SetProgressValueDelegate setProgress = new SetProgressValueDelegate(SetProgressValue);
            if (InvokeRequired)
            {
                Invoke(setProgress, percentDone);
            }
            else
            {
                setProgress(percentDone);
            }
        }

        private void SetProgressValue(int val)
        {
            // Clamped to 0..100, the bar's default range, so -5 shows 0 and 130 shows 100.
            progressBarLoad.Value = Math.Max(0, Math.Min(100, val));
        }

        private void SetPaperSize(PaperSize paperSize)
        {
            _paperSize = paperSize;
            // Exactly one paper size menu item stays checked.
            size85x11ToolStripMenuItem.Checked = paperSize == PaperSize.EightAndAHalfByEleven;
            size85x14ToolStripMenuItem.Checked = paperSize == PaperSize.EightAndAHalfByFourteen;
            size11x17ToolStripMenuItem.Checked = paperSize == PaperSize.ElevenBySeventeen;
            // Before any panel is open only the field and check marks change; the next reset uses
            // _paperSize.
            if (firmetteArea != null)
            {
                firmetteArea.UpdateDimensions(paperSize);
                // Only the size changes; the box keeps its top-left corner.
                firmetteArea.Bounds.Size = firmetteArea.GetPixelDimensions();
                viewer1.Invalidate();
            }
        }

        /// <summary>
        /// Copies of parts of the shown page, at the page's resolution, cut from one copy of it.
        /// </summary>
        private ImImage[] Crop(params Rectangle[] areas)
        {
            // Results come back in the same order as the areas passed in.
            ImImage[] parts = new ImImage[areas.Length];
            // One bitmap of the page serves every crop and is disposed once all are cut.
            using (Bitmap page = _image.GetBitmapImage())
            {
                for (int i = 0; i < areas.Length; i++)
                {
                    // Each area is clipped to the page first: (-50, 100, 200, 200) becomes (0,
                    // 100, 150, 200).
                    Rectangle area = Rectangle.Intersect(areas[i], new Rectangle(0, 0, page.Width, page.Height));
                    using (Bitmap part = page.Clone(area, page.PixelFormat))
                    {
                        // The page's resolution is copied so each piece keeps its size in inches.
                        part.SetResolution(_image.Resolution.X, _image.Resolution.Y);
                        parts[i] = new ImImage(part);
                    }
                }
            }
            return parts;
        }

        private SizeF InchesOf(Rectangle bounds)
        {
            // Pixels divided by pixels per inch: 600 x 300 px at 300 dpi gives 2 x 1 inches.
            return new SizeF(bounds.Width / _image.Resolution.X, bounds.Height / _image.Resolution.Y);
        }

        /// <summary>
        /// The excerpt's preview: the three selections cropped from the page, laid out on the
        /// chosen paper size in landscape.
        /// </summary>
        internal PreviewFirmetteDialog CreatePreviewFirmetteDialog()
        {
            // The vertical resolution is used for both page axes.
            float vres = _image.Resolution.Y;
            Dictionary<string, SizeF> sizeMap = new Dictionary<string, SizeF>();
            // The FIRMette area reports its own inch size; the arrow and title block are measured
            // from their current bounds.
            sizeMap["firmettearea"] = firmetteArea.Dimensions;
            sizeMap["northarrow"] = InchesOf(northArrow.Bounds);
            sizeMap["titleblock"] = InchesOf(titleBlock.Bounds);

            // Sizes are landscape, long side first: 8.5 x 14 becomes 14 x 8.5.
            SizeF page = new SizeF(11f, 8.5f);
            if (_paperSize == PaperSize.EightAndAHalfByFourteen)
                page = new SizeF(14f, 8.5f);
            else if (_paperSize == PaperSize.ElevenBySeventeen)
                page = new SizeF(17f, 11f);
            // The page in pixels, truncated: 11 x 8.5 inches at 300 dpi gives 3300 x 2550.
            Size dimensions = new Size((int)(page.Width * vres), (int)(page.Height * vres));

            PreviewFirmetteDialog dialog = new PreviewFirmetteDialog(new PrintDocument(), sizeMap, dimensions, _paperSize, vres, _pages.Count);
            // One crop call; parts 0, 1 and 2 follow the argument order.
            ImImage[] parts = Crop(firmetteArea.Bounds, northArrow.Bounds, titleBlock.Bounds);
            dialog.FirmetteView.Images.Add(parts[0]);
            dialog.NorthArrowView.Images.Add(parts[1]);
            dialog.TitleBlockView.Images.Add(parts[2]);
            return dialog;
        }

        internal PreviewFloodMapSelectionDialog CreatePreviewFloodMapSelectionDialog()
        {
            // The user-drawn print area is the only piece cropped here.
            return new PreviewFloodMapSelectionDialog(Crop(printArea)[0], _colorDepth, _panelName);
        }

        #region Control events

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                OpenPanel(openFileDialog1.FileName);
            }
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Nothing to print until a panel is open.
            if (_image == null)
                return;
            using (PreviewFirmetteDialog dialog = CreatePreviewFirmetteDialog())
            {
                dialog.ShowDialog(this);
            }
        }

        private void printEntireToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_image == null)
                return;
            // Only the page on screen is passed, not the whole set of pages.
            using (PreviewFloodMapDialog dialog = new PreviewFloodMapDialog(_image, _colorDepth, _panelName))
            {
                dialog.ShowDialog(this);
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void size85x11ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPaperSize(PaperSize.EightAndAHalfByEleven);
        }

        private void size85x14ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPaperSize(PaperSize.EightAndAHalfByFourteen);
        }

        private void size11x17ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPaperSize(PaperSize.ElevenBySeventeen);
        }

        private void findPanelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (FindPanelDialog dialog = new FindPanelDialog())
            {
                dialog.ShowDialog(this);
            }
        }

        private void tutorialToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A closed tutorial window is disposed, so a fresh one is made; an open one is just
            // brought forward.
            if (_walkthrough == null || _walkthrough.IsDisposed)
            {
                _walkthrough = new walkthrough();
            }
            _walkthrough.Show();
            _walkthrough.BringToFront();
        }

        private void zoomInToolStripButton_Click(object sender, EventArgs e)
        {
            float zoom = viewer1.ZoomLevel;
            // Fit mode is switched off before setting the zoom; each click multiplies by 1.25, so
            // 100 becomes 125 then 156.25.
            viewer1.AutoScaleMode = ScaleMode.None;
            viewer1.ZoomLevel = zoom * 1.25f;
        }

        private void zoomOutToolStripButton_Click(object sender, EventArgs e)
        {
            float zoom = viewer1.ZoomLevel;
            viewer1.AutoScaleMode = ScaleMode.None;
            // Zoom out divides by the same factor: 100 becomes 80.
            viewer1.ZoomLevel = zoom / 1.25f;
        }

        private void fullViewToolStripButton_Click(object sender, EventArgs e)
        {
            viewer1.AutoScaleMode = ScaleMode.ScaleToFit;
        }

        private void firmetteAreaToolStripButton_Click(object sender, EventArgs e)
        {
            // Arms the FIRMette area, so a press inside it wins even where the north arrow or
            // title block overlap it.
            toolState = ToolState.FirmetteAreaSelected;
            viewer1.Invalidate();
        }

        private void clearSelectionsToolStripButton_Click(object sender, EventArgs e)
        {
            // Puts all three boxes back where they start and drops any print area.
            if (_image != null)
                SetDefaultSelections();
        }

        private void printSelectionToolStripButton_Click(object sender, EventArgs e)
        {
            toolState = ToolState.PrintAreaSelected;
            // The old print area is cleared and the next left press starts a new one.
            printArea = Rectangle.Empty;
            viewer1.Invalidate();
        }

        private void cboPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skipped when the index already matches, as it does when ShowPage set it.
            if (_pages != null && cboPage.SelectedIndex >= 0 && cboPage.SelectedIndex != _pageIndex)
            {
                ShowPage(cboPage.SelectedIndex);
            }
        }

        /// <summary>
        /// The viewer reports its mouse events in image pixels.
        /// </summary>
        private void viewer1_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button acts, and only once a panel is open and the selections exist.
            if (_image == null || e.Button != MouseButtons.Left)
                return;
            _dragStart = e.Location;

            // Priority: drawing a print area, then the armed FIRMette area, then north arrow,
            // title block and FIRMette area; a press outside all of them leaves the state as it
            // was.
            if (toolState == ToolState.PrintAreaSelected)
            {
                toolState = ToolState.PrintAreaDown;
                printArea = new Rectangle(e.Location, Size.Empty);
            }
            else if (toolState == ToolState.FirmetteAreaSelected && firmetteArea.Bounds.Contains(e.Location))
            {
                toolState = ToolState.FirmetteAreaMoving;
                _dragStartBounds = firmetteArea.Bounds;
            }
            else if (northArrow.Bounds.Contains(e.Location))
            {
                toolState = ToolState.NorthArrowAreaMoving;
                _dragStartBounds = northArrow.Bounds;
            }
            else if (titleBlock.Bounds.Contains(e.Location))
            {
                toolState = ToolState.TitleBlockAreaMoving;
                _dragStartBounds = titleBlock.Bounds;
            }
            else if (firmetteArea.Bounds.Contains(e.Location))
            {
                toolState = ToolState.FirmetteAreaMoving;
                _dragStartBounds = firmetteArea.Bounds;
            }
        }

        private void viewer1_MouseMove(object sender, MouseEventArgs e)
        {
            // Computed on every move but used only by the moving states.
            Rectangle moved = _dragStartBounds;
            // Press at (100, 100) on bounds (50, 50, 200, 100), mouse now at (130, 90): the box
            // moves to (80, 40, 200, 100).
            moved.Offset(e.X - _dragStart.X, e.Y - _dragStart.Y);
            switch (toolState)
            {
                case ToolState.FirmetteAreaMoving:
                    firmetteArea.Bounds = moved;
                    break;
                case ToolState.NorthArrowAreaMoving:
                    northArrow.Bounds = moved;
                    break;
                case ToolState.TitleBlockAreaMoving:
                    titleBlock.Bounds = moved;
                    break;
                case ToolState.PrintAreaDown:
                case ToolState.PrintAreaMoving:
                    toolState = ToolState.PrintAreaMoving;
                    // Min and max keep width and height positive when dragging up or left: start
                    // (300, 300), mouse (200, 250) gives (200, 250, 100, 50).
                    printArea = Rectangle.FromLTRB(Math.Min(_dragStart.X, e.X), Math.Min(_dragStart.Y, e.Y), Math.Max(_dragStart.X, e.X), Math.Max(_dragStart.Y, e.Y));
                    break;
                // Idle and selected states repaint nothing on a move.
                default:
                    return;
            }
            viewer1.Invalidate();
        }

        private void viewer1_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing ends a drag and leaves that box selected, so it stays drawn thick.
            switch (toolState)
            {
                case ToolState.FirmetteAreaMoving:
                    toolState = ToolState.FirmetteAreaSelected;
                    break;
                case ToolState.NorthArrowAreaMoving:
                    toolState = ToolState.NorthArrowSelected;
                    break;
                case ToolState.TitleBlockAreaMoving:
                    toolState = ToolState.TitleBlockSelected;
                    break;
                case ToolState.PrintAreaDown:
                    // A press with no move re-arms print-area drawing for another drag.
                    toolState = ToolState.PrintAreaSelected;
                    break;
                case ToolState.PrintAreaMoving:
                    // The released box turns yellow, then the selection is offered for printing.
                    toolState = ToolState.PrintAreaSelected;
                    // Refresh paints at once, before the modal dialog blocks the form, so the
                    // released box shows as solid yellow behind it.
                    viewer1.Refresh();
                    // Boxes one pixel or less wide or high are not offered for printing.
                    if (printArea.Width > 1 && printArea.Height > 1)
                    {
                        using (PreviewFloodMapSelectionDialog dialog = CreatePreviewFloodMapSelectionDialog())
                        {
                            dialog.ShowDialog(this);
                        }
                    }
                    break;
            }
            viewer1.Invalidate();
        }

        private void viewer1_Paint(object sender, PaintEventArgs e)
        {
            if (_image == null)
                return;
            // Blue, green and red boxes for the FIRMette area, north arrow and title block, thick
            // while selected or being moved.
            DrawSelection(e.Graphics, firmetteArea.Bounds, Color.Blue, toolState == ToolState.FirmetteAreaSelected || toolState == ToolState.FirmetteAreaMoving);
            DrawSelection(e.Graphics, northArrow.Bounds, Color.Green, toolState == ToolState.NorthArrowSelected || toolState == ToolState.NorthArrowAreaMoving);
            DrawSelection(e.Graphics, titleBlock.Bounds, Color.Red, toolState == ToolState.TitleBlockSelected || toolState == ToolState.TitleBlockAreaMoving);
            if (!printArea.IsEmpty)
            {
                // Dashed black while the print area is being dragged, solid yellow once released.
                using (Pen pen = new Pen(toolState == ToolState.PrintAreaMoving ? Color.Black : Color.Yellow, 3))
                {
                    if (toolState == ToolState.PrintAreaMoving)
                        pen.DashStyle = DashStyle.Dash;
                    // Rectangles are kept in image pixels and converted to viewer coordinates only
                    // for drawing.
                    e.Graphics.DrawRectangle(pen, viewer1.ImageToClient(printArea));
                }
            }
        }

        private void DrawSelection(Graphics g, Rectangle bounds, Color color, bool selected)
        {
            // Selected boxes use a 3-pixel pen, others 2 pixels.
            using (Pen pen = new Pen(color, selected ? 3 : 2))
            {
                g.DrawRectangle(pen, viewer1.ImageToClient(bounds));
            }
        }

        #endregion
    }
}
