/*
 * Holds the legal notice printed on a map page and draws it in Arial at a set point size. Draw
 * always renders the shared static Text wrapped inside the given rectangle. The per-instance Lines
 * array is filled only by the sized constructor, and Draw does not read it.
 */
using System.Drawing;

namespace FMIT.ImageBlocks
{
	internal class LegalBlurb
	{
		private string[] _lines;

		private int _fontSize = 6;
		private string _line1 = "This is an official copy of a portion of the above referenced flood";
		private string _line2 = "map. It was extracted using FIRMette - Desktop version 3.0. This map does not";
		private string _line3 = "reflect changes or amendments which may have been made subsequent to";
		private string _line4 = "the date on the title block. Further information about National Flood";
		private string _line5 = "Insurance Program flood hazard maps is available at http://www.msc.fema.gov/.";
		private static string _text = "This is an official copy of a portion of the above referenced flood map. "
							+ "It was extracted using FIRMette - Desktop version 3.0. This map does not reflect changes "
							+ "or amendments which may have been made subsequent to the date on the title block. Further "
							+ "information about National Flood Insurance Program flood hazard maps is available at "
							+ "http://www.msc.fema.gov/.";
		private Font _font = null;

		public LegalBlurb() 
		{
			_font = new Font("Arial", _fontSize);
		}


		/// <summary>
		/// Builds the font from the given point size and fills Lines with the notice split into
		/// five preset lines.
		/// </summary>
		public LegalBlurb(int fontSize) 
		{
			_fontSize = fontSize;
			_font = new Font("Arial", _fontSize);
			_lines = new string[]{_line1, _line2, _line3, _line4, _line5};
		}

		public string[] Lines
		{
			get { return _lines; }
			set { _lines = value; }
		}
		/// <summary>
		/// Static, so assigning it changes the text that every instance draws.
		/// </summary>
		public static string Text 
		{
			get { return _text;}
			set { _text = value;}
		}
		public void Draw(Graphics g, int x, int y, int width, int height)
		{
			 RectangleF rectf = new RectangleF(x, y, width, height);
			 // On a printer's surface libgdiplus places text in points, so the rectangle is given in points.
			 if (g.PageUnit == GraphicsUnit.Display && g.VisibleClipBounds.IsEmpty)
			 {
				 g.PageUnit = GraphicsUnit.Point;
				 // Scales the rectangle by 0.72 to turn hundredths of an inch into points. For
				 // example, x = 100 becomes 72 points, which is one inch.
				 rectf = new RectangleF(x * 0.72f, y * 0.72f, width * 0.72f, height * 0.72f);
			 }
			 g.DrawString(_text, _font, Brushes.Black, rectf);
		}
	}
}
