using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace FMIT.Tests
{
    /// <summary>
    /// Panel images made by the tests, and the few ways in that a user has and a test lacks.
    /// </summary>
    internal static class TestSupport
    {
        public static string TempFile(string name)
        {
            string directory = Path.Combine(Path.GetTempPath(), "fmit-tests");
            Directory.CreateDirectory(directory);
            return Path.Combine(directory, name);
        }

        /// <summary>
        /// A colour panel (PNG, read back at 96 dpi) in light grey with the given areas filled.
        /// </summary>
        public static string MakePng(string name, int width, int height, params KeyValuePair<Rectangle, Color>[] areas)
        {
            string path = TempFile(name);
            using (var bitmap = new Bitmap(width, height))
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.LightGray);
                foreach (var area in areas)
                    using (var brush = new SolidBrush(area.Value))
                        g.FillRectangle(brush, area.Key);
                bitmap.Save(path, ImageFormat.Png);
            }
            return path;
        }

        /// <summary>
        /// A black and white TIFF (1 bit, uncompressed) with one page for each entry of pages;
        /// each page is white with the given rectangle black.
        /// </summary>
        public static string MakeTiff(string name, int width, int height, int dpi, params Rectangle[] pages)
        {
            string path = TempFile(name);
            int stride = (width + 7) / 8;
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write((byte)'I'); w.Write((byte)'I'); w.Write((short)42);
                long nextIfdLink = w.BaseStream.Position;
                w.Write(0);
                foreach (Rectangle black in pages)
                {
                    long stripOffset = w.BaseStream.Position;
                    var row = new byte[stride];
                    for (int y = 0; y < height; y++)
                    {
                        Array.Clear(row, 0, stride);
                        for (int x = black.Left; y >= black.Top && y < black.Bottom && x < black.Right; x++)
                            row[x / 8] |= (byte)(0x80 >> (x % 8));
                        w.Write(row);
                    }
                    long resolution = w.BaseStream.Position;
                    w.Write(dpi); w.Write(1); w.Write(dpi); w.Write(1);
                    long ifd = w.BaseStream.Position;
                    var tags = new[]
                    {
                        new[] { 254, 4, 2 }, new[] { 256, 4, width }, new[] { 257, 4, height }, new[] { 258, 3, 1 },
                        new[] { 259, 3, 1 }, new[] { 262, 3, 0 }, new[] { 273, 4, (int)stripOffset }, new[] { 277, 3, 1 },
                        new[] { 278, 4, height }, new[] { 279, 4, stride * height }, new[] { 282, 5, (int)resolution },
                        new[] { 283, 5, (int)resolution + 8 }, new[] { 296, 3, 2 },
                    };
                    w.Write((short)tags.Length);
                    foreach (var tag in tags)
                    {
                        w.Write((short)tag[0]); w.Write((short)tag[1]); w.Write(1);
                        if (tag[1] == 3) { w.Write((short)tag[2]); w.Write((short)0); } else w.Write(tag[2]);
                    }
                    long link = w.BaseStream.Position;
                    w.Write(0);
                    w.Seek((int)nextIfdLink, SeekOrigin.Begin);
                    w.Write((int)ifd);
                    w.Seek(0, SeekOrigin.End);
                    nextIfdLink = link;
                }
            }
            return path;
        }

        public static KeyValuePair<Rectangle, Color> Fill(Rectangle area, Color color)
        {
            return new KeyValuePair<Rectangle, Color>(area, color);
        }

        public static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>
        /// Calls a form's event handler, as the control it is wired to would.
        /// </summary>
        public static void Raise(object owner, string handler, EventArgs e)
        {
            owner.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, new object[] { owner, e });
        }

        public static void Mouse(Form form, string handler, int x, int y)
        {
            Raise(form, handler, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        public static ToolStripItem Item(Form form, string name)
        {
            var items = new Stack<ToolStripItem>(form.Controls.OfType<ToolStrip>().SelectMany(strip => strip.Items.Cast<ToolStripItem>()));
            while (items.Count > 0)
            {
                ToolStripItem item = items.Pop();
                if (item.Name == name)
                    return item;
                if (item is ToolStripDropDownItem menu)
                    foreach (ToolStripItem child in menu.DropDownItems)
                        items.Push(child);
            }
            throw new ArgumentException(name);
        }

        /// <summary>
        /// Runs action on the newest form of type T once open has opened a modal dialog, then
        /// closes that form.
        /// </summary>
        public static void WhenShown<T>(Action open, Action<T> action) where T : Form
        {
            bool done = false;
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                T form = Application.OpenForms.OfType<T>().LastOrDefault();
                if (form == null || done)
                    return;
                done = true;
                Application.Idle -= idle;
                try
                {
                    action(form);
                }
                finally
                {
                    form.Close();
                }
            };
            Application.Idle += idle;
            open();
            Application.Idle -= idle;
            if (!done)
                throw new InvalidOperationException(typeof(T).Name + " did not open.");
        }

        /// <summary>
        /// The first page a document prints, rendered by a preview print controller, with its
        /// size in hundredths of an inch.
        /// </summary>
        public static Bitmap PrintFirstPage(PrintDocument document, out Size pageSize)
        {
            var controller = new PreviewPrintController();
            document.PrintController = controller;
            document.Print();
            PreviewPageInfo page = controller.GetPreviewPageInfo()[0];
            pageSize = page.PhysicalSize;
            return new Bitmap(page.Image);
        }

        /// <summary>
        /// The colour printed at a point of the page given in hundredths of an inch.
        /// </summary>
        public static Color At(Bitmap page, Size pageSize, int x, int y)
        {
            return page.GetPixel(x * page.Width / pageSize.Width, y * page.Height / pageSize.Height);
        }

        public static bool IsDark(Color c)
        {
            return c.R < 100 && c.G < 100 && c.B < 100;
        }
    }
}
