/*
 * Prints a document through FormChild's PrintDocument and checks the pages. A long document must
 * break into whole lines, fill most of each page, end at the text's end, and break the same way
 * when printed again. Print and Print Preview must each lay out their own pages whatever order
 * they run in.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using ScratchpadCalculator;
using Xunit;

namespace Algebrapad.Tests
{
	// Needs a printer: .ci/run sets up a virtual PDF printer.
	public class PrintTests
	{
		[Fact]
		public void TheDocumentIsLaidOutPageByPageInWholeLinesTheSameEachTime()
		{
			using (FormParent parent = Forms.Start())
			{
				FormChild child = Forms.Child(parent);
				// 150 lines make sure the text runs past one page.
				child.rTBInput.Text = string.Join("\n", Enumerable.Range(1, 150).Select(i => "line " + i + " of the document: " + i + "+" + i));
				PrintDocument document = Forms.Get<PrintDocument>(child, "printDocument1");
				List<int> pageEnds = new List<int>();
				float linesPerPage = 0;
				document.PrintPage += delegate(object sender, PrintPageEventArgs e)		//after FormChild's own handler
				{
					pageEnds.Add(Forms.Get<int>(child, "checkPrint"));
					// The margin height is in hundredths of an inch and the font's line height is
					// taken at 100 dpi, so their ratio is the number of lines that fit.
					linesPerPage = e.MarginBounds.Height / child.rTBInput.Font.GetHeight(100);
				};
				// The preview controller draws pages into images, so Print goes through every page
				// without sending them to the printer.
				document.PrintController = new PreviewPrintController();

				document.Print();
				int[] firstTime = pageEnds.ToArray();
				Assert.True(firstTime.Length >= 2, "pages: " + firstTime.Length);
				// After the last page, checkPrint must equal the text's length, so nothing is left
				// unprinted.
				Assert.Equal(child.rTBInput.TextLength, firstTime[firstTime.Length - 1]);
				int start = 0;
				foreach (int end in firstTime.Take(firstTime.Length - 1))
				{
					string page = child.rTBInput.Text.Substring(start, end - start);
					// Each page starts a new line, so no page break falls inside a line.
					Assert.StartsWith("line ", page);
					// Counts the newlines on the page and expects at least 80% of a full page, but
					// never more lines than fit.
					Assert.InRange(page.Split('\n').Length - 1, (int)(linesPerPage * 0.8), (int)linesPerPage);
					start = end;
				}

				pageEnds.Clear();
				document.Print();
				// A second run must start from the beginning again and break at the same places.
				Assert.Equal(firstTime, pageEnds.ToArray());
			}
		}

		[Fact]
		public void PrintAndPrintPreviewEachLayOutTheirOwnPagesInEitherOrder()
		{
			using (FormParent parent = Forms.Start())
			{
				FormChild child = Forms.Child(parent);
				PrintDocument document = Forms.Get<PrintDocument>(child, "printDocument1");
				PrintDialog print = Forms.Get<PrintDialog>(child, "printDialog1");
				PrintPreviewDialog preview = Forms.Get<PrintPreviewDialog>(child, "printPreviewDialog1");
				List<bool> pages = new List<bool>();		//whether each page went to a preview
				document.PrintPage += delegate { pages.Add(document.PrintController.IsPreview); };
				Action printPreview = delegate
				{
					int before = pages.Count;
					// The preview is closed only once its pages are laid out, which the page count
					// growing shows.
					Forms.Answering(DialogResult.OK, delegate { child.menuItemPrintPreview_Click(child, EventArgs.Empty); }, preview, delegate { if (pages.Count > before) preview.Close(); });		//once it has its pages
				};
				// The Print dialog is confirmed by calling its OK handler by reflection.
				Action printOK = delegate { Forms.Answering(DialogResult.OK, delegate { child.menuItemPrint_Click(child, EventArgs.Empty); }, print, delegate { Forms.Call(print, "OnClickOkButton", print, EventArgs.Empty); }); };

				printOK();
				printPreview();
				printOK();
				// Each run is expected to make exactly one page, and only the preview's page is
				// marked as a preview.
				Assert.Equal(new bool[] { false, true, false }, pages.ToArray());
			}
		}
	}
}
