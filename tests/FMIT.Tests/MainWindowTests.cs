/*
 * Drives the program's windows the way a user would and checks what they show. It covers which
 * first window Main opens from fmit.cfg, the page choice and selection rectangles placed over an
 * opened panel image, how those selections react to the mouse and to the page-size menu, stepping
 * through the tutorial slides, and panel lookup in the find dialog. Each test creates and disposes
 * its own forms and builds its panel images with TestSupport. RunProgram starts Main and uses an
 * idle handler to close whatever window appears first.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using F_MIT.Views;
using Xunit;
using static FMIT.Tests.TestSupport;

namespace FMIT.Tests
{
    /// <summary>
    /// Joins the collection that shares StandInFixture, so its server process is started once and
    /// stays up while these tests run.
    /// </summary>
    [Collection("StandIn")]
    public class MainWindowTests
    {
        /// <summary>
        /// Main reads this file to choose its first window. The tests overwrite and delete it, so
        /// its contents carry over from one run to the next.
        /// </summary>
        private static readonly string ConfigFile = Application.StartupPath + "\\fmit.cfg";

        /// <summary>
        /// Runs Program.Main and gives the type of the window it opens, closing it at once. (Mono
        /// keeps the hidden status window of a print preview among the open forms.)
        /// </summary>
        private static Type RunProgram()
        {
            Type shown = null;
            EventHandler idle = null;
            // Runs on every idle pass of the message loop and does nothing until some form is
            // visible. It then unhooks itself before closing that form, so it cannot fire for a
            // later run or catch a second window.
            idle = (sender, e) =>
            {
                Form window = Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Visible);
                if (window == null)
                    return;
                Application.Idle -= idle;
                shown = window.GetType();
                window.Close();
            };
            Application.Idle += idle;
            // Main is static and non-public, so it is looked up by name in Form1's assembly and
            // invoked with no arguments. If no window ever became visible, shown is still null
            // when the call returns.
            typeof(Form1).Assembly.GetType("FMIT.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            return shown;
        }

        [Fact]
        public void StartFollowsFmitCfgAndSplashWritesIt()
        {
            // A config holding 1 makes Main open Form1 directly.
            File.WriteAllText(ConfigFile, "1");
            Assert.Equal(typeof(Form1), RunProgram());

            // Text that is not a number makes Main show the splash and rewrite the file as 0. A
            // deleted file behaves the same way.
            File.WriteAllText(ConfigFile, "not a number");
            Assert.Equal(typeof(splash), RunProgram());
            Assert.Equal("0", File.ReadAllText(ConfigFile));

            File.Delete(ConfigFile);
            Assert.Equal(typeof(splash), RunProgram());
            Assert.Equal("0", File.ReadAllText(ConfigFile));

            // Toggling the splash's check box writes the file straight away, 1 when checked and 0
            // when cleared, without closing the form.
            using (var first = new splash())
            {
                var dontShow = (CheckBox)first.Controls["chkDontShow"];
                dontShow.Checked = true;
                Assert.Equal("1", File.ReadAllText(ConfigFile));
                dontShow.Checked = false;
                Assert.Equal("0", File.ReadAllText(ConfigFile));
            }
        }

        [Fact]
        public void OpeningATiffShowsItsMapPageWithTheDefaultSelections()
        {
            // 36 x 26 inches at 50 dpi, two pages: the index and a map page.
            string file = MakeTiff("12345C0001A.tif", 1800, 1300, 50, new Rectangle(0, 0, 10, 10), new Rectangle(100, 100, 200, 200));
            // The panel copy is deleted first, so the File.Exists check below proves that
            // OpenPanel copies the opened file into the panel directory.
            File.Delete(Path.Combine(Form1.GetPanelDirectory(), "12345C0001A.tif"));
            using (var form = new Form1())
            {
                form.Show();
                form.OpenPanel(file);

                Assert.True(File.Exists(Path.Combine(Form1.GetPanelDirectory(), "12345C0001A.tif")));
                var pages = (ToolStripComboBox)Item(form, "cboPage");
                Assert.Equal(2, pages.Items.Count);
                // Index 1 is the second page, so the map page is selected on open rather than the
                // index page.
                Assert.Equal(1, pages.SelectedIndex);
                Assert.Equal(DTI.ImageMan.PixelFormat.Format1bppIndexed, form.CurrentImage.PixelFormat);
                // The second page's black rectangle runs from 100 to 300 on each axis, so the
                // point (150, 150) falls inside it.
                Assert.Equal(Color.Black.ToArgb(), form.CurrentImage.GetBitmapImage().GetPixel(150, 150).ToArgb());

                // 6.5 x 7.75 inches centred; the black and white title block 3.75 x 8 inches,
                // 100 pixels from the right and 250 from the bottom; the 2 x 4 inch north arrow on it.
                Assert.Equal(new Rectangle(737, 456, 325, 387), form.firmetteArea.Bounds);
                // At 50 dpi the map area is 325 x 387 pixels, placed at ((1800 - 325) / 2, (1300 -
                // 387) / 2), which truncates to (737, 456). The title block is 187 x 400. Its
                // right edge is 1800 - 100 = 1700 and its foot is 1300 - 250 = 1050, which puts it
                // at (1513, 650).
                Assert.Equal(new Rectangle(1513, 650, 187, 400), form.titleBlock.Bounds);
                // The arrow is 100 x 200 pixels, shares the title block's left edge and ends at
                // its top: 650 - 200 = 450.
                Assert.Equal(new Rectangle(1513, 450, 100, 200), form.northArrow.Bounds);
            }
        }

        [Fact]
        public void OpeningAPngShowsItInColour()
        {
            string file = MakePng("48201C0695L.png", 2000, 1500);
            using (var form = new Form1())
            {
                form.Show();
                form.OpenPanel(file);

                // A PNG has a single image, so the page combo box is hidden.
                Assert.False(Item(form, "cboPage").Visible);
                // The window title is the file name without its extension. The title block is 456
                // x 792 pixels at 96 dpi, set against the right edge (2000 - 456 = 1444) with its
                // foot 250 pixels above the bottom (1500 - 250 - 792 = 458).
                Assert.Equal("FMIT - 48201C0695L", form.Text);
                // The colour title block is 4.75 x 8.25 inches at 96 dpi.
                Assert.Equal(new Rectangle(1444, 458, 456, 792), form.titleBlock.Bounds);
            }
        }

        [Fact]
        public void SelectionsMoveAndFollowThePageSize()
        {
            string file = MakePng("selections.png", 2000, 1500);
            using (var form = new Form1())
            {
                form.Show();
                form.OpenPanel(file);
                Rectangle title = form.titleBlock.Bounds;
                Rectangle map = form.firmetteArea.Bounds;

                // A press inside the title block starts a move. Dragging from (+10, +10) to (-90,
                // +60) shifts the block by (-100, +50), which is checked after the release.
                Mouse(form, "viewer1_MouseDown", title.X + 10, title.Y + 10);
                Assert.Equal(ToolState.TitleBlockAreaMoving, form.toolState);
                Mouse(form, "viewer1_MouseMove", title.X - 90, title.Y + 60);
                Mouse(form, "viewer1_MouseUp", title.X - 90, title.Y + 60);
                Assert.Equal(ToolState.TitleBlockSelected, form.toolState);
                Assert.Equal(new Point(title.X - 100, title.Y + 50), form.titleBlock.Bounds.Location);

                // The button selects the map area. A 20 pixel drag to the right then changes only
                // its X.
                Item(form, "firmetteAreaToolStripButton").PerformClick();
                Assert.Equal(ToolState.FirmetteAreaSelected, form.toolState);
                Mouse(form, "viewer1_MouseDown", map.X + 5, map.Y + 5);
                Mouse(form, "viewer1_MouseMove", map.X + 25, map.Y + 5);
                Mouse(form, "viewer1_MouseUp", map.X + 25, map.Y + 5);
                Assert.Equal(map.X + 20, form.firmetteArea.Bounds.X);

                // 11 x 17 paper takes a 12.5 x 10 inch map area.
                Item(form, "size11x17ToolStripMenuItem").PerformClick();
                // At 96 dpi, 12.5 x 10 inches is 1200 x 960 pixels.
                Assert.Equal(new Size(1200, 960), form.firmetteArea.Bounds.Size);

                // Clearing puts the moved title block back at its opening bounds and returns the
                // tool to Idle.
                Item(form, "clearSelectionsToolStripButton").PerformClick();
                Assert.Equal(title, form.titleBlock.Bounds);
                Assert.Equal(ToolState.Idle, form.toolState);
            }
        }

        [Fact]
        public void TutorialStepsThroughItsSlides()
        {
            using (var tutorial = new walkthrough())
            {
                tutorial.Show();
                var next = (Button)tutorial.Controls["btnNext"];
                var back = (Button)tutorial.Controls["btnBack"];
                var picture = (PictureBox)tutorial.Controls["pbWalk"];
                Assert.False(back.Enabled);
                // Ten clicks take the tutorial from slide 1 to slide 11, where Next is disabled.
                for (int slide = 2; slide <= 11; slide++)
                    next.PerformClick();
                Assert.False(next.Enabled);
                Assert.StartsWith("The application will also allow you to view any LOMCs", tutorial.Controls["lblWalk"].Text);
                Assert.NotNull(picture.Image);
                // One step back re-enables Next and shows the previous slide's text.
                back.PerformClick();
                Assert.True(next.Enabled);
                Assert.StartsWith("The user may also print a section", tutorial.Controls["lblWalk"].Text);
            }
        }

        [Fact]
        public void FindPanelLooksUpAnAddressOrDecimalDegrees()
        {
            using (var dialog = new FindPanelDialog())
            {
                // The four address boxes together resolve to a panel name.
                dialog.Controls["txtStreet"].Text = "1 Main St";
                dialog.Controls["txtCity"].Text = "Houston";
                dialog.Controls["txtState"].Text = "TX";
                dialog.Controls["txtZip"].Text = "77002";
                Assert.Equal("48201C0690L", dialog.FindPanel());

                dialog.Controls["txtStreet"].Text = "9 Nowhere Rd";
                // An address with no match gives an empty string rather than null.
                Assert.Equal("", dialog.FindPanel());

                ((RadioButton)dialog.Controls["rbLatLong"]).Checked = true;
                ((CheckBox)dialog.Controls["chkDecimal"]).Checked = true;
                // With latitude and longitude chosen and decimal entry checked, only the degree
                // boxes are filled in. The point 29.75, -95.30 resolves to a different panel from
                // the address above.
                dialog.Controls["txtLatDegrees"].Text = "29.75";
                dialog.Controls["txtLonDegrees"].Text = "-95.30";
                Assert.Equal("48201C0695L", dialog.FindPanel());
            }
        }
    }
}
