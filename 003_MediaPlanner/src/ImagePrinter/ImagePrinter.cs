/*
 * Renders a sequence of text lines as a bitmap, black on white, in a monospace font by default.
 * Print makes two passes over the lines: it measures them on a screen Graphics, then draws them
 * onto a bitmap sized from those measurements.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace ImagePrinter
{
	class ImagePrinter
	{
		static Font defaultFont;
		Font font;
		static ImagePrinter()
		{
			DefaultFont = new System.Drawing.Font(FontFamily.GenericMonospace, 12);
		}
		public ImagePrinter()
		{
			Font = DefaultFont;
		}
		public Image Print(IEnumerable<string> lines)
		{
			float height = 0;
			float width = 0;
			int lineCount = 0;
			// A Graphics for the desktop window is used only to measure strings before any bitmap
			// exists.
			Graphics g = Graphics.FromHwnd(IntPtr.Zero); 
			foreach (string line in lines)
			{
				SizeF sizef = g.MeasureString(line, Font);
				
				height = Math.Max(height, sizef.Height);
				width = Math.Max(width, sizef.Width);
				lineCount++;
			}
			g.Dispose();
			// Every row gets the tallest line's height, plus a 5-pixel margin on each side. For
			// example, three lines with a widest width of 100.4 and a tallest height of 18.2 give
			// a 111 by 67 bitmap.
			Image result = new Bitmap((int)Math.Ceiling(width) + 10, lineCount * (int)Math.Ceiling(height) + 10);
			g = Graphics.FromImage(result);
			using (Brush background = new SolidBrush(System.Drawing.Color.White))
				g.FillRectangle(background, new Rectangle(0, 0, result.Width, result.Height));

			float top = 5;

			Brush brush = new SolidBrush(System.Drawing.Color.Black);
			// The lines are enumerated a second time here, so the sequence passed in must yield
			// the same lines again.
			foreach (string line in lines)
			{
				g.DrawString(line, Font, brush, 5, top);
				// The step uses the unrounded height, so rows start at 5, 23.2 and 41.4 in the
				// example above.
				top += height;
			}
			brush.Dispose();
			g.Dispose();
			return result;
		}

		public static Font DefaultFont
		{
			get { return defaultFont; }
			set { defaultFont = value; }
		}
		public Font Font
		{
			get { return font; }
			set { font = value; }
		}
	}
}
