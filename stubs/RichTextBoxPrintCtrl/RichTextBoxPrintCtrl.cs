// Stand-in for the outside RichTextBoxPrintCtrl control (RichTextBoxPrintCtrl.dll), which no package registry serves.
// Written from Algebrapad's calls only: a RichTextBox that prints a range of its text onto a page.
using System;
using System.Drawing;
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

			string text = Text.Substring(charFrom, charTo - charFrom);
			StringFormat format = new StringFormat(StringFormat.GenericTypographic);
			format.FormatFlags |= StringFormatFlags.LineLimit;			//only whole lines on the page
			format.Trimming = StringTrimming.Word;

			int charactersFitted, linesFilled;
			e.Graphics.MeasureString(text, Font, e.MarginBounds.Size, format, out charactersFitted, out linesFilled);
			e.Graphics.DrawString(text.Substring(0, charactersFitted), Font, Brushes.Black, e.MarginBounds, format);
			return charFrom + charactersFitted;
		}
	}
}
