// Stand-in for the outside RichTextBoxPrintCtrl control (RichTextBoxPrintCtrl.dll), which no package registry serves.
// Written from Algebrapad's calls only: a RichTextBox that prints a range of its text onto a page.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace RichTextBoxPrintCtrl
{
	public class RichTextBoxPrintCtrl : RichTextBox
	{
		/// <summary>
		/// Draws the text from charFrom to charTo inside the page's margins in the control's font, wrapping lines,
		/// as much as fits on the page, and returns the index of the first character not printed.
		/// </summary>
		public int Print(int charFrom, int charTo, PrintPageEventArgs e)
		{
			if (charFrom >= charTo)
				return charTo;

			StringFormat format = StringFormat.GenericTypographic;		//whole lines only
			string text = Text.Substring(charFrom, charTo - charFrom);
			int charactersFitted, linesFilled;
			using (Bitmap page = new Bitmap(1, 1))						//measured at a hundred dots an inch, the page's unit, so that the printer and the preview break pages alike
			{
				page.SetResolution(100, 100);
				using (Graphics measure = Graphics.FromImage(page))
					measure.MeasureString(text, Font, e.MarginBounds.Size, format, out charactersFitted, out linesFilled);
			}

			GraphicsState state = e.Graphics.Save();
			if (e.Graphics.VisibleClipBounds.IsEmpty)					//Mono's printer surface (it has no pixels) places text in points, not in the page's hundredths of an inch
				e.Graphics.ScaleTransform(0.72f, 0.72f);
			e.Graphics.DrawString(text.Substring(0, charactersFitted), Font, Brushes.Black, e.MarginBounds, format);
			e.Graphics.Restore(state);
			return charFrom + charactersFitted;
		}
	}
}
