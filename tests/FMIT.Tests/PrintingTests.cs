using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using PdfSharp.Pdf.IO;
using Xunit;
using static FMIT.Tests.TestSupport;

namespace FMIT.Tests
{
    [Collection("StandIn")]
    public class PrintingTests
    {
        // At 96 dpi a 2000 x 1500 colour panel gets the map area (688, 378, 624, 744), the north
        // arrow (1444, 74, 192, 384) and the title block (1444, 458, 456, 792).
        private static Form1 OpenPanel()
        {
            var form = new Form1();
            form.Show();
            form.OpenPanel(MakePng("48201C0690L.png", 2000, 1500,
                Fill(new Rectangle(688, 378, 624, 744), Color.Red),
                Fill(new Rectangle(1444, 74, 192, 384), Color.Lime),
                Fill(new Rectangle(1444, 458, 456, 792), Color.Blue)));
            return form;
        }

        private static bool AnyDark(Bitmap page, Size size, Rectangle area)
        {
            for (int x = area.Left; x < area.Right; x += 2)
                for (int y = area.Top; y < area.Bottom; y += 2)
                    if (IsDark(At(page, size, x, y)))
                        return true;
            return false;
        }

        [Fact]
        public void ExcerptPrintsMapArrowTitleBlockAndLegalText()
        {
            using (Form1 form = OpenPanel())
            {
                WhenShown<PreviewFirmetteDialog>(() => Item(form, "printToolStripButton").PerformClick(), dialog =>
                {
                    Size size;
                    Bitmap page = PrintFirstPage((PrintDocument)Field(dialog, "printDocument1"), out size);
                    // In hundredths of an inch: the 6.5 x 7.75 inch map from the margin, the
                    // 2 x 4 inch arrow right of it, the title block under the arrow down to half
                    // an inch above the map's foot, and the legal text in that half inch.
                    Assert.Equal(Color.Red.ToArgb(), At(page, size, 340, 400).ToArgb());
                    Assert.Equal(Color.Lime.ToArgb(), At(page, size, 700, 200).ToArgb());
                    Assert.Equal(Color.Blue.ToArgb(), At(page, size, 700, 550).ToArgb());
                    Assert.True(AnyDark(page, size, new Rectangle(668, 745, 150, 40)));
                });
            }
        }

        /// <summary>
        /// The number of the newest job CUPS has had ("PDF-12 root 6144 ..." gives 12), 0 if none.
        /// </summary>
        private static int LastPrinterJob()
        {
            using (var lpstat = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("lpstat", "-W all -o") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string jobs = lpstat.StandardOutput.ReadToEnd();
                lpstat.WaitForExit();
                return jobs.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(line => int.Parse(line.Split(' ')[0].Split('-').Last())).DefaultIfEmpty(0).Max();
            }
        }

        [Fact]
        public void ExcerptPrintedAfterPrintPreviewReachesThePrinter()
        {
            using (Form1 form = OpenPanel())
            {
                WhenShown<PreviewFirmetteDialog>(() => Item(form, "printToolStripButton").PerformClick(), dialog =>
                {
                    // The preview renders the pages when it is painted.
                    WhenShown<PrintPreviewDialog>(() => ((Button)dialog.Controls["btnPrintPreview"]).PerformClick(), preview => preview.Controls.OfType<PrintPreviewControl>().Single().Refresh());
                    int lastJob = LastPrinterJob();
                    // The print dialog is the newest form; its OK prints.
                    WhenShown<Form>(() => ((Button)dialog.Controls["btnPrint"]).PerformClick(), printDialog => ((Button)printDialog.AcceptButton).PerformClick());
                    Assert.Equal(lastJob + 1, LastPrinterJob());
                });
            }
        }

        [Fact]
        public void ExcerptSavesAsLandscapePdf()
        {
            // What Print To PDF runs once a file is chosen.
            MethodInfo createPdf = typeof(PreviewFirmetteDialog).GetMethod("OnCreatePDF", BindingFlags.Instance | BindingFlags.NonPublic);
            string file = TempFile("excerpt.pdf");
            System.IO.File.Delete(file);
            using (Form1 form = OpenPanel())
            using (PreviewFirmetteDialog dialog = form.CreatePreviewFirmetteDialog())
            {
                createPdf.Invoke(dialog, new object[] { file, null, 0, 0 });
            }
            using (var pdf = PdfReader.Open(file, PdfDocumentOpenMode.Import))
            {
                Assert.Equal(1, pdf.PageCount);
                Assert.Equal(792, pdf.Pages[0].Width.Point, 0);
                Assert.Equal(612, pdf.Pages[0].Height.Point, 0);
            }

            // A file that can't be written: one message, and the dialog stays open.
            string unwritable = System.IO.Path.Combine(TempFile("no-such-folder"), "excerpt.pdf");
            int messages = 0;
            EventHandler closeMessages = (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(open => open.GetType().Name == "MessageBoxForm").ToList())
                {
                    messages++;
                    box.Close();
                }
            };
            using (Form1 form = OpenPanel())
            using (PreviewFirmetteDialog dialog = form.CreatePreviewFirmetteDialog())
            {
                dialog.Show();
                Application.Idle += closeMessages;
                try
                {
                    // What Print To PDF runs on its worker, then on the dialog's thread.
                    createPdf.Invoke(dialog, new object[] { unwritable, null, 0, 0 });
                    typeof(PreviewFirmetteDialog).GetMethod("OnFinishedPDF", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { new TaskCompletionSource<object>(unwritable).Task });
                }
                finally
                {
                    Application.Idle -= closeMessages;
                }
                Assert.Equal(1, messages);
                Assert.True(dialog.Visible);
            }
        }

        [Fact]
        public void EntirePanelReducedToLetterHasBannerMapAndPanelNumber()
        {
            using (Form1 form = OpenPanel())
            {
                WhenShown<PreviewFloodMapDialog>(() => Item(form, "printEntireToolStripMenuItem").PerformClick(), dialog =>
                {
                    ((CheckBox)dialog.Controls["chkFitToPage"]).Checked = true;
                    Size size;
                    Bitmap page = PrintFirstPage((PrintDocument)Field(dialog, "printDocument1"), out size);
                    Assert.Equal(new Size(850, 1100), size);
                    // The banner across the top, the panel reduced to fit under it (its red map
                    // area about a third of the way down), the panel number near the foot.
                    Assert.True(AnyDark(page, size, new Rectangle(200, 30, 450, 80)));
                    Assert.Equal(Color.Red.ToArgb(), At(page, size, 270, 325).ToArgb());
                    // The 8.5 inch wide page image keeps its half inch: the map's right edge.
                    Assert.Equal(Color.Red.ToArgb(), At(page, size, 365, 325).ToArgb());
                    Assert.True(AnyDark(page, size, new Rectangle(110, 650, 190, 65)));
                    Assert.False(AnyDark(page, size, new Rectangle(110, 540, 190, 100)));
                });
            }
        }

        [Fact]
        public void SelectionDraggedOverThePagePrintsOnLetter()
        {
            using (Form1 form = OpenPanel())
            {
                Item(form, "printSelectionToolStripButton").PerformClick();
                Mouse(form, "viewer1_MouseDown", 700, 400);
                Mouse(form, "viewer1_MouseMove", 1300, 1100);
                Assert.Equal(ToolState.PrintAreaMoving, form.toolState);
                WhenShown<PreviewFloodMapSelectionDialog>(() => Mouse(form, "viewer1_MouseUp", 1300, 1100), dialog =>
                {
                    Assert.Equal(ToolState.PrintAreaSelected, form.toolState);
                    Size size;
                    Bitmap page = PrintFirstPage((PrintDocument)Field(dialog, "printDocument1"), out size);
                    // The red selection stretched under the banner.
                    Assert.True(AnyDark(page, size, new Rectangle(200, 30, 450, 80)));
                    Assert.Equal(Color.Red.ToArgb(), At(page, size, 270, 430).ToArgb());
                    // The 8.5 inch wide page image keeps its half inch: the selection's right edge.
                    Assert.Equal(Color.Red.ToArgb(), At(page, size, 545, 430).ToArgb());
                });
                Assert.Equal(new Rectangle(700, 400, 600, 700), form.printArea);
            }
        }
    }
}
